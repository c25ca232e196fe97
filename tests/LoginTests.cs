/*
 * These tests cover the way from boot to the run scene: the version, time, string and maintenance
 * checks, account log-in with its saved device, guest log-in, sign-up, and the terms, welcome and
 * nickname steps. They also cover the refusals on each form. Each test starts a new Play and
 * drives the log-in canvas with scripts built from the constants below: LogIn and ToJoin both
 * extend Garsalio, and JoinForm extends ToJoin. The tests check request keys in order, the JSON
 * payloads, the printed screen and Application.loadedLevelName.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// This waits for boot to reach the log-in panel, then opens the account form.
	/// </summary>
	const string Garsalio = "wait 5\ntap Canvas/Login/BtnGarsalio\n";
	/// <summary>
	/// This fills the form with the default test account but does not press log in, so callers can
	/// tick Auto first.
	/// </summary>
	const string LogIn = Garsalio + "type Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\n";
	/// <summary>
	/// Both agreement boxes are ticked, because the terms panel does not go on to the join form
	/// with one box alone.
	/// </summary>
	const string ToJoin = Garsalio + "tap Canvas/Login/Garsalio/BtnJoin\ntap Canvas/Terms/KR/Agree1\ntap Canvas/Terms/KR/Agree2\ntap Canvas/Terms/BtnOk\n";
	const string JoinForm = ToJoin + "type Canvas/Join/ID newbie1\ntap Canvas/Join/ID/BtnCheck\ntype Canvas/Join/PW1 pass1234\ntype Canvas/Join/PW2 pass1234\n"
		+ "type Canvas/Join/NickName Newbie\ntap Canvas/Join/NickName/BtnCheck\nwait 1\n";

	/// <summary>
	/// This keeps only the last screen dump, from the last "== " marker, and strips carriage
	/// returns. Output with no marker gives LastIndexOf -1, and Substring then throws.
	/// </summary>
	static string Shown(string output) { return output.Substring(output.LastIndexOf("== ")).Replace("\r", ""); }

	[Fact]
	public void J2_version_server_time_strings_and_maintenance_checks_open_the_log_in()
	{
		using var play = new Play();
		var screen = Shown(play.Do("wait 5\nscreen"));
		// Before any tap, boot sends exactly these four requests in this order.
		Assert.Equal(new[] { "AppVerInfoReadNew", "ServerInfo", "RStringInfo", "CheckUpTime" }, play.Keys());
		Assert.Contains("\"Version\":\"100\"", play.Payload("AppVerInfoReadNew"));
		Assert.Equal("20170315", ServerInfo.GetNow("yyyyMMdd"));
		Assert.Contains("Nanum \"이 게임에는 나눔글꼴이 적용되어 있습니다.\"", screen);
		Assert.Contains("  Login\n    BtnGarsalio [button]\n    BtnSecret [button]\n", screen);
		// The default CheckUpTime reply leaves no maintenance panel, so the log-in shows.
		Assert.DoesNotContain("CheckUpTime", screen);
	}

	[Fact]
	public void J3_log_in_with_id_and_password_loads_run_and_the_saved_device_logs_in_again_by_itself()
	{
		using var play = new Play();
		play.Do(LogIn + "tap Canvas/Login/Garsalio/Auto\ntap Canvas/Login/Garsalio/BtnLogin\nwait 3");
		Assert.Equal("run", Application.loadedLevelName);
		Assert.Contains("\"ID\":\"tester\",\"Pass\":\"test1234\"", play.Payload("Login"));
		// Skip(4) passes over the four boot requests. The next five are the log-in sequence, in
		// order.
		Assert.Equal(new[] { "Login", "GetUser_NicName", "Check_Clause", "GetUserInfo", "GetUser_Basket_Info" }, play.Keys().Skip(4).Take(5));
		Assert.Contains("BaseBuildInfo", play.Keys());
		Assert.Contains("Base_QuestInfo", play.Keys());
		Assert.Contains("GetUserRewardInfo", play.Keys());
		Assert.Equal("Tester", DataManager.Instance.User_Info.NickName);

		// Clearing the request log and booting again on the same data path acts as a restart. The
		// Auto tick saved the account, so Login goes out with nothing typed.
		play.Server.Requests.Clear();
		Program.Boot(play.DataPath);
		var again = play.Do("wait 5");
		Assert.Contains("Login", play.Keys());
		Assert.Contains("\"ID\":\"tester\",\"Pass\":\"test1234\"", play.Payload("Login"));
		Assert.Contains("loadLevel - networkCheck", again);
		Assert.Equal("run", Application.loadedLevelName);
	}

	[Fact]
	public void J4_guest_log_in_after_the_notice_loads_run_for_the_device()
	{
		using var play = new Play();
		play.Do("wait 5");
		Engine.FindAny("Canvas/Login").GetComponent<ui_login>().DrawGuestLoginNotice();	// the game hides its guest button (DeviceChecker.CheckAutoLogin)
		var notice = play.Do("screen");
		Assert.Contains("Text \"게스트 데이터는 이 기기에만 저장됩니다.\"", notice);
		play.Do("tap Canvas/Login/GuestNotice/BtnOk\nwait 3");
		Assert.Contains("\"ID\":\"standin-device-0001\"", play.Payload("Guest_Login"));
		Assert.Equal("run", Application.loadedLevelName);
		Assert.Equal("standin-device-0001", DataManager.Instance.user_idx);
	}

	[Fact]
	public void J5_sign_up_checks_id_nickname_and_referee_then_joins_and_returns_to_the_log_in()
	{
		using var play = new Play();
		// The referee is checked before joining, so no question about an unchecked referee comes
		// up.
		var form = play.Do(JoinForm + "type Canvas/Join/Referee tester\ntap Canvas/Join/Referee/BtnCheck\nwait 1\nscreen");
		Assert.Contains("Result \"사용 가능한 아이디입니다.\"", form);
		Assert.Contains("Result \"사용 가능한 비밀번호입니다.\"", form);
		Assert.Contains("Result \"사용 가능한 닉네임입니다.\"", form);
		Assert.Contains("Result \"추천인이 확인되었습니다.\"", form);
		var done = play.Do("tap Canvas/Join/BtnRegist\nwait 1\nscreen");
		Assert.Contains("\"ID\":\"newbie1\",\"Pass\":\"pass1234\",\"Referee\":\"tester\",\"NickName\":\"Newbie\"", play.Payload("Join"));
		Assert.Contains("Text \"가입이 완료되었습니다. 로그인해 주세요.\"", done);
		Assert.Contains("BtnGarsalio [button]", done);
		// Shown limits the check to the final screen, where the join form must be gone.
		Assert.DoesNotContain("  Join\n", Shown(done));
	}

	[Fact]
	public void J6_terms_need_every_box_then_Agree_Clause_loads_run()
	{
		// Clause_Agree_YN "0" makes the terms panel appear after the log-in succeeds.
		using var play = new Play(ServerData.With(("Check_Clause.json", "{\"Clause_Agree_YN\":\"0\"}")));
		var all = play.Do(LogIn + "tap Canvas/Login/Garsalio/BtnLogin\nwait 1\ntap Canvas/Terms/BtnAll\nscreen");
		Assert.Contains("AllKR\n      TermsPanel\n        Content\n          Text1 \"제1조 (목적)", Shown(all));
		var one = play.Do("tap Canvas/Terms/AllKR/BtnClose\ntap Canvas/Terms/KR/Agree1\ntap Canvas/Terms/BtnOk\nwait 1\nscreen");
		// With one box ticked, OK only writes a log line. The missing box stays unticked and
		// Agree_Clause is not sent.
		Assert.Contains("[Log] 약관에 동의해 주삼~", one);
		Assert.Contains("Agree2 [ ]", one);
		Assert.DoesNotContain("Agree_Clause", play.Keys());
		play.Do("tap Canvas/Terms/KR/Agree2\ntap Canvas/Terms/BtnOk\nwait 3");
		Assert.Contains("\"User_ID\":\"tester\",\"Game_no\":\"1\"", play.Payload("Agree_Clause"));
		Assert.Equal("run", Application.loadedLevelName);
	}

	[Fact]
	public void J6_an_account_without_a_nickname_record_agrees_to_the_terms_then_the_welcome_loads_run()
	{
		// An empty nickname reply leads to the terms and then a welcome screen, without
		// Check_Clause.
		using var play = new Play(ServerData.With(("GetUser_NicName.json", "{}")));
		var welcome = play.Do(LogIn + "tap Canvas/Login/Garsalio/BtnLogin\nwait 1\ntap Canvas/Terms/KR/Agree1\ntap Canvas/Terms/KR/Agree2\ntap Canvas/Terms/BtnOk\nscreen");
		Assert.Contains("Welcome\n    BtnOk [button]", Shown(welcome));
		play.Do("tap Canvas/Welcome/BtnOk\nwait 3");
		Assert.DoesNotContain("Check_Clause", play.Keys());
		Assert.Equal("run", Application.loadedLevelName);
	}

	[Fact]
	public void J7_an_empty_nickname_is_checked_and_changed_then_run_loads()
	{
		// An empty NickName opens the nickname form. It must be checked with Check_NickName before
		// OK sends Change_NicName.
		using var play = new Play(ServerData.With(("GetUser_NicName.json", "{\"NickName\":\"\"}")));
		var check = play.Do(LogIn + "tap Canvas/Login/Garsalio/BtnLogin\nwait 1\ntype Canvas/Nickname/Input Farmer\ntap Canvas/Nickname/BtnCheck\nwait 1\nscreen");
		Assert.Contains("\"NickName\":\"Farmer\"", play.Payload("Check_NickName"));
		Assert.Contains("Notice \"사용 가능한 닉네임입니다.\"", check);
		play.Do("tap Canvas/Nickname/BtnOk\nwait 3");
		Assert.Contains("\"User_ID\":\"tester\",\"NickName\":\"Farmer\"", play.Payload("Change_NicName"));
		Assert.Equal("run", Application.loadedLevelName);
	}

	[Fact]
	public void The_join_id_starts_with_a_letter_and_has_4_to_12_letters_or_digits()
	{
		using var play = new Play();
		play.Do(ToJoin);
		// An ID that starts with a digit is refused on the form, and no Check_ID request is sent.
		Assert.Contains("Result \"아이디는 영문으로 시작하는 4~12자의 영문, 숫자입니다.\"", play.Do("type Canvas/Join/ID 1abcd\ntap Canvas/Join/ID/BtnCheck\nscreen"));
		Assert.DoesNotContain("Check_ID", play.Keys());
		// "Abcd" has four characters and starts with a letter, so it is sent. It keeps its
		// capital.
		play.Do("type Canvas/Join/ID Abcd\ntap Canvas/Join/ID/BtnCheck");
		Assert.Contains("\"ID\":\"Abcd\"", play.Payload("Check_ID"));
	}

	[Fact]
	public void Log_in_refuses_an_id_or_password_under_4_characters_and_a_refused_log_in_stays_on_the_form()
	{
		// Every Login in this test is answered with an error reply.
		using var play = new Play(ServerData.With(("Login.json", "{\"Error\":\"200000153\"}")));
		var shortId = play.Do(Garsalio + "type Canvas/Login/Garsalio/ID abc\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin");
		// Both input errors show in a single system message.
		Assert.Contains("SystemMessage: 아이디를 4자 이상 입력해 주세요. 아이디와 비밀번호를 확인해 주세요.", shortId);
		var shortPw = play.Do("type Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW abc\ntap Canvas/Login/Garsalio/BtnLogin");
		Assert.Contains("SystemMessage: 비밀번호를 4자 이상 입력해 주세요.", shortPw);
		// Neither short input sent a Login request.
		Assert.DoesNotContain("Login", play.Keys());
		// Only the third attempt reaches the server. The error reply leaves the log-in button in
		// place and the networkCheck scene loaded.
		var refused = play.Do("type Canvas/Login/Garsalio/PW wrong1\ntap Canvas/Login/Garsalio/BtnLogin\nwait 1\nscreen");
		Assert.Contains("[Log] 로그인 실패 아이디와 비밀번호를 확인해 주세요.", refused);
		Assert.Contains("BtnLogin [button]", refused);
		Assert.Equal("networkCheck", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("{\"Error\":\"200000158\"}", "다른 아이디를 사용해 주세요.", "ID [input: ]")]
	[InlineData("{\"Error\":\"200000154\"}", "다른 닉네임을 사용해 주세요.", "NickName [input: ]")]
	public void A_taken_id_or_nickname_refuses_the_join_and_clears_its_field(string reply, string notice, string cleared)
	{
		using var play = new Play(ServerData.With(("Join.json", reply)));
		// The referee was never checked, so pressing Join first asks whether to go on without one.
		var ask = play.Do(JoinForm + "tap Canvas/Join/BtnRegist\nscreen");
		Assert.Contains("Text \"추천인을 확인하지 않았습니다. 그래도 가입할까요?\"", ask);
		var screen = play.Do("tap Canvas/NoticeSelect/BtnOk\nwait 1\nscreen");
		// After Yes, Join is sent with an empty referee.
		Assert.Contains("\"Referee\":\"\"", play.Payload("Join"));
		Assert.Contains("Text \"" + notice + "\"", screen);
		// The refused field is emptied, and the networkCheck scene stays loaded.
		Assert.Contains(cleared, screen);
		Assert.Equal("networkCheck", Application.loadedLevelName);
	}

	[Fact]
	public void Maintenance_stops_before_the_log_in_unless_CheckUpTime_is_0_or_2()
	{
		// A reply of 1 shows the maintenance panel instead of the log-in. Its button opens a link
		// and asks the application to quit.
		using (var play = new Play(ServerData.With(("CheckUpTime.json", "1"))))
		{
			var screen = Shown(play.Do("wait 5\nscreen"));
			Assert.Contains("CheckUpTime <checkuptime>\n    BtnNaverCafe [button]", screen);
			Assert.DoesNotContain("Login", screen);
			var cafe = play.Do("tap Canvas/CheckUpTime/BtnNaverCafe");
			Assert.Contains("OpenURL http://cafe.naver.com/samplegamecafe", cafe);
			Assert.True(StandIn.Engine.QuitRequested);
		}
		// A reply of 2 shows the maintenance panel and still lets the log-in show.
		using (var play = new Play(ServerData.With(("CheckUpTime.json", "2"))))
		{
			var screen = play.Do("wait 5\nscreen");
			Assert.Contains("CheckUpTime <checkuptime>", screen);
			Assert.Contains("BtnGarsalio [button]", screen);
		}
	}

	[Fact]
	public void A_version_mismatch_loads_the_error_scene()
	{
		// A reply with "return" "0" makes boot report a version mismatch and load the error scene.
		using var play = new Play(ServerData.With(("AppVerInfoReadNew.json", "{\"return\":\"0\",\"ip\":\"game-server.example\"}")));
		var screen = play.Do("wait 5\nscreen");
		Assert.Contains("[Error] AppVersion is not Match!", screen);
		Assert.Contains("== error ==", screen);
		Assert.DoesNotContain("Login", Shown(screen));
	}
}
