// The scene "run": the town, with SceneManager, its UI panels, the managers and the HUD.
// TownUI slots (SceneManager/UI/Panel_Town/<name>), by the index SceneManager.DrawGUI uses: see TownPanels.
// The managers: SceneManager, GameManager (child Camera: TouchCamera, CtrlCamera), MapTiles (ChunkModifier,
// Default map, BlockZone), NetworkManager, QuestManager, SoundManager, CtrlFx; the town's objects under
// SceneManager/Scene_Town/GameObjects: Builds (CtrlBuilding, Tower_Bell), Units (CtrlUnit), Zone (CtrlZone),
// ProsesAction (quest Pros 100024000, 100024001), EventGarsalioMan, MapExtra/1..12 (GameManager.exta).
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>TownUI[i]: the panel's object name and its component (null: the game has no script for it, a blank panel).</summary>
	public static readonly (string name, Type type)[] TownPanels =
	{
		("Default", typeof(ui_default)), ("AllPanel_AddCash", typeof(ui_allpanel_chargeShop)), ("AllPanel_Farmer", typeof(ui_Pros_Farmer)),
		("AllPanel_Engineer", typeof(ui_Pros_Engineer)), ("AllPanel_Adventure", typeof(ui_allpanel_adventurer)), ("AllPanel_Dealer", typeof(ui_Pros_Dealer)),
		("MsgBox", typeof(ui_MessageBox_type)), ("LevelUp", typeof(ui_levelup)), ("AllPanel_Option", typeof(ui_option_popup)),
		("AllPanel_StoreDeco", typeof(ui_store_deco)), ("AllPanel_StoreItem", typeof(ui_store_item)), ("AllPanel_Inventory", typeof(ui_allpanel_inventory)),
		("CropBuild_Info", typeof(ui_CropBuild_info)), ("AllPanel_Factory", typeof(ui_allpanel_factory)), ("AllPanel_Transporter", null),
		("Popup_Adventure", typeof(ui_popup_adventure)), ("Popup_Adventure_Pay", typeof(ui_popup_adventure_pay)), ("Popup_Adventure_Reward", typeof(ui_popup_adventure_reward)),
		("StartNotice", typeof(ui_start_notice)), ("AllPanel_Friend", typeof(UI_AllPanel_Friend)), ("AllPanel_Achievement", null),
		("FestBuild_Info", typeof(ui_FestBuild_info)), ("AllPanel_FrosInven", typeof(ui_allpanel_frosinven)), ("Producing_Process", null),
		("Credits", typeof(ui_credits)), ("GarsalioMan_Monster", typeof(ui_wonkiman_monster)), ("Disposable_Compensation", typeof(Disposable_Compensation)),
		("AllPanel_BellTower", typeof(UI_AllPanel_BellTower)), ("ProfileEdit", typeof(ui_profile_edit)), ("GarsalioMan_MsgBox", null),
		("Help", typeof(ui_help)), ("AttendancePanel", typeof(ui_attendance)), ("BuyMapExtra", typeof(ui_buyMapExtra)),
		("Store_Livestock", null), ("AllPanel_Quest", typeof(ui_allpanel_Quest)), ("AllPanel_QuestDetail", typeof(ui_allpanel_QuestDetail)),
		("QuestRewardMsgBox", typeof(QuestRewardMessageBox)),
	};

	/// <summary>
	/// Builds the town: SceneManager and every TownUI panel first, then GameManager, the town's
	/// objects, the tile map, the season art and the managers, and last the HUD and each feature's
	/// Run* builder. Those builders look SceneManager up by name and index TownUI, so they must run
	/// after the panels exist.
	/// </summary>
	static void Run()
	{
		var sm = Add<SceneManager>("SceneManager");
		sm._UI = SceneUI.Town_Default;
		sm.Scene_Town = Obj("SceneManager/Scene_Town");
		var ui = Obj("SceneManager/UI");
		sm.UIPanel_Town = Obj(ui, "Panel_Town");
		// TownUI follows TownPanels entry for entry, so the fixed indexes used elsewhere depend on
		// that table's order: TownUI[32] is BuyMapExtra and TownUI[36] is QuestRewardMsgBox, and
		// inserting an entry would shift them.
		sm.TownUI = new GameObject[TownPanels.Length];
		for (var i = 0; i < TownPanels.Length; i++)
		{
			sm.TownUI[i] = Obj(sm.UIPanel_Town, TownPanels[i].name);
			// Entries with a null type get a bare object and no component.
			if (TownPanels[i].type != null) sm.TownUI[i].AddComponent(TownPanels[i].type);
			// Only TownUI[0], the HUD, starts active; every other panel is hidden.
			if (i > 0) sm.TownUI[i].SetActive(false);
		}
		// The item store panel carries ui_allpanel_store next to its ui_store_item.
		sm.TownUI[10].AddComponent<ui_allpanel_store>();
		sm.textMessage = Add<TextMessage>(ui, "TextMessage");
		sm.textMessage.textMessage = Label(ui, "TextMessage/Text");
		sm.textMessage.gameObject.SetActive(false);
		// The results are unused; these calls are there for the two panel objects themselves, and
		// the tutorial is later placed under Panel_Event.
		Obj(ui, "Panel_Effect"); Obj(ui, "Panel_Event");

		var gm = Add<GameManager>("GameManager");
		gm._SceneMgr = sm;
		gm.GameMode = GameModeInfo.GAMING;
		// The main camera, CtrlCamera and TouchCamera share one object, which SceneManager also
		// knows as TownCamera.
		var cam = Add<Camera>("GameManager/Camera");
		cam.tag = "MainCamera";
		sm.TownCamera = cam.gameObject;
		gm._CameraCtrl = Add<CtrlCamera>("GameManager/Camera");
		gm._CameraCtrl._cam = Add<TouchCamera>("GameManager/Camera");
		var town = Obj("SceneManager/Scene_Town/GameObjects");
		gm._BuildingCtrl = Add<CtrlBuilding>(town, "Builds");
		Obj(town, "Builds/Tower_Bell");
		gm._UnitCtrl = Add<CtrlUnit>(town, "Units");
		gm._ZoneCtrl = Add<CtrlZone>(town, "Zone");
		// The zone controller has one block zone, No1.
		gm._ZoneCtrl.BlockZone = new[] { Add<ActBlock>(town, "Zone/No1") };
		Add<ProsesAction>(town, "ProsesAction");
		// Each of the two quest walkers has an Ani child holding its ProsAniCtrl and Animator, and
		// ObjAni is that child.
		foreach (var pros in new[] { "100024000", "100024001" })
		{
			var walker = Add<ProsMovedCtrl>(town, "ProsesAction/" + pros);
			walker._ctrl = Add<ProsAniCtrl>(town, "ProsesAction/" + pros + "/Ani");
			walker.ObjAni = walker._ctrl.gameObject;
			walker.ObjAni.AddComponent<Animator>();
		}
		gm.stEventGarsalioMan = Add<EventGarsalioMan>(town, "EventGarsalioMan").gameObject;
		gm.stEventToggle = Obj("GameManager/EventImage");
		gm.eventToggle = Add<Toggle>(gm.stEventToggle, "Toggle");
		gm.stEventToggle.SetActive(false);
		// Twelve lots, named MapExtra/1 to MapExtra/12 while stored at exta[0] to exta[11];
		// RunLand later gives each its sprites, collider and buy button.
		gm.exta = new MapExta[12];
		for (var i = 0; i < gm.exta.Length; i++)
		{
			var lot = Obj(town, "MapExtra/" + (i + 1));
			foreach (var part in new[] { "EF_expand_zone", "GridData", "ObjTreeBottom", "Canvas" }) Obj(lot, part);
			// EF_construction is reached only through this slider's path.
			Add<Slider>(lot, "EF_construction/Canvas/Slider");
			gm.exta[i] = lot.AddComponent<MapExta>();
		}

		var map = Add<ChunkModifier>("MapTiles");
		Add<tk2dTileMap>(map.gameObject, "Default");
		Add<tk2dTileMap>(map.gameObject, "BlockZone/Blocks");
		Add<BlockZone>(map.gameObject, "BlockZone");
		var seasons = new[] { "Spring", "Summer", "Autumn", "Winter" };
		// The lambda uses the foreach variable s, which C# gives each iteration afresh, so each
		// season's collection keeps its own texture name even if the callback runs later.
		foreach (var s in seasons)
			Prefab("SpriteCollection/" + s + "Tiles", go =>
			{
				var data = Add<tk2dSpriteCollectionData>(go, "Data");
				data.materials[0].mainTexture.name = s + "Tiles";
				go.AddComponent<tk2dSpriteCollection>().spriteCollection = data;
			});
		// the season art, in the order of ChunkModifier.seasonIcon / ui_SeasonLoading's enums
		for (var i = 0; i < 4; i++)
		{
			// Icons and backgrounds use the order autumn, spring, summer, winter, the tips the
			// order of seasons; index 0, for example, registers season_autumn, season_bg_autumn
			// and season_tip_spring.
			var byIcon = new[] { "autumn", "spring", "summer", "winter" }[i];
			Resources.Register("Textures/GUIs/Seasons/Icons/" + i, new Sprite { name = "season_" + byIcon });
			Resources.Register("Textures/GUIs/Seasons/BG/" + i, new Sprite { name = "season_bg_" + byIcon });
			Resources.Register("Textures/GUIs/Seasons/TipBG/" + i, new Sprite { name = "season_tip_" + seasons[i].ToLower() });
		}
		Add<Image>(ui, "SeasonTransferBtn").gameObject.AddComponent<Button>().gameObject.SetActive(false);
		// The town has its own season-loading panel, with the same parts as load_run's; it starts
		// hidden.
		var loader = Add<ui_SeasonLoading>(ui, "SeasonTransferPanel").gameObject;
		foreach (var part in new[] { "Backboard", "TipBG" }) Add<Image>(loader, part);
		Add<Slider>(loader, "Slider");
		foreach (var part in new[] { "contents", "percent", "tip_contents" }) Label(loader, part);
		loader.SetActive(false);

		var sound = Add<SoundManager>("SoundManager");
		sound.MainAudio = sound.gameObject.AddComponent<AudioSource>();
		sound.FxParent = sound.transform;
		// One background clip per season, by lower-case name, for example Sound/Farm_main_spring.
		foreach (var s in seasons) Resources.Register("Sound/Farm_main_" + s.ToLower(), new AudioClip { name = "Farm_main_" + s.ToLower() });
		Add<CtrlFx>("CtrlFx");
		Add<NetworkManager>("NetworkManager");
		Add<QuestManager>("QuestManager");

		// RunHud must come before the feature builders: RunQuests, for one, finds the bottom menu
		// that RunHud adds.
		RunHud(sm, gm, ui);
		RunTownPanels(sm, ui);

		RunFarm(); RunFactory(); RunWarehouse(); RunShops(); RunQuests(); RunFriends(); RunOptions(); RunAdventure(); RunEvents(); RunLand(); RunCity();
	}

	/// <summary>
	/// Adds a Text at path under root and sets its text, blank unless the caller gives one, such as
	/// the level-up title; most callers keep the Text to fill later.
	/// </summary>
	static Text Label(GameObject root, string path, string text = "")
	{
		var t = Add<Text>(root, path);
		t.text = text;
		return t;
	}

	/// <summary>TownUI[0]: the HUD (ui_default) with the profile, the money and fatigue texts, the buffs and the menus.</summary>
	static void RunHud(SceneManager sm, GameManager gm, GameObject ui)
	{
		var hud = sm.TownUI[0];
		var d = hud.GetComponent<ui_default>();
		d.stSlideMenu = Obj(hud, "SlideMenu");
		d.Jehai = new JehaiInfo { stJehai = Obj(hud, "Jehai"), stIconList = Obj(hud, "Jehai/IconList") };
		d.stAllGetBubble = Obj(hud, "AllGetBubble");
		Label(d.stAllGetBubble, "Text");
		d.stAllGetBubble.SetActive(false);
		Button(Obj(d.stSlideMenu, "BtnAllGet"), d, "BtnAllGet");
		Button(Obj(d.stSlideMenu, "BtnHelp"), d, "OnHelpUI");
		// The real-event button's object is kept on GameManager, not on the HUD.
		gm.stRealIcon = Button(Obj(d.stSlideMenu, "BtnRealEvent"), d, "OnRealEvent").gameObject;
		d.Buff = new BuffIconInfo[3];
		// Three buff slots, Buff0 to Buff2; each button passes its own index to BtnOpenBuffBuble,
		// and every slot starts hidden.
		for (var i = 0; i < d.Buff.Length; i++)
		{
			var b = Obj(hud, "Buffs/Buff" + i);
			Button(b, d, "BtnOpenBuffBuble", i);
			d.Buff[i] = new BuffIconInfo { stObj = b, Icon = Add<Image>(b, "Icon"), stTimeTag = Obj(b, "TimeTag"), szTime = Label(b, "TimeTag/Text"), buff_id = "" };
			b.SetActive(false);
		}

		// Each of the four counters gets an UpdateTextNumber with its type and its own Text; only
		// Coin, Cash and Fatigue get an add button below.
		foreach (var (name, type) in new[] { ("Coin", TownUI_TextType.Coin), ("Cash", TownUI_TextType.Cash), ("Heart", TownUI_TextType.Heart), ("Fatigue", TownUI_TextType.Fatigue) })
		{
			var n = Add<UpdateTextNumber>(hud, "Top/" + name);
			n._type = type;
			n._text = Add<Text>(hud, "Top/" + name + "/Text");
		}
		Button(Obj(hud, "Top/Coin/BtnAdd"), sm, "DrawChargeCoin");
		Button(Obj(hud, "Top/Cash/BtnAdd"), sm, "DrawChargeCash");
		Button(Obj(hud, "Top/Fatigue/BtnAdd"), sm, "DrawFatigueItem");
		// The Fatigue component shares the object of the fatigue counter, with its timer display
		// as a child.
		var fatigue = Add<Fatigue>(hud, "Top/Fatigue");
		fatigue.Displayer = Obj(hud, "Top/Fatigue/Timer");
		fatigue.Display = Label(fatigue.Displayer, "Text");

		var p = Add<ui_profile>(hud, "Profile");
		p.UserName = Label(p.gameObject, "Name");
		p.UserFace = Add<Image>(p.gameObject, "Face");
		Button(p.UserFace.gameObject, sm, "DrawProfileEdit");
		// Two digit images show the level; the ten sprites are named so that Num[i] is num_i.
		p.Level = new ui_LevInfo { LevNum = new[] { Add<Image>(p.gameObject, "Level/Num1"), Add<Image>(p.gameObject, "Level/Num2") } };
		p.Num = new Sprite[10];
		for (var i = 0; i < 10; i++) p.Num[i] = new Sprite { name = "num_" + i };
		p.ExpSlider = new ui_ExpInfo { progress = Add<Slider>(p.gameObject, "Exp"), szPersent = Label(p.gameObject, "Exp/Percent") };
		p.exp_bar = Obj(p.gameObject, "ExpBar");
		p.szExp = Label(p.exp_bar, "Text");
		p.exp_bar.SetActive(false);
		// The experience bar object is itself the button to ButtonDown.
		Button(Obj(p.gameObject, "Exp"), p, "ButtonDown");
		p.BuffsParent = Obj(p.gameObject, "Buffs");
		p.buffItem = Add<Image>(p.gameObject, "BuffItem").gameObject;
		p.buffItem.SetActive(false);

		var bottom = Add<ui_default_bottom>(d.stSlideMenu, "Bottom");
		// The five main buttons pass 0 to 4 in the order Adven, Engineer, Farmer, Dealer,
		// Transporter.
		for (var i = 0; i < 5; i++)
			Button(Obj(bottom.gameObject, new[] { "BtnAdven", "BtnEngineer", "BtnFarmer", "BtnDealer", "BtnTransporter" }[i]), bottom, "SelectMainButton", i);

		var menu = Add<ui_default_bottomMenu>(hud, "BottomSlideMenu");
		// Both the toggle and the close button call btnToggle.
		Button(Obj(menu.gameObject, "BtnToggle"), menu, "btnToggle");
		menu.stSlideCloseBtn = Button(Obj(menu.gameObject, "BtnClose"), menu, "btnToggle").gameObject;
		Button(Obj(menu.gameObject, "BtnFriend"), menu, "BtnIconFriend");
		Button(Obj(menu.gameObject, "BtnOption"), menu, "BtnIconOption");
		// the menu's icons, each wired as in the Inspector (BtnIconFrosInven is empty: its icon opens the MiniPros inventory by number)
		var items = new[] { ("Farmmer", "BtnIconFarmmer"), ("Engineer", "BtnIconEngineer"), ("Dealer", "BtnIconDealer"), ("ItemStore", "BtnIconItemStore"),
			("DecoStore", "BtnIconDecoStore"), ("GoToCity", "BtnIconGoToCity"), ("GarsalioMan", "BtnIconCallGarsalioMan"), ("Quest", "BtnIconQuest"), ("FrosInven", "BtnSelectMenu") };
		menu.stIcons = new GameObject[items.Length];
		for (var i = 0; i < items.Length; i++)
		{
			// Only the ninth icon, FrosInven at index 8, passes an argument, 10; the others pass
			// null. Every icon starts hidden.
			menu.stIcons[i] = Button(Obj(menu.gameObject, "stUiIcon_" + items[i].Item1), menu, items[i].Item2, i == 8 ? (object)10 : null).gameObject;
			menu.stIcons[i].SetActive(false);
		}

		var attendanceBtn = Obj(ui, "AttendanceBtn");
		Label(attendanceBtn, "text");
		var attendance = sm.TownUI[31].GetComponent<ui_attendance>();
		attendance.attendanceBtnObj = attendanceBtn;
		// The attendance button passes its own object to OnClickAttendanceBtn; TownUI[31] already
		// has ui_attendance from the panel loop in Run.
		Button(attendanceBtn, attendance, "OnClickAttendanceBtn", attendanceBtn);
	}

	/// <summary>The content of the panels the town's own jobs open: message box, level-up, notices, compensation, attendance.</summary>
	static void RunTownPanels(SceneManager sm, GameObject ui)
	{
		// The message box has three variants: 0 Default and 1 Cash with yes and no, 2 OneBtn with
		// yes only; every yes goes to SceneManager.MessageBox_Yes and every no to MessageBox_No,
		// so answers are handled on SceneManager, not on the box.
		var box = sm.TownUI[6].GetComponent<ui_MessageBox_type>();
		Label(box.gameObject, "Backboard/TextTitle");
		Label(box.gameObject, "Backboard/TextMemo");
		box.type = new GameObject[3];
		foreach (var (i, kind, buttons) in new[] { (0, "Default", new[] { "BtnYes", "BtnNo" }), (1, "Cash", new[] { "BtnYes", "BtnNo" }), (2, "OneBtn", new[] { "BtnYes" }) })
		{
			box.type[i] = Obj(box.gameObject, "Backboard/" + kind);
			foreach (var b in buttons)
			{
				Label(box.type[i], b + "/Text");
				Button(Obj(box.type[i], b), sm, b == "BtnYes" ? "MessageBox_Yes" : "MessageBox_No");
			}
		}
		// Only the Cash variant has the price text.
		box.szCash = Label(box.type[1], "TextCash");

		var levelUp = sm.TownUI[7].GetComponent<ui_levelup>();
		Label(levelUp.gameObject, "Title", "LEVEL UP!");
		levelUp.szLevel = Label(levelUp.gameObject, "Level");
		levelUp.szMaxFatigue = Label(levelUp.gameObject, "MaxFatigue");
		// Nine unlock slots, Unlock0 to Unlock8, each with an icon and a count.
		levelUp.Unlock = new GameObject[9];
		for (var i = 0; i < levelUp.Unlock.Length; i++)
		{
			levelUp.Unlock[i] = Obj(levelUp.gameObject, "Unlocks/Unlock" + i);
			Add<Image>(levelUp.Unlock[i], "Icon");
			Label(levelUp.Unlock[i], "Count");
		}
		Button(Obj(levelUp.gameObject, "BtnOk"), levelUp, "SetCloseUI");

		var notice = sm.TownUI[18].GetComponent<ui_start_notice>();
		notice.notShowTodayToggle = Add<Toggle>(notice.gameObject, "NotShowToday");
		// Changing the toggle calls OnNotShowToday.
		notice.notShowTodayToggle.onValueChanged.AddPersistentListener(notice, "OnNotShowToday");
		Button(Obj(notice.gameObject, "BtnClose"), notice, "ExitNotice");

		// The compensation panel's OK sits under stUi_Compensation and calls its
		// Disposable_Compensation.
		Button(Obj(sm.TownUI[26], "stUi_Compensation/BtnOkay"), sm.TownUI[26].GetComponent<Disposable_Compensation>(), "BtnOnOkay");

		var board = sm.TownUI[31];
		var attendance = board.GetComponent<ui_attendance>();
		Label(board, "titleribbon/text");
		attendance.confirmBtn = Add<Button>(board, "Button");
		attendance.questionBtn = Add<Button>(board, "questionBtn");
		Label(board, "questionBtn/text");
		Label(board, "questionBtn/question_text").gameObject.SetActive(false);
		attendance.currItemEff = Obj(board, "EF_GoldBox");
		attendance.currItemEff.SetActive(false);
		Label(board, "expirationdate/text");
		Label(board, "help_text/text");
		// The bound is inclusive: eight day slots, day_0 to day_7, each with a stamp mark that has
		// an Animator and the stamp image.
		for (var i = 0; i <= 7; i++)
		{
			var day = Obj(board, "day_" + i);
			Add<Image>(day, "contents");
			Label(day, "dayribbon/text");
			Label(day, "count/text");
			Add<Animator>(day, "Success_Mark").gameObject.AddComponent<Image>().sprite = new Sprite { name = "stamp" };
		}
	}
}
