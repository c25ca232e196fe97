// The town (scene "run"): entering it (J8), exp and level-up (J21), attendance (J24), notices and
// compensation (J25), seasons (J33), fatigue and buffs (J35), and the SceneManager rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using StandIn;
using UnityEngine;
using Xunit;

public class TownTests
{
	/// <summary>
	/// A script for Play.Do with one command per line: get past the splash, choose the login
	/// button, type the test ID and password, submit, then wait three seconds, which J8 shows is
	/// enough to reach the "run" scene.
	/// </summary>
	const string LogIn = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin\nwait 3";
	/// <summary>
	/// Path prefix shared by every town panel, so taps and assertions can name a panel by its short
	/// path.
	/// </summary>
	const string Panels = "SceneManager/UI/Panel_Town/";
	/// <summary>Log in, close the start notice, then the attendance board that follows it.</summary>
	const string InTown = LogIn + "\ntap " + Panels + "StartNotice/BtnClose\nwait 2\ntap " + Panels + "AttendancePanel/Button\nwait 1";

	/// <summary>The default GetUserInfo reply, edited.</summary>
	static string UserInfo(Action<JsonObject> edit)
	{
		// The default reply is parsed as a mutable JsonObject, so the caller's edit changes it in
		// place before it is serialized back into the text that ServerData.With serves.
		var json = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServer.DefaultData, "GetUserInfo.top.json"))).AsObject();
		edit(json);
		return json.ToJsonString();
	}

	/// <summary>
	/// Returns the indexes of active TownUI panels in ascending order; with only the HUD open the
	/// result is [0], and with the attendance board over it the result is [0, 31].
	/// </summary>
	static int[] ActivePanels() { return SceneManager.Instance().TownUI.Select((p, i) => p.activeSelf ? i : -1).Where(i => i >= 0).ToArray(); }

	static int[] Stacks(string itemId)
	{
		// Returns one count per warehouse row holding the item, in list order, so each entry is
		// one stack.
		return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == itemId).Select(w => w.Item_Count).ToArray();
	}

	[Fact]
	public void J8_the_town_opens_with_the_users_farm_money_season_and_checks_the_session()
	{
		using var play = new Play();
		var town = play.Do(LogIn + "\nscreen");
		Assert.Contains("== run ==", town);
		// Each string must match the screen dump exactly, including the newline and the
		// indentation that give an element's nesting depth.
		foreach (var hud in new[] { "Coin\n            Text \"5,000\"", "Cash\n            Text \"50\"", "Heart\n            Text \"10\"", "Text \"30/30\"", "Name \"Tester\"", "Num1 <num_0>\n            Num2 <num_2>", "Exp [slider 0.1]" })
			Assert.Contains(hud, town);
		Assert.Contains("szNotifyTitle \"농장에 오신 것을 환영합니다\"", town);
		var builds = Engine.FindAny("SceneManager/Scene_Town/GameObjects/Builds").transform;
		// Builds and decorations both become "slot:id" strings, so they can be compared with the
		// scene objects, whose name is the slot and whose tag is the id.
		var placed = DataManager.Instance.List_Tbl_User_Inven_Build_Info.Select(b => b.SlotNo + ":" + b.Build_ID).Concat(DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Select(d => d.SlotNo + ":" + d.Item_ID));
		Assert.Contains("3:100002401", placed);
		Assert.Contains("8:100006000", placed);
		// Both sides are sorted, so spawn order does not matter, and the tag filter on "1000"
		// leaves out Builds children that are not placed items.
		Assert.Equal(placed.OrderBy(p => p), Enumerable.Range(0, builds.childCount).Select(i => builds.GetChild(i)).Where(t => t.tag.StartsWith("1000")).Select(t => t.name + ":" + t.tag).OrderBy(p => p));
		Assert.Equal(ChunkModifier.Seasons.spring, GameObject.Find("MapTiles").GetComponent<ChunkModifier>().currSeason);
		Assert.Equal("SpringTiles", GameObject.Find("MapTiles/Default").GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0].mainTexture.name);
		Assert.Equal("Farm_main_spring", SoundManager.Instance.MainAudio.clip.name);

		// The session check has not run right after login but has run within 61 seconds, and its
		// body starts with the user, the OTP and the game number.
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Check_OTP");
		play.Do("wait 61");
		Assert.Contains(play.Server.Requests, r => r.Key == "Check_OTP" && r.Value.StartsWith("{\"User_ID\":\"tester\",\"OTP\":\"123456\",\"Game_no\":1"));
		// The default Check_OTP reply carries no error, so the periodic check leaves the game
		// running.
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void J8_a_pinch_zooms_the_town_camera_and_selects_no_building()
	{
		using var play = new Play();
		const string Field = "SceneManager/Scene_Town/GameObjects/Builds/2";
		var zoomed = play.Do(InTown + "\npinch " + Field + " 1.5\nwait 1\nscreen");
		// The third argument sets the precision to three decimal places, which allows for float
		// rounding of the orthographic size.
		Assert.Equal(4f, Camera.main.orthographicSize, 3);
		// The pinch starts on a crop field but must not open that field's info panel, while the
		// plain tap on the same field at the end does open it.
		Assert.DoesNotContain("CropBuild_Info", zoomed);
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());
		play.Do("pinch " + Field + " 0.5");
		Assert.Equal(5f, Camera.main.orthographicSize, 3);
		Assert.Contains("CropBuild_Info", play.Do("tap " + Field + "\nwait 1\nscreen"));
	}

	[Fact]
	public void J8_a_session_check_error_stops_and_quits_the_game()
	{
		// Replacing only the Check_OTP reply with an error body keeps login unchanged, so the
		// failure shows up only at the first session check.
		using var play = new Play(ServerData.With(("Check_OTP.json", "{\"Error\":\"0\"}")));
		play.Do(LogIn);
		Assert.False(Engine.QuitRequested);
		Assert.Contains("SystemMessage:  다른 기기에서 접속하여 게임을 종료합니다.", play.Do("wait 61"));
		Assert.True(Engine.QuitRequested);
		// A time scale of zero also stops the game, in addition to the quit request.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void J21_exp_moves_the_exp_bar_and_a_level_up_shows_its_panel_and_sends_Level_UP()
	{
		// Harvest-all answers with a total exp of 160 and a gain of 100, which is enough for a
		// level-up in this data.
		using var play = new Play(ServerData.With(("All_Harvest.json", "{\"Harvest\":{},\"Exp\":\"160\",\"AddExp\":\"100\"}")));
		Assert.Contains("Exp [slider 0.1]", play.Do(InTown + "\nscreen"));
		var levelUp = play.Do("tap " + Panels + "Default/SlideMenu/BtnAllGet\nwait 1\nscreen");
		// The Level_UP request and the panel's "3" are separate values, and both are asserted as
		// they are.
		Assert.Contains(play.Server.Requests, r => r.Key == "Level_UP" && r.Value.Contains("\"Level\":2"));
		Assert.Contains("Text \"exp +100\"", levelUp);
		Assert.Contains("Num2 <num_3>", levelUp);
		Assert.Contains("LevelUp\n        Title \"LEVEL UP!\"", levelUp);
		// The panel shows the new level, the fatigue cap and each unlocked item with its count, in
		// this order, before the OK button.
		Assert.Contains("Level \"3\"\n        MaxFatigue \"35\"\n        Unlocks\n          Unlock0\n            Icon <100006002>\n            Count \"1\"\n          Unlock1\n            Icon <100005950>\n            Count \"300\"\n        BtnOk", levelUp);
		// This log line would appear if the level-up panel were opened without an Init receiver.
		Assert.DoesNotContain("SendMessage Init has no receiver", levelUp);
		var after = play.Do("tap " + Panels + "LevelUp/BtnOk\nwait 1\nscreen");
		Assert.DoesNotContain("LEVEL UP!", after);
		// After the panel closes, the exp bar is redrawn against the new level, so it drops from
		// 0.1 to 0.05.
		Assert.Contains("Exp [slider 0.05]", after);
	}

	[Fact]
	public void J24_the_attendance_board_is_filled_from_Check_Attendance_and_shown_the_first_time()
	{
		using var play = new Play();
		play.Do(LogIn);
		// Attendance is not requested at login; it is requested only when the start notice is
		// closed.
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Check_Attendance");
		var board = play.Do("tap " + Panels + "StartNotice/BtnClose\nwait 2\nscreen");
		Assert.Contains(play.Server.Requests, r => r.Key == "Check_Attendance" && r.Value == "{\"User_ID\":\"tester\"}");
		// Day slots are numbered from 0, and a stamp marks the days already checked.
		Assert.Contains("day_0\n          contents <100005950>\n          dayribbon\n            text \"1일차\"\n          count\n            text \"100개\"\n          Success_Mark <stamp>", board);
		Assert.Contains("day_7\n          contents <100005952>\n          dayribbon\n            text \"보너스\"", board);
		Assert.Contains("기간: 2017년 03월 15일 00:00 ~ 2017년 03월 21일 00:00", board);
		// The board's own button closes it, and the town's AttendanceBtn opens it again later.
		Assert.DoesNotContain("AttendancePanel", play.Do("tap " + Panels + "AttendancePanel/Button\nwait 1\nscreen"));
		Assert.Contains("AttendancePanel", play.Do("tap SceneManager/UI/AttendanceBtn\nwait 1\nscreen"));
	}

	[Fact]
	public void J25_the_compensation_is_confirmed_then_the_start_notice_can_be_hidden_for_today()
	{
		// The reward reply gives 1000 coins and 10 cash, and the mini-info reply carries the new
		// totals of 5000 + 1000 = 6000 coins and 50 + 10 = 60 cash.
		using var play = new Play(ServerData.With(("GetUserRewardInfo.json", "{\"Coin_now\":\"5000\",\"Cash_now\":\"50\",\"Coin_plus\":\"1000\",\"Cash_plus\":\"10\"}"),
			("GetUserMiniInfo.json", "{\"Coin\":\"6000\",\"Cash\":\"60\",\"Heart\":\"10\"}")));
		var reward = play.Do(LogIn + "\nwait 2\nscreen");
		Assert.Contains("szCoinPlus_Compensation \"1000\"\n        szCashPlus_Compensation \"10\"", reward);
		// The compensation panel is shown first, and the start notice waits until it is confirmed.
		Assert.DoesNotContain("StartNotice", reward);
		var notice = play.Do("tap " + Panels + "Disposable_Compensation/stUi_Compensation/BtnOkay\nwait 8\nscreen");
		Assert.Contains(play.Server.Requests, r => r.Key == "Confirm_Reward");
		// The HUD takes its coin from the GetUserMiniInfo reply, so it reads 6,000 after the
		// confirmation.
		Assert.Contains("Coin\n            Text \"6,000\"", notice);
		Assert.DoesNotContain("Disposable_Compensation", notice);
		Assert.Contains("szNotifyTitle \"농장에 오신 것을 환영합니다\"", notice);
		// Ticking NotShowToday before closing stores a flag and the day string under keys that end
		// in a notice's number.
		var closed = play.Do("tap " + Panels + "StartNotice/NotShowToday\ntap " + Panels + "StartNotice/BtnClose\nwait 1\nscreen");
		Assert.DoesNotContain("StartNotice", closed);
		Assert.Equal(1, PlayerPrefs.GetInt("NotShowToday_1"));
		Assert.Equal("20170315", PlayerPrefs.GetString("NotShowTodayTime_1"));
	}

	[Fact]
	public void J33_a_new_season_reply_shows_the_season_button_that_changes_the_map()
	{
		// Only the server time is overridden, and after login no season button appears while
		// Check_Season still gives the default answer.
		var data = ServerData.With(("ServerInfo.json", "{\"ServerTime\":\"20170316000500\"}"));
		using var play = new Play(data);
		Assert.DoesNotContain("SeasonTransferBtn", play.Do(LogIn + "\nwait 10\nscreen"));
		// The fake server reads its reply files from this directory, so rewriting the file changes
		// the next Check_Season reply while the test is running.
		File.WriteAllText(Path.Combine(data, "Check_Season.json"), "{\"Season\":\"2\"}");
		Assert.Contains("SeasonTransferBtn <season_summer> [button]", play.Do("wait 10\nscreen"));
		// The material is captured before the tap, so the later assertion shows the texture was
		// swapped on this same material.
		var map = GameObject.Find("MapTiles/Default").GetComponent<tk2dTileMap>().SpriteCollectionInst.materials[0];
		Assert.Equal("SpringTiles", map.mainTexture.name);
		var loading = play.Do("tap SceneManager/UI/SeasonTransferBtn\nwait 1\nscreen");
		Assert.Contains("SeasonTransferPanel\n      Backboard <season_bg_summer>", loading);
		Assert.DoesNotContain("SeasonTransferBtn", loading);
		Assert.Equal("SummerTiles", map.mainTexture.name);
		Assert.Equal("Farm_main_summer", SoundManager.Instance.MainAudio.clip.name);
		// The transfer panel closes by itself within two seconds.
		Assert.DoesNotContain("SeasonTransferPanel", play.Do("wait 2\nscreen"));
	}

	[Fact]
	public void J35_fatigue_regenerates_on_the_clock_and_buff_icons_show_then_expire()
	{
		// Fatigue starts at 20 of 30, a buff has 15 seconds left, and a second MiniPros row is
		// added at slot 2.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", UserInfo(json =>
		{
			json["User_Info"]["Row0"]["Fatigue"] = "20";
			json["User_Info"]["Row0"]["Fatigue_Date"] = "20170315095020";
			json["User_Inven_Buff_Info"] = JsonNode.Parse("{\"Row0\":{\"Buff_ID\":\"100005400\",\"Buff_Use_Start_Time\":\"20170315100000\",\"Buff_Use_Residual_Time\":\"15\"}}");
			json["User_Inven_MiniPros_Info"]["Row1"] = JsonNode.Parse("{\"SlotNo\":\"2\",\"MiniPros_ID\":\"100007002\",\"MiniPros_Have_Count\":\"1\",\"MiniPros_Use_Start_Time\":\"20170315100000\",\"MiniPros_Use_Residual_Time\":\"0\"}");
		}))));
		var town = play.Do(LogIn + "\nscreen");
		Assert.Contains("Text \"20/30\"", town);
		Assert.Matches("Timer\n              Text \"\\d+s\"", town);
		Assert.Contains("Buff0 [button]\n            Icon <FunctionIcon1>", town);
		Assert.Contains("BuffItem(Clone) <100005400>", town);
		Assert.Matches("TimeTag\n              Text \"9m \\d+s\"", play.Do("tap " + Panels + "Default/Buffs/Buff0\nscreen"));
		// Seventeen seconds passes the buff's 15-second remainder, so its clone is gone, and
		// fatigue has gained one point to 21.
		var later = play.Do("wait 17\nscreen");
		Assert.Contains("Text \"21/30\"", later);
		Assert.Matches("Timer\n              Text \"9m 5\\ds\"", later);
		Assert.DoesNotContain("BuffItem(Clone)", later);
	}

	[Fact]
	public void Warehouse_items_stack_by_overlap_count_within_the_warehouse_size_and_drop_from_the_smallest_stack()
	{
		using var play = new Play();
		play.Do(InTown);
		var sm = SceneManager.Instance();
		// The test data already holds a stack of 5 of this crop, so 5 + 150 = 155 fills that stack
		// to 99 and starts a new stack of 56.
		Assert.True(sm.AddInventoryItem("100003000", InventoryItemType.crop, 150));
		Assert.Equal(new[] { 99, 56 }, Stacks("100003000"));
		Assert.True(sm.AddInventoryItem("100005500", InventoryItemType.mp, 200));
		// With no prior stack, 200 splits as 99 + 99 + 2.
		Assert.Equal(new[] { 99, 99, 2 }, Stacks("100005500"));
		var used = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count;
		var free = sm.GetInventoryMaxCount() - used;
		// A count of 99 × free + 1 needs free + 1 stacks, one more than the space left, so the add
		// fails, adds no row and shows the space message.
		Assert.False(sm.AddInventoryItem("100005400", InventoryItemType.mp, 99 * free + 1));
		Assert.Equal(used, DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count);
		Assert.Contains("TextMemo \"창고 공간이 부족합니다.\"", play.Do("screen"));
		// The same count succeeds as event_mp and uses all free + 1 stacks, so this type goes past
		// the warehouse size.
		Assert.True(sm.AddInventoryItem("100005400", InventoryItemType.event_mp, 99 * free + 1));
		Assert.Equal(free + 1, Stacks("100005400").Length);

		Assert.True(sm.DropInventoryItem("100003000", 60));
		// Removing 60 from stacks of 99 and 56 empties the 56-stack and takes 4 from the other,
		// leaving a single stack of 95.
		Assert.Equal(new[] { 95 }, Stacks("100003000"));
		// Asking for more than the 95 held fails and changes no stack, and an item not held fails
		// as well.
		Assert.False(sm.DropInventoryItem("100003000", 96));
		Assert.Equal(new[] { 95 }, Stacks("100003000"));
		Assert.False(sm.DropInventoryItem("100009999", 1));
	}

	[Fact]
	public void DrawGUI_shows_one_panel_over_the_HUD_and_a_message_box_returns_to_the_panel_under_it()
	{
		using var play = new Play();
		play.Do(InTown);
		var sm = SceneManager.Instance();
		Assert.Equal(new[] { 0 }, ActivePanels());
		Assert.True(sm.isTownObjectActionEnable());
		sm.DrawGUI(SceneUI.Town_Attendance);
		// Opening a panel keeps the HUD at index 0 and disables taps on town objects while the
		// panel is open.
		Assert.Equal(new[] { 0, 31 }, ActivePanels());
		Assert.False(sm.isTownObjectActionEnable());
		// Loading leaves the current GUI unchanged.
		sm.DrawGUI(SceneUI.Loading);
		Assert.Equal(SceneUI.Town_Attendance, sm.GetNowGUI());
		sm.DrawGUI(SceneUI.LevelUp);
		// Opening LevelUp replaces the attendance panel, so at most one panel sits over the HUD.
		Assert.Equal(new[] { 0, 7 }, ActivePanels());

		sm.MessageBox("memo");
		Assert.Equal(SceneUI.MsgBox, sm.GetNowGUI());
		Assert.Contains("TextMemo \"memo\"\n          OneBtn\n            BtnYes [button]", play.Do("screen"));
		play.Do("tap " + Panels + "MsgBox/Backboard/OneBtn/BtnYes\nwait 1");
		// Closing the message box restores the panel that was under it, both in the active list
		// and in GetNowGUI.
		Assert.Equal(new[] { 0, 7 }, ActivePanels());
		Assert.Equal(SceneUI.LevelUp, sm.GetNowGUI());
		play.Do("tap " + Panels + "LevelUp/BtnOk\nwait 1");
		Assert.Equal(new[] { 0 }, ActivePanels());
		Assert.Equal(SceneUI.Town_Default, sm.GetNowGUI());
	}

	[Fact]
	public void A_refused_compensation_goes_to_the_notices_which_are_skipped_today_shown_again_later_and_forgotten_when_unlicensed()
	{
		var notices = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServer.DefaultData, "NoticeInfo.json"))).AsObject();
		// The clone becomes a second notice with number 2 and Notice_Print 0, used at the end of
		// this test.
		var second = notices["Row0"].DeepClone();
		second["Notice_Seq"] = "2";
		second["Notice_Print"] = "0";
		notices["Row1"] = second;
		// A Confirm_Reward reply of "0" refuses the compensation.
		using var play = new Play(ServerData.With(("NoticeInfo.json", notices.ToJsonString()), ("Confirm_Reward.json", "0"),
			("GetUserRewardInfo.json", "{\"Coin_now\":\"0\",\"Cash_now\":\"0\",\"Coin_plus\":\"100\",\"Cash_plus\":\"0\"}")));
		play.Do(LogIn + "\nwait 2\ntap " + Panels + "Disposable_Compensation/stUi_Compensation/BtnOkay\nwait 1");
		// After the refusal no mini-info refresh is requested, isBosang stays false, and the start
		// notice (panel 18) opens.
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "GetUserMiniInfo");
		Assert.False(DataManager.Instance.isBosang);
		Assert.Equal(new[] { 0, 18 }, ActivePanels());

		var sm = SceneManager.Instance();
		play.Do("tap " + Panels + "StartNotice/NotShowToday\ntap " + Panels + "StartNotice/BtnClose\nwait 3");
		// After "not today", a new call to DrawStartNotice opens nothing.
		sm.DrawStartNotice();
		play.Do("wait 1");
		Assert.DoesNotContain(18, ActivePanels());
		// Setting the stored day back and setting the second notice's flag lets DrawStartNotice
		// show the notice again.
		PlayerPrefs.SetString("NotShowTodayTime_1", "20170314");
		PlayerPrefs.SetInt("NotShowToday_2", 1);
		sm.DrawStartNotice();
		Assert.Contains(18, ActivePanels());
		// The redraw clears the first notice's flag to 0 and deletes the key of the second notice,
		// which has Notice_Print 0.
		Assert.Equal(0, PlayerPrefs.GetInt("NotShowToday_1"));
		Assert.False(PlayerPrefs.HasKey("NotShowToday_2"));
	}
}
