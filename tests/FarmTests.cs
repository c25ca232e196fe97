// The farm (J9-J13): building fields and buildings, planting and producing, harvesting, moving and removing
// buildings and decorations, finishing construction; then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

public class FarmTests
{
	/// <summary>
	/// Path prefixes joined onto every tapped or dragged object. Panels is the town UI, and Box is
	/// the message box backboard, whose Default, Cash and OneBtn children are its variants. B is
	/// the parent of all placed builds and decorations, named by slot number once placed and by
	/// item ID while being placed.
	/// </summary>
	const string Panels = "SceneManager/UI/Panel_Town/", Box = Panels + "MsgBox/Backboard/", B = "SceneManager/Scene_Town/GameObjects/Builds/";
	/// <summary>Log in, close the start notice and the attendance board.</summary>
	/// <summary>Buy a fence in the deco shop and place it where it appears.</summary>
	const string PlaceFence = "\ntap SceneManager/Scene_Town/GameObjects/Shops/ShopDeco\nwait 1\ntap " + Panels + "AllPanel_StoreDeco/Tabs/Tab1\ntap " + Panels
		+ "AllPanel_StoreDeco/List1/Content/100006002/BtnBuy\nwait 1\ntap " + B + "100006002/MenuCreate/Ok\nwait 1";
	/// <summary>
	/// Opens the bottom slide menu with its toggle, then taps the engineer icon; the waits let each
	/// step's panel appear before the next command reaches it.
	/// </summary>
	const string Engineer = "\ntap " + Panels + "Default/BottomSlideMenu/BtnToggle\nwait 1\ntap " + Panels + "Default/BottomSlideMenu/stUiIcon_Engineer\nwait 2";

	/// <summary>A default data file, edited.</summary>
	static (string, string) Data(string file, Action<JsonObject> edit)
	{
		// Reads the default copy from GameServer.DefaultData on each call, so an edit made for one
		// test is never seen by another. The edit runs on the parsed object in place, and the
		// result is re-serialised into the (file name, JSON text) pair passed to ServerData.With.
		var json = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServer.DefaultData, file))).AsObject();
		edit(json);
		return (file, json.ToJsonString());
	}
	/// <summary>The user's build slot, to edit with (field, value) pairs.</summary>
	static void Slot(JsonObject user, int slot, params string[] set)
	{
		// Slots are numbered from 1 while rows are keyed from Row0, so slot 3 edits Row2. set is
		// read as alternating field and value, so it must hold an even count, and every value is
		// stored as a JSON string.
		var row = user["User_Inven_Build_Info"]["Row" + (slot - 1)];
		for (var i = 0; i < set.Length; i += 2) row[set[i]] = set[i + 1];
	}
	/// <summary>The payloads sent under key, without the quest flag (the quests' data decides it).</summary>
	static string[] Sent(Play play, string key) { return play.Server.Requests.Where(r => r.Key == key).Select(r => Regex.Replace(r.Value, "\"Quest_Check\":\"?\\d\"?,", "")).ToArray(); }
	/// <summary>
	/// Sums the counts over every warehouse row with the item ID, so an item spread over several
	/// rows adds up; an item with no rows gives 0.
	/// </summary>
	static int Stock(string id) { return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == id).Sum(w => w.Item_Count); }

	[Fact]
	public void J9_a_factory_from_the_engineer_and_a_field_from_a_fields_menu_are_placed_bought_and_listed()
	{
		// Row0 of the build catalogue gets a buy count of 3 before the server starts, and the
		// engineer panel then shows a gold price of 500.
		using var play = new Play(ServerData.With(Data("BaseBuildInfo.json", j => j["Row0"]["Build_Buy_Count"] = "3")));
		Assert.Contains("Gold\n            Text \"500\"", play.Do(Play.InTown + Engineer + "\nscreen"));
		// Build, then Yes in the confirm box, puts the factory into placing mode. It sits under B
		// by its item ID with a create menu, and the grid overlay shows.
		var placing = play.Do("tap " + Panels + "AllPanel_Engineer/Right/BtnBuild\ntap " + Box + "Default/BtnYes\nwait 1\nscreen");
		Assert.Contains("100002401 <build_100002401>\n          MenuCreate\n            Ok [button]", placing);
		Assert.Contains("GridData <grid>", placing);
		// Drags are relative to the spot where the new build appears, 0:-3.84:0, so a drag of
		// 0,-1.28 lands it on 0:-5.12:0, which both the payload and the object's spot report. Once
		// built it is named by its slot, 5, and tapping it opens its info panel.
		var building = play.Do("drag " + B + "100002401 0 -1.28\ntap " + B + "100002401/MenuCreate/Ok\nwait 1\ntap " + B + "5\nwait 1\nscreen");
		// The engineer route sends Buy_Condition 2, while the field's Add route below sends 1.
		Assert.Matches("\"Buy_Condition\":2,.*\"Build_ID\":\"100002401\",\"Build_Sub_Pos_Map_ID\":\"0:-5.12:0\"", Sent(play, "Build_Thing")[0]);
		Assert.Equal("0:-5.12:0", Play.Spot(B + "5"));
		// Building ends with a refresh of the user's mini info as the last request.
		Assert.Equal("GetUserMiniInfo", play.Server.Requests.Last().Key);
		Assert.Contains("FestBuild_Info\n        Name \"과자 공장\"", building);

		// A 1.5-second hold on field 2 opens its menu. Add spawns a new field under its item ID
		// with a create menu, and Ok confirms it where it appeared, 0:-3.84:0.
		var bought = play.Do("tap " + Panels + "FestBuild_Info/BtnClose\nwait 1\nhold " + B + "2 1.5\ntap " + B + "2/UiCanvas/Menu/Add\ntap " + B + "100002001/UiCanvas/Create/Ok\nwait 1\nscreen");
		Assert.Equal("{\"Buy_Condition\":1,\"Build_Main_Pos_Map_ID\":1,\"Ver\":0,\"User_ID\":\"tester\",\"Build_ID\":\"100002001\",\"Build_Sub_Pos_Map_ID\":\"0:-3.84:0\"}", Sent(play, "Build_Thing")[1]);
		Assert.Contains("5 <field>\n          bottom\n            panel <soil>\n          CreateField <tent>", bought);
		// The new field is also kept in the local build list as slot 5 with Build_State 1, while
		// the screen shows it under its CreateField tent.
		Assert.Contains(DataManager.Instance.List_Tbl_User_Inven_Build_Info, b => b.SlotNo == 5 && b.Build_ID == "100002001" && b.Build_State == 1);
	}

	[Fact]
	public void J10_a_field_is_planted_for_coins_and_grows_on_the_clock_and_the_coop_produces()
	{
		using var play = new Play();
		// Tapping field 2 opens the crop panel, listing a coin price of 10 and a fatigue cost of
		// 1.
		var panel = play.Do(Play.InTown + "\ntap " + B + "2\nwait 1\nscreen");
		Assert.Contains("Icon <icon_coin>\n          Text \"10\"\n        Fatigue\n          Text \"1\"\n          UseFatigue [x]\n        BtnBuy [button]\n          Text \"구매\"", panel);
		var planted = play.Do("tap " + Panels + "CropBuild_Info/BtnBuy\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"Use_Fatigue\":1,\"Ver\":100,\"User_ID\":\"tester\",\"Crop_ID\":\"100003000\",\"Buy_Condition\":\"1\",\"SlotNo\":\"2\"}" }, Sent(play, "Produce_Crops"));
		// Both costs are taken: coins show 4,990, ten below the start, and fatigue shows 29 of 30.
		Assert.Contains("Coin\n            Text \"4,990\"", planted);
		Assert.Contains("Text \"29/30\"", planted);
		Assert.Contains("2 <field>\n          Crop1 <crop_100002001_1>", planted);
		// The crop stage follows the clock alone: after 45 more seconds the field shows stage 2,
		// and after a further 80 it shows stage 3 with the ready effect.
		Assert.Contains("2 <field>\n          Crop2 <crop_100002001_2>", play.Do("wait 45\nscreen"));
		Assert.Contains("2 <field>\n          Crop3 <crop_100002001_3>\n          CropedEffect <ready>", play.Do("wait 80\nscreen"));

		// The coop in slot 4 lists its feed, item 100003000 at count 2. Buying sends
		// Produce_Livestock, then refreshes the warehouse, and the coop gets its working marker.
		var coop = play.Do("tap " + B + "4\nwait 1\nscreen\ntap " + Panels + "CropBuild_Info/BtnBuy\nwait 1\nscreen");
		Assert.Contains("Icon <100003000>\n          Text \"2\"", coop);
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Crop_ID\":\"100003050\",\"Buy_Condition\":\"1\",\"SlotNo\":\"4\",\"Use_Fatigue\":1,\"Ver\":100}" }, Sent(play, "Produce_Livestock"));
		Assert.Equal("GetUserWarehouseInfo", play.Server.Requests.Last().Key);
		Assert.Contains("4 <build_100002025>\n          Set_work <working>", coop);
	}

	[Fact]
	public void J10_feed_the_warehouse_lacks_is_bought_for_gems()
	{
		// The server refuses Produce_Livestock with an error code, and the warehouse reply holds a
		// single unit of the feed item.
		using var play = new Play(ServerData.With(("Produce_Livestock.json", "{\"Error\":\"200000033\"}"),
			("GetUserWarehouseInfo.json", "{\"Row0\":{\"Seq\":\"1\",\"Item_Type\":\"1\",\"Item_ID\":\"100003000\",\"Item_Count\":\"1\",\"Item_State\":\"0\",\"WareHouse_State\":\"0\"}}")));
		var ask = play.Do(Play.InTown + "\ntap " + B + "4\nwait 1\ntap " + Panels + "CropBuild_Info/BtnBuy\nwait 1\nscreen");
		// The coop needs 2 and the warehouse holds 1, so the box offers the missing unit for 1
		// gem.
		Assert.Contains("TextMemo \"밀이(가) 부족합니다. 보석으로 구입하시겠습니까?\"", ask);
		Assert.Contains("TextCash \"1\"", ask);
		play.Do("tap " + Box + "Cash/BtnYes\nwait 1");
		// Items_Buy has three item slots. Only the first carries the item, with count 2 - 1 = 1,
		// and the unused ones are "0" with count 0.
		Assert.Equal(new[] { "{\"Item_Count_1\":1,\"Item_Count_2\":0,\"Item_Count_3\":0,\"Ver\":0,\"User_ID\":\"tester\",\"Item_ID_1\":\"100003000\",\"Item_ID_2\":\"0\",\"Item_ID_3\":\"0\"}" }, Sent(play, "Items_Buy"));
		// After the purchase the client refreshes mini info, then the warehouse, and sends nothing
		// more.
		Assert.Equal(new[] { "Items_Buy", "GetUserMiniInfo", "GetUserWarehouseInfo" }, play.Server.Requests.Select(r => r.Key).SkipWhile(k => k != "Items_Buy"));
	}

	[Fact]
	public void J11_a_ready_field_and_a_done_factory_are_harvested_then_all_at_once_with_exp_and_a_level_up()
	{
		// The factory in slot 3 starts with a finished batch of one unit. The All_Harvest reply
		// carries the new exp total, the exp gained and one harvested field row.
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j => Slot(j, 3, "Build_Produce_State", "3", "Build_Produce_ID", "100004001", "Build_Produce_Count", "1")),
			("All_Harvest.json", "{\"Exp\":\"160\",\"AddExp\":\"98\",\"Harvest\":{\"Row0\":{\"Seq\":\"2\",\"SlotNo\":\"2\",\"Build_ID\":\"100002001\",\"Build_Produce_ID\":\"100003000\",\"Build_Produce_Count\":\"1\"}}}")));
		// A single tap on field 1 sends Harvest_Crops, returns the field to bare soil and shows a
		// +2 exp label and a flying item icon.
		var field = play.Do(Play.InTown + "\ntap " + B + "1\nscreen");
		Assert.Equal(new[] { "{\"SlotNo\":1,\"Ver\":100,\"User_ID\":\"tester\",\"Crop_ID\":\"100003000\"}" }, Sent(play, "Harvest_Crops"));
		Assert.Contains("1 <field>\n          bottom\n            panel <soil>\n          AddExp(Clone)\n            Text \"exp +2\"\n          EF_Fly <100003000>", field);
		Assert.Contains("Text \"밀을(를) 획득했습니다!\"", field);
		// The harvested crop lands in the local warehouse, which then holds 6.
		Assert.Equal(6, Stock("100003000"));

		Assert.Contains("3 <build_100002401>\n          EffectComplete <ready>", field);
		// Tapping the completed factory sends Harvest_IP and adds its one unit, giving a stock of
		// 2.
		play.Do("wait 1\ntap " + B + "3\nwait 1");
		Assert.Equal(new[] { "{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\",\"IP_ID\":\"100004001\"}" }, Sent(play, "Harvest_IP"));
		Assert.Equal(2, Stock("100004001"));

		// The all-get button sends All_Harvest, and the bubble shows its AddExp of 98. The client
		// then sends Level_UP for level 2, shows the level-up panel and later refreshes the
		// warehouse.
		var all = play.Do("tap " + Panels + "Default/SlideMenu/BtnAllGet\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"Level\":2,\"Ver\":100,\"User_ID\":\"tester\"}" }, Sent(play, "Level_UP"));
		Assert.Contains("AllGetBubble\n          Text \"exp +98\"", all);
		Assert.Contains("LevelUp\n        Title \"LEVEL UP!\"", all);
		Assert.Contains("GetUserWarehouseInfo", play.Server.Requests.SkipWhile(r => r.Key != "All_Harvest").Select(r => r.Key));
	}

	[Fact]
	public void A_building_dropped_on_a_taken_spot_is_refused_with_the_message_and_sends_nothing_until_it_leaves()
	{
		using var play = new Play();
		play.Do(Play.InTown + Engineer + "\ntap " + Panels + "AllPanel_Engineer/Right/BtnBuild\ntap " + Box + "Default/BtnYes\nwait 1");
		// The first drag moves the new factory 1.28 left onto a spot another build holds. Ok shows
		// the refusal, leaves the factory in placing mode and sends no Build_Thing.
		var refused = play.Do("drag " + B + "100002401 -1.28 0\ntap " + B + "100002401/MenuCreate/Ok\nwait 1\nscreen");
		Assert.Contains("Text \"이곳에는 설치할 수 없습니다.\"", refused);
		Assert.Contains("100002401 <build_100002401>\n          MenuCreate\n            Ok [button]", refused);
		Assert.Empty(Sent(play, "Build_Thing"));
		// Drags add up from where the build stands: -1.28 + 0.64 = -0.64 across and -3.84 - 0.32 =
		// -4.16 down, so the one Build_Thing sent carries -0.64:-4.16:0.
		play.Do("drag " + B + "100002401 0.64 -0.32\ntap " + B + "100002401/MenuCreate/Ok\nwait 1");
		Assert.Contains("\"Build_Sub_Pos_Map_ID\":\"-0.64:-4.16:0\"", Sent(play, "Build_Thing").Single());
	}

	[Fact]
	public void J12_a_long_press_opens_a_buildings_menu_to_move_it_or_remove_it_after_the_confirm_box()
	{
		using var play = new Play();
		// A 1.5-second hold on field 2 shows its UiCanvas menu with Add, Move and Delete.
		var menu = play.Do(Play.InTown + "\nhold " + B + "2 1.5\nscreen");
		Assert.Contains("UiCanvas\n            Menu\n              Add [button]\n              Move [button]\n              Delete [button]", menu);
		// Move enters move mode, and dragging 1.28 across ends at 2.56:-4.16:0, which Move_Build
		// sends and the object's spot matches. Ok then removes the UiCanvas.
		var moved = play.Do("tap " + B + "2/UiCanvas/Menu/Move\ndrag " + B + "2 1.28 0\ntap " + B + "2/UiCanvas/Move/Ok\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"SlotNo\":2,\"Ver\":100,\"User_ID\":\"tester\",\"Build_Sub_Pos_Map_ID\":\"2.56:-4.16:0\"}" }, Sent(play, "Move_Build"));
		Assert.Equal("2.56:-4.16:0", Play.Spot(B + "2"));
		Assert.DoesNotContain("UiCanvas", moved);

		// The factory's menu sits under MenuSelect rather than UiCanvas, and Delete raises the
		// confirm box naming the build.
		var ask = play.Do("hold " + B + "3 1.5\ntap " + B + "3/MenuSelect/Delete\nscreen");
		Assert.Contains("TextMemo \"과자 공장을(를) 삭제하시겠습니까?\"", ask);
		// Yes sends Remove_Build with only the slot, removes the object and its local build row,
		// and shows a toast.
		var removed = play.Do("tap " + Box + "Default/BtnYes\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\"}" }, Sent(play, "Remove_Build"));
		Assert.DoesNotContain("build_100002401", removed);
		Assert.Contains("Text \"과자 공장을(를) 삭제하였습니다.\"", removed);
		Assert.DoesNotContain(DataManager.Instance.List_Tbl_User_Inven_Build_Info, b => b.SlotNo == 3);
	}

	[Fact]
	public void J12_a_decoration_is_bought_with_hearts_or_given_then_moved_and_removed()
	{
		// CtrlBuilding names builds and decorations by SlotNo under one parent: the tree gets a slot of its own.
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j => j["User_Inven_Deco_Info"]["Row0"]["SlotNo"] = "5")));
		// Buying the fence spends hearts, leaving 8, and sends Deco_Thing with Buy_Condition 3 at
		// the spot where it appeared. It takes slot 6 because slot 5 holds the tree.
		var placed = play.Do(Play.InTown + PlaceFence + "\nscreen");
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Deco_ID\":\"100006002\",\"Buy_Condition\":3,\"Sub_Pos_Map_ID\":\"0:-3.84:0\",\"Ver\":100}" }, Sent(play, "Deco_Thing"));
		Assert.Contains("6 <fence>", placed);
		Assert.Contains("Heart\n            Text \"8\"", placed);

		// Moving the tree in slot 5 by 1.28 across sends Move_Deco with 3.84:-2.56:0, so it stood
		// at 2.56:-2.56:0.
		play.Do("hold " + B + "5 1.5\ntap " + B + "5/MenuSelect/Move\ndrag " + B + "5 1.28 0\ntap " + B + "5/MenuMove/Ok\nwait 1");
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"SlotNo\":5,\"Sub_Pos_Map_ID\":\"3.84:-2.56:0\",\"Ver\":100}" }, Sent(play, "Move_Deco"));
		Assert.Equal("3.84:-2.56:0", Play.Spot(B + "5"));
		// Removing the fence goes through the same confirm box and sends Remove_Deco with slot 6.
		// The toast is logged and no fence remains on screen.
		var removed = play.Do("hold " + B + "6 1.5\ntap " + B + "6/MenuSelect/Delete\ntap " + Box + "Default/BtnYes\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"SlotNo\":6,\"Ver\":100}" }, Sent(play, "Remove_Deco"));
		Assert.Contains("[Log] Toast: 울타리을(를) 삭제하였습니다.", removed);
		Assert.DoesNotContain("fence", removed);

		// A fence taken from the castle inventory's gift box is placed through the same create
		// menu. It sends UsePresentDecoItem instead of Deco_Thing and appears as slot 7.
		var gift = play.Do("tap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 1\ntap " + Panels + "AllPanel_Inventory/Tabs/GiftBox\nwait 1\ntap " + Panels + "AllPanel_Inventory/Gift/Content/100006002\ntap "
			+ Panels + "AllPanel_Inventory/Left/Build/BtnBuild\nwait 1\ntap " + B + "100006002/MenuCreate/Ok\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Item_ID\":\"100006002\",\"SlotNo\":\"5\",\"Sub_Pos_Map_ID\":\"0:-3.84:0\",\"Ver\":100}" }, Sent(play, "UsePresentDecoItem"));
		Assert.Contains("7 <fence>", gift);
	}

	[Fact]
	public void J13_construction_is_finished_for_gems_then_by_a_tap_and_a_growing_crop_is_finished_for_gems()
	{
		// Field 2 is set producing over a two-hour window, and the factory in slot 3 under
		// construction over five minutes, both from the same start.
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j =>
		{
			Slot(j, 2, "Build_Produce_State", "1", "Build_Start_Date", "20170315100000", "Build_End_Date", "20170315120000");
			Slot(j, 3, "Build_State", "1", "Build_Start_Date", "20170315100000", "Build_End_Date", "20170315100500");
		})));
		// Tapping the factory shows about four minutes left and a gem price of 5 to finish.
		var fest = play.Do(Play.InTown + "\ntap " + B + "3\nwait 1\nscreen");
		Assert.Matches("FestBuild_Info\n        Name \"과자 공장\"\n        Time \"4m \\d+s\"\n        BtnBuy \\[button\\]\n          Cash \"5\"", fest);
		Assert.Contains("TextCash \"5\"", play.Do("tap " + Panels + "FestBuild_Info/BtnBuy\nscreen"));
		// Confirming sends TimeCoast_Build for slot 3 and leaves 45 gems. The build then waits in
		// the ready animation state instead of finishing.
		var ready = play.Do("tap " + Box + "Cash/BtnYes\nwait 2\nscreen");
		Assert.Equal(new[] { "{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\"}" }, Sent(play, "TimeCoast_Build"));
		Assert.Contains("Cash\n            Text \"45\"", ready);
		Assert.Equal("fty_createReady", GameObject.Find(B + "3/EffectCreator/bubble").GetComponent<Animator>().stateName);
		// Only a further tap sends Finish_Build; afterwards slot 3 is followed directly by slot 4
		// in the tree, with no construction effect left under it.
		var finished = play.Do("tap " + B + "3\nwait 1\nscreen");
		Assert.Equal(new[] { "{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\",\"Build_ID\":\"100002401\"}" }, Sent(play, "Finish_Build"));
		Assert.Contains("3 <build_100002401>\n        4", finished);

		// The growing field offers an instant finish for 20 gems in place of the planting price.
		var crop = play.Do("tap " + B + "2\nwait 1\nscreen");
		Assert.Contains("Icon <icon_cash>\n          Text \"20\"\n        BtnBuy [button]\n          Text \"바로 완료\"", crop);
		// This sends a second TimeCoast_Build, for slot 2, leaving 45 - 20 = 25 gems, and the
		// field jumps to stage 3 with the ready effect.
		var done = play.Do("tap " + Panels + "CropBuild_Info/BtnBuy\ntap " + Box + "Cash/BtnYes\nwait 2\nscreen");
		Assert.Equal("{\"SlotNo\":2,\"Ver\":100,\"User_ID\":\"tester\"}", Sent(play, "TimeCoast_Build")[1]);
		Assert.Contains("Cash\n            Text \"25\"", done);
		Assert.Contains("2 <field>\n          Crop3 <crop_100002001_3>\n          CropedEffect <ready>", done);
	}

	[Fact]
	public void LoadBuildInit_restores_each_building_from_its_stored_state_and_dates_once()
	{
		// Slot 1 gets build state -1, and slot 2 is under construction with no end date. Slot 3's
		// construction window is already over, and slot 4 becomes a field growing over a
		// 120-second window.
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j =>
		{
			Slot(j, 1, "Build_State", "-1", "Build_Produce_State", "0");
			Slot(j, 2, "Build_State", "1", "Build_Start_Date", "20170315100500", "Build_End_Date", "");
			Slot(j, 3, "Build_State", "1", "Build_Start_Date", "20170315094000", "Build_End_Date", "20170315095000");
			Slot(j, 4, "Build_ID", "100002001", "Build_Type", "1", "Build_Start_Date", "20170315095900", "Build_End_Date", "20170315100100");
		})));
		var town = play.Do(Play.InTown + "\nscreen");
		// Exactly one CropActive in the scene is named 1.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<CropActive>(), c => c.name == "1");
		// Slot 2 has no end date, yet it still loads as a field under its construction tent.
		Assert.Contains("2 <field>\n          bottom\n            panel <soil>\n          CreateField <tent>", town);
		// Slot 3's construction time has passed, so it loads straight into the ready animation
		// state under its construction effect.
		Assert.Contains("3 <build_100002401>\n          EffectCreator <construction>", town);
		Assert.Equal("fty_createReady", GameObject.Find(B + "3/EffectCreator/bubble").GetComponent<Animator>().stateName);
		Assert.Contains("4 <field>\n          Crop2 <crop_100002001_2>", town);
		// A 120-second span gives a mid time 40 seconds after the start, a third of the way, and
		// the clock is already past it, so stage 2 shows.
		Assert.Equal("20170315095940", DataManager.Instance.List_Tbl_User_Inven_Build_Info.First(b => b.SlotNo == 4).Build_Mid_Date);
		// Within 50 more seconds the end passes and the field is ready.
		Assert.Contains("4 <field>\n          Crop3 <crop_100002001_3>\n          CropedEffect <ready>", play.Do("wait 50\nscreen"));
	}

	[Fact]
	public void Harvests_swap_the_crop_under_the_saddle_and_vest_buffs_and_real_items_use_Harvest_Real_IP()
	{
		// The new build IDs get catalogue rows cloned from Row0 under new keys, and the first item
		// row's IP_Category becomes 2.
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j =>
		{
			// Two buffs are active, each with 3600 seconds left from the clock's start.
			j["User_Inven_Buff_Info"] = JsonNode.Parse("{\"Row0\":{\"Buff_ID\":\"100005400\",\"Buff_Use_Start_Time\":\"20170315100000\",\"Buff_Use_Residual_Time\":\"3600\"},\"Row1\":{\"Buff_ID\":\"100005401\",\"Buff_Use_Start_Time\":\"20170315100000\",\"Buff_Use_Residual_Time\":\"3600\"}}");
			// Slots 1 and 2 take other build IDs, with slot 2's production already ended, and slot
			// 3's factory holds one finished unit.
			Slot(j, 1, "Build_ID", "100002009");
			Slot(j, 2, "Build_ID", "100002003", "Build_Produce_State", "1", "Build_Start_Date", "20170315095000", "Build_End_Date", "20170315095200");
			Slot(j, 3, "Build_Produce_State", "3", "Build_Produce_ID", "100004001", "Build_Produce_Count", "1");
		}), Data("BaseBuildInfo.json", j => { foreach (var id in new[] { "100002009", "100002003" }) { var row = j["Row0"].DeepClone(); row["Build_ID"] = id; j["R" + id] = row; } }),
			Data("BaseIPInfo.json", j => j["Row0"]["IP_Category"] = "2")));
		play.Do(Play.InTown + "\ntap " + B + "1\nwait 1\ntap " + B + "2\nwait 1\ntap " + B + "3\nwait 1");
		// Both crop harvests send crop IDs other than 100003000, in the order of the taps.
		Assert.Equal(new[] { "100003101", "100003102" }, Sent(play, "Harvest_Crops").Select(p => JsonNode.Parse(p)["Crop_ID"].ToString()));
		// With category 2, the factory's harvest goes out as Harvest_Real_IP and never as
		// Harvest_IP.
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"IP_ID\":\"100004001\",\"SlotNo\":3,\"Ver\":100}" }, Sent(play, "Harvest_Real_IP"));
		Assert.Empty(Sent(play, "Harvest_IP"));
	}

	[Fact]
	public void Planting_producing_quick_finishing_and_placing_are_refused_without_coins_fatigue_gems_or_hearts()
	{
		using var play = new Play(ServerData.With(Data("GetUserInfo.top.json", j =>
		{
			// The user starts with 5 coins, no gems, 1 heart and no fatigue, so each purchase
			// below runs short of one of them.
			foreach (var (k, v) in new[] { ("Coin", "5"), ("Cash", "0"), ("Heart", "1"), ("Fatigue", "0"), ("Fatigue_Date", "20170315100000") }) j["User_Info"]["Row0"][k] = v;
			Slot(j, 3, "Build_State", "1", "Build_Start_Date", "20170315100000", "Build_End_Date", "20170315100500");
		})));
		// Planting costs 10 coins against 5 held, so a one-button box appears.
		var coin = play.Do(Play.InTown + "\ntap " + B + "2\nwait 1\ntap " + Panels + "CropBuild_Info/BtnBuy\nwait 1\nscreen");
		Assert.Contains("TextMemo \"코인이 부족합니다.\"", coin);
		// The coop's fatigue cost raises a box offering a refill, which No declines.
		var fatigue = play.Do("tap " + Box + "OneBtn/BtnYes\ntap " + Panels + "CropBuild_Info/BtnClose\nwait 1\ntap " + B + "4\nwait 1\ntap " + Panels + "CropBuild_Info/BtnBuy\nscreen");
		Assert.Contains("TextMemo \"피로도가 부족합니다. 피로도를 채우시겠습니까?\"", fatigue);
		// Finishing the factory's construction needs gems, and none are held.
		var gems = play.Do("tap " + Box + "Default/BtnNo\ntap " + Panels + "CropBuild_Info/BtnClose\nwait 1\ntap " + B + "3\nwait 1\ntap " + Panels + "FestBuild_Info/BtnBuy\nwait 1\nscreen");
		Assert.Contains("TextMemo \"보석이 부족합니다.\"", gems);
		// The fence costs more hearts than the one held, so it is not placed.
		var hearts = play.Do("tap " + Box + "OneBtn/BtnYes\ntap " + Panels + "FestBuild_Info/BtnClose\nwait 1" + PlaceFence + "\nscreen");
		Assert.Contains("TextMemo \"하트가 부족합니다.\"", hearts);
		Assert.DoesNotContain("fence", hearts);
		// None of the four spending requests reaches the server during the whole run.
		Assert.Empty(play.Server.Requests.Where(r => new[] { "Produce_Crops", "Produce_Livestock", "TimeCoast_Build", "Deco_Thing" }.Contains(r.Key)));
	}

	[Fact]
	public void The_long_press_menu_opens_only_in_gaming_mode()
	{
		using var play = new Play();
		// While field 2 is in move mode, holds on slot 3 and on field 2 itself open no menu, and
		// only the move bar stays up.
		var moving = play.Do(Play.InTown + "\nhold " + B + "2 1.5\ntap " + B + "2/UiCanvas/Menu/Move\nhold " + B + "3 1.5\nhold " + B + "2 1.5\nscreen");
		Assert.Contains("UiCanvas\n            Move\n              Ok [button]", moving);
		Assert.DoesNotContain("Menu\n              Add", moving);
		Assert.DoesNotContain("MenuSelect", moving);
		// After Cancel a hold opens the menu again, and a plain tap then closes it; the game mode
		// ends as GAMING.
		var menu = play.Do("tap " + B + "2/UiCanvas/Move/Cancel\nwait 1\nhold " + B + "2 1.5\nscreen");
		Assert.Contains("Menu\n              Add [button]", menu);
		Assert.DoesNotContain("UiCanvas", play.Do("tap " + B + "2\nwait 1\nscreen"));
		Assert.Equal(GameModeInfo.GAMING, GameManager.Instance().GameMode);
	}
}
