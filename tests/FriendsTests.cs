// Friends (J22): the friends panel, a friend's farm (load_FriendFarm -> friendFarm), the invitation; the bell tower (J23);
// then the server's refusals in the friends panel and the bell tower's gauge stages.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using StandIn;
using UnityEngine;
using Xunit;

public class FriendsTests
{
	/// <summary>
	/// Paths into the friends panel, whose list rows are named by user ID; Yes is the default
	/// confirm button and Tower the bell tower object.
	/// </summary>
	const string P = "SceneManager/UI/Panel_Town/", F = P + "AllPanel_Friend/", Yes = P + "MsgBox/Backboard/Default/BtnYes",
		Tower = "SceneManager/Scene_Town/GameObjects/Builds/Tower_Bell", Bell = P + "AllPanel_BellTower/";
	const string Friends = F + "Container_FriendList/Container_Scroll/Group_Scroll/", Followers = F + "Container_Follower/Container_Scroll/Group_Scroll/";
	/// <summary>Log in, close the start notice and the attendance board.</summary>
	/// <summary>In the town, open the friends panel from the bottom menu.</summary>
	const string OpenFriends = Play.InTown + "\ntap " + P + "Default/BottomSlideMenu/BtnToggle\nwait 1\ntap " + P + "Default/BottomSlideMenu/BtnFriend\nwait 2";

	/// <summary>The default data with the user's bell tower already placed, and the given replies.</summary>
	static string TowerPlaced(params (string, string)[] replies)
	{
		// The tower spot is written in by a plain text replace of the empty value, so the default
		// file must hold exactly that empty field for the tower to be placed. The edited info
		// reply is appended after the given replies.
		var info = File.ReadAllText(Path.Combine(GameServer.DefaultData, "GetUserInfo.top.json")).Replace("\"Bell_Tower_Pos\":\"\"", "\"Bell_Tower_Pos\":\"2.56:-1.28:0\"");
		return ServerData.With(replies.Append(("GetUserInfo.top.json", info)).ToArray());
	}
	/// <summary>
	/// Each entry is the key, a space and the payload, kept in request order across all the given
	/// keys, so one call can check the order of different requests.
	/// </summary>
	static string[] Sent(Play play, params string[] keys) { return play.Server.Requests.Where(r => keys.Contains(r.Key)).Select(r => r.Key + " " + r.Value).ToArray(); }

	[Fact]
	public void J22_the_friends_panel_lists_friends_followers_and_recommendations_favours_deletes_adds_and_searches()
	{
		using var play = new Play(TowerPlaced());
		// The friend list tab opens selected. A favoured friend shows Unfavorite and Delete, while
		// the others show Favorite.
		var friends = play.Do(OpenFriends + "\nscreen");
		Assert.Contains("Button_friendList [button] <tap_selected>", friends);
		Assert.Contains("alice\n                Face <farmer>\n                Name \"Alice\"\n                Level \"Lv.5\"\n                BtnVisit [button]\n                BtnUnfavorite [button]\n                BtnDelete [button]", friends);
		Assert.Contains("bob\n                Face <engineer>\n                Name \"Bob\"\n                Level \"Lv.3\"\n                BtnVisit [button]\n                BtnFavorite [button]", friends);

		// Each tap sends its own request at once, in tap order. The deleted row leaves the list,
		// and the newly favoured one gains Unfavorite and Delete.
		var changed = play.Do("tap " + Friends + "bob/BtnFavorite\ntap " + Friends + "alice/BtnUnfavorite\ntap " + Friends + "carol/BtnDelete\nwait 1\nscreen");
		Assert.Equal(new[] { "Add_Friend_Hotlist {\"User_ID\":\"tester\",\"Friend_ID\":\"bob\"}", "Delete_Friend_Hotlist {\"User_ID\":\"tester\",\"Friend_ID\":\"alice\"}",
			"Delete_Friend {\"User_ID\":\"tester\",\"Friend_ID\":\"carol\"}" }, Sent(play, "Add_Friend_Hotlist", "Delete_Friend_Hotlist", "Delete_Friend"));
		Assert.Contains("BtnVisit [button]\n                BtnUnfavorite [button]\n                BtnDelete [button]\n        BtnInvite", changed);
		Assert.DoesNotContain("Carol", changed);

		// Adding a follower sends Add_Friend, puts them into Dict_Friend_List and takes the add
		// button off their row.
		var followers = play.Do("tap " + F + "Panel_tab/Button_followerList\nwait 1\ntap " + Followers + "dave/BtnAdd\nwait 1\nscreen");
		Assert.Equal("Add_Friend {\"User_ID\":\"tester\",\"Friend_ID\":\"dave\"}", Sent(play, "Add_Friend").Single());
		Assert.Contains("Level \"Lv.3\"\n                BtnAdd [button]\n              dave\n                Face <farmer>\n                Name \"Dave\"\n                Level \"Lv.4\"\n        BtnInvite", followers);
		Assert.Contains(DataManager.Instance.Dict_Friend_List.Values, f => ((Dictionary<string, object>)f)["User_ID"].Equals("dave"));

		// The add-friend tab loads random recommendations. Typing into Search sends
		// Get_Friend_Search and lists the match, and the recommendations stay.
		var found = play.Do("tap " + F + "Panel_tab/Button_addFriend\nwait 1\nscreen\ntype " + F + "Container_Recommend/Search Grace\nwait 1\nscreen");
		// The four list requests went out in this order: friends, followers, random search, then
		// the typed search.
		Assert.Equal(new[] { "Get_Friend_List", "Get_Follower_List", "Get_Friend_RandomSearch", "Get_Friend_Search" }, Sent(play, "Get_Friend_List", "Get_Follower_List", "Get_Friend_RandomSearch", "Get_Friend_Search").Select(s => s.Split(' ')[0]));
		Assert.Contains("Name \"Erin\"", found);
		Assert.Equal("Get_Friend_Search {\"User_ID\":\"tester\",\"NickName\":\"Grace\"}", Sent(play, "Get_Friend_Search").Single());
		Assert.Contains("grace\n                Face <engineer>\n                Name \"Grace\"\n                Level \"Lv.8\"\n                BtnAdd [button]\n          Search [input: Grace]", found);
	}

	[Fact]
	public void J22_a_friends_farm_is_visited_from_the_list_and_left_by_next_and_return_and_an_invitation_goes_by_SMS_or_share()
	{
		using var play = new Play(TowerPlaced());
		play.Do(OpenFriends + "\ntap " + Friends + "bob/BtnVisit\nwait 1");
		Assert.Contains("TextMemo \"친구 농장으로 가시겠습니까?\"", play.Do("screen"));
		// Yes sends Move_Friend_Farm and loads the friendFarm scene with the friend's builds and
		// their level as two digit sprites, 5 as num_0 and num_5. It also sets isFriendTown.
		var farm = play.Do("tap " + Yes + "\nwait 5\nscreen");
		Assert.Equal("Move_Friend_Farm {\"Ver\":100,\"User_ID\":\"tester\",\"Friend_ID\":\"bob\"}", Sent(play, "Move_Friend_Farm").Single());
		Assert.Contains("== friendFarm ==\nFriendManager\n  Builds\n    1 <field>\n      bottom\n        panel <soil>\n    2 <build_100002401>\n    3 <tree>\nUI\n  Default_Friend\n    Prev [button]\n      Face <farmer>\n    Next [button]\n      Face <farmer>", farm);
		Assert.Contains("Profile\n      FriendName \"Alice\"\n      Face <farmer>\n      Level\n        Num1 <num_0>\n        Num2 <num_5>", farm);
		Assert.True(DataManager.Instance.isFriendTown);

		// Next visits the next friend, and on the last one BtnReturn takes the Next button's
		// place.
		var last = play.Do("tap UI/Default_Friend/Next\nwait 5\nscreen");
		Assert.EndsWith("\"Friend_ID\":\"carol\"}", Sent(play, "Move_Friend_Farm").Last());
		Assert.Contains("Prev [button]\n      Face <engineer>\n    BtnReturn", last);

		// Sending by text with no number entered shows a box asking for one.
		var invite = play.Do("tap UI/Default_Friend/BtnMenu\nwait 1\ntap UI/AllPanel_Friend/BtnInvite\ntap UI/AllPanel_Friend/FriendMsgBox/BtnSendMMS\nscreen");
		Assert.Contains("MsgBox\n    TextMemo \"전화번호를 입력해 주세요.\"\n    BtnYes [button]\n", invite);
		// After Type2 and a typed number, the SMS request carries the phone and a message ending
		// in the user's referral ID. The share button hands the invitation to the platform share
		// intent.
		var sent = play.Do("tap UI/MsgBox/BtnYes\ntap UI/AllPanel_Friend/FriendMsgBox/Type2\ntype UI/AllPanel_Friend/FriendMsgBox/Phone 010-1234-5678\ntap UI/AllPanel_Friend/FriendMsgBox/BtnSendMMS\ntap UI/AllPanel_Friend/FriendMsgBox/BtnKakaoLink\nwait 1");
		var sms = JsonNode.Parse(play.Server.Requests.Single(r => r.Key == "SMS").Value);
		Assert.Equal(("010-1234-5678", "친구야, 함께 농장을 가꾸자! 가입할 때 추천인으로 내 아이디를 적어 줘: tester\n\nhttps://game.example/join.php?Referee=tester"), ((string)sms["Phone"], (string)sms["Message"]));
		Assert.Contains("Toast: 초대 문자를 보냈습니다.", sent);
		Assert.Contains("StartShareIntent 가르살리오 친구 초대: 친구야, 함께 농장을 가꾸자!", sent);

		// Return asks first, and Yes loads the run scene and clears isFriendTown.
		var home = play.Do("tap UI/AllPanel_Friend/BtnClose\ntap UI/Default_Friend/BtnReturn\nwait 1\nscreen\ntap UI/MsgBox/BtnYes\nwait 8\nscreen");
		Assert.Contains("TextMemo \"내 농장으로 돌아가시겠습니까?\"", home);
		Assert.Contains("== run ==", home);
		Assert.False(DataManager.Instance.isFriendTown);
	}

	[Fact]
	public void J23_the_bell_tower_is_placed_then_its_gauge_gives_a_production_buff_and_it_is_moved()
	{
		using var play = new Play();
		// With no tower placed, opening the friends panel asks to place one, and Yes puts the
		// tower in move mode.
		Assert.Contains("TextMemo \"종탑이 아직 없습니다. 종탑을 놓으시겠습니까?\"", play.Do(OpenFriends + "\nscreen"));
		Assert.Contains("Tower_Bell <bell_tower>\n          MenuMove\n            Ok [button]", play.Do("tap " + Yes + "\nwait 1\nscreen"));
		// Ok sends the tower's spot, 0:-3.84:0, and isBellTowerInit ends false.
		play.Do("tap " + Tower + "/MenuMove/Ok\nwait 1");
		Assert.Equal("Move_Bell_Tower {\"User_ID\":\"tester\",\"Bell_Tower_Pos\":\"0:-3.84:0\"}", Sent(play, "Move_Bell_Tower").Single());
		Assert.False(DataManager.Instance.isBellTowerInit);

		// Tapping the tower fetches the gauge once and opens the panel at stage 1 with a half-full
		// slider.
		var panel = play.Do("tap " + Tower + "\nwait 1\nscreen");
		Assert.Single(Sent(play, "Get_Heart_Gauge"));
		Assert.Contains("Container_BellList\n          alice\n            Face <farmer>\n            Name \"Alice\"\n            Level \"Lv.5\"\n            BtnVisit [button]", panel);
		Assert.Contains("Text_stage \"1단계 종 타임\"\n            Text_desc \"모든 생산 시간이 10분 줄어듭니다.\"\n          Button_confirm [button]\n        Container_Gauge\n          Slider [slider 0.5]", panel);
		// Taking the reward asks first. Yes then sends Use_Friend_Gauge, closes the panel and
		// shows the buff.
		Assert.Contains("TextMemo \"1단계 종 타임 보상을 받으시겠습니까?\"", play.Do("tap " + Bell + "Left/Button_confirm\nscreen"));
		var buff = play.Do("tap " + Yes + "\nwait 1\nscreen");
		Assert.Single(Sent(play, "Use_Friend_Gauge"));
		Assert.Contains("Panel_Effect\n      BuffTime\n        Desc \"모든 생산 시간이 10분 줄어듭니다.\"", buff);
		Assert.DoesNotContain("AllPanel_BellTower", buff);
		// The buff rewrites field 1's mid and end times in the local build list to the same value.
		var field = DataManager.Instance.List_Tbl_User_Inven_Build_Info.First(b => b.SlotNo == 1);
		Assert.Equal(("20170315094200", "20170315094200"), (field.Build_Mid_Date, field.Build_End_Date));

		// A hold puts the tower back in move mode. Dragging it 1.28 down gives 0:-5.12:0, sent as
		// the second Move_Bell_Tower, and no panel opens.
		Assert.Contains("MenuMove\n            Ok [button]", play.Do("hold " + Tower + " 1.5\nscreen"));
		Assert.DoesNotContain("AllPanel_BellTower", play.Do("drag " + Tower + " 0 -1.28\ntap " + Tower + "/MenuMove/Ok\nwait 1\nscreen"));
		Assert.Equal("Move_Bell_Tower {\"User_ID\":\"tester\",\"Bell_Tower_Pos\":\"0:-5.12:0\"}", Sent(play, "Move_Bell_Tower")[1]);
		Assert.Equal("0:-5.12:0", Play.Spot(Tower));
	}

	[Fact]
	public void The_server_refuses_an_empty_nickname_search_and_a_friend_who_is_already_one()
	{
		using var play = new Play(TowerPlaced(("Get_Friend_Search.json", "{\"Error\":\"200000531\"}"), ("Add_Friend.json", "{\"Error\":\"200000530\"}")));
		// An empty search still goes out with an empty NickName. The error comes back as a
		// one-button box, and the recommendations stay.
		var search = play.Do(OpenFriends + "\ntap " + F + "Panel_tab/Button_addFriend\nwait 1\ntype " + F + "Container_Recommend/Search\nwait 1\nscreen");
		Assert.Equal("Get_Friend_Search {\"User_ID\":\"tester\",\"NickName\":\"\"}", Sent(play, "Get_Friend_Search").Single());
		Assert.Contains("TextMemo \"그런 닉네임은 없습니다.\"", search);
		Assert.Contains("Name \"Erin\"", search);

		var known = DataManager.Instance.Dict_Friend_List.Count;
		// Adding someone who is already a friend shows the error box, keeps their add button and
		// leaves the friend count unchanged.
		var add = play.Do("tap " + P + "MsgBox/Backboard/OneBtn/BtnYes\ntap " + F + "Panel_tab/Button_followerList\nwait 1\ntap " + Followers + "bob/BtnAdd\nwait 1\nscreen");
		Assert.Contains("TextMemo \"이미 친구입니다.\"", add);
		Assert.Contains("Name \"Bob\"\n                Level \"Lv.3\"\n                BtnAdd [button]", add);
		Assert.Equal(known, DataManager.Instance.Dict_Friend_List.Count);
	}

	[Fact]
	public void The_bell_towers_gauge_shows_its_stage_and_allows_the_reward_from_stage_one()
	{
		// The data directory is kept so the gauge reply can be rewritten between rounds; each
		// round's tap reads the new file.
		var data = TowerPlaced();
		using var play = new Play(data);
		play.Do(Play.InTown);
		// Each case holds the gauge value, the stage shown, the slider value and the states of
		// four buttons: the confirm button and the three stage images.
		foreach (var (gauge, stage, slider, buttons) in new[] { ("0", "0", "0", new[] { "[button off]", "[button off]", "[button off]", "[button off]" }),
			("250", "2", "0.83", new[] { "[button]", "[button]", "[button]", "[button off]" }), ("300", "3", "1", new[] { "[button]", "[button]", "[button]", "[button]" }) })
		{
			// A gauge of 250 shows 0.83, which is 250 / 300 rounded, and 300 fills the slider. At
			// 0 every button is off, at 250 all but stage 3 are on, and at 300 all are on.
			File.WriteAllText(Path.Combine(data, "Get_Heart_Gauge.json"), "{\"Heartgauge\":\"" + gauge + "\"}");
			// Closing the panel after each screen lets the next round's tap reopen it and fetch
			// the gauge again.
			var panel = play.Do("tap " + Tower + "\nwait 1\nscreen\ntap " + Bell + "BtnClose\nwait 1");
			Assert.Contains("Text_stage \"" + stage + "단계 종 타임\"", panel);
			Assert.Contains("Button_confirm " + buttons[0] + "\n        Container_Gauge\n          Slider [slider " + slider + "]\n          Image_stage1 " + buttons[1], panel);
			Assert.Contains("Image_stage2 " + buttons[2], panel);
			Assert.Contains("Image_stage3 " + buttons[3], panel);
		}
	}
}
