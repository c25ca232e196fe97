// Quests (J20): the quest board, list, detail, reward box, Complete_Quest and TimeCoast_Mission, the missions the farm
// jobs report, rewards by id, the new-quest marks; the tutorial for a new user (J37).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class QuestsTests
{
	/// <summary>
	/// List and Detail both hang under Panels; List ends in "/" so a quest id appended to it names
	/// that quest's row on the board.
	/// </summary>
	const string Panels = "SceneManager/UI/Panel_Town/", List = Panels + "AllPanel_Quest/Scroll/Content/", Detail = Panels + "AllPanel_QuestDetail/";
	/// <summary>
	/// Logs in the same way as Play.InTown, built from Panels. It ends in "wait 1" with no newline,
	/// so whatever follows must begin with "\n", as Board does.
	/// </summary>
	const string LogIn = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin\nwait 10\ntap "
		+ Panels + "StartNotice/BtnClose\nwait 2\ntap " + Panels + "AttendancePanel/Button\nwait 1";
	/// <summary>
	/// Starts with a newline so it can be appended straight after LogIn or any command string, and
	/// waits a second for the board panel to open.
	/// </summary>
	const string Board = "\ntap SceneManager/Scene_Town/GameObjects/QuestBoard/Canvas/BtnQuest\nwait 1";
	/// <summary>
	/// How the screen dump prints the town's new-quest mark; its presence or absence is what the
	/// tests check.
	/// </summary>
	const string Badge = "NewQuestMark <new_quest>";

	/// <summary>
	/// Keeps only the text from the last "== " marker on, so an assertion sees the latest block and
	/// not everything the commands printed before it. The output must contain "== ", or Substring
	/// gets -1 and throws.
	/// </summary>
	static string Shown(string output) { return output.Substring(output.LastIndexOf("== ")); }
	/// <summary>
	/// Reads a reply file unchanged from the default server data folder; the tests edit this text
	/// before writing it into their own folder.
	/// </summary>
	static string Data(string file) { return File.ReadAllText(Path.Combine(GameServer.DefaultData, file)); }

	/// <summary>A quest row of Base_QuestInfo: missions (type, id, count) and rewards (id, count), three of each at most.</summary>
	static string Quest(string id, (int type, string item, int count)[] missions, params (string item, int count)[] rewards)
	{
		// Every quest built here gets the same Fros id and an end date of "0"; only the id,
		// missions and rewards vary.
		var row = "\"Quest_ID\":\"" + id + "\",\"Quest_Fros_ID\":\"100024000\",\"Quest_End_Date\":\"0\"";
		// Always writes three slots, filling missing missions with (0, "0", 0) and missing rewards
		// with ("0", 0); entries past the third are ignored. For example, Quest("A", [(1, "X",
		// 2)], ("R", 5)) gives Mission_Type1 1, Mission_ID1 X, Complete_Value1 2, Reward_ID1 R and
		// Reward_Count1 5, with slots 2 and 3 all zero.
		for (var i = 0; i < 3; i++)
		{
			(int type, string item, int count) m = i < missions.Length ? missions[i] : (0, "0", 0);
			(string item, int count) r = i < rewards.Length ? rewards[i] : ("0", 0);
			// Each slot's Quest_Complete_Cost is fixed at "3", whatever the mission.
			row += $",\"Quest_Mission_Type{i + 1}\":\"{m.type}\",\"Quest_Mission_ID{i + 1}\":\"{m.item}\",\"Quest_Complete_Value{i + 1}\":\"{m.count}\",\"Quest_Complete_Cost{i + 1}\":\"3\""
				+ $",\"Quest_Reward_ID{i + 1}\":\"{r.item}\",\"Quest_Reward_Count{i + 1}\":\"{r.count}\"";
		}
		// Returns a single object; callers join several under "Row0", "Row1" and so on to make a
		// Base_QuestInfo reply.
		return "{" + row + "}";
	}

	/// <summary>GetUserInfo with the user's quests: (quest id, [(complete, perform)] per mission), edited further by edit.</summary>
	static string UserQuests(Action<JsonObject> edit, params (string id, (int complete, int perform)[] missions)[] quests)
	{
		// Starts from the default GetUserInfo reply. User_Quest_Info is then replaced whole, so
		// the default user's own quests are dropped.
		var user = JsonNode.Parse(Data("GetUserInfo.top.json")).AsObject();
		var rows = new JsonObject();
		for (var n = 0; n < quests.Length; n++)
		{
			// Row keys count from 0 while SlotNo counts from 1. Quest_Check always starts at "0".
			var row = new JsonObject { ["SlotNo"] = (n + 1).ToString(), ["Quest_ID"] = quests[n].id, ["Quest_Check"] = "0" };
			for (var i = 0; i < 3; i++)
			{
				// For ("100030001", [(2, 1), (6, 0)]) this writes Complete_Value1 2,
				// Perform_Value1 1, Complete_Value2 6 and Perform_Value2 0, with slot 3 zero. A
				// mission counts as done once perform reaches complete, as the next tests show.
				row["Quest_Complete_Value" + (i + 1)] = (i < quests[n].missions.Length ? quests[n].missions[i].complete : 0).ToString();
				row["Quest_Perform_Value" + (i + 1)] = (i < quests[n].missions.Length ? quests[n].missions[i].perform : 0).ToString();
			}
			rows["Row" + n] = row;
		}
		user["User_Quest_Info"] = rows;
		// Runs after the quest rows are set, so the edit can change any part of the reply, quests
		// included; a null edit leaves the reply as built.
		edit?.Invoke(user);
		return user.ToJsonString();
	}

	[Fact]
	public void J20_the_board_lists_the_quests_a_quest_shows_its_missions_and_a_finished_one_pays_through_Complete_Quest()
	{
		using var play = new Play();
		// Uses the shipped data: the board must show the town badge and both quests with their new
		// marks.
		var list = play.Do(LogIn + Board + "\nscreen");
		Assert.Contains(Badge, list);
		Assert.Contains("100030001 [button]\n              Title \"첫 수확\"\n              Fros <100024000>\n              NewMark <quest_new>\n              Mission1\n                Image <100003000>", list);
		Assert.Contains("100030002 [button]\n              Title \"간식 시간\"", list);

		var detail = play.Do("tap " + List + "100030001\nwait 1\nscreen");
		Assert.Contains("Story \"밀 좀 구해다 줄래요?\"", detail);
		// Mission 1 of the first quest stands at 1 of 3 and offers an instant finish for 3 gems,
		// so no complete button may be shown yet.
		Assert.Contains("Content \"밀 3개 수확\"\n            Achievement \"1 / 3\"\n            Object <100003000>\n            BtnCash [button]\n              Text \"3\"", detail);
		Assert.Contains("Reward1\n            Image <100005950>\n            Count \"100\"\n          Reward2\n            Image <100005953>\n            Count \"10\"", detail);
		Assert.DoesNotContain("BtnComplete", detail);

		// Pays the instant finish in the gem message box. The gems drop from 50 to 47 (3 spent),
		// the mission reads 3 / 3, and the request names only the quest and the mission number.
		var paid = play.Do("tap " + Detail + "Missions/Mission1/BtnCash\ntap " + Panels + "MsgBox/Backboard/Cash/BtnYes\nwait 1\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"Quest_ID\":\"100030001\",\"Mission_Number\":1,\"Ver\":100}", play.Payload("TimeCoast_Mission"));
		Assert.Contains("Achievement \"3 / 3\"\n            Object <100003000>\n            CheckMark <check>\n            BtnToolTip [button]", paid);
		Assert.Contains("Cash\n            Text \"47\"", paid);

		// The complete button exists only now that every mission is done, so tapping it opens the
		// reward box listing both rewards.
		var box = play.Do("tap " + Detail + "BtnComplete\nwait 1\nscreen");
		Assert.Contains("QuestRewardMsgBox\n        Reward1\n          Image <100005950>\n          Count \"100\"\n        Reward2\n          Image <100005953>\n          Count \"10\"", box);
		// Confirming the box sends Complete_Quest. The paid quest leaves the board, the next one
		// appears marked new, and the coins and gems are reloaded through GetUserMiniInfo.
		var after = play.Do("tap " + Panels + "QuestRewardMsgBox/BtnOk\nwait 3\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"Quest_ID\":\"100030001\",\"Ver\":100}", play.Payload("Complete_Quest"));
		Assert.DoesNotContain("100030001", Shown(after));
		Assert.Contains("100030003 [button]\n              Title \"새 밭\"\n              Fros <100024000>\n              NewMark <quest_new>", after);
		Assert.Contains(play.Server.Requests, r => r.Key == "GetUserMiniInfo");
	}

	[Fact]
	public void Rewards_go_by_id_to_coins_exp_and_a_level_up_items_that_count_for_other_quests_gems_and_hearts()
	{
		// The first and third quests have their single mission already done (1 of 1); the second
		// still needs 7 of item 100003000 and starts with none performed.
		var quests = "{\"Row0\":" + Quest("100030001", new[] { (1, "100003000", 1) }, ("100005950", 100), ("100005953", 100), ("100003000", 2))
			+ ",\"Row1\":" + Quest("100030002", new[] { (3, "100003000", 7) }, ("100005952", 5))
			+ ",\"Row2\":" + Quest("100030003", new[] { (1, "100003000", 1) }, ("100005951", 1)) + "}";
		// Complete_Quest answers with an empty After_Quest and GetUserMiniInfo with "{}", so the
		// balances seen afterwards come from the game's own handling of the rewards.
		using var play = new Play(ServerData.With(("Base_QuestInfo.json", quests), ("Complete_Quest.json", "{\"Quest_ID\":\"$Quest_ID\",\"After_Quest\":{}}"),
			("GetUserMiniInfo.json", "{}"), ("GetUserInfo.top.json", UserQuests(null, ("100030001", new[] { (1, 1) }), ("100030002", new[] { (7, 0) }), ("100030003", new[] { (1, 1) })))));
		var list = play.Do(LogIn + Board + "\nscreen");
		Assert.Contains("100030001 [button]\n              Title \"첫 수확\"\n              Fros <100024000>\n              CompleteMark <quest_complete>", list);
		Assert.Contains("100030002 [button]\n              Title \"간식 시간\"\n              Fros <100024000>\n              NewMark", list);

		// The row of a finished quest opens the reward box directly, without the detail panel.
		var box = play.Do("tap " + List + "100030001\nwait 1\nscreen");
		Assert.Contains("Reward1\n          Image <100005950>\n          Count \"100\"\n        Reward2\n          Image <100005953>\n          Count \"100\"\n        Reward3\n          Image <100003000>\n          Count \"2\"", box);
		// Reward 100005950 ×100 takes the coins from 5,000 to 5,100. Reward 100005953 ×100 takes
		// Exp from 60 to 160, which triggers Level_UP to level 2. The two units of 100003000 bring
		// the second quest's stock mission up to its count, so that quest turns complete.
		var first = play.Do("tap " + Panels + "QuestRewardMsgBox/BtnOk\nwait 2\nscreen");
		Assert.Contains("Coin\n            Text \"5,100\"", first);
		Assert.Equal("160", DataManager.Instance.User_Info.Exp);
		Assert.Contains("\"Level\":2", play.Payload("Level_UP"));
		Assert.Contains("LevelUp\n        Title \"LEVEL UP!\"", first);
		Assert.Contains("100030002 [button]\n              Title \"간식 시간\"\n              Fros <100024000>\n              CompleteMark <quest_complete>", first);

		// Pays the second quest (100005952 ×5) and the third (100005951 ×1). The gems go from 50
		// to 55 and the hearts to 11.
		var rest = play.Do("tap " + List + "100030002\ntap " + Panels + "QuestRewardMsgBox/BtnOk\nwait 2\ntap " + List + "100030003\ntap " + Panels + "QuestRewardMsgBox/BtnOk\nwait 2\nscreen");
		Assert.Contains("Cash\n            Text \"55\"", rest);
		Assert.Contains("Heart\n            Text \"11\"", rest);
		// With all three quests paid, the board's Content holds no quest row any more.
		Assert.DoesNotContain("Content\n            1000", Shown(rest));
	}

	[Fact]
	public void New_marks_clear_when_seen_and_stay_so_after_a_restart()
	{
		using var play = new Play();
		// Opening one quest's detail clears only that quest's new mark; the unopened quest keeps
		// its own.
		var seen = play.Do(LogIn + Board + "\ntap " + List + "100030001\nwait 1\ntap " + Detail + "BtnClose\nwait 1\nscreen");
		Assert.Contains("Title \"첫 수확\"\n              Fros <100024000>\n              Mission1", seen);
		Assert.Contains("Title \"간식 시간\"\n              Fros <100024001>\n              NewMark <quest_new>", seen);

		// Booting again on the same DataPath keeps the persistent folder and the running server,
		// so the seen marks must survive the restart.
		Program.Boot(play.DataPath);
		var again = play.Do(LogIn + Board + "\nscreen");
		Assert.Contains(Badge, again);
		Assert.Contains("Title \"첫 수확\"\n              Fros <100024000>\n              Mission1", again);
		Assert.Contains("Title \"간식 시간\"\n              Fros <100024001>\n              NewMark <quest_new>", again);

		// Closing the board clears the town badge even though one quest was never opened. After
		// another restart neither the badge nor any NewMark returns, whether checked before or
		// after the board is opened.
		Assert.DoesNotContain(Badge, play.Do("tap " + Panels + "AllPanel_Quest/BtnClose\nwait 1\nscreen"));
		Program.Boot(play.DataPath);
		var last = play.Do(LogIn + "\nscreen" + Board + "\nscreen");
		Assert.DoesNotContain(Badge, last);
		Assert.DoesNotContain("NewMark", last);
	}

	[Fact]
	public void Missions_advance_and_complete_as_the_farm_reports_harvests_production_stock_buildings_and_the_castle()
	{
		// Every mission here stands one step short of its count; the third quest's slot 3 is
		// empty.
		var quests = "{\"Row0\":" + Quest("100030001", new[] { (1, "100003000", 2), (3, "100003000", 6), (11, "0", 1) })
			+ ",\"Row1\":" + Quest("100030002", new[] { (2, "100004001", 1), (3, "100004001", 2) })
			+ ",\"Row2\":" + Quest("100030003", new[] { (5, "100002001", 1), (10, "100002001", 3) }) + "}";
		// Edits the produce fields of User_Inven_Build_Info Row2 before the game loads them,
		// giving that building one unit of 100004001 to collect.
		var user = UserQuests(u => { var f = u["User_Inven_Build_Info"]["Row2"]; f["Build_Produce_State"] = "3"; f["Build_Produce_ID"] = "100004001"; f["Build_Produce_Count"] = "1"; },
			("100030001", new[] { (2, 1), (6, 0), (1, 0) }), ("100030002", new[] { (1, 0), (2, 0) }), ("100030003", new[] { (1, 0), (3, 0) }));
		using var play = new Play(ServerData.With(("Base_QuestInfo.json", quests), ("GetUserInfo.top.json", user), ("Complete_Quest.json", "{\"Quest_ID\":\"$Quest_ID\",\"After_Quest\":{}}")));
		// Before the farm acts, no quest is complete, and closing the board leaves the last screen
		// without the badge.
		var before = play.Do(LogIn + Board + "\nscreen\ntap " + Panels + "AllPanel_Quest/BtnClose\nwait 1\nscreen");
		Assert.DoesNotContain("CompleteMark", before);
		Assert.DoesNotContain(Badge, Shown(before));

		var B = "SceneManager/Scene_Town/GameObjects/Builds/";
		// Taps buildings 1 and 3, places a new 100002001 on building 2's spot, taps the castle,
		// then reopens the board; each action reports progress on a mission.
		var after = play.Do("tap " + B + "1\nwait 1\ntap " + B + "3\nwait 1\nhold " + B + "2 1.5\ntap " + B + "2/UiCanvas/Menu/Add\ntap " + B + "100002001/UiCanvas/Create/Ok\nwait 2\ntap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 2" + Board + "\nscreen");
		Assert.Contains(Badge, after);
		// Each of the three quests is now complete and new again, with both of its first two
		// missions checked.
		foreach (var q in new[] { "100030001", "100030002", "100030003" })
			Assert.Matches(q + @" \[button\]\n +Title .*\n +Fros <100024000>\n +CompleteMark <quest_complete>\n +NewMark <quest_new>\n +Mission1\n +Image <\d+>\n +CheckMark <check>\n +Mission2\n +Image <\d+>\n +CheckMark <check>", Shown(after));
		// The empty mission 3 of the first quest shows image <0>, since its mission id is "0", yet
		// it is still checked.
		Assert.Matches(@"Mission3\n +Image <0>\n +CheckMark <check>", Shown(after));
		// Each reporting request sent along with these actions carries Quest_Check 1.
		Assert.All(new[] { "Harvest_Crops", "Harvest_IP", "Build_Thing", "GetUserWarehouseInfo" }, key => Assert.Contains("\"Quest_Check\":1", play.Payload(key)));
	}

	[Fact]
	public void J37_a_new_user_asks_UpdateTutorial_and_the_arrow_leads_from_a_wheat_field_to_a_snack_factorys_first_snack()
	{
		const string B = "SceneManager/Scene_Town/GameObjects/Builds/", Arrow = "\ntap Canvas_Arrow(Clone)/Arrow\nwait 2";
		// Setting Tutorial_State to "0" makes the user new. The Build_Thing reply has one value
		// replaced.
		var data = ServerData.With(("GetUserInfo.top.json", Data("GetUserInfo.top.json").Replace("\"Tutorial_State\":\"1\"", "\"Tutorial_State\":\"0\"")),
			("Build_Thing.json", Data("Build_Thing.json").Replace("20170315100500", "20170315100000")));
		using var play = new Play(data);
		// Placing the first field starts the tutorial. UpdateTutorial carries only the user id.
		play.Do(LogIn + "\nhold " + B + "2 1.5\ntap " + B + "2/UiCanvas/Menu/Add\ntap " + B + "100002001/UiCanvas/Create/Ok\nwait 2");
		Assert.Equal("{\"User_ID\":\"tester\"}", play.Payload("UpdateTutorial"));
		Assert.True(DataManager.Instance.isActivaeTutorial);
		// The tutorial arrow is placed over field slot 5; each later tap on it moves the tutorial
		// one step on.
		Assert.Contains("5 <field>\n          bottom\n            panel <soil>\n          Canvas_Arrow(Clone)\n            Arrow <tutorial_arrow> [button]", play.Do("wait 1\nscreen"));

		Assert.Contains("CropBuild_Info\n        Name \"밀밭\"", play.Do(Arrow + "\nscreen"));
		// After buying the crop for the field, 125 seconds pass until the crop is ripe and the
		// arrow is shown on it again.
		var ripe = play.Do("tap " + Panels + "CropBuild_Info/BtnBuy\nwait 125\nscreen");
		Assert.Contains("5 <field>\n          Crop3 <crop_100002001_3>\n          CropedEffect <ready>\n          Canvas_Arrow(Clone)", ripe);
		play.Do(Arrow);
		Assert.Contains("\"SlotNo\":5", play.Payload("Harvest_Crops"));

		// Rewrites the test's data folder while the game runs, so that the later Build_Thing reply
		// names slot 6 with Build_Type 2 instead of slot 5 with Build_Type 1.
		File.WriteAllText(Path.Combine(data, "Build_Thing.json"), File.ReadAllText(Path.Combine(data, "Build_Thing.json")).Replace("\"SlotNo\":\"5\",\"Build_Type\":\"1\"", "\"SlotNo\":\"6\",\"Build_Type\":\"2\""));
		// Opens the engineer panel from the bottom menu, orders the factory, drags it 1.28 down
		// and confirms. The new slot 6 must then show its construction with the arrow.
		var built = play.Do("tap " + Panels + "Default/BottomSlideMenu/BtnToggle\nwait 1\ntap " + Panels + "Default/BottomSlideMenu/stUiIcon_Engineer\nwait 2\ntap " + Panels
			+ "AllPanel_Engineer/Right/BtnBuild\ntap " + Panels + "MsgBox/Backboard/Default/BtnYes\nwait 1\ndrag " + B + "100002401 0 -1.28\ntap " + B + "100002401/MenuCreate/Ok\nwait 2\nscreen");
		Assert.Contains("6 <build_100002401>\n          EffectCreator <construction>\n          Canvas_Arrow(Clone)", built);
		play.Do(Arrow);
		Assert.Equal("{\"SlotNo\":6,\"Ver\":100,\"User_ID\":\"tester\",\"Build_ID\":\"100002401\"}", play.Payload("Finish_Build"));
		// After Finish_Build, the next arrow opens the snack factory. Making one snack takes under
		// 200 seconds, and collecting it through the arrow sends Harvest_IP and ends the tutorial.
		Assert.Contains("AllPanel_Factory\n        Title \"과자 공장\"", play.Do(Arrow + "\nscreen"));
		var made = play.Do("tap " + Panels + "AllPanel_Factory/Preview/BtnMake\nwait 200\nscreen");
		Assert.Contains("6 <build_100002401>\n          EffectComplete <ready>", made);
		play.Do(Arrow);
		Assert.Contains("\"SlotNo\":6", play.Payload("Harvest_IP"));
		Assert.False(DataManager.Instance.isActivaeTutorial);
	}

	[Fact]
	public void Too_few_gems_refuse_the_instant_finish_and_a_Complete_Quest_error_keeps_the_quest_unpaid()
	{
		// Two gems are one fewer than the 3 that an instant finish costs. The first quest is
		// already complete (3 of 3) and the second is untouched.
		var user = UserQuests(u => u["User_Info"]["Row0"]["Cash"] = "2", ("100030001", new[] { (3, 3) }), ("100030002", new[] { (1, 0) }));
		// Every Complete_Quest request is answered with an error.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", user), ("Complete_Quest.json", "{\"Error\":\"1\"}")));
		// With too few gems, the instant finish shows a refusal and never reaches the server.
		var refused = play.Do(LogIn + Board + "\ntap " + List + "100030002\nwait 1\ntap " + Detail + "Missions/Mission1/BtnCash\nwait 1\nscreen");
		Assert.Contains("TextMemo \"보석이 부족합니다.\"", refused);
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "TimeCoast_Mission");

		// Paying the finished quest sends Complete_Quest, but after the error the quest stays
		// listed as complete, the coins stay 5,000 and Exp stays 60.
		var kept = play.Do("tap " + Panels + "MsgBox/Backboard/OneBtn/BtnYes\nwait 1\ntap " + Detail + "BtnClose\nwait 1\ntap " + List + "100030001\ntap " + Panels + "QuestRewardMsgBox/BtnOk\nwait 2\nscreen");
		Assert.Contains("100030001", play.Payload("Complete_Quest"));
		Assert.Contains("100030001 [button]\n              Title \"첫 수확\"\n              Fros <100024000>\n              CompleteMark <quest_complete>", kept);
		Assert.Contains("Coin\n            Text \"5,000\"", kept);
		Assert.Equal("60", DataManager.Instance.User_Info.Exp);
	}
}
