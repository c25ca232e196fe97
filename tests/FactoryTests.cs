// The factory (J14): the Town_Fty panel (ui_allpanel_factory) of an idle factory, its refusals, its slots for gems,
// and the production-process panel with a production scene stepped to its end.
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class FactoryTests
{
	const string Panels = "SceneManager/UI/Panel_Town/", F = Panels + "AllPanel_Factory/", Box = Panels + "MsgBox/Backboard/";
	/// <summary>Log in, close the start notice and the attendance board, tap the idle snack factory (slot 3).</summary>
	const string OpenFactory = Play.InTown + "\ntap SceneManager/Scene_Town/GameObjects/Builds/3\nwait 1\nscreen";

	static int Stock(string id) { return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == id).Sum(w => w.Item_Count); }
	/// <summary>
	/// First throws if slot 3 is gone, as after a removal.
	/// </summary>
	static Tbl_User_Inven_Build_Info Factory() { return DataManager.Instance.List_Tbl_User_Inven_Build_Info.First(b => b.SlotNo == 3); }

	[Fact]
	public void J14_an_idle_factory_makes_the_chosen_item_with_its_materials_and_the_coins_and_fatigue_the_reply_leaves()
	{
		// The refresh after producing sets the coins to 4,970 = 5,000 − the 30 the panel asks.
		using var play = new Play(ServerData.With(("GetUserMiniInfo.json", "{\"Coin\":\"4970\",\"Cash\":\"50\"}")));
		var panel = play.Do(OpenFactory);
		// Counts read "held/needed": 5 wheat for 2, 3 sugar for 1. The make costs 30 coins, 3
		// minutes and 2 fatigue.
		foreach (var shown in new[] { "Title \"과자 공장\"", "100004001\n              Toggle [x]\n                Icon <100004001>\n                Name \"과자\"",
			"Name \"밀\"\n              Count \"5/2\"", "Name \"설탕\"\n              Count \"3/1\"", "Coin \"30\"\n          Time \"3m \"\n          Fatigue \"2\"" })
			Assert.Contains(shown, panel);

		var town = play.Do("tap " + F + "Preview/BtnMake\nwait 1\nscreen");
		Assert.Equal("{\"Buy_Condition\":1,\"SlotNo\":3,\"Item_Count\":1,\"Use_Fatigue\":1,\"Ver\":100,\"User_ID\":\"tester\",\"IP_ID\":\"100004001\"}", play.Payload("Produce_IP"));
		// The mini-info refresh is the request right after Produce_IP.
		Assert.Equal("GetUserMiniInfo", play.Keys().SkipWhile(k => k != "Produce_IP").ElementAt(1));
		Assert.DoesNotContain("AllPanel_Factory", town);
		Assert.Contains("Coin\n            Text \"4,970\"", town);
		// 30 − 2 fatigue for the make.
		Assert.Contains("Text \"28/30\"", town);
		// Wheat 5 − 2 = 3 and sugar 3 − 1 = 2.
		Assert.Equal(new[] { 3, 2 }, new[] { Stock("100003000"), Stock("100005001") });
		// End date = the 10:00 clock + the 3 minutes.
		Assert.Equal(("100004001", 1, "20170315100300"), (Factory().Build_Produce_ID, Factory().Build_Produce_Count, Factory().Build_End_Date));
	}

	[Fact]
	public void Producing_is_refused_without_materials_coins_or_fatigue_and_the_missing_materials_are_bought_for_gems()
	{
		// The refresh after buying leaves 50 coins, and fatigue is 1, below the 2 a make needs.
		using var play = new Play(ServerData.With(("GetUserMiniInfo.json", "{\"Coin\":\"50\",\"Cash\":\"49\"}"),
			("GetUserInfo.top.json", ServerData.UserInfo("\"Fatigue\":\"30\",\"Fatigue_Date\":\"0\"", "\"Fatigue\":\"1\",\"Fatigue_Date\":\"20170315100000\""))));
		play.Do(OpenFactory);
		// Three at once need 2 × 3 = 6 wheat against 5, so 1 is short and priced at 1 gem.
		var three = play.Do("tap " + F + "Normal/Count/Count3\ntap " + F + "Preview/BtnMake\nscreen");
		Assert.Contains("Name \"밀\"\n              Count \"5/6\"", three);
		Assert.Contains("BtnCash [button]\n            Text \"1\"", three);
		Assert.Contains("TextMemo \"재료가 부족합니다.\"", three);

		var bought = play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntap " + F + "Preview/BtnCash\nscreen\ntap " + Box + "Cash/BtnYes\nwait 1\nscreen");
		Assert.Contains("TextCash \"1\"", bought);
		// Only the missing wheat is bought. Sugar needs 3 and 3 are held, so it goes with count 0.
		Assert.Equal("{\"Item_Count_1\":1,\"Item_Count_2\":0,\"Item_Count_3\":0,\"Ver\":0,\"User_ID\":\"tester\",\"Item_ID_1\":\"100003000\",\"Item_ID_2\":\"100005001\",\"Item_ID_3\":\"0\"}", play.Payload("Items_Buy"));
		Assert.Equal("GetUserMiniInfo", play.Keys().Last());
		Assert.Contains("Name \"밀\"\n              Count \"6/6\"", bought);
		Assert.Contains("Coin\n            Text \"50\"", bought);

		// Three makes cost 3 × 30 = 90 coins against the 50 left.
		Assert.Contains("TextMemo \"코인이 부족합니다.\"", play.Do("tap " + F + "Preview/BtnMake\nscreen"));
		// Back to one make: 30 coins pass, but 1 fatigue is under 2.
		var tired = play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntap " + F + "Normal/Count/Count1\ntap " + F + "Preview/BtnMake\nscreen");
		Assert.Contains("TextMemo \"피로도가 부족합니다. 피로도를 채우시겠습니까?\"", tired);
		play.Do("tap " + Box + "Default/BtnYes\nwait 1");
		Assert.True(SceneManager.Instance().TownUI[1].activeSelf && !SceneManager.Instance().TownUI[13].activeSelf);
		// No refusal along the way sends a Produce_IP.
		Assert.DoesNotContain("Produce_IP", play.Keys());
	}

	[Fact]
	public void Slots_2_and_3_open_for_5_then_10_gems_or_15_for_the_third_first()
	{
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"Build_Produce_Max_Count\":\"3\"", "\"Build_Produce_Max_Count\":\"1\""))));
		var locked = play.Do(OpenFactory);
		// The third slot costs 15 while the second is shut, as 5 + 10 for both.
		Assert.Contains("Count2 [ ]\n              Lock [button]\n                Cash \"5\"\n            Count3 [ ]\n              Lock [button]\n                Cash \"15\"", locked);

		var second = play.Do("tap " + F + "Normal/Count/Count2/Lock\nscreen\ntap " + Box + "Cash/BtnYes\nwait 1\nscreen");
		Assert.Contains("TextCash \"5\"", second);
		Assert.Equal("{\"SlotNo\":3,\"Max_Count\":2,\"Ver\":100,\"User_ID\":\"tester\",\"Build_ID\":\"100002401\"}", play.Payload("Lift_Slot_Build"));
		Assert.Contains("Count2 [ ]\n            Count3 [ ]\n              Lock [button]\n                Cash \"10\"", second);
		// 50 − 5 gems.
		Assert.Contains("Cash\n            Text \"45\"", second);

		var third = play.Do("tap " + F + "Normal/Count/Count3/Lock\nscreen\ntap " + Box + "Cash/BtnYes\nwait 1\nscreen");
		Assert.Contains("TextCash \"10\"", third);
		Assert.Contains("Count2 [ ]\n            Count3 [ ]\n", third);
		Assert.Equal(3, Factory().Build_Produce_Max_Count);
	}

	[Fact]
	public void A_factory_waiting_for_its_process_shows_its_production_scene_stepping_on_taps_to_the_end_then_closes()
	{
		// Replace does nothing if the text is absent, and then no BlackBellFlower scene would
		// load.
		var ip = File.ReadAllText(Path.Combine(GameServer.DefaultData, "BaseIPInfo.json")).Replace("\"IP_MainProcess_ID\":\"0\"", "\"IP_MainProcess_ID\":\"BlackBellFlower\"");
		using var play = new Play(ServerData.With(("BaseIPInfo.json", ip),
			("GetUserInfo.top.json", ServerData.UserInfo("\"Build_Produce_State\":\"0\",\"Build_Produce_ID\":\"0\",\"Build_Produce_Count\":\"0\",\"Build_Produce_Max_Count\":\"3\"", "\"Build_Produce_State\":\"4\",\"Build_Produce_ID\":\"100004001\",\"Build_Produce_Count\":\"1\",\"Build_Produce_Max_Count\":\"3\""))));
		const string P = Panels + "Producing_Process/Contents/BlackBellFlower(Clone)/Panel_BlackBellFlower_";
		var first = play.Do(Play.InTown + "\ntap SceneManager/Scene_Town/GameObjects/Builds/3/Set_default/Sprite_pause\nwait 1\nscreen");
		Assert.Contains("Text_Title \"Panel_BlackBellFlower_1\"\n              Slider [slider 0]", first);

		// The three stages run in order, each started on its flower and driven by its own tool.
		// Only the first and third cards are checked on the final screen.
		var steps = "tap " + P + "1/Container_bg/Image_BellFlower\nwait 1.1" + string.Concat(Enumerable.Repeat("\ntap " + P + "1/Container_bg/Image_Bowl\nwait 0.8", 5)) + "\nwait 5\nscreen"
			+ "\ntap " + P + "2/Container_bg/Image_BellFlower\nwait 1.1\ntap " + P + "2/Container_bg/Image_Steamer\nwait 9\nscreen"
			+ "\ntap " + P + "3/Container_bg/Image_BellFlower\nwait 1.1" + string.Concat(Enumerable.Repeat("\ntap " + P + "3/Container_bg/Image_DryingMachine\nwait 1.1", 3)) + "\nwait 2\nscreen";
		var done = play.Do(steps);
		Assert.Contains("ProcessType_01 <card_gold_01>\n              Panel_BlackBellFlower_1", done);
		Assert.Contains("ProcessType_03 <card_gold_03>", done);
		Assert.True(SceneManager.Instance().TownUI[23].activeSelf);
		// The process panel stays up after the last stage and closes within 2 more seconds.
		play.Do("wait 2");
		Assert.False(SceneManager.Instance().TownUI[23].activeSelf);
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());
	}
}
