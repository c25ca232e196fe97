// Farm land (J34): the land window (ui_buyMapExtra) opened from a lot's sign, and its refusals. Real goods (J36), with a
// real event of the test's own data: the recipe shop and its buy popup, the detail popups, the delivery form.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Each test starts a Play on a copy of the server data, runs a script of tap, type, wait and
/// screen commands, and checks two things: the printed UI tree and the JSON that each request
/// carried. ServerData.With replaces only the reply files it is given. Every other reply comes from
/// the default data.
/// </summary>
public class LandTests
{
	const string Panels = "SceneManager/UI/Panel_Town/", W = Panels + "BuyMapExtra/", Box = Panels + "MsgBox/Backboard/", I = Panels + "AllPanel_Inventory/";
	/// <summary>
	/// Sugar is copied from the default GetUserInfo text. Sugar.Replace("3", "1") changes only the
	/// count, because the item ID contains no 3. The user is left with 1 of that item instead of 3.
	/// </summary>
	const string Lots = "SceneManager/Scene_Town/GameObjects/MapExtra/", Sugar = "\"Item_ID\":\"100005001\",\"Item_Count\":\"3\"";
	/// <summary>Log in, then tap the sign on the first lot.</summary>
	const string OpenLand = Play.InTown + "\ntap " + Lots + "1/Canvas/BtnBuy\nwait 1\nscreen";
	/// <summary>A strawberry-jam event running on the server's day (2017-03-15): its recipe, the jam (an item of the snack
	/// factory made from it), the jam's photo.</summary>
	const string Recipe = "{\"Row0\":{\"Seq\":\"1\",\"RealRecipe_ID\":\"100019001\",\"RealRecipe_Name\":\"딸기잼 레시피\",\"RealRecipe_Type\":\"1\",\"RealRecipe_Apper_Level\":\"1\","
		+ "\"RealRecipe_Buy_Coin\":\"0\",\"RealRecipe_Buy_Cash\":\"5\",\"RealRecipe_Buy_Heart\":\"0\",\"RealRecipe_Start_Date\":\"201703010000\",\"RealRecipe_End_Date\":\"201703312359\","
		+ "\"RealRecipe_End_Timer\":\"201704302359\",\"RealRecipe_Desc\":\"딸기잼을 만드는 레시피입니다.\",\"RealRecipe_Goods_Desc\":\"딸기잼 한 병을 집으로 보내 드립니다.\",\"RealRecipe_Goods_Price\":\"15000\","
		+ "\"RealRecipe_Goods_Image1\":\"jam_1.png\",\"RealRecipe_Goods_Image2\":\"jam_2.png\",\"RealRecipe_Goods_Image3\":\"jam_3.png\",\"RealRecipe_Icon\":\"\",\"RealRecipe_Hidden_Choice\":\"1\",\"RealRecipe_Toral_Sales\":\"10\"}}";
	/// <summary>
	/// This is one real-warehouse row that holds the jam in slot 1. Its SlotNo comes back unchanged
	/// in the DeliveryRealItem request.
	/// </summary>
	const string Jam = "{\"Row0\":{\"Seq\":\"1\",\"SlotNo\":\"1\",\"User_ID\":\"tester\",\"Item_ID\":\"100004901\",\"Item_Type\":\"1\",\"Item_Count\":\"1\",\"Item_Hidden_Choice\":\"1\",\"Item_Address\":\"\",\"Item_HP\":\"\",\"Item_User_Name\":\"\",\"Item_Delivery\":\"0\"}}";

	/// <summary>
	/// This reads a reply file from the default data folder, so tests can edit it before handing it
	/// to ServerData.With.
	/// </summary>
	static string Default(string file) { return File.ReadAllText(Path.Combine(GameServer.DefaultData, file)); }
	/// <summary>
	/// The edits run in order as plain string replacements, and each one replaces every match. An
	/// edit whose text is absent leaves the data unchanged without any error, so a mistyped pattern
	/// would quietly test the default user.
	/// </summary>
	static string UserInfo(params (string from, string to)[] edits) { return edits.Aggregate(Default("GetUserInfo.top.json"), (s, e) => s.Replace(e.from, e.to)); }

	/// <summary>The default data with the jam event, and the given replies.</summary>
	static string RealEvent(params (string, string)[] replies)
	{
		var ip = JsonNode.Parse(Default("BaseIPInfo.json")).AsObject();
		// DeepClone is needed because a JsonNode can belong to only one parent, so putting Row0
		// itself under Row1 would throw. The clone keeps Row0's other columns.
		var jam = ip["Row0"].DeepClone().AsObject();
		// Only these keys are overwritten. They turn the copy into the jam item, whose first
		// material is the recipe's ID 100019001.
		foreach (var (key, value) in new[] { ("IP_ID", "100004901"), ("IP_Name_KR", "딸기잼"), ("IP_Req_Material_ID_No1", "100019001"), ("IP_Category", "2"), ("IP_Hidden_Choice", "1") }) jam[key] = value;
		ip["Row1"] = jam;
		// The test's own replies come first in the array. The three event files are appended after
		// them.
		return ServerData.With(replies.Concat(new[] { ("BaseRealRecipeInfo.json", Recipe), ("BaseIPInfo.json", ip.ToJsonString()),
			("BaseRealImageInfo.json", "{\"Row0\":{\"Seq\":\"1\",\"Item_Indx\":\"100004901\",\"Image\":\"jam_real.png\"}}") }).ToArray());
	}

	[Fact]
	public void J34_the_land_window_opens_the_level_for_gems_buys_the_missing_sugar_and_extends_the_farm()
	{
		// Cash 39 is not what the level purchase leaves. It is the GetUserMiniInfo reply, which
		// the HUD shows after the item purchase below.
		var data = ServerData.With(("GetUserInfo.top.json", UserInfo((Sugar, Sugar.Replace("3", "1")))), ("GetUserMiniInfo.json", "{\"Coin\":\"5000\",\"Cash\":\"39\"}"));
		using var play = new Play(data);
		var window = play.Do(OpenLand);
		// The lot needs LV.03 and the default user is below it, so the window offers that level
		// for 10 gems.
		Assert.Contains("Level\n          Text \"LV.03\"\n          BtnBuy [button]\n            Cash \"10\"", window);
		// "1 / 2" means one owned of two needed. The one missing costs 1 gem.
		Assert.Contains("Icon <100005001>\n          Count \"1 / 2\"\n          BtnBuy [button]\n            Cash \"1\"", window);
		// The coin part is already met, so its buy button is off and it shows Okay.
		Assert.Contains("Coin\n          Text \"1,000\"\n          BtnBuy [button off]\n          Okay", window);

		// One script prints two screens. The first catches the gem question and the second shows
		// the window after Yes.
		var level = play.Do("tap " + W + "Level/BtnBuy\nscreen\ntap " + Box + "Cash/BtnYes\nwait 1\nscreen");
		Assert.Contains("TextMemo \"보석을 사용하시겠습니까?\"", level);
		Assert.Contains("TextCash \"10\"", level);
		Assert.Equal("{\"User_ID\":\"tester\",\"Map_ID\":\"100009001\",\"Ver\":100}", play.Payload("Open_Level_Map"));
		// After the purchase the level row's button turns off and the row shows Okay. The HUD then
		// shows 40 gems.
		Assert.Contains("BtnBuy [button off]\n            Cash \"10\"\n          Okay", level);
		Assert.Contains("Cash\n            Text \"40\"", level);

		var sugar = play.Do("tap " + W + "Item1/BtnBuy\ntap " + Box + "Cash/BtnYes\nwait 1\nscreen");
		// Only the first of the three item slots is used. The others are sent as ID "0" with count
		// 0.
		Assert.Equal("{\"Item_Count_1\":1,\"Item_Count_2\":0,\"Item_Count_3\":0,\"Ver\":0,\"User_ID\":\"tester\",\"Item_ID_1\":\"100005001\",\"Item_ID_2\":\"0\",\"Item_ID_3\":\"0\"}", play.Payload("Items_Buy"));
		// A purchase is followed by exactly two refreshes, the warehouse and then the mini info,
		// and nothing after them.
		Assert.Equal(new[] { "Items_Buy", "GetUserWarehouseInfo", "GetUserMiniInfo" }, play.Keys().SkipWhile(k => k != "Items_Buy"));
		// The row now shows 2 owned, which is enough, so its buy button is off.
		Assert.Contains("Count \"2\"\n          BtnBuy [button off]\n            Cash \"1\"\n          Okay", sugar);
		Assert.Contains("Cash\n            Text \"39\"", sugar);

		// the server now keeps the east land open
		File.WriteAllText(Path.Combine(data, "GetUserInfo.top.json"), UserInfo(("\"Coin\":\"5000\"", "\"Coin\":\"4000\""), ("\"Map_Open_Index\":\"100009000\"", "\"Map_Open_Index\":\"100009001\"")));
		// The data file was rewritten just before this tap. The user info fetched after Extend_Map
		// therefore reports 4000 coins and the next map index as open.
		var farm = play.Do("tap " + W + "BtnExtend\nwait 2\nscreen");
		// Extend_Map carries the same payload as Open_Level_Map. It is followed by exactly one
		// more request, which carries only the version and user.
		Assert.Equal(new[] { "{\"User_ID\":\"tester\",\"Map_ID\":\"100009001\",\"Ver\":100}", "{\"Ver\":100,\"User_ID\":\"tester\"}" }, play.Server.Requests.SkipWhile(r => r.Key != "Extend_Map").Select(r => r.Value));
		Assert.DoesNotContain("BuyMapExtra", farm);
		Assert.Contains("Coin\n            Text \"4,000\"", farm);
		// Lot 1 gets its grid and a construction effect with a progress slider. Lot 2 becomes the
		// next lot for sale, with trees and a buy sign.
		Assert.Contains("  1\n          GridData <grid>\n          EF_construction <construction>\n            Canvas\n              Slider [slider 0.33]\n        2\n          ObjTreeBottom <trees>\n          Canvas\n            BtnBuy <sign_buy_land> [button]", farm);
		// After five more seconds the construction effect is gone.
		Assert.DoesNotContain("EF_construction", play.Do("wait 5\nscreen"));
	}

	[Fact]
	public void The_land_window_refuses_to_extend_below_its_level_without_the_materials_or_the_coins_and_to_spend_missing_gems()
	{
		// Gems drop from 50 to 10 and Open_Level_Map replies with 0 gems. After buying the level,
		// the user cannot pay the 1 gem for the missing item.
		using (var play = new Play(ServerData.With(("GetUserInfo.top.json", UserInfo((Sugar, Sugar.Replace("3", "1")), ("\"Cash\":\"50\"", "\"Cash\":\"10\""))), ("Open_Level_Map.json", "{\"Cash\":\"0\"}"))))
		{
			// The checks run in order: level first, then materials, then coins. Each refusal is
			// checked before the one after it can show.
			Assert.Contains("TextMemo \"레벨이 부족하여 개간할 수 없습니다.\"", play.Do(OpenLand + "\ntap " + W + "BtnExtend\nscreen"));
			// The script dismisses the level refusal and buys the level, which makes the next
			// Extend tap stop at the materials.
			var materials = play.Do("tap " + Box + "OneBtn/BtnYes\ntap " + W + "Level/BtnBuy\ntap " + Box + "Cash/BtnYes\nwait 1\ntap " + W + "BtnExtend\nscreen");
			Assert.Contains("TextMemo \"재료가 부족합니다.\"", materials);
			Assert.Contains("TextMemo \"보석이 부족합니다.\"", play.Do("tap " + Box + "OneBtn/BtnYes\ntap " + W + "Item1/BtnBuy\nscreen"));
			// None of the refusals reached the server, whether for buying an item or for
			// extending.
			Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Items_Buy" || r.Key == "Extend_Map");
		}
		// Level 2 becomes 3, which meets LV.03, so only the coins fall short: 500 against the
		// 1,000 needed.
		using (var play = new Play(ServerData.With(("GetUserInfo.top.json", UserInfo(("\"Level\":\"2\"", "\"Level\":\"3\""), ("\"Coin\":\"5000\"", "\"Coin\":\"500\""))))))
		{
			var coins = play.Do(OpenLand + "\ntap " + W + "BtnExtend\nscreen");
			Assert.Contains("Level\n          Text \"LV.03\"\n          BtnBuy [button off]\n          Okay", coins);
			Assert.Contains("TextMemo \"개간할 코인이 부족합니다.\"", coins);
			// The coin row's button leaves the land window and opens the shop on its coin tab.
			var shop = play.Do("tap " + Box + "OneBtn/BtnYes\ntap " + W + "Coin/BtnBuy\nwait 1\nscreen");
			Assert.Contains("Tab_Coin [x]", shop);
			Assert.DoesNotContain("BuyMapExtra", shop);
			Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Extend_Map");
		}
	}

	[Fact]
	public void J36_the_real_event_shop_counts_a_recipes_sales_and_sells_it_for_gems()
	{
		// The reply Amount 3 and RealRecipe_Toral_Sales 10 give the "7/10" left shown below (10 −
		// 3 = 7).
		using var play = new Play(RealEvent(("GetRealRecipeAmount.json", "{\"Amount\":\"3\"}"), ("Item_Buy.json", "{\"Cash\":\"45\"}")));
		var shop = play.Do(Play.InTown + "\ntap " + Panels + "Default/SlideMenu/BtnRealEvent\nwait 3\nscreen");
		Assert.Contains("Tab_RealEvent [x]", shop);
		// The sale-end date is taken from RealRecipe_End_Timer, not from RealRecipe_End_Date. The
		// price is RealRecipe_Buy_Cash.
		Assert.Contains("100019001 [ ]\n            Name \"딸기잼 레시피\"\n            Icon <100019001>\n            BtnMemo [button]\n            Price\n              Cash \"5\"\n            Count \"남은 수량 7/10\"\n            Date \"판매 종료 17.04.30\"", shop);
		Assert.Equal("{\"Item_ID\":\"100019001\",\"Ver\":100}", play.Payload("GetRealRecipeAmount"));
		// This records how many amount requests the shop has made so far. The last assert uses it
		// to check that buying adds none.
		var polls = play.Keys().Count(k => k == "GetRealRecipeAmount");

		var popup = play.Do("tap " + Panels + "AllPanel_AddCash/Products/100019001/BtnBuy\nwait 1\nscreen");
		// Opening the buy popup ends with a fetch of the real-goods warehouse.
		Assert.Equal("GetUserRealWarehouseInfo", play.Keys().Last());
		Assert.Contains("BuyRealRecipe\n          Name \"딸기잼 레시피\"\n          Icon <100019001>\n          Date \"판매 종료 17.04.30\"\n          BtnCash [button]\n            Text \"5\"\n          BtnClose", popup);
		var bought = play.Do("tap " + Panels + "AllPanel_AddCash/BuyRealRecipe/BtnCash\nwait 1\nscreen");
		// The recipe is bought as a single item with Buy_Condition 2, and no coin or heart price
		// is sent.
		Assert.Equal("{\"Item_Count\":1,\"Buy_Condition\":2,\"Ver\":100,\"User_ID\":\"tester\",\"Item_ID\":\"100019001\"}", play.Payload("Item_Buy"));
		Assert.DoesNotContain("BuyRealRecipe", bought);
		// The HUD takes its gem count from the Item_Buy reply, which is 45.
		Assert.Contains("Cash\n            Text \"45\"", bought);
		// The shop's amount requests are counted again here. The count must match the one taken
		// before the purchase.
		Assert.Equal(polls, play.Keys().Count(k => k == "GetRealRecipeAmount"));
	}

	/// <summary>Log in, open the castle's real goods and the jam's delivery question.</summary>
	const string AskDelivery = Play.InTown + "\ntap SceneManager/Scene_Town/GameObjects/Shops/Castle\nwait 1\ntap " + I + "Tabs/RealBox\ntap " + I + "Real/Content/100004901/BtnDelivery\nscreen";

	[Fact]
	public void J36_real_goods_show_their_details_and_photo_and_are_sent_home_with_the_delivery_form()
	{
		using var play = new Play(RealEvent(("GetUserRealWarehouseInfo.json", Jam)));
		// The first delivery question is declined so that its contents can be read. The jam is
		// then selected and its info button opened.
		var jam = play.Do(AskDelivery + "\ntap " + I + "AskDelivery/BtnNo\ntap " + I + "Real/Content/100004901\ntap " + I + "Left/Real/BtnInfo\nscreen");
		Assert.Contains("AskDelivery\n          Name \"딸기잼\"\n          Image <100004901>", jam);
		// RealRecipe_Goods_Price 15000 is shown with a thousands separator, beside a won icon.
		Assert.Contains("Name \"딸기잼\"\n          Real\n            Price \"15,000\"\n              Icon <pay_won>", jam);
		// The three photos are RealRecipe_Goods_Image1 to 3, loaded from Icon/. The memo is
		// RealRecipe_Goods_Desc.
		Assert.Contains("ProduceDetailInfo\n          Name \"딸기잼\"\n          Three\n            Image1 <Icon/jam_1.png>\n            Image2 <Icon/jam_2.png>\n            Image3 <Icon/jam_3.png>\n"
			+ "          Scroll\n            Content\n              Memo \"딸기잼 한 병을 집으로 보내 드립니다.\"", jam);

		// The delivery path is: confirm the question, type the phone number and name, tick the
		// terms, press OK, then confirm in the Default box.
		var sent = play.Do("tap " + I + "ProduceDetailInfo/BtnClose\ntap " + I + "Real/Content/100004901/BtnDelivery\ntap " + I + "AskDelivery/BtnYes\ntype " + I + "DeliveryBoard/Phone 010-1234-5678\ntype "
			+ I + "DeliveryBoard/Name Kim\ntap " + I + "DeliveryBoard/Terms\ntap " + I + "DeliveryBoard/BtnOk\ntap " + Box + "Default/BtnYes\nwait 1\nscreen");
		// SlotNo comes from the warehouse row. HP carries the phone number exactly as typed,
		// hyphens included.
		Assert.Equal("{\"User_ID\":\"tester\",\"Item_ID\":\"100004901\",\"SlotNo\":\"1\",\"HP\":\"010-1234-5678\",\"Name\":\"Kim\",\"Ver\":100}", play.Payload("DeliveryRealItem"));
		// A finished delivery ends with a fresh fetch of the real-goods warehouse.
		Assert.Equal("GetUserRealWarehouseInfo", play.Keys().Last());
		Assert.Contains("TextMemo \"배송 신청이 완료되었습니다.\"", sent);
		Assert.DoesNotContain("DeliveryBoard", sent);

		// the jam's photo, from the snack factory's real-goods tab
		const string F = Panels + "AllPanel_Factory/";
		// The script closes the notice and the inventory, opens building 3, and selects the jam on
		// the factory's real-goods tab.
		var photo = play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntap " + I + "BtnClose\nwait 1\ntap SceneManager/Scene_Town/GameObjects/Builds/3\nwait 1\ntap " + F + "Tabs/Tab_RealItems\ntap "
			+ F + "ScrollView/Contents_fty_3/100004901/Toggle\ntap " + F + "BtnRealInfo\nscreen");
		// This photo comes from BaseRealImageInfo, matched by Item_Indx and loaded from Real/. It
		// is not one of the recipe's three images.
		Assert.Contains("RealInfo\n          Image <Real/jam_real.png>", photo);
	}

	[Fact]
	public void The_delivery_form_needs_the_phone_the_name_and_the_agreement_and_its_link_opens_the_terms()
	{
		using var play = new Play(RealEvent(("GetUserRealWarehouseInfo.json", Jam)));
		// Ok ends every attempt by pressing OK and printing the screen. Close dismisses the
		// previous refusal first.
		const string Form = I + "DeliveryBoard/", Ok = "\ntap " + Form + "BtnOk\nscreen", Close = "tap " + Box + "OneBtn/BtnYes\n";
		// With only the phone number typed, the form asks for both fields.
		Assert.Contains("TextMemo \"전화번호와 이름을 입력해 주세요.\"", play.Do(AskDelivery + "\ntap " + I + "AskDelivery/BtnYes\ntype " + Form + "Phone 010-1234-5678" + Ok));
		// A type command with no text empties the phone field. With only the name typed, the same
		// refusal follows.
		Assert.Contains("TextMemo \"전화번호와 이름을 입력해 주세요.\"", play.Do(Close + "type " + Form + "Phone\ntype " + Form + "Name Kim" + Ok));
		// Both fields are now filled but the terms box is not ticked, so the agreement refusal
		// shows.
		Assert.Contains("TextMemo \"개인정보 수집 및 이용에 동의해 주세요.\"", play.Do(Close + "type " + Form + "Phone 010-1234-5678" + Ok));
		// Once the box is ticked the form goes on to its confirmation question instead of a
		// refusal.
		Assert.Contains("TextMemo \"입력한 정보로 배송을 신청하시겠습니까?\"", play.Do(Close + "tap " + Form + "Terms" + Ok));

		// Declining the confirmation keeps the form open. Its terms link first asks, and only Yes
		// opens the terms panel.
		var terms = play.Do("tap " + Box + "Default/BtnNo\ntap " + Form + "BtnTerms\nscreen\ntap " + Box + "Default/BtnYes\nwait 1\nscreen");
		Assert.Contains("TextMemo \"약관을 보시겠습니까?\"", terms);
		Assert.Contains("Terms\n          Content\n            Text \"이용약관\"", terms);
		// Only the text after the last "== run" marker is checked. The earlier screen in the same
		// output still shows the form.
		Assert.DoesNotContain("DeliveryBoard", terms.Substring(terms.LastIndexOf("== run")));
		// Declining the confirmation and opening the terms never sent a delivery.
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "DeliveryRealItem");
	}
}
