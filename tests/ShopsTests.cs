// The stores (J17), the charge shop (J18) and the dealer (J19), and the rules they rest on: the purchase checks
// (billing answers unpaid unless the test's own call pays), the gem, heart and fatigue refusals, the dealer's lock.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Each test boots the game through Play, usually against a data folder with edited replies, enters
/// the town with Play.InTown and checks the screen dumps and the payloads the server recorded.
/// </summary>
public class ShopsTests
{
	const string P = "SceneManager/UI/Panel_Town/";
	const string Menu = P + "Default/BottomSlideMenu/";
	const string Shop = P + "AllPanel_AddCash/";
	const string Sell = P + "AllPanel_Dealer/Sell/";
	/// <summary>
	/// Confirms the two-button message box and waits a second for the request and its reply.
	/// </summary>
	const string Yes = "tap " + P + "MsgBox/Backboard/Default/BtnYes\nwait 1";

	/// <summary>
	/// Counts every request with this key since the server started, not only those sent by the last
	/// Do.
	/// </summary>
	static int Count(Play play, string key) { return play.Server.Requests.Count(r => r.Key == key); }

	/// <summary>The Naver build, started as a person starts it: with the setting GAME_STORE=naver.</summary>
	static Play Naver(string data = null)
	{
		// The variable is cleared in finally whether construction succeeds or throws, so a later
		// Play in the same process starts without it. The Naver tests therefore need the build to
		// have taken the setting during construction.
		System.Environment.SetEnvironmentVariable("GAME_STORE", "naver");
		try { return new Play(data); }
		finally { System.Environment.SetEnvironmentVariable("GAME_STORE", null); }
	}

	/// <summary>A data folder whose GetUserInfo's user and base tables are edited.</summary>
	static string Data(System.Action<JsonObject> user, params (string file, string json)[] more)
	{
		// Only User_Info Row0 is handed to the edit. The edited reply is appended after the
		// others, and With writes the files in order, so it replaces any GetUserInfo.top.json
		// given in more.
		var json = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServer.DefaultData, "GetUserInfo.top.json"))).AsObject();
		user(json["User_Info"]["Row0"].AsObject());
		return ServerData.With(more.Append(("GetUserInfo.top.json", json.ToJsonString())).ToArray());
	}

	[Fact]
	public void J17_the_item_store_buys_by_count_the_Pros_store_and_tabs_switch_lists_and_the_deco_store_sells_for_coins()
	{
		// Gives slot 3 a disaster, so that the disaster board used later in this test is there.
		using var play = new Play(ServerData.With(("Timer_Disaster.json", "{\"Row0\":{\"SlotNo\":\"3\",\"Build_Disaster_State\":\"100024005\",\"Build_Work_Time\":\"0\"}}")));
		var item = P + "AllPanel_StoreItem/List0/Content/100005001/";
		Assert.Contains("Name \"설탕\"", play.Do(Play.InTown + "\ntap " + Menu + "BtnToggle\nwait 2\ntap " + Menu + "stUiIcon_ItemStore\nwait 2\nscreen"));
		// Plus, plus, minus leaves a count of 2 (1 + 1 + 1 - 1). At 20 coins each this costs 40,
		// so the coins go from 5,000 to 4,960 after the purchase is confirmed.
		var ask = play.Do($"tap {item}BtnPlus\ntap {item}BtnPlus\ntap {item}BtnMinus\ntap {item}BtnBuy\nwait 1\nscreen");
		Assert.Contains("Coin \"40\"\n              Count \"2\"", ask);
		Assert.Contains("[ 설탕 ] x2을, 40골드에 구매합니다.", ask);
		var bought = play.Do(Yes + "\nscreen");
		Assert.Contains("Coin\n            Text \"4,960\"", bought);
		// Sums every warehouse row of the item, so stock split over several rows still counts
		// toward the 5.
		Assert.Equal(5, DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == "100005001").Sum(w => w.Item_Count));

		// a disaster's board sends to the Pros store: the item store on its fatigue drinks; its tabs switch back
		var pros = play.Do("tap " + P + "AllPanel_StoreItem/BtnClose\nwait 1\ntap " + P + "Default/Jehai\ntap " + P + "Default/JehaiBoard/BtnStore\nwait 1\nscreen");
		// The disaster board's store button opens the item store on List1, the fatigue drinks;
		// switching to Tab1 and back to Tab0 brings List0 back.
		Assert.Contains("AllPanel_StoreItem\n        List1\n          Content\n            100005500\n              Name \"피로회복제\"", pros);
		Assert.Contains("List0\n          Content\n            100005001", play.Do("tap " + P + "AllPanel_StoreItem/Tabs/Tab1\ntap " + P + "AllPanel_StoreItem/Tabs/Tab0\nwait 1\nscreen"));

		var deco = play.Do("tap " + P + "AllPanel_StoreItem/BtnClose\nwait 1\ntap SceneManager/Scene_Town/GameObjects/Shops/ShopDeco\nwait 2\nscreen");
		Assert.Contains("100006000\n              Name \"나무\"\n              Memo \"나무입니다.\"\n              Coin \"100\"", deco);
		// After the deco buy, the deco panel is closed and the coins on that screen still read
		// 4,960.
		var after = play.Do("tap " + P + "AllPanel_StoreDeco/List0/Content/100006000/BtnBuy\nwait 1\nscreen");
		Assert.Contains("Coin\n            Text \"4,960\"", after);
		Assert.DoesNotContain("AllPanel_StoreDeco", after);
	}

	[Fact]
	public void A_store_item_above_the_players_level_stays_locked_though_the_coins_are_enough()
	{
		// Raises Apper_Level from 1 to 3 in a base table, applied to both the item table and the
		// deco table.
		string Level3(string file) { return File.ReadAllText(Path.Combine(GameServer.DefaultData, file)).Replace("Apper_Level\":\"1\"", "Apper_Level\":\"3\""); }
		using var play = new Play(ServerData.With(("BaseMaterialInfo.json", Level3("BaseMaterialInfo.json")), ("BaseDecoInfo.json", Level3("BaseDecoInfo.json"))));
		var items = play.Do(Play.InTown + "\ntap " + Menu + "BtnToggle\nwait 2\ntap " + Menu + "stUiIcon_ItemStore\nwait 2\nscreen");
		// The buy button is off and the closed note shows although 20 coins is well within the
		// 5,000 held; only the level decides.
		Assert.Contains("Coin \"20\"\n              Count \"1\"\n              BtnPlus [button]\n              BtnMinus [button]\n              BtnBuy [button off]\n              Closed\n                Text \"거주지 레벨 3에 개방됩니다.\"", items);
		var deco = play.Do("tap " + P + "AllPanel_StoreItem/BtnClose\nwait 1\ntap SceneManager/Scene_Town/GameObjects/Shops/ShopDeco\nwait 2\nscreen");
		Assert.Contains("Coin \"100\"\n              BtnBuy [button off]", deco);
	}

	[Fact]
	public void J18_the_charge_shop_sells_coins_for_gems_refills_fatigue_and_a_Google_gem_pack_ends_unpaid()
	{
		// Fatigue 20 of a 30 maximum (shown later as "30/30"), so a refill is allowed.
		using var play = new Play(Data(u => { u["Fatigue"] = "20"; u["Fatigue_Date"] = "20170315100000"; }));
		// Charge 100015001 costs 10 gems for 1,000 coins: the coins go from 5,000 to 6,000 and the
		// gems from 50 to 40.
		var coins = play.Do(Play.InTown + "\ntap " + P + "Default/Top/Coin/BtnAdd\nwait 1\ntap " + Shop + "Products/100015001/BtnBuy\nwait 1\nscreen");
		Assert.Contains("TextMemo \"코인 1000개를 구매하시겠습니까?\"", coins);
		Assert.Contains("TextCash \"10\"", coins);
		var bought = play.Do("tap " + P + "MsgBox/Backboard/Cash/BtnYes\nwait 1\nscreen");
		Assert.Equal("{\"Ver\":100,\"User_ID\":\"tester\",\"Charge_ID\":\"100015001\"}", play.Payload("Charge_Gold"));
		Assert.Contains("Coin\n            Text \"6,000\"\n            BtnAdd [button]\n          Cash\n            Text \"40\"", bought);
		Assert.Contains("TextMemo \"보석 10개로 코인 1000개를 구매했습니다.\"", bought);

		var fatigue = play.Do("tap " + P + "MsgBox/Backboard/OneBtn/BtnYes\ntap " + Shop + "Tabs/Tab_Fatigue\nwait 1\ntap " + Shop + "Products/피로회복제/BtnBuy\nwait 1\n" + Yes + "\nscreen");
		Assert.Contains("\"Buy_Condition\":2", play.Payload("Item_Buy_Bacchus"));
		Assert.Contains("Text \"30/30\"", fatigue);
		Assert.Contains("TextMemo \"피로도가 회복되었습니다.\"", fatigue);

		// The screen is dumped before the buy tap, so gems holds the Google pack listing as well
		// as the log of the cancelled purchase. The purchase stays marked as processing until
		// about two seconds later and is never confirmed.
		var gems = play.Do("tap " + P + "MsgBox/Backboard/OneBtn/BtnYes\ntap " + Shop + "Tabs/Tab_Cash\nwait 1\nscreen\ntap " + Shop + "Products/90001/BtnBuy\nwait 1");
		Assert.Contains("90001 [ ]\n            Icon <icon90001>\n            Name \"보석 10개\"\n            Price \"1,100\"", gems);
		Assert.Contains("BonusMark\n              Text \"1+1\"", gems);
		Assert.Contains("\"Item_ID\":\"90001\"", play.Payload("GetPayLoad"));
		Assert.Contains("[Log] GPaymnetManagerExample.purchase 90001: cancelled, unpaid", gems);
		Assert.True(DataManager.IsPurchaseProcessing());
		play.Do("wait 2");
		Assert.False(DataManager.IsPurchaseProcessing());
		Assert.Equal(0, Count(play, "ReConfirmPayLoad"));
	}

	[Fact]
	public void J18_the_Naver_build_keys_its_store_from_GetPayKey_and_a_Naver_pack_ends_unpaid()
	{
		using var play = Naver();
		var shop = play.Do(Play.InTown + "\ntap " + P + "Default/Top/Cash/BtnAdd\nwait 1\nscreen");
		Assert.Contains("[Log] NIAPNativeExtension.initialize", shop);
		Assert.Contains("100016001 [ ]\n            Icon <icon100016001>", shop);
		Assert.Contains("100016002 [ ]\n            Icon <icon100016002>\n            Name \"보석 50개\"", shop);
		// The Naver build lists its own packs and not the Google pack 90001.
		Assert.DoesNotContain("90001 [", shop);
		var paid = play.Do("tap " + Shop + "Products/100016001/BtnBuy\nwait 1\nscreen");
		Assert.Contains("\"Item_ID\":\"100016001\"", play.Payload("GetPayLoad"));
		Assert.Contains("NIAPNativeExtension.requestPayment 100016001: cancelled, unpaid", paid);
		Assert.Contains("TextMemo \"결제가 완료되지 않았습니다.\"", paid);
		Assert.False(DataManager.IsPurchaseProcessing());
		// A cancelled Naver payment shows the not-completed message, ends processing and sends no
		// ConfirmPayLoad.
		Assert.Equal(0, Count(play, "ConfirmPayLoad"));
	}

	[Fact]
	public void A_purchase_the_tests_own_call_pays_is_confirmed_consumed_and_the_money_reloaded()
	{
		// Both builds share this folder; its GetUserMiniInfo reply is what the money is reloaded
		// from after a paid purchase.
		var data = ServerData.With(("GetUserMiniInfo.json", "{\"Coin\":\"5000\",\"Cash\":\"60\",\"Heart\":\"10\"}"));
		using (var play = Naver(data))
		{
			play.Do(Play.InTown + "\ntap " + P + "Default/Top/Cash/BtnAdd\nwait 1");
			// Set after the shop is open and just before the buy tap, so that this purchase is the
			// one reported as paid.
			NIAPNativeExtension.TestNextPurchasePaid = true;
			var paid = play.Do("tap " + Shop + "Products/100016001/BtnBuy\nwait 1\nscreen");
			// The confirmation carries the payload from GetPayLoad together with the token and
			// signature of the paid purchase.
			var confirm = JsonNode.Parse(play.Payload("ConfirmPayLoad"));
			Assert.Equal("payload-tester-1", (string)confirm["Payload"]);
			Assert.Equal("naver-token-1", (string)confirm["Token"]);
			Assert.Equal("naver-signature-1", (string)confirm["Signature"]);
			Assert.Contains("NIAPNativeExtension.requestConsume 100016001: consumed", paid);
			// After consuming the purchase, the game reloads the money with Option "1" and shows
			// the 60 gems from that reply.
			Assert.Contains("\"Option\":\"1\"", play.Payload("GetUserMiniInfo"));
			Assert.Contains("Cash\n            Text \"60\"", paid);
			Assert.Contains("TextMemo \"구매가 완료되었습니다.\"", paid);
		}
		// The first Play is disposed, stopping its server, before the second is built, so only one
		// server runs at a time.
		using (var play = new Play(data))
		{
			play.Do(Play.InTown + "\ntap " + P + "Default/Top/Cash/BtnAdd\nwait 1");
			GPaymnetManagerExample.TestNextPurchasePaid = true;
			var paid = play.Do("tap " + Shop + "Products/90001/BtnBuy\nwait 1\nscreen");
			Assert.Equal("{\"User_ID\":\"tester\",\"Signature\":\"google-signature-1\",\"Token\":\"google-token-1\",\"Item_ID\":\"90001\",\"Payload\":\"payload-tester-1\"}", play.Payload("ReConfirmPayLoad"));
			Assert.Contains("Cash\n            Text \"60\"", paid);
			Assert.Contains("TextMemo \"구매가 완료되었습니다.\"", paid);
		}
	}

	/// <summary>Ten dealer offers for level 2 (the three warehouse items in turn): more than its nine slots, so each can be refreshed.</summary>
	static readonly (string, string) TenOffers = ("SellShopInfo.json", "{" + string.Join(",", Enumerable.Range(0, 10).Select(i =>
		$"\"Row{i}\":{{\"Use_User_Lv\":\"2\",\"Item_ID\":\"{new[] { "100003000", "100005001", "100004001" }[i % 3]}\",\"Item_Type\":\"{new[] { 1, 3, 2 }[i % 3]}\",\"Item_Sell_Min_Count\":\"1\",\"Item_Sell_Max_Count\":\"2\",\"Item_Sell_Price\":\"10\",\"Item_Sell_Exp\":\"1\",\"Item_Sell_Count\":\"1\"}}")) + "}");

	[Fact]
	public void The_fatigue_refill_is_refused_when_full_and_it_and_the_dealers_skip_short_of_gems_or_hearts()
	{
		// Closes the one-button message and waits, ready for the next buy.
		const string Ok = "\ntap " + P + "MsgBox/Backboard/OneBtn/BtnYes\nwait 2";
		// Ends at "Products/", so a product name and "/BtnBuy" complete the command.
		const string Refill = "\ntap " + P + "Default/Top/Fatigue/BtnAdd\nwait 1\ntap " + Shop + "Products/";
		// The default user's fatigue is already full, so the refill is refused.
		using (var full = new Play())
			Assert.Contains("TextMemo \"피로도가 가득 찼어요.\"", full.Do(Play.InTown + Refill + "피로회복제/BtnBuy\nwait 1\nscreen"));
		// Copies Row1 into a new item, 100005501, priced at 0 gems and 3 hearts. It is stored as
		// Row2, replacing any Row2 already there.
		var materials = JsonNode.Parse(File.ReadAllText(Path.Combine(GameServer.DefaultData, "BaseMaterialInfo.json"))).AsObject();
		var heartDrink = materials["Row1"].DeepClone().AsObject();
		(heartDrink["MP_ID"], heartDrink["MP_Name_KR"], heartDrink["MP_Buy_Cash"], heartDrink["MP_Buy_Heart"]) = ("100005501", "하트음료", "0", "3");
		materials["Row2"] = heartDrink;
		// One gem and two hearts: too few for the gem refill, fewer than the drink's three hearts,
		// and below the dealer skip's five gems.
		using var play = new Play(Data(u => { u["Fatigue"] = "20"; u["Fatigue_Date"] = "20170315100000"; u["Cash"] = "1"; u["Heart"] = "2"; },
			("BaseMaterialInfo.json", materials.ToJsonString()), TenOffers));
		Assert.Contains("TextMemo \"보석이 부족합니다.\"", play.Do(Play.InTown + Refill + "피로회복제/BtnBuy\nwait 1\nscreen" + Ok));
		Assert.Contains("TextMemo \"하트가 부족합니다.\"", play.Do("tap " + Shop + "Products/하트음료/BtnBuy\nwait 1\nscreen" + Ok));
		// Refreshing dealer offer 0 locks it, and its quick skip is refused for lack of gems.
		var skip = play.Do("tap " + Shop + "BtnClose\ntap " + Menu + "BtnToggle\nwait 2\ntap " + Menu + "stUiIcon_Dealer\nwait 2\ntap " + Sell + "Item0/BtnRefresh\nwait 1\ntap " + Sell + "Item0/Lock/BtnQuick\nwait 1\nscreen");
		Assert.Contains("TextMemo \"보석이 부족합니다.\"", skip);
		// None of the three refusals reached the server.
		Assert.Equal(0, play.Server.Requests.Count(r => r.Key == "Item_Buy_Bacchus" || r.Key == "TimeCoast_SellShop"));
	}

	[Fact]
	public void A_refreshed_dealer_offer_stays_locked_600_seconds_unless_skipped_for_gems()
	{
		using var play = new Play(ServerData.With(TenOffers));
		// Refreshing two offers locks both for 600 seconds; two seconds later the first still
		// shows 9m 58s and a skip price of 5 gems.
		var locked = play.Do(Play.InTown + "\ntap " + Menu + "BtnToggle\nwait 2\ntap " + Menu + "stUiIcon_Dealer\nwait 2\ntap " + Sell + "Item0/BtnRefresh\ntap " + Sell + "Item1/BtnRefresh\nwait 1\nscreen");
		Assert.Contains("Lock\n              Time \"9m 58s\"\n              BtnQuick [button]\n                Cash \"5\"", locked);
		// Skipping costs 5 gems (50 to 45) and unlocks only offer 0.
		var skipped = play.Do("tap " + Sell + "Item0/Lock/BtnQuick\nwait 1\nscreen");
		Assert.Contains("\"Cash\":\"5\"", play.Payload("TimeCoast_SellShop"));
		Assert.Contains("Cash\n            Text \"45\"", skipped);
		Assert.DoesNotContain("Item0\n            Lock", skipped);
		// Offer 1 still has 1s left after 596 more seconds, and is open once 2 more pass.
		Assert.Contains("Time \"1s\"", play.Do("wait 596\nscreen"));
		var open = play.Do("wait 2\nscreen");
		Assert.DoesNotContain("Lock", open);
		// Counts the occurrences of the refresh button: with ten offers every one of the nine
		// slots can be refreshed again.
		Assert.Equal(9, open.Split("BtnRefresh [button]").Length - 1);
	}

	[Fact]
	public void J19_the_dealer_offers_the_users_level_items_and_sells_one_then_reloads_the_warehouse()
	{
		// Only the row with Use_User_Lv 2 is expected on screen; the row with level 3 must not be.
		var offers = "{\"Row0\":{\"Use_User_Lv\":\"2\",\"Item_ID\":\"100003000\",\"Item_Type\":\"1\",\"Item_Sell_Min_Count\":\"2\",\"Item_Sell_Max_Count\":\"2\",\"Item_Sell_Price\":\"8\",\"Item_Sell_Exp\":\"1\",\"Item_Sell_Count\":\"2\"},"
			+ "\"Row1\":{\"Use_User_Lv\":\"3\",\"Item_ID\":\"100005001\",\"Item_Type\":\"3\",\"Item_Sell_Min_Count\":\"1\",\"Item_Sell_Max_Count\":\"1\",\"Item_Sell_Price\":\"15\",\"Item_Sell_Exp\":\"1\",\"Item_Sell_Count\":\"1\"}}";
		using var play = new Play(ServerData.With(("SellShopInfo.json", offers)));
		var shown = play.Do(Play.InTown + "\ntap " + Menu + "BtnToggle\nwait 2\ntap " + Menu + "stUiIcon_Dealer\nwait 2\nscreen");
		// Minimum and maximum count are both 2, so the offer asks for 2: Coin 16 is 8 × 2 and Exp
		// 2 is 1 × 2.
		Assert.Contains("Item0\n            Icon <100003000>\n            Name \"밀\"\n            Coin \"16\"\n            Exp \"2\"\n            Count \"5/2\"", shown);
		Assert.DoesNotContain("Item1", shown);
		var sold = play.Do("tap " + Sell + "Item0/Sell/BtnSell\nwait 0.5\nscreen");
		// The sell request carries the offer's count of 2.
		Assert.Contains("{\"Item_Count\":2,\"Sell_Condition\":2,", play.Payload("Item_Sell"));
		Assert.Contains("[Log] Toast: 밀 2개를 판매했습니다.", sold);
		Assert.Contains("Coin\n            Text \"5,025\"", sold);
		// The warehouse is reloaded exactly once after the sale.
		Assert.Single(play.Server.Requests, r => r.Key == "GetUserWarehouseInfo");
		// The sold slot shows a delay instead of the sell button, which returns within one more
		// second.
		Assert.Contains("Delay <delay>", sold);
		Assert.DoesNotContain("BtnSell", sold);
		Assert.Contains("BtnSell [button]", play.Do("wait 1\nscreen"));
	}
}
