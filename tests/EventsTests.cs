// Disasters and the events (J30-J32): a disaster's alert, board and the placed Pros that clears it for the dropped item;
// the Garsalio-man called from the bottom menu, his gift box and his monster hunt; the ship, its coin ticker and the
// clouds; and the rules they rest on (the daily free calls, a monster's HP, several disasters and their drops).
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EventsTests
{
	/// <summary>
	/// Board is the disaster board in the HUD, and Hunt holds the monsters of the Garsalio-man's
	/// hunt.
	/// </summary>
	const string Panels = "SceneManager/UI/Panel_Town/", Hud = Panels + "Default/", Menu = Hud + "BottomSlideMenu/", Board = Hud + "JehaiBoard/";
	const string Town = "SceneManager/Scene_Town/GameObjects/", Hunt = Panels + "GarsalioMan_Monster/Crood/";
	/// <summary>Open the bottom menu and tap the Garsalio-man's icon: the call goes when the menu has closed.</summary>
	const string Call = "tap " + Menu + "BtnToggle\nwait 1.5\ntap " + Menu + "stUiIcon_GarsalioMan\nwait 1.5";

	/// <summary>
	/// Put in place of the empty start time in the user info, this places mini-Pros 100007001.
	/// </summary>
	const string Placed = "\"MiniPros_Use_Start_Time\":\"20170315090000\"";
	/// <summary>
	/// Each "slot:id" argument becomes one Row with work time 0. For example,
	/// Disasters("3:100024005", "4:100024006") gives Row0 on slot 3 and Row1 on slot 4. An argument
	/// without ':' throws.
	/// </summary>
	static string Disasters(params string[] slotAndId)
	{
		return "{" + string.Join(",", slotAndId.Select((s, i) => "\"Row" + i + "\":{\"SlotNo\":\"" + s.Split(':')[0] + "\",\"Build_Disaster_State\":\"" + s.Split(':')[1] + "\",\"Build_Work_Time\":\"0\"}")) + "}";
	}
	static int Stock(string id) { return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == id).Sum(w => w.Item_Count); }
	/// <summary>Waits until the game has sent key (the Pros walks to the building first), then a second more.</summary>
	static string After(Play play, string key)
	{
		// Polls at most 30 times, a second each. If the key never comes, the loop still ends, and
		// the caller's asserts on the payload fail.
		for (var i = 0; i < 30 && !play.Server.Requests.Any(r => r.Key == key); i++) play.Do("wait 1");
		return play.Do("wait 1.2\nscreen");
	}

	[Fact]
	public void J30_a_disaster_shows_its_alert_and_monster_and_the_placed_Pros_sent_from_its_board_clears_it_for_a_dropped_item()
	{
		// One disaster, 100024005, on slot 3, with the mini-Pros already placed.
		using var play = new Play(ServerData.With(("Timer_Disaster.json", Disasters("3:100024005")), ("GetUserInfo.top.json", ServerData.UserInfo("\"MiniPros_Use_Start_Time\":\"\"", Placed))));
		var town = play.Do(Play.InTown + "\nscreen");
		Assert.Equal("{\"Ver\":100,\"User_ID\":\"tester\"}", play.Payload("Timer_Disaster"));
		// The HUD alert shows the disaster's icon, and its monster is an object named id:slot.
		Assert.Contains("Jehai [button]\n          Icon <100024005>", town);
		Assert.Contains("100024005:3\n          Ani <mon_100024005>", town);

		var board = play.Do("tap " + Hud + "Jehai\nscreen");
		Assert.Contains("JehaiBoard\n          Name \"까마귀\"\n          BtnSend [button]\n          BtnStore [button]", board);
		// Opening the board puts the GUI in the event-system state.
		Assert.Equal(SceneUI.Town_Event_System, SceneManager.Instance().GetNowGUI());

		play.Do("tap " + Board + "BtnSend");
		var cleared = After(play, "Clear_Disaster");
		// The payload carries the slot and the placed mini-Pros.
		Assert.Equal("{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\",\"MiniPros_ID\":\"100007001\"}", play.Payload("Clear_Disaster"));
		Assert.Contains("TextMessage\n      Text \"설탕을(를) 획득했습니다!\"", cleared);
		Assert.Contains("EF_Fly <100005001>", cleared);
		// The alert and the monster are gone, the dropped item is in stock, and the slot's
		// disaster state is reset to "0".
		Assert.DoesNotContain("Jehai [button]", cleared);
		Assert.DoesNotContain("100024005:3", cleared);
		Assert.Equal(4, Stock("100005001"));
		Assert.Equal("0", DataManager.Instance.List_Tbl_User_Inven_Build_Info.First(b => b.SlotNo == 3).Build_Disaster_State);
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());

		// A second player whose only owned mini-Pros is 100007002, placed; both Plays stay open
		// until the method ends.
		using var cook = new Play(ServerData.With(("Timer_Disaster.json", Disasters("3:100024005")), ("GetUserInfo.top.json", ServerData.UserInfo("\"100007001\",\"MiniPros_Have_Count\":\"1\",\"MiniPros_Use_Start_Time\":\"\"", "\"100007002\",\"MiniPros_Have_Count\":\"1\"," + Placed))));
		cook.Do(Play.InTown + "\ntap " + Hud + "Jehai\ntap " + Board + "BtnSend");
		Assert.DoesNotContain("100024005:3", After(cook, "Clear_Disaster"));
		// The Pros sent is the placed one, 100007002.
		Assert.EndsWith("\"MiniPros_ID\":\"100007002\"}", cook.Payload("Clear_Disaster"));
	}

	[Fact]
	public void J31_the_free_call_brings_the_Garsalio_man_whose_gift_box_waits_until_opened_for_money_and_flying_items()
	{
		using var play = new Play();
		play.Do(Play.InTown + "\n" + Call);
		// Call_Condition 1 marks the free call.
		Assert.Equal("{\"User_ID\":\"tester\",\"Call_Condition\":1,\"Ver\":100}", play.Payload("Call_Wonkiman"));
		Assert.Contains("CallBubble <bubble_call>", play.Do("wait 1\nscreen"));
		// 13.5 s later the gift box is waiting as a button, the box count is 1, the event flag is
		// off and the camera is back at its town position.
		Assert.Contains("GiftBox\n          Loop <giftbox> [button]", play.Do("wait 13.5\nscreen"));
		Assert.Equal(1, DataManager.Instance.User_Info.GarsalioBox);
		Assert.False(DataManager.Instance.isGarsalioManEvent);
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);

		// Calling again while the box is unopened shows the memo and sends no second request.
		Assert.Contains("TextMemo \"아직 열지 않은 가르살리오맨의 선물 상자가 있습니다.\"", play.Do(Call + "\nscreen"));
		Assert.Single(play.Server.Requests, r => r.Key == "Call_Wonkiman");

		// The memo is dismissed before the box is tapped.
		var opened = play.Do("tap " + Panels + "MsgBox/Backboard/OneBtn/BtnYes\ntap " + Town + "EventGarsalioMan/GiftBox/Loop\nwait 0.5\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"Ver\":100}", play.Payload("Openbox_Wonkiman"));
		// Coins go from 5,000 to 5,100 and cash shows 51, while both items fly.
		foreach (var shown in new[] { "GiftBox\n          End <giftbox_open>", "Coin\n            Text \"5,100\"", "Cash\n            Text \"51\"", "EF_Fly <100005001>", "EF_Fly <100003000>" })
			Assert.Contains(shown, opened);
		// lastToast holds one line per item, joined by a newline.
		Assert.Equal("설탕 x2을(를) 받았습니다!\n밀 x3을(를) 받았습니다!", SimpleSystemUI.lastToast);
		Assert.Equal(0, DataManager.Instance.User_Info.GarsalioBox);
		// The fly effects are gone after 3.5 s.
		Assert.DoesNotContain("EF_Fly", play.Do("wait 3.5\nscreen"));
	}

	[Fact]
	public void Free_calls_wait_ten_minutes_restart_each_day_and_stop_at_ten_a_day_when_gems_or_hearts_pay()
	{
		// The server's reply to a call, whose Heart 7 is what the heart count shows after a paid
		// call.
		const string reply = "{\"Event_Type\":\"3\",\"GarsalioFree\":\"10\",\"GarsalioDate\":\"20170315093000\",\"Heart\":\"7\"}";
		const string paybox = "GarsalioMan_MsgBox\n        Title \"가르살리오맨 호출\"\n        BtnCash [button]\n        BtnHeart [button]";
		// Builds data where the user has used free free calls and made the last call at date.
		string Calls(string free, string date)
		{
			return ServerData.With(("Call_Wonkiman.json", reply), ("GetUserInfo.top.json", ServerData.UserInfo("\"GarsalioFree\":\"0\",\"GarsalioDate\":\"0\"", "\"GarsalioFree\":\"" + free + "\",\"GarsalioDate\":\"" + date + "\"")));
		}
		// Three free calls used, the last at 09:55 that day.
		using (var play = new Play(Calls("3", "20170315095500")))
		{
			// The call shows the pay box, sets CallType to Pay and sends nothing.
			Assert.Contains(paybox, play.Do(Play.InTown + "\n" + Call + "\nscreen"));
			Assert.Equal(CallWonkimanType.Pay, GameManager.Instance().CallType);
			Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Call_Wonkiman");
			// Paying with hearts sends Call_Condition 2 and closes the pay box.
			var paid = play.Do("tap " + Panels + "GarsalioMan_MsgBox/BtnHeart\nwait 1\nscreen");
			Assert.Contains("\"Call_Condition\":2", play.Payload("Call_Wonkiman"));
			Assert.Contains("Heart\n            Text \"7\"", paid);
			Assert.DoesNotContain("GarsalioMan_MsgBox", paid);
		}
		// All ten free calls used, but the last was on the previous day at 23:00.
		using (var play = new Play(Calls("10", "20170314230000")))
		{
			// The first call that day is free, with Call_Condition 1.
			play.Do(Play.InTown + "\n" + Call);
			Assert.Contains("\"Call_Condition\":1", play.Payload("Call_Wonkiman"));
			// A second call right after shows the pay box while CallType stays Free, and only one
			// call was sent.
			Assert.Contains(paybox, play.Do(Call + "\nscreen"));
			Assert.Equal(CallWonkimanType.Free, GameManager.Instance().CallType);
			Assert.Single(play.Server.Requests, r => r.Key == "Call_Wonkiman");
		}
	}

	[Fact]
	public void A_monster_takes_hits_until_its_HP_is_gone_then_counts_pays_its_coin_reward_and_the_last_one_ends_the_hunt()
	{
		// A hunt (Event_Type 2) with one of each monster: HP 300 and 100, dropping 50 of 100005950
		// and 2 of 100005001.
		using var play = new Play(ServerData.With(("Call_Wonkiman.json", "{\"Event_Type\":\"2\",\"Event_Value\":\"100024005:1,100024011:1\"}"),
			("BaseDisasterMonInfo.json", "{\"Row0\":{\"Disaster_ID\":\"100024005\",\"Disaster_HP\":\"300\",\"Disaster_Speed\":\"1\",\"Disaster_Entry_Time\":\"600\",\"Disaster_Reward_Item\":\"100005950\",\"Disaster_Item_Count\":\"50\"},"
				+ "\"Row1\":{\"Disaster_ID\":\"100024011\",\"Disaster_HP\":\"100\",\"Disaster_Speed\":\"1\",\"Disaster_Entry_Time\":\"600\",\"Disaster_Reward_Item\":\"100005001\",\"Disaster_Item_Count\":\"2\"}}")));
		// The 10 s wait covers the man's arrival and the start of the hunt.
		var hunt = play.Do(Play.InTown + "\n" + Call + "\nwait 10\nscreen");
		Assert.Contains("KillCount \"0 / 2\"", hunt);
		Assert.Contains("mob1(Clone)\n            Render <mob1_", hunt);
		Assert.Contains("mob2(Clone)\n            Render <mob2_", hunt);
		Assert.Equal("Farm_Disaster", SoundManager.Instance.MainAudio.clip.name);

		// Two taps leave the 300-HP monster alive and the third kills it, while the 100-HP one
		// falls to a single tap, which fits each tap taking 100.
		var hit = play.Do("tap " + Hunt + "mob1(Clone)/Render\ntap " + Hunt + "mob1(Clone)/Render\nscreen");
		Assert.Contains("KillCount \"0 / 2\"", hit);
		Assert.Contains("Coin\n            Text \"5,000\"", hit);
		var dead = play.Do("tap " + Hunt + "mob1(Clone)/Render\nscreen");
		Assert.Contains("KillCount \"1 / 2\"", dead);
		Assert.Contains("Render <mob1_die_1> [button off]", dead);
		// Its 50 of 100005950 are counted as coins: 5,000 + 50.
		Assert.Contains("Coin\n            Text \"5,050\"", dead);
		Assert.Contains("EF_Fly <100005950>", dead);

		var last = play.Do("tap " + Hunt + "mob2(Clone)/Render\nscreen");
		Assert.Contains("KillCount \"2 / 2\"", last);
		Assert.Contains("EF_Fly <100005001>", last);
		// The second monster's reward goes to the warehouse and the coins stay at 5,050; sugar
		// stock is 3.
		Assert.Contains("Coin\n            Text \"5,050\"", last);
		Assert.Equal(3, Stock("100005001"));
		// 3.5 s after the last kill the hunt panel is gone, and the GUI, event flag and camera are
		// back to the town's.
		Assert.DoesNotContain("GarsalioMan_Monster", play.Do("wait 3.5\nscreen"));
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());
		Assert.False(DataManager.Instance.isGarsalioManEvent);
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
	}

	[Fact]
	public void Several_disasters_are_listed_the_one_chosen_is_cleared_and_dropped_and_its_used_Pros_must_be_bought_again()
	{
		// Disasters on slots 3 and 4, with a Clear_Disaster reply that drops 100005500.
		using var play = new Play(ServerData.With(("Timer_Disaster.json", Disasters("3:100024005", "4:100024006")), ("GetUserInfo.top.json", ServerData.UserInfo("\"MiniPros_Use_Start_Time\":\"\"", Placed)),
			("Clear_Disaster.json", "{\"Build_info\":{\"Build_Sub_Pos_Map_ID\":\"-2.56:-1.28:0\"},\"DropItem\":{\"Itemdrop_ID\":\"100005500\"}}")));
		var town = play.Do(Play.InTown + "\nscreen");
		// With two disasters the HUD shows the list icon with a count of 2.
		Assert.Contains("Jehai [button]\n          Icon <jehai_list>\n          TagCount\n            Count \"2\"", town);
		var list = play.Do("tap " + Hud + "Jehai\nscreen");
		// Both icons are listed, and up and down are off since two fit.
		foreach (var shown in new[] { "Icon1 [button] <100024005>", "Icon2 [button] <100024006>", "BtnUp [button off]", "BtnDown [button off]", "CloseJehaiList [button]" })
			Assert.Contains(shown, list);

		// The second disaster is chosen and the Pros sent.
		play.Do("tap " + Hud + "Jehai/IconList/Icon2\ntap " + Board + "BtnSend");
		var left = After(play, "Clear_Disaster");
		// Slot 4 is the one cleared.
		Assert.Contains("\"SlotNo\":4", play.Payload("Clear_Disaster"));
		Assert.Contains("TextMessage\n      Text \"피로회복제을(를) 획득했습니다!\"", left);
		Assert.Equal(1, Stock("100005500"));
		// The other disaster remains, so the alert shows its single icon again.
		Assert.Contains("Jehai [button]\n          Icon <100024005>\n", left);
		Assert.Contains("100024005:3", left);
		Assert.DoesNotContain("100024006:4", left);

		var board = play.Do("tap " + Hud + "Jehai\nscreen");
		// The placed mini-Pros was used up, so send is off.
		Assert.Contains("BtnSend [button off]", board);
		// The board's store button opens the Pros store, whose TownUI[10] panel is active.
		play.Do("tap " + Board + "BtnStore\nwait 1");
		Assert.Equal(SceneUI.Town_Store_Pros, SceneManager.Instance().GetNowGUI());
		Assert.True(SceneManager.Instance().TownUI[10].activeSelf);
	}

	[Fact]
	public void J32_the_ship_sails_when_tapped_then_sometimes_drops_a_coin_that_floats_away_and_the_clouds_drift()
	{
		using var play = new Play();
		var town = play.Do(Play.InTown + "\nscreen");
		Assert.Contains("EventShip\n        Ship <ship_front> [button]", town);
		var ship = Engine.FindAny(Town + "EventShip").transform;
		var cloud = Engine.FindAny(Town + "Clouds/Cloud").transform;
		var orbit = Engine.FindAny(Town + "Clouds/Orbit/Cloud").transform;
		// Positions are saved to compare after the ship has sailed.
		var (cloudAt, orbitAt) = (cloud.position, orbit.position);

		// A tap turns the ship to its back sprite.
		Assert.Contains("Ship <ship_back> [button]", play.Do("tap " + Town + "EventShip/Ship\nscreen"));
		play.Do("wait 10");
		// After 10 s the ship is at (9, -7, 0) and both clouds have moved.
		Assert.Equal(new Vector3(9, -7, 0), ship.position);
		Assert.NotEqual(cloudAt, cloud.position);
		Assert.NotEqual(orbitAt, orbit.position);

		var coins = 0;
		// Twelve more taps, each dropping either one coin ticker or none.
		for (var i = 0; i < 12; i++)
		{
			play.Do("tap " + Town + "EventShip/Ship");
			var tickers = Object.FindObjectsOfType<CoinTicker>();
			coins += tickers.Length;
			// A ticker starts above its parent's origin.
			if (tickers.Length == 1) Assert.True(tickers[0].transform.localPosition.y > 0);
			play.Do("wait 1");
			// Every ticker is gone within a second.
			Assert.Empty(Object.FindObjectsOfType<CoinTicker>());
		}
		// The drop is random, so across 12 taps there must be at least one and at most 11.
		Assert.InRange(coins, 1, 11);
		// Each ticker adds one coin. N0 uses the current culture's group separator, and the screen
		// prints a comma.
		Assert.Contains("Coin\n            Text \"" + (5000 + coins).ToString("N0") + "\"", play.Do("screen"));
	}
}

