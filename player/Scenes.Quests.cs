// The town's part for the quests and the tutorial (J20, J37): what "run" holds for it.
// Scene: the quest board (GameObjects/QuestBoard, WorldSpaceUis, GameManager.stTempQuestBoardUI), the menu's new-quest
// badge, TownUI[34] quest list (rows from the ui_questContent prefab), [35] quest detail, [36] reward box, and
// UI/Panel_Event/ActiveTutorial with its Canvas_Arrow prefab.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunQuests()
	{
		// Runs after RunHud inside Run, so the HUD's bottom menu it looks up below already exists.
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var board = Obj("SceneManager/Scene_Town/GameObjects/QuestBoard");
		// The quest board in the town gets a WorldSpaceUis, and the picture under its Canvas is
		// the button that calls OnQuestBoard on it.
		Button(Picture(board, "Canvas/BtnQuest", "quest_board").gameObject, board.AddComponent<WorldSpaceUis>(), "OnQuestBoard");
		// GameManager keeps the board object itself, not its button.
		Obj("GameManager").GetComponent<GameManager>().stTempQuestBoardUI = board;
		// Passing true lets the search also find the menu if it is inactive.
		var menu = sm.TownUI[0].GetComponentInChildren<ui_default_bottomMenu>(true);
		menu.newQuestMark = Picture(menu.gameObject, "NewQuestMark", "new_quest").gameObject;
		menu.newQuestMark.SetActive(false);

		var list = sm.TownUI[34].GetComponent<ui_allpanel_Quest>();
		list.ContentRect = Obj(list.gameObject, "Scroll/Content").GetComponent<RectTransform>();
		// Each quest row made from this prefab holds a title, a picture, the complete and new
		// marks and three mission slots, and the whole row is one button to OnQuestDetail.
		list.PrefabUI = Asset("ui_questContent", go =>
		{
			var row = go.AddComponent<ui_questContent>();
			row.title = Label(go, "Title");
			row.FrosImage = Add<Image>(go, "Fros");
			row.completeMark = Picture(go, "CompleteMark", "quest_complete").gameObject;
			row.newMark = Picture(go, "NewMark", "quest_new").gameObject;
			for (var i = 1; i <= 3; i++)
				row.missionContents.Add(QuestMission(Add<ui_QuestContent_missionContent>(go, "Mission" + i)));
			Button(go, row, "OnQuestDetail");
		});
		Button(Obj(list.gameObject, "BtnClose"), list, "OnBtnClose");

		var detail = sm.TownUI[35].GetComponent<ui_allpanel_QuestDetail>();
		var p = detail.gameObject;
		detail.title = Label(p, "Title");
		detail.story = Label(p, "Story");
		detail.FrosImage = Add<Image>(p, "Fros");
		detail.stEndDate = Obj(p, "EndDate");
		detail.szEndDate = Label(p, "EndDate/Text");
		// Index i, 0 to 2, names Mission1..3 and Reward1..3 and is passed to both mission buttons,
		// so the handlers know which mission was pressed; missions and rewards are added in step,
		// keeping mission i and reward i at the same list index.
		for (var i = 0; i < 3; i++)
		{
			var m = Add<ui_questDetail_missionContent>(p, "Missions/Mission" + (i + 1));
			m.content = Label(m.gameObject, "Content");
			m.achievement = Label(m.gameObject, "Achievement");
			m.objectImage = Add<Image>(m.gameObject, "Object");
			m.checkMark = Picture(m.gameObject, "CheckMark", "check").gameObject;
			m.forceCompleteButton = Button(Obj(m.gameObject, "BtnCash"), detail, "OnBtnForceComplete", i).gameObject;
			// The gem price is the text on the force-complete button.
			m.completeGemCount = Label(m.forceCompleteButton, "Text");
			Button(Obj(m.gameObject, "BtnToolTip"), detail, "OnBtnToolTip", i);
			var r = Add<ui_questDetail_reward>(p, "Rewards/Reward" + (i + 1));
			r.image = Add<Image>(r.gameObject, "Image");
			r.count = Label(r.gameObject, "Count");
			detail.missionContents.Add(m);
			detail.rewards.Add(r);
		}
		// One tooltip serves all three missions.
		detail.stToolTip = Obj(p, "ToolTip");
		detail.szToolTip = Label(detail.stToolTip, "Text");
		detail.completeButton = Button(Obj(p, "BtnComplete"), detail, "OnBtnComplete").gameObject;
		Button(Obj(p, "BtnClose"), detail, "OnBtnClose");

		var reward = sm.TownUI[36].GetComponent<QuestRewardMessageBox>();
		// The three arrays are sized to match the three rewards the loop fills.
		reward.reward = new GameObject[3];
		reward.rewardImage = new Image[3];
		reward.rewardCount = new Text[3];
		for (var i = 0; i < 3; i++)
		{
			reward.reward[i] = Obj(reward.gameObject, "Reward" + (i + 1));
			reward.rewardImage[i] = Add<Image>(reward.reward[i], "Image");
			reward.rewardCount[i] = Label(reward.reward[i], "Count");
		}
		Button(Obj(reward.gameObject, "BtnOk"), reward, "OnBtnOk");
		Button(Obj(reward.gameObject, "BtnClose"), reward, "OnBtnClose");

		// The tutorial's arrow prefab is one picture whose click calls OnClickCropField on its own
		// Canvas_Arrow.
		Add<ActiveTutorial>("SceneManager/UI/Panel_Event/ActiveTutorial").ArrowPrefab = Asset("Canvas_Arrow", go =>
			Button(Picture(go, "Arrow", "tutorial_arrow").gameObject, go.AddComponent<Canvas_Arrow>(), "OnClickCropField"));
	}

	/// <summary>An Image showing the named sprite at path under root.</summary>
	static ui_QuestContent_missionContent QuestMission(ui_QuestContent_missionContent m)
	{
		// Gives a row's mission slot its image and check mark and returns the same slot, so it can
		// be added to the list in one expression.
		m.missionImage = Add<Image>(m.gameObject, "Image");
		m.checkMark = Picture(m.gameObject, "CheckMark", "check").gameObject;
		return m;
	}

}
