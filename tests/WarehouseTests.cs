// The castle's warehouse (J15) and gift box (J16): ui_allpanel_inventory, its slots, sort and counter, the gifts,
// and the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WarehouseTests
{
	const string Panels = "SceneManager/UI/Panel_Town/", I = Panels + "AllPanel_Inventory/", Box = Panels + "MsgBox/Backboard/";
	/// <summary>Log in, close the start notice and the attendance board, tap the castle.</summary>
	const string OpenCastle = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin\nwait 10\ntap "
		+ Panels + "StartNotice/BtnClose\nwait 2\ntap " + Panels + "AttendancePanel/Button\nwait 1\ntap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 1";

	/// <summary>
	/// Returns the body of each request with the given key, in the order sent.
	/// </summary>
	static string[] Sent(Play play, string key) { return play.Server.Requests.Where(r => r.Key == key).Select(r => r.Value).ToArray(); }

	[Fact]
	public void J15_the_warehouse_lists_the_items_sells_with_the_counter_discards_and_expands_for_gems()
	{
		using var play = new Play();
		var panel = play.Do(OpenCastle + "\nscreen");
		// Opening the castle sends exactly these three requests in a row, starting at the first
		// warehouse request.
		Assert.Equal(new[] { "GetUserWarehouseInfo", "GetUserRealWarehouseInfo", "GetUserPresentInfo" }, play.Server.Requests.Select(r => r.Key).SkipWhile(k => k != "GetUserWarehouseInfo").Take(3));
		Assert.Contains("Title \"창고\"", panel);
		// Now counts the warehouse entries against the default size of 50.
		Assert.Contains("Now \"3\"\n          Max \" / 50\"", panel);
		Assert.Contains("100003000 [button]\n              Icon <100003000>\n              Name \"밀\"\n              Count \"x5\"", panel);
		Assert.Contains("100005001 [button]\n              Icon <100005001>\n              Name \"설탕\"\n              Count \"x3\"", panel);

		var sell = play.Do("tap " + I + "Inven/Content/100003000\ntap " + I + "Left/Sell/Count/Plus\nscreen");
		// One tap on Plus raises the counter from 1 to 2 of the 5 held, and the coin shown is 10.
		Assert.Contains("Name \"밀\"\n          Sell\n            Coin \"10\"\n            Count\n              Text \"2/5\"", sell);
		var town = play.Do("tap " + I + "Left/Sell/BtnSell\ntap " + Box + "Default/BtnYes\nwait 2\nscreen");
		// The sale body carries the counter's value of 2 as Item_Count.
		Assert.Contains("{\"Item_Count\":2,\"Sell_Condition\":1,\"Quest_Check\":0,\"Ver\":100,\"User_ID\":\"tester\",\"Item_ID\":\"100003000\"}", Sent(play, "Item_Sell"));
		Assert.Contains("[Log] Toast: 밀 2개를 판매했습니다.", town);
		Assert.Contains("Coin\n            Text \"5,025\"", town);

		play.Do("tap " + I + "Inven/Content/100005001/BtnDelete\ntap " + Box + "Default/BtnYes\nwait 2");
		// The discard names the stack by its Seq, "2" for the sugar row.
		Assert.Equal(new[] { "{\"Ver\":100,\"User_ID\":\"tester\",\"Item_ID\":\"100005001\",\"Seq\":\"2\"}" }, Sent(play, "Item_Remove"));

		var ask = play.Do("tap " + I + "BtnExpand\nscreen");
		Assert.Contains("Cash\n            BtnYes [button]", ask);
		// The expansion costs 10 cash, so after confirming, the HUD goes from 50 to 40.
		Assert.Contains("TextCash \"10\"", ask);
		var expanded = play.Do("tap " + Box + "Cash/BtnYes\nwait 2\nscreen");
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Ver\":100}" }, Sent(play, "Expand_WH"));
		// After one expansion the size is 60 and the button is off.
		Assert.Contains("Max \" / 60\"\n        BtnExpand [button off]", expanded);
		Assert.Contains("Cash\n            Text \"40\"", expanded);
	}

	[Fact]
	public void J16_gifts_are_claimed_used_placed_and_claimed_all_from_the_gift_box()
	{
		// ServerData.UserInfo swaps the first text for the second, so fatigue starts at 10 and the
		// fatigue gift can be seen restoring it to 30.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"Fatigue\":\"30\"", "\"Fatigue\":\"10\""))));
		var box = play.Do(OpenCastle + "\ntap " + I + "Tabs/GiftBox\nwait 1\ntap " + I + "Gift/Content/100003000\nscreen");
		Assert.Contains("Title \"선물함\"", box);
		Assert.Contains("100006002 [button]\n              Icon <100006002>\n              Name \"울타리\"\n              DisTime\n                Text \"2017년 03월 22일 09:00\"", box);
		// The detail shows the time left in days and hours.
		Assert.Contains("Name \"밀\"\n          Gift\n            Time \"6d 22h \"\n            BtnGet [button]", box);

		Assert.Contains("[Log] Toast: 밀 x5을(를) 획득했습니다!", play.Do("tap " + I + "Left/Gift/BtnGet\nwait 1"));
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Item_ID\":\"100003000\",\"SlotNo\":\"1\",\"Ver\":100}" }, Sent(play, "GetPresentItem"));
		Assert.Contains("Coin\n            Text \"5,100\"", play.Do("tap " + I + "Gift/Content/100005950\ntap " + I + "Left/Gift/BtnGet\nwait 2\nscreen"));
		// The coin gift goes through UsePresentItem with slot 2 and raises the HUD coin from 5,000
		// to 5,100.
		Assert.Contains("\"SlotNo\":\"2\"", Sent(play, "UsePresentItem").Single());

		var fatigue = play.Do("tap " + I + "Gift/Content/100005500\ntap " + I + "Left/Use/BtnUse\nwait 1\nscreen");
		// The fatigue item uses its own request, UsePresentBacchusItem, with slot 4.
		Assert.Contains("\"SlotNo\":\"4\"", Sent(play, "UsePresentBacchusItem").Single());
		Assert.Contains("TextMemo \"피로도가 회복되었습니다.\"", fatigue);
		Assert.Contains("Text \"30/30\"", fatigue);

		// The first tap closes the fatigue message, and then "get all" asks for confirmation and
		// sends one request.
		play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntap " + I + "Gift/BtnGetAll\ntap " + Box + "Default/BtnYes\nwait 1");
		Assert.Single(Sent(play, "GetAllPresentItem"));
		Assert.Equal("선물을 모두 받았습니다.", SceneManager.Instance().MsgBox.memo);

		// The buff is used after a confirm, and then the inventory closes and the buff shows in
		// the HUD and as an effect popup.
		var buff = play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntap " + I + "Gift/Content/100005400\ntap " + I + "Left/Use/BtnUse\ntap " + Box + "Default/BtnYes\nwait 1.5\nscreen");
		Assert.Contains("\"Item_ID\":\"100005400\",\"SlotNo\":\"3\"", Sent(play, "UsePresentBuffItem").Single());
		Assert.DoesNotContain("AllPanel_Inventory", buff);
		Assert.Contains("Buffs\n            BuffItem(Clone) <100005400>", buff);
		Assert.Contains("Panel_Effect\n      BuffTime\n        Desc \"한 시간 동안 작물이 더 많이 자랍니다.\"", buff);
		Assert.Equal("Popup", GameObject.Find("SceneManager/UI/Panel_Effect/BuffTime").GetComponent<Animator>().stateName);

		// A deco gift is placed by reopening the castle, choosing Build and confirming with
		// MenuCreate/Ok.
		var placing = play.Do("tap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 1\ntap " + I + "Tabs/GiftBox\ntap " + I + "Gift/Content/100006002\ntap " + I + "Left/Build/BtnBuild\nwait 1\nscreen");
		Assert.DoesNotContain("AllPanel_Inventory", placing);
		Assert.Contains("100006002 <fence>\n          MenuCreate", placing);
		var placed = play.Do("tap SceneManager/Scene_Town/GameObjects/Builds/100006002/MenuCreate/Ok\nwait 1\nscreen");
		Assert.Contains("\"Item_ID\":\"100006002\",\"SlotNo\":\"5\"", Sent(play, "UsePresentDecoItem").Single());
		// The fence appears under Builds named "7", the slot it was placed in, since Builds
		// children are named by slot.
		Assert.Contains("7 <fence>", placed);
	}

	[Fact]
	public void The_sort_filters_show_their_kind_and_are_kept_and_a_discard_after_a_sort_removes_the_tapped_entry()
	{
		// With Quest_Mission_Type1 changed from 2 to 3, the first mission of quest 100030002
		// counts 1 before the discard and 0 after it.
		var quests = File.ReadAllText(Path.Combine(GameServer.DefaultData, "Base_QuestInfo.json")).Replace("\"Quest_Mission_Type1\":\"2\"", "\"Quest_Mission_Type1\":\"3\"");
		using var play = new Play(ServerData.With(("Base_QuestInfo.json", quests)));
		play.Do(OpenCastle);
		var S = I + "Inven/SortDropdown";
		// Each pair is a sort mode and the names of the entries left active, space-separated;
		// Coupons leaves none.
		foreach (var (mode, shown) in new[] { ("Crops", "100003000"), ("Materials", "100005001"), ("Coupons", ""), ("All", "100003000 100005001 100004001"), ("Goods", "100004001") })
		{
			var menu = play.Do("tap " + S + "\nscreen");
			Assert.Contains("Menu\n              All", menu);
			play.Do("tap " + S + "/Menu/" + mode + "\nwait 1");
			var content = GameObject.Find(I + "Inven/Content").transform;
			Assert.Equal(shown, string.Join(" ", Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name)));
			// Picking a mode closes the dropdown menu.
			Assert.Null(GameObject.Find(S + "/Menu"));
		}
		// The last mode, Goods, is stored as 2 in PlayerPrefs and is still applied when the castle
		// is reopened.
		Assert.Equal(2, PlayerPrefs.GetInt("ppInvenDropMode"));
		var again = play.Do("tap " + I + "BtnClose\nwait 1\ntap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 1\nscreen");
		Assert.Contains("Content\n            100004001 [button]", again);
		Assert.Contains("SortDropdown [ ]\n            Title \"상품\"", again);

		var mission = QuestManager.Instance.userQuestInfos["100030002"].missions[0];
		Assert.Equal(1, mission.PerformCount);
		play.Do("tap " + I + "Inven/Content/100004001/BtnDelete\ntap " + Box + "Default/BtnYes\nwait 2");
		// The discard after sorting removes Seq 3, the tapped goods entry, and lowers the mission
		// count.
		Assert.Contains("\"Item_ID\":\"100004001\",\"Seq\":\"3\"", Sent(play, "Item_Remove").Single());
		Assert.Equal(0, mission.PerformCount);
	}

	[Fact]
	public void The_sell_counter_stays_between_one_and_the_stock_and_repeats_while_held()
	{
		// Two stacks of the same crop, 5 and 12, are sold through one entry with a total of 17.
		using var play = new Play(ServerData.With(("GetUserWarehouseInfo.json",
			"{\"Row0\":{\"Seq\":\"1\",\"Item_Type\":\"1\",\"Item_ID\":\"100003000\",\"Item_Count\":\"5\",\"Item_State\":\"0\",\"WareHouse_State\":\"0\"},"
			+ "\"Row1\":{\"Seq\":\"2\",\"Item_Type\":\"1\",\"Item_ID\":\"100003000\",\"Item_Count\":\"12\",\"Item_State\":\"0\",\"WareHouse_State\":\"0\"}}")));
		play.Do(OpenCastle);
		string Count(string command) { play.Do(command); return GameObject.Find(I + "Left/Sell/Count/Text").GetComponent<UnityEngine.UI.Text>().text; }
		var C = I + "Left/Sell/Count/";
		Assert.Equal("1/17", Count("tap " + I + "Inven/Content/100003000"));
		// Minus at 1 stays at 1.
		Assert.Equal("1/17", Count("tap " + C + "Minus"));
		Assert.Equal("2/17", Count("hold " + C + "Plus 0.9"));
		// A 0.9-second hold adds one step, and a 1.5-second hold goes from 2 to 8, so the counter
		// repeats while held.
		Assert.Equal("8/17", Count("hold " + C + "Plus 1.5"));
		// The counter stops at the stock of 17, even for a further tap.
		Assert.Equal("17/17", Count("hold " + C + "Plus 3"));
		Assert.Equal("17/17", Count("tap " + C + "Plus"));
		// 85 = 17 × 5, which matches the 10 shown for 2 in the J15 test.
		Assert.Equal("85", GameObject.Find(I + "Left/Sell/Coin").GetComponent<UnityEngine.UI.Text>().text);
		// Holding Minus stops at 1.
		Assert.Equal("1/17", Count("hold " + C + "Minus 3"));
	}

	[Fact]
	public void A_buff_gift_is_refused_while_the_same_buff_runs()
	{
		// The user already runs buff 100005400 with 3600 seconds left.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"User_Inven_Buff_Info\":{}",
			"\"User_Inven_Buff_Info\":{\"Row0\":{\"Buff_ID\":\"100005400\",\"Buff_Use_Start_Time\":\"20170315095000\",\"Buff_Use_Residual_Time\":\"3600\"}}"))));
		var refused = play.Do(OpenCastle + "\ntap " + I + "Tabs/GiftBox\nwait 1\ntap " + I + "Gift/Content/100005400\ntap " + I + "Left/Use/BtnUse\ntap " + Box + "Default/BtnYes\nwait 1.5\nscreen");
		// No request is sent, the message explains the refusal, and the inventory stays open.
		Assert.Empty(Sent(play, "UsePresentBuffItem"));
		Assert.Contains("TextMemo \"이미 사용 중인 효과입니다.\"", refused);
		Assert.Contains("AllPanel_Inventory", refused);
	}

	[Fact]
	public void The_expand_button_is_off_at_the_last_level()
	{
		// With WareHouse_Ext_Count already at 1, the button is off, and tapping it opens no
		// message box and sends no Expand_WH.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"WareHouse_Ext_Count\":\"0\"", "\"WareHouse_Ext_Count\":\"1\""))));
		var panel = play.Do(OpenCastle + "\ntap " + I + "BtnExpand\nwait 1\nscreen");
		Assert.Contains("Max \" / 60\"\n        BtnExpand [button off]", panel);
		Assert.DoesNotContain("MsgBox", panel);
		Assert.Empty(Sent(play, "Expand_WH"));
	}
}
