// Adventures (J28) and the townspeople (J29): the adventure button's states, the order panel (its Pros, three slots and the
// chances they raise), the popups (start, finish now for 100 gems, reward) and the daily limit; the mini-Pros inventory and
// the walker it places, the quest Pros walking in and out, the dealer's Pros page.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests
{
	/// <summary>
	/// Paths are built by concatenating onto the town panel root P, so Btn, A and Pay all sit under
	/// it and stay constants that other constants such as Order can reuse.
	/// </summary>
	const string P = "SceneManager/UI/Panel_Town/", Btn = P + "Default/SlideMenu/Bottom/BtnAdven", A = P + "AllPanel_Adventure/", Pay = P + "Popup_Adventure_Pay/";
	/// <summary>Tap the lit adventure button and accept the popup: the order panel.</summary>
	const string Order = "\ntap " + Btn + "\nwait 1\ntap " + P + "Popup_Adventure/Image_bg/Button_confirm\nwait 1";
	/// <summary>
	/// Taps the order panel's confirm to send whichever Pros are in the slots. With none picked,
	/// the panel stays open and no adventure record is made, as the last test checks.
	/// </summary>
	const string Go = "\ntap " + A + "Middle/Info/Button_confirm\nwait 1";
	/// <summary>
	/// Collects a finished adventure: tapping the button while it shows the reward box opens the
	/// reward popup, and its confirm grants the coins, exp and items.
	/// </summary>
	const string Take = "\ntap " + Btn + "\nwait 1\ntap " + P + "Popup_Adventure_Reward/Image_bg/Button_confirm\nwait 1";
	/// <summary>
	/// J29 looks this object up once and keeps the reference, then reads activeSelf on that same
	/// object after it is unset and set again.
	/// </summary>
	const string Walker = "SceneManager/Scene_Town/GameObjects/ProsesAction/100007001";

	/// <summary>
	/// Each index becomes one tap on that Pros entry, in argument order. Order matters because
	/// tapping a picked Pros again frees its slot and the next pick takes it: Pick(1, 3) after
	/// Pick(0, 1, 2) puts Pros3 in the middle slot. No indices give an empty script.
	/// </summary>
	static string Pick(params int[] pros) { return string.Concat(pros.Select(i => "\ntap " + A + "Bottom/ScrollView/Content/Pros" + i + "/Button")); }
	/// <summary>
	/// Image_state is indented one level deeper than the button line, so the match only holds when
	/// it is the button's direct child in the screen dump.
	/// </summary>
	static string State(string sprite) { return "BtnAdven [button]\n              Image_state <" + sprite + ">"; }
	/// <summary>
	/// Coin amounts are matched as the screen prints them, with a thousands comma, for example
	/// "5,300".
	/// </summary>
	static string Coins(string coins) { return "Coin\n            Text \"" + coins + "\""; }
	/// <summary>
	/// Reads the chance text of Item0, Item1 and Item2 in that order, so the array lines up with
	/// the order panel's three reward items.
	/// </summary>
	static string[] Chances() { return Enumerable.Range(0, 3).Select(i => Engine.FindAny(A + "Top/ItemGroup/Item" + i + "/panel_state/Text_value").GetComponent<Text>().text).ToArray(); }
	static string[] Slots()
	{
		// A slot whose Image_pros is disabled reads as "", whatever sprite it still holds, so a
		// freed slot counts as empty.
		return Enumerable.Range(0, 3).Select(i => Engine.FindAny(A + "Middle/ProsSlot/slot_0" + i + "/Image_pros").GetComponent<Image>()).Select(img => img.enabled ? img.sprite.name : "").ToArray();
	}
	/// <summary>The page of the finish-now popup that is up.</summary>
	static string Page() { return new[] { "Page_Pay", "Page_Confirm", "Page_NoCash" }.Single(p => Engine.FindAny(Pay + p).GetComponent<Animator>().stateName == "Popup"); }
	/// <summary>
	/// Takes the root objects whose names start with 1000240, in root order. In these scenes the
	/// test expects these to be the quest Pros 100024000 and 100024001.
	/// </summary>
	static GameObject[] QuestPros() { return Engine.Roots().Where(r => r.name.StartsWith("1000240")).ToArray(); }
	/// <summary>
	/// Sums Item_Count over every warehouse row with that id, so an item split across rows is
	/// counted whole and an absent item gives 0.
	/// </summary>
	static int Stock(string id) { return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == id).Sum(w => w.Item_Count); }

	[Fact]
	public void J28_an_adventure_with_chosen_Pros_comes_back_after_its_time_with_coins_exp_and_three_items()
	{
		using var play = new Play();
		// Right after entering town the button is not yet lit, so a tap only raises the toast.
		Assert.Contains("[Log] Toast: 모험가가 아직 준비 중입니다.", play.Do(Play.InTown + "\ntap " + Btn));
		// Counting requests here limits the check at the end to what the adventure itself sends.
		var requests = play.Server.Requests.Count;
		Assert.Contains(State("ICAdStartRight"), play.Do("wait 15\nscreen"));
		Assert.Contains("Popup_Adventure\n        Image_bg\n          Image_title\n            Text \"모험 완료\"", play.Do("tap " + Btn + "\nwait 1\nscreen"));

		// Accepting the popup opens the order panel, and Pros0 and Pros2 are then picked into the
		// first two slots.
		var panel = play.Do("tap " + P + "Popup_Adventure/Image_bg/Button_confirm\nwait 1" + Pick(0, 2) + "\nscreen");
		Assert.Contains("money\n              Text \"300\"\n            exp\n              Text \"20\"\n            time\n              Text \"30s\"", panel);
		Assert.Contains("Pros0\n                Button [button] <BGS3ListV>\n                  Image_pros <pros_0>\n                  Text_name \"농부\"\n                  Text_desc \"설탕 +10\"", panel);
		// Slots fill left to right in tap order, and the third stays empty.
		Assert.Equal(new[] { "pros_0", "pros_2", "" }, Slots());
		// These are the three items' chances with Pros0 and Pros2 picked. Other Pros move them
		// differently: in the last test, Pros3 in place of Pros1 lowers the first from 45 to 40
		// and raises the second from 20 to 30.
		Assert.Equal(new[] { "40", "20", "20" }, Chances());
		// The first item's chance went up, so its state shows the up background and the up arrow.
		Assert.Contains("Item0\n              Text \"설탕\"\n              Image <100005001>\n              panel_state\n                Image_bg <BgAdIPUp>\n                Image_icon <ICAdArrUp>", panel);

		Assert.Contains(State("ICAdIngClock"), play.Do(Go + "\nscreen"));
		var adv = DataManager.Instance.List_Tbl_User_Adv_Info.Single();
		// Dates are stored as yyyyMMddHHmmss strings. End minus start must be the 30 s the panel
		// showed, and the adventure id must be "1".
		Assert.Equal(("1", 30.0), (adv.Adv_ID, (DateTime.ParseExact(adv.Build_End_Date, "yyyyMMddHHmmss", null) - DateTime.ParseExact(adv.Build_Start_Date, "yyyyMMddHHmmss", null)).TotalSeconds));
		// After the 30 s the button shows the box, and a tap opens the reward popup.
		var reward = play.Do("wait 30\ntap " + Btn + "\nwait 1\nscreen");
		Assert.Contains(State("ICAdEndBox"), reward);
		Assert.Contains("Image_item00 <100005001>\n            Image_item01 <100005500>\n            Image_item02 <100005400>\n          Text_coin \"300\"\n          Text_exp \"20\"", reward);

		var town = play.Do("tap " + P + "Popup_Adventure_Reward/Image_bg/Button_confirm\nwait 1\nscreen");
		// The 5,000 coins held before, plus the 300 reward.
		Assert.Contains(Coins("5,300"), town);
		Assert.DoesNotContain("Image_state", town);
		// Exp is stored as a string; 80 is the exp held before the adventure plus the 20 shown in
		// the popup.
		Assert.Equal("80", DataManager.Instance.User_Info.Exp);
		// Warehouse stock of the three item ids shown in the reward popup, in the same order.
		Assert.Equal(new[] { 4, 1, 1 }, new[] { "100005001", "100005500", "100005400" }.Select(Stock));
		Assert.Empty(DataManager.Instance.List_Tbl_User_Adv_Info);
		// Every request since the count near the start is Check_OTP, so starting, finishing and
		// collecting sent no other key.
		Assert.All(play.Server.Requests.Skip(requests), r => Assert.Equal("Check_OTP", r.Key));
	}

	[Fact]
	public void J29_the_mini_Pros_walk_where_the_inventory_places_them_the_quest_Pros_come_and_go_and_the_dealer_shows_its_Pros_page()
	{
		// Replacing the empty start time gives the mini-Pros a use start time, so it is already
		// placed when the town loads.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"MiniPros_Use_Start_Time\":\"\"", "\"MiniPros_Use_Start_Time\":\"20170315090000\""))));
		var town = play.Do(Play.InTown + "\nwait 8\nscreen");
		var walker = Engine.FindAny(Walker);
		Assert.True(walker.activeSelf);
		// The walker must stand on one of the first block zone's grid positions.
		Assert.Contains(walker.transform.position, GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos);
		Assert.Contains("100024000\n  Ani <pros_100024000>\n100024001\n  Ani <pros_100024001>", town);
		// The two quest Pros start at these fixed spots, in root order.
		Assert.Equal(new[] { new Vector3(-6.46f, 5.06f, 0f), new Vector3(-7.18f, 5.34f, 0f) }, QuestPros().Select(r => r.transform.position));

		// a quest done: its Pros walks out of the town
		play.Do("tap SceneManager/Scene_Town/GameObjects/QuestBoard/Canvas/BtnQuest\nwait 1\ntap " + P + "AllPanel_Quest/Scroll/Content/100030002\nwait 1\ntap " + P
			+ "AllPanel_QuestDetail/Missions/Mission1/BtnCash\ntap " + P + "MsgBox/Backboard/Cash/BtnYes\nwait 1\ntap " + P + "AllPanel_QuestDetail/BtnComplete\nwait 1\ntap " + P + "QuestRewardMsgBox/BtnOk\nwait 3");
		// Three seconds after the quest reward, the second quest Pros has moved left of its
		// starting x of -7.18.
		Assert.True(QuestPros()[1].transform.position.x < -7.18f);
		play.Do("wait 20");
		// Twenty seconds later it has left the scene and only the other quest Pros remains.
		Assert.Equal(new[] { "100024000" }, QuestPros().Select(r => r.name));

		// F is the mini-Pros inventory panel, and Item is the 100007001 entry in its list.
		const string F = P + "AllPanel_FrosInven/", Item = F + "Scroll/Content/100007001/", Menu = P + "Default/BottomSlideMenu/";
		var inven = play.Do("tap " + Menu + "BtnToggle\nwait 1\ntap " + Menu + "stUiIcon_FrosInven\nwait 1\ntap " + Item + "Icon\nscreen");
		Assert.Contains("100007001\n              Name \"농부 톰\"\n              Icon <100007001> [button]\n              Count \"1\"\n              UnSet\n                BtnUnArrange [button]\n              Msg\n                Text \"밭일을 돕습니다.\"", inven);
		// The Type2 tab filters the entry out of the list.
		Assert.DoesNotContain("농부 톰", play.Do("tap " + F + "Tabs/Type2\nscreen"));
		// Back on the All tab the entry is listed again, so its unset button can be tapped.
		var unset = play.Do("tap " + F + "Tabs/All\ntap " + Item + "UnSet/BtnUnArrange\nwait 1\nscreen");
		// Unsetting sends Cancel_MiniPros with the version, user and mini-Pros id.
		Assert.Equal("{\"Ver\":100,\"User_ID\":\"tester\",\"MiniPros_ID\":\"100007001\"}", play.Server.Requests.Last(r => r.Key == "Cancel_MiniPros").Value);
		Assert.False(walker.activeSelf);
		// The entry then offers BtnArrange under Default in place of UnSet.
		Assert.Contains("Default\n                BtnArrange [button]", unset);
		play.Do("tap " + Item + "Default/BtnArrange\nwait 1");
		Assert.Equal("{\"Ver\":100,\"User_ID\":\"tester\",\"MiniPros_ID\":\"100007001\"}", play.Server.Requests.Last(r => r.Key == "Set_MiniPros").Value);
		// Setting it again sends Set_MiniPros and shows the same walker object.
		Assert.True(walker.activeSelf);
		play.Do("wait 3");
		// Three seconds later the walker stands at this fixed spot.
		Assert.Equal(new Vector3(1.93f, 2.35f, 0f), walker.transform.position);

		// The inventory is closed before the dealer button is tapped; on the dealer's Pros tab,
		// Square1 is chosen.
		var dealer = play.Do("tap " + F + "BtnClose\nwait 1\ntap " + P + "Default/SlideMenu/Bottom/BtnDealer\nwait 1\ntap " + P + "AllPanel_Dealer/TabPros\ntap " + P + "AllPanel_Dealer/Pros/Square1\nwait 1\nscreen");
		Assert.Contains("Square1 [x]\n            Check <check>", dealer);
	}

	[Fact]
	public void Finishing_an_adventure_now_takes_100_gems_and_is_refused_below_them()
	{
		// Cash is raised from 50 to 150: enough for one finish at 100, which leaves 50, too little
		// for a second one.
		using var play = new Play(ServerData.With(("GetUserInfo.top.json", ServerData.UserInfo("\"Cash\":\"50\"", "\"Cash\":\"150\""))));
		// Tapping the button while the adventure runs opens the finish-now popup.
		var pay = play.Do(Play.InTown + "\nwait 15" + Order + Pick(0) + Go + "\ntap " + Btn + "\nwait 1\nscreen");
		Assert.Equal("Page_Pay", Page());
		Assert.Contains("Panel_cost\n              Image_bg\n                Text \"100\"", pay);
		// The pay page leads to a confirm page.
		play.Do("tap " + Pay + "Page_Pay/Image_bg/Button_confirm");
		Assert.Equal("Page_Confirm", Page());
		// Confirming finishes the adventure at once, so the button shows the reward box.
		var done = play.Do("tap " + Pay + "Page_Confirm/Image_bg/Button_confirm\nwait 1\nscreen");
		Assert.Contains(State("ICAdEndBox"), done);
		// 150 - 100 = 50 gems left.
		Assert.Contains("Cash\n            Text \"50\"", done);

		// the reward, then a second adventure (lit again 3 s later) that 50 gems cannot finish; it ends on its own time
		play.Do(Take + "\nwait 4" + Order + Pick(1) + Go + "\ntap " + Btn + "\nwait 1\ntap " + Pay + "Page_Pay/Image_bg/Button_confirm");
		// With 50 gems, under the 100 cost, the pay button opens the no-cash page.
		Assert.Equal("Page_NoCash", Page());
		// The adventure stays in progress with Adv_State 0 rather than finishing.
		Assert.Equal(0, DataManager.Instance.List_Tbl_User_Adv_Info.Single().Adv_State);
		var over = play.Do("wait 30\nscreen");
		// Once the 30 s run out the popup is gone, the button shows the box and the 50 gems are
		// untouched.
		Assert.DoesNotContain("Popup_Adventure_Pay", over);
		Assert.Contains(State("ICAdEndBox"), over);
		Assert.Contains("Cash\n            Text \"50\"", over);
	}

	[Fact]
	public void Each_reward_is_given_once_and_the_adventurer_goes_out_three_times_a_day()
	{
		using var play = new Play();
		// One whole adventure with Pros0: order, send, wait the 30 s and collect. It expects the
		// button to be lit already.
		var adventure = Order + Pick(0) + Go + "\nwait 30" + Take;
		// This time the reward popup is cancelled instead of confirmed.
		var later = play.Do(Play.InTown + "\nwait 15" + Order + Pick(0) + Go + "\nwait 30\ntap " + Btn + "\nwait 1\ntap " + P + "Popup_Adventure_Reward/Image_bg/Button_cancel\nwait 1\nscreen");
		// Cancelling leaves the box on the button and the coins at 5,000, so the reward is still
		// waiting.
		Assert.Contains(State("ICAdEndBox"), later);
		Assert.Contains(Coins("5,000"), later);
		var confirm = "\ntap " + P + "Popup_Adventure_Reward/Image_bg/Button_confirm";
		// Confirm is tapped twice, and the second tap must not pay again. The button is then
		// tapped a second after collecting, before it lights.
		var taken = play.Do("tap " + Btn + "\nwait 1" + confirm + confirm + "\nwait 1\ntap " + Btn + "\nwait 1\nscreen");
		Assert.Contains("[Log] Toast: 모험가가 아직 준비 중입니다.", taken);
		Assert.DoesNotContain("Popup_Adventure_Reward", taken);
		// The reward is paid only once: 5,000 + 300.
		Assert.Contains(Coins("5,300"), taken);
		// One adventure counted, and sugar stock is at 4.
		Assert.Equal((1, 4), (DataManager.Instance._User_Etc_Info.Adv_Count, Stock("100005001")));

		// Before each further adventure the script waits 3 s for the button to light again.
		play.Do("wait 3" + adventure + "\nwait 3" + adventure);
		// Three adventures in all: the count is 3, and sugar went from 4 to 6, one per adventure.
		Assert.Equal((3, 6), (DataManager.Instance._User_Etc_Info.Adv_Count, Stock("100005001")));
		// After the third adventure the button stays dark even 20 s later; a tap gives the toast
		// and there is no state image.
		var dark = play.Do("wait 20\ntap " + Btn + "\nscreen");
		Assert.Contains("[Log] Toast: 모험가가 아직 준비 중입니다.", dark);
		Assert.DoesNotContain("Image_state", dark);
		// 5,000 + 3 × 300 = 5,900.
		Assert.Contains(Coins("5,900"), dark);
	}

	[Fact]
	public void At_most_three_Pros_go_a_locked_one_cannot_and_a_freed_slot_takes_the_next()
	{
		using var play = new Play();
		// Go is tapped without any Pros picked.
		play.Do(Play.InTown + "\nwait 15" + Order + Go);
		Assert.True(Engine.FindAny(A).activeSelf);
		Assert.Empty(DataManager.Instance.List_Tbl_User_Adv_Info);

		// Five picks, but only the first three fit in the slots.
		var four = play.Do(Pick(0, 1, 2, 3, 4) + "\nscreen");
		Assert.Equal(new[] { "pros_0", "pros_1", "pros_2" }, Slots());
		// With Pros0, Pros1 and Pros2 the first chance is 45.
		Assert.Equal(new[] { "45", "20", "20" }, Chances());
		// Pros3 is dimmed but still tappable, while Pros4 is locked with its button off.
		Assert.Contains("Pros3\n                Button [button] <BGS3ListD>", four);
		Assert.Contains("Pros4\n                Button [button off] <BGS3ListD>", four);

		// Tapping Pros1 again frees the middle slot, and Pros3 takes it while slots 0 and 2 keep
		// their Pros.
		play.Do(Pick(1, 3));
		Assert.Equal(new[] { "pros_0", "pros_3", "pros_2" }, Slots());
		Assert.Equal(new[] { "40", "30", "20" }, Chances());
		play.Do(Go);
		// Sending closes the order panel and records exactly one adventure.
		Assert.False(Engine.FindAny(A).activeSelf);
		Assert.Single(DataManager.Instance.List_Tbl_User_Adv_Info);
	}
}
