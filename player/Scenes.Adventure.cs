// The town's part for the adventures and the townspeople (J28, J29): what "run" holds for it.
// Adventure: the bottom button's state (ui_bottom_adventurer on Bottom/BtnAdven), TownUI[4] the order panel (ui_allpanel_adventurer,
// the Pros list ui_scrollProsManager of ui_prosInfoControl items, ui_ProsSlot), TownUI[15..17] the popups, and the data assets
// GameData/Adventure (AdventureInfo) and GameData/Pros (ProsInfo). Townspeople: TownUI[5]'s Pros page (ui_Pros_Dealer_Step2),
// TownUI[22] the mini-Pros inventory (ui_allpanel_frosinven, its item template), a walker per mini-Pros of the table under
// ProsesAction (ProsesAction.pros), the quest Pros' looks and the grid the Pros walk on (Zone/No1 _GridPos).
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunAdventure()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var town = Obj("SceneManager/Scene_Town/GameObjects");
		Resources.Register("GameData/Adventure/Forest", new AdventureInfo { ID = 1, Name = "Forest", GameName = "Forest", Level = 1, RewardMoney = 300, RewardExp = 20,
			RequestTime = 30, Item00 = "100005001", Item01 = "100005500", Item02 = "100005400", Chance00 = 30, Chance01 = 20, Chance02 = 10 });
		var pros = new[] { ("농부", "설탕", 10, 1), ("요리사", "설탕", 5, 1), ("기사", "말안장", 10, 1), ("상인", "피로회복제", 10, 1), ("마법사", "말안장", 20, 5) };
		for (var i = 0; i < pros.Length; i++)
			Resources.Register("GameData/Pros/" + i, new ProsInfo { ID = i + 1, Name = "pros" + i, GameName = pros[i].Item1, SkillTarget = pros[i].Item2, SkillLevel = pros[i].Item3,
				Level = pros[i].Item4, Description = pros[i].Item2 + " +" + pros[i].Item3, Image = new Sprite { name = "pros_" + i } });

		var btn = Add<ui_bottom_adventurer>(sm.TownUI[0], "SlideMenu/Bottom/BtnAdven");
		Add<Image>(btn.gameObject, "Image_state");
		btn.targetClose = sm.TownUI[16].transform;
		btn.transform.parent.GetComponent<ui_default_bottom>().targetAdv = btn.transform;
		AdventurePanel(sm.TownUI[4], pros.Length);
		AdventurePopups(sm, btn.transform);

		var step2 = Add<ui_Pros_Dealer_Step2>(sm.TownUI[5], "Pros");
		step2.btnSquare = new Toggle[4];
		step2.imgSquare = new GameObject[4];
		for (var i = 0; i < 4; i++)
		{
			step2.btnSquare[i] = Add<Toggle>(step2.gameObject, "Square" + i);
			step2.imgSquare[i] = Off(Look(Obj(step2.gameObject, "Square" + i + "/Check"), "check").gameObject);
		}

		FrosInven(sm, sm.TownUI[22].GetComponent<ui_allpanel_frosinven>());
		var minis = new[] { "100007001", "100007002" };
		var walkers = new ProsMovedCtrl[minis.Length];
		for (var i = 0; i < minis.Length; i++)
		{
			var walker = walkers[i] = Add<ProsMovedCtrl>(town, "ProsesAction/" + minis[i]);
			walker._ctrl = Add<ProsAniCtrl>(walker.gameObject, "Ani");
			walker.ObjAni = walker._ctrl.gameObject;
			walker.ObjAni.AddComponent<Animator>();
			Look(walker.ObjAni, "minipros_" + minis[i]);
			walker.gameObject.SetActive(false);
		}
		Obj(town, "ProsesAction").GetComponent<ProsesAction>().pros = walkers;
		foreach (var id in new[] { "100024000", "100024001" }) Look(Obj(town, "ProsesAction/" + id + "/Ani"), "pros_" + id);
		var grid = new Vector3[9];
		for (var i = 0; i < grid.Length; i++) grid[i] = new Vector3((i % 3 - 1) * 1.28f, (i / 3 - 1) * 1.28f, 0f);
		Obj(town, "Zone/No1").GetComponent<ActBlock>()._GridPos = grid;
	}

	/// <summary>TownUI[4]: the adventure's rewards and chances, the Pros to choose (the last one above the user's level) and their three slots.</summary>
	static void AdventurePanel(GameObject p, int prosCount)
	{
		var adv = p.GetComponent<ui_allpanel_adventurer>();
		p.AddComponent<Animator>();
		Button(Obj(p, "Button_close"), adv, "OnCloseAllPanel");
		foreach (var part in new[] { "money", "exp", "time", "Image_reward" }) Label(p, "Middle/Info/" + part + "/Text");
		for (var i = 0; i < 3; i++)
		{
			var item = Obj(p, "Top/ItemGroup/Item" + i);
			Label(item, "Text");
			foreach (var part in new[] { "Image", "panel_state/Image_bg", "panel_state/Image_icon" }) Add<Image>(item, part);
			Label(item, "panel_state/Text_value");
		}
		var slot = Add<ui_ProsSlot>(p, "Middle/ProsSlot");
		slot.maxSlotCount = 3;
		for (var i = 0; i < 3; i++) Add<Image>(slot.gameObject, "slot_0" + i + "/Image_pros");
		Button(Obj(p, "Middle/Info/Button_confirm"), slot, "OnClickConfirm");
		Label(p, "Middle/Info/Button_confirm/Text");
		var list = Add<ui_scrollProsManager>(p, "Bottom/ScrollView/Content");
		list.targetSlot = slot.transform;
		for (var i = 0; i < prosCount; i++)
		{
			var item = Add<ui_prosInfoControl>(list.gameObject, "Pros" + i);
			Button(Obj(item.gameObject, "Button"), item, "OnClickPros").gameObject.AddComponent<Image>();
			foreach (var part in new[] { "Image_pros", "Image_lock" }) Add<Image>(item.gameObject, "Button/" + part);
			foreach (var part in new[] { "Text_name", "Text_desc" }) Label(item.gameObject, "Button/" + part);
		}
	}

	/// <summary>TownUI[15..17]: the popups the adventure button opens: start, finish now for gems (three pages), the reward.</summary>
	static void AdventurePopups(SceneManager sm, Transform btn)
	{
		var start = sm.TownUI[15];
		var popup = start.GetComponent<ui_popup_adventure>();
		start.AddComponent<Animator>();
		Dialog(start, "Image_bg/", popup, ("Button_confirm", "OnClickConfirm"), ("Button_cancel", "OnClosePopup"));
		Label(start, "Image_bg/Image_description/Text");

		var pay = sm.TownUI[16].GetComponent<ui_popup_adventure_pay>();
		pay.targetAdv = btn;
		foreach (var page in new[] { "Page_Pay", "Page_Confirm", "Page_NoCash" }) Add<Animator>(pay.gameObject, page);
		Dialog(pay.gameObject, "Page_Pay/Image_bg/", pay, ("Button_confirm", "OnClickPayOk"), ("Button_close", "OnClosePopup"));
		Label(pay.gameObject, "Page_Pay/Image_bg/Panel_time/Image_bg/Text");
		Label(pay.gameObject, "Page_Pay/Image_bg/Panel_cost/Image_bg/Text");
		Dialog(pay.gameObject, "Page_Confirm/Image_bg/", pay, ("Button_confirm", "OnClickConfirm"), ("Button_cancel", "OnClosePopup"));
		Label(pay.gameObject, "Page_Confirm/Image_bg/Panel_cost/Image_bg/Text");
		Dialog(pay.gameObject, "Page_NoCash/Image_bg/", pay, ("Button_confirm", "OnClosePopup"));

		var reward = sm.TownUI[17].GetComponent<ui_popup_adventure_reward>();
		reward.targetAdv = btn;
		reward.gameObject.AddComponent<Animator>();
		Dialog(reward.gameObject, "Image_bg/", reward, ("Button_confirm", "OnClickConfirm"), ("Button_cancel", "OnClosePopup"));
		Label(reward.gameObject, "Image_bg/Image_description/Text");
		for (var i = 0; i < 3; i++) Add<Image>(reward.gameObject, "Image_bg/Panel_items/Image_item0" + i);
		Label(reward.gameObject, "Image_bg/Text_coin");
		Label(reward.gameObject, "Image_bg/Text_exp");
	}

	/// <summary>A popup page under root/at: its title text and its buttons (name, method on target) with their texts.</summary>
	static void Dialog(GameObject root, string at, Component target, params (string name, string method)[] buttons)
	{
		Label(root, at + "Image_title/Text");
		foreach (var (name, method) in buttons)
		{
			Button(Obj(root, at + name), target, method);
			Label(root, at + name + "/Text");
		}
	}

	/// <summary>TownUI[22]: the owned mini-Pros by type (tabs), each from the item template: arrange or unarrange it, its description.</summary>
	static void FrosInven(SceneManager sm, ui_allpanel_frosinven f)
	{
		var p = f.gameObject;
		f.ContentRect = (RectTransform)Obj(p, "Scroll/Content").transform;
		var group = Add<ToggleGroup>(p, "Tabs");
		for (var i = 0; i < 3; i++)
		{
			var tab = Add<ui_store_toggleMenu>(group.gameObject, new[] { "All", "Type1", "Type2" }[i]);
			tab.value = i;
			tab.fros = f;
			var t = tab.gameObject.AddComponent<Toggle>();
			t.m_IsOn = i == 0;
			t.group = group;
			t.onValueChanged.AddPersistentListener(tab, "SelectItem");
		}
		Button(Obj(p, "BtnClose"), sm, "CloseUIWithBottomMenu");

		var item = Add<ui_allpanel_frosinven_item>(p, "ItemTemplate");
		var go = item.gameObject;
		item.szFrosName = Label(go, "Name");
		item.imgFros = Add<Image>(go, "Icon");
		Button(item.imgFros.gameObject, item, "BtnProsMessage");
		item.szHasCount = Label(go, "Count");
		item.stDefault = Button(Obj(go, "Default/BtnArrange"), item, "BtnArrange").transform.parent.gameObject;
		item.stUnSeting = Button(Obj(go, "UnSet/BtnUnArrange"), item, "BtnUnArrange").transform.parent.gameObject;
		item.stProsMsg = Obj(go, "Msg");
		item.szProsMsg = Label(item.stProsMsg, "Text");
		f.PrefabUI = Off(go);
	}
}
