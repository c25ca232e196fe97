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
	const string Panels = "SceneManager/UI/Panel_Town/", Hud = Panels + "Default/", Menu = Hud + "BottomSlideMenu/", Board = Hud + "JehaiBoard/";
	const string Town = "SceneManager/Scene_Town/GameObjects/", Hunt = Panels + "GarsalioMan_Monster/Crood/";
	const string InTown = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin\nwait 3\ntap "
		+ Panels + "StartNotice/BtnClose\nwait 2\ntap " + Panels + "AttendancePanel/Button\nwait 1";
	/// <summary>Open the bottom menu and tap the Garsalio-man's icon: the call goes when the menu has closed.</summary>
	const string Call = "tap " + Menu + "BtnToggle\nwait 1.5\ntap " + Menu + "stUiIcon_GarsalioMan\nwait 1.5";

	static string User(string from, string to) { return File.ReadAllText(Path.Combine(GameServer.DefaultData, "GetUserInfo.top.json")).Replace(from, to); }
	const string Placed = "\"MiniPros_Use_Start_Time\":\"20170315090000\"";
	static string Disasters(params string[] slotAndId)
	{
		return "{" + string.Join(",", slotAndId.Select((s, i) => "\"Row" + i + "\":{\"SlotNo\":\"" + s.Split(':')[0] + "\",\"Build_Disaster_State\":\"" + s.Split(':')[1] + "\",\"Build_Work_Time\":\"0\"}")) + "}";
	}
	static string Payload(Play play, string key) { return play.Server.Requests.Last(r => r.Key == key).Value; }
	static int Stock(string id) { return DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Where(w => w.Item_ID == id).Sum(w => w.Item_Count); }
	/// <summary>Waits until the game has sent key (the Pros walks to the building first), then a second more.</summary>
	static string After(Play play, string key)
	{
		for (var i = 0; i < 30 && !play.Server.Requests.Any(r => r.Key == key); i++) play.Do("wait 1");
		return play.Do("wait 1.2\nscreen");
	}

	[Fact]
	public void J30_a_disaster_shows_its_alert_and_monster_and_the_placed_Pros_sent_from_its_board_clears_it_for_a_dropped_item()
	{
		using var play = new Play(ServerData.With(("Timer_Disaster.json", Disasters("3:100024005")), ("GetUserInfo.top.json", User("\"MiniPros_Use_Start_Time\":\"\"", Placed))));
		var town = play.Do(InTown + "\nscreen");
		Assert.Equal("{\"Ver\":100,\"User_ID\":\"tester\"}", Payload(play, "Timer_Disaster"));
		Assert.Contains("Jehai [button]\n          Icon <100024005>", town);
		Assert.Contains("100024005:3\n          Ani <mon_100024005>", town);

		var board = play.Do("tap " + Hud + "Jehai\nscreen");
		Assert.Contains("JehaiBoard\n          BtnSend [button]\n          BtnStore [button]", board);
		Assert.Equal(SceneUI.Town_Event_System, SceneManager.Instance().GetNowGUI());

		play.Do("tap " + Board + "BtnSend");
		var cleared = After(play, "Clear_Disaster");
		Assert.Equal("{\"SlotNo\":3,\"Ver\":100,\"User_ID\":\"tester\",\"MiniPros_ID\":\"100007001\"}", Payload(play, "Clear_Disaster"));
		Assert.Contains("TextMessage\n      Text \"설탕을(를) 획득했습니다!\"", cleared);
		Assert.Contains("EF_Fly <100005001>", cleared);
		Assert.DoesNotContain("Jehai [button]", cleared);
		Assert.DoesNotContain("100024005:3", cleared);
		Assert.Equal(4, Stock("100005001"));
		Assert.Equal("0", DataManager.Instance.List_Tbl_User_Inven_Build_Info.First(b => b.SlotNo == 3).Build_Disaster_State);
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());
	}

	[Fact]
	public void J31_the_free_call_brings_the_Garsalio_man_whose_gift_box_waits_until_opened_for_money_and_flying_items()
	{
		using var play = new Play();
		play.Do(InTown + "\n" + Call);
		Assert.Equal("{\"User_ID\":\"tester\",\"Call_Condition\":1,\"Ver\":100}", Payload(play, "Call_Wonkiman"));
		Assert.Contains("CallBubble <bubble_call>", play.Do("wait 1\nscreen"));
		Assert.Contains("GiftBox\n          Loop <giftbox> [button]", play.Do("wait 13.5\nscreen"));
		Assert.Equal(1, DataManager.Instance.User_Info.GarsalioBox);
		Assert.False(DataManager.Instance.isGarsalioManEvent);
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);

		Assert.Contains("TextMemo \"아직 열지 않은 가르살리오맨의 선물 상자가 있습니다.\"", play.Do(Call + "\nscreen"));
		Assert.Single(play.Server.Requests, r => r.Key == "Call_Wonkiman");

		var opened = play.Do("tap " + Panels + "MsgBox/Backboard/OneBtn/BtnYes\ntap " + Town + "EventGarsalioMan/GiftBox/Loop\nwait 0.5\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"Ver\":100}", Payload(play, "Openbox_Wonkiman"));
		foreach (var shown in new[] { "GiftBox\n          End <giftbox_open>", "Coin\n            Text \"5,100\"", "Cash\n            Text \"51\"", "EF_Fly <100005001>", "EF_Fly <100003000>" })
			Assert.Contains(shown, opened);
		Assert.Equal("설탕 x2을(를) 받았습니다!\n밀 x3을(를) 받았습니다!", SimpleSystemUI.lastToast);
		Assert.Equal(0, DataManager.Instance.User_Info.GarsalioBox);
		Assert.DoesNotContain("EF_Fly", play.Do("wait 3.5\nscreen"));
	}

	[Fact]
	public void Free_calls_wait_ten_minutes_restart_each_day_and_stop_at_ten_a_day_when_gems_or_hearts_pay()
	{
		const string reply = "{\"Event_Type\":\"3\",\"GarsalioFree\":\"10\",\"GarsalioDate\":\"20170315093000\",\"Heart\":\"7\"}";
		const string paybox = "GarsalioMan_MsgBox\n        Title \"가르살리오맨 호출\"\n        BtnCash [button]\n        BtnHeart [button]";
		string Calls(string free, string date)
		{
			return ServerData.With(("Call_Wonkiman.json", reply), ("GetUserInfo.top.json", User("\"GarsalioFree\":\"0\",\"GarsalioDate\":\"0\"", "\"GarsalioFree\":\"" + free + "\",\"GarsalioDate\":\"" + date + "\"")));
		}
		using (var play = new Play(Calls("3", "20170315095500")))
		{
			Assert.Contains(paybox, play.Do(InTown + "\n" + Call + "\nscreen"));
			Assert.Equal(CallWonkimanType.Pay, GameManager.Instance().CallType);
			Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Call_Wonkiman");
			var paid = play.Do("tap " + Panels + "GarsalioMan_MsgBox/BtnHeart\nwait 1\nscreen");
			Assert.Contains("\"Call_Condition\":2", Payload(play, "Call_Wonkiman"));
			Assert.Contains("Heart\n            Text \"7\"", paid);
			Assert.DoesNotContain("GarsalioMan_MsgBox", paid);
		}
		using (var play = new Play(Calls("10", "20170314230000")))
		{
			play.Do(InTown + "\n" + Call);
			Assert.Contains("\"Call_Condition\":1", Payload(play, "Call_Wonkiman"));
			Assert.Contains(paybox, play.Do("wait 17\n" + Call + "\nscreen"));
			Assert.Equal(CallWonkimanType.Free, GameManager.Instance().CallType);
			Assert.Single(play.Server.Requests, r => r.Key == "Call_Wonkiman");
		}
	}
}
