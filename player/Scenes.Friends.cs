// The town's part for the friends and the bell tower (J22, J23); also the scenes "load_FriendFarm" and "friendFarm".
// Run: TownUI[19] friends panel (UI_AllPanel_Friend: tabs, the three lists of UI_FriendList rows, search, the invite
// popup ui_friend_popup), TownUI[27] bell tower panel (UI_AllPanel_BellTower), the tower itself (BellTowerActive).
// friendFarm: FriendManager (its Camera, the friend's builds on a CtrlBuilding), UI (UI_Manager: message box, HUD
// UI_Default_Friend, ui_FriendProfile, the friends panel again).
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFriends()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		FriendPanel(sm.TownUI[19]);

		var bell = sm.TownUI[27];
		var b = bell.GetComponent<UI_AllPanel_BellTower>();
		bell.AddComponent<Animator>();
		FriendList(Obj(bell, "Container_BellList"), UI_FriendList.ListType.BellTower, "OnClickVisit");
		Label(bell, "Left/Group_buffDesc/Text_stage");
		Label(bell, "Left/Group_buffDesc/Text_desc");
		Button(Obj(bell, "Left/Button_confirm"), b, "OnClickConfirmReward");
		Add<Slider>(bell, "Container_Gauge/Slider");
		for (var i = 1; i <= 3; i++) Label(Get<Button>(Obj(bell, "Container_Gauge/Image_stage" + i)).gameObject, "Text");
		Button(Obj(bell, "BtnClose"), b, "OnClickCloseButton");

		var tower = Add<BellTowerActive>("SceneManager/Scene_Town/GameObjects/Builds/Tower_Bell");
		tower.Coll = Placed(tower.gameObject, "Untagged", "bell_tower");
		tower.UiPanelMove = Menu(tower.gameObject, "MenuMove", tower, "Ok", "BtnMoveOkay", "Cancel", "BtnMoveCancel");
	}

	/// <summary>The friends panel (UI_AllPanel_Friend, in the town and in a friend's farm): tabs, lists, search, invite.</summary>
	static void FriendPanel(GameObject p)
	{
		var f = Get<UI_AllPanel_Friend>(p);
		p.AddComponent<Animator>();
		var tabs = new[] { "Button_friendList", "Button_followerList", "Button_addFriend" };
		for (var i = 0; i < tabs.Length; i++) Get<Image>(Button(Obj(p, "Panel_tab/" + tabs[i]), f, "OnClickTabButton", i).gameObject);
		FriendList(Obj(p, "Container_FriendList/Container_Scroll/Group_Scroll"), UI_FriendList.ListType.Friend, "OnClickVisit", "OnClickFavorite", "OnClickUnfavorite", "OnClickDelete");
		FriendList(Obj(p, "Container_Follower/Container_Scroll/Group_Scroll"), UI_FriendList.ListType.Follower, "OnClickAdd");
		FriendList(Obj(p, "Container_Recommend/Container_Scroll/Group_Scroll"), UI_FriendList.ListType.Recommend, "OnClickAdd");
		Add<InputField>(p, "Container_Recommend/Search").onEndEdit.AddPersistentListener(f, "OnClickSearchButton");
		Off(Obj(p, "Container_Follower")); Off(Obj(p, "Container_Recommend"));
		Button(Obj(p, "BtnInvite"), f, "OnClickInviteButton");
		Button(Obj(p, "BtnClose"), f, "OnClickCloseButton");

		// the invite popup (shown and hidden by its animations): message type, phone, SMS or the share intent
		var invite = Add<ui_friend_popup>(p, "FriendMsgBox");
		invite.gameObject.AddComponent<Animator>();
		for (var i = 1; i <= 3; i++) Button(Obj(invite.gameObject, "Type" + i), invite, "SetMessageType", i);
		invite.inputPhone = Add<InputField>(invite.gameObject, "Phone");
		invite.inputMessage = Add<InputField>(invite.gameObject, "Message");
		Button(Obj(invite.gameObject, "BtnSendMMS"), invite, "BtnSendMMS");
		invite.BtnKakaoLink = Button(Obj(invite.gameObject, "BtnKakaoLink"), invite, "BtnSendKakaoLink");
		Button(Obj(invite.gameObject, "BtnClose"), f, "OnCloseInvite");
	}

	/// <summary>A list (UI_FriendList) at go, with its row prefab: face, name, level and the row's buttons, each wired to its method.</summary>
	static void FriendList(GameObject go, UI_FriendList.ListType type, params string[] buttons)
	{
		var list = Get<UI_FriendList>(go);
		list.type = type;
		list.rowPrefab = Asset("ui_friend_row", row =>
		{
			var r = row.AddComponent<UI_FriendRow>();
			r.imgFace = Add<Image>(row, "Face");
			r.txtName = Add<Text>(row, "Name");
			r.txtLevel = Add<Text>(row, "Level");
			foreach (var method in buttons)
			{
				var b = Button(Obj(row, "Btn" + method.Substring(7)), r, method).gameObject;
				if (method == "OnClickAdd") r.btnAdd = b;
				if (method == "OnClickFavorite") r.btnFavorite = b;
				if (method == "OnClickUnfavorite") r.btnUnfavorite = b;
			}
		});
	}

	/// <summary>The scene "load_FriendFarm": the season loading panel while LoadingFriendFarm asks for the friend's farm.</summary>
	static void LoadFriendFarm()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		foreach (var part in new[] { "Backboard", "TipBG" }) Add<Image>("UI/SeasonTransferPanel/" + part);
		Add<Slider>("UI/SeasonTransferPanel/Slider");
		foreach (var part in new[] { "contents", "percent", "tip_contents" }) Add<Text>("UI/SeasonTransferPanel/" + part);
		Add<LoadingFriendFarm>("UI").loading = Add<ui_SeasonLoading>("UI/SeasonTransferPanel");
	}

	/// <summary>The scene "friendFarm": the friend's builds (the prefabs the town's farm holds), the friend's HUD and the message box.</summary>
	static void FriendFarm()
	{
		var fm = Add<FriendManager>("FriendManager");
		Add<Camera>("FriendManager/Camera").tag = "MainCamera";
		fm._BuildingCtrl = Add<CtrlBuilding>("FriendManager/Builds");
		fm._BuildingCtrl.build = Resources.LoadAll<GameObject>("Builds");
		fm._BuildingCtrl.deco = Resources.LoadAll<GameObject>("Decos");

		var ui = Add<UI_Manager>("UI");
		var hud = Add<UI_Default_Friend>("UI/Default_Friend");
		hud.prevFriend = Add<Image>(Button(Obj("UI/Default_Friend/Prev"), hud, "OnClickPrev").gameObject, "Face");
		hud.nextFriend = Add<Image>(Button(Obj("UI/Default_Friend/Next"), hud, "OnClickNext").gameObject, "Face");
		Button(Obj("UI/Default_Friend/BtnReturn"), hud, "OnClickReturn");
		Button(Obj("UI/Default_Friend/BtnMenu"), hud, "OnClickMenu");
		var profile = Add<ui_FriendProfile>("UI/Default_Friend/Profile");
		Add<Text>("UI/Default_Friend/Profile/FriendName");
		profile.imgFace = Add<Image>("UI/Default_Friend/Profile/Face");
		Add<Image>("UI/Default_Friend/Profile/Level/Num1");
		Add<Image>("UI/Default_Friend/Profile/Level/Num2");
		profile.Num = new Sprite[10];
		for (var i = 0; i < 10; i++) profile.Num[i] = new Sprite { name = "num_" + i };

		ui.FriendPanel = Obj("UI/AllPanel_Friend");
		FriendPanel(ui.FriendPanel);
		ui.FriendPanel.SetActive(false);

		ui.MsgBoxUI = Obj("UI/MsgBox");
		var memo = Add<UpdateTextNumber>("UI/MsgBox/TextMemo");
		memo._type = TownUI_TextType.MsgBoxMemo;
		memo._text = Add<Text>("UI/MsgBox/TextMemo");
		Button(Obj("UI/MsgBox/BtnYes"), ui, "MessageBox_Yes");
		ui.MsgBoxBtnNo = Button(Obj("UI/MsgBox/BtnNo"), ui, "MessageBox_No").gameObject;
		ui.MsgBoxUI.SetActive(false);
	}
}
