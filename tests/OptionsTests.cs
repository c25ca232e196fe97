// The options (J26: sound and push settings, profile data, password, terms, notice, credits, help, coupon,
// log out, delete the account) and the profile character (J27), with the refusals they rest on.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests log in, open the options from the bottom slide menu, and check each option page.
/// They check the saved PlayerPrefs, the DataManager user record, the requests sent and the
/// screens. Each refusal case checks that the request it guards is never sent.
/// </summary>
public class OptionsTests
{
	/// <summary>
	/// These are path prefixes. O is the options panel and D its first page. Box is the message
	/// box, whose child names the kind of question.
	/// </summary>
	const string P = "SceneManager/UI/Panel_Town/", O = P + "AllPanel_Option/", D = O + "Default/", Box = P + "MsgBox/Backboard/";
	const string Form = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\n";
	/// <summary>
	/// After log-in, the start notice and the attendance panel appear, and this script closes them
	/// before the town can be used.
	/// </summary>
	const string InTown = "tap Canvas/Login/Garsalio/BtnLogin\nwait 3\ntap " + P + "StartNotice/BtnClose\nwait 2\ntap " + P + "AttendancePanel/Button\nwait 1";
	/// <summary>
	/// Open starts with a newline so it can follow another script directly. Where a script begins
	/// with it, Substring(1) drops that newline.
	/// </summary>
	const string Open = "\ntap " + P + "Default/BottomSlideMenu/BtnToggle\nwait 1\ntap " + P + "Default/BottomSlideMenu/BtnOption\nwait 2";
	const string InOptions = Form + InTown + Open;

	/// <summary>
	/// This reports whether the request log holds any request with this key.
	/// </summary>
	static bool Sent(Play play, string key) { return play.Server.Requests.Any(r => r.Key == key); }

	/// <summary>From the first page: the old password, then the new one twice (an empty text is left untyped).</summary>
	static string ChangePassword(string old, string pass, string pass2)
	{
		// For example, ChangePassword("test1234", "newpass1", "") types only Password, so
		// Password2 is still empty when OK is pressed.
		return "tap " + D + "BtnPassword\ntype " + O + "AskPassword/Password " + old + "\ntap " + O + "AskPassword/BtnOk"
			+ (pass == "" ? "" : "\ntype " + O + "EditPassword/Password " + pass) + (pass2 == "" ? "" : "\ntype " + O + "EditPassword/Password2 " + pass2)
			+ "\ntap " + O + "EditPassword/BtnOk\nwait 1";
	}

	[Fact]
	public void J26_sound_vibration_alarm_and_push_choices_are_kept_in_ppGameOptions_and_ppPushOkay()
	{
		using var play = new Play();
		var panel = play.Do(InOptions + "\nscreen");
		// These are the defaults: music and effects on, push off, full volume, vibration and alarm
		// on.
		Assert.Contains("Bgm\n            On [x]\n            Off [ ]\n          Fx\n            On [x]\n            Off [ ]\n          Push\n            On [ ]\n            Off [x]\n"
			+ "          Volume [slider 1]\n          Vibrate [x]\n          Alarm [x]", panel);
		Assert.True(SoundManager.Instance.MainAudio.isPlaying);

		// Alarm is tapped twice and so ends on, which is why isAlim is still true below.
		var log = play.Do("tap " + D + "Bgm/Off\ntap " + D + "Fx/Off\ntap " + D + "Vibrate\ntap " + D + "Alarm\ntap " + D + "Alarm\ntap " + D + "Push/On\nwait 1");
		Assert.Equal("{\"isBGM\":false,\"isFxSound\":false,\"isVibrate\":false,\"isAlim\":true,\"bgmVolum\":\"1\"}", PlayerPrefs.GetString("ppGameOptions"));
		Assert.False(SoundManager.Instance.MainAudio.isPlaying);
		Assert.Contains("AndroidNotificationManager.ScheduleLocalNotification", log);
		// Turning push on schedules a local notification and stores 1 in ppPushOkay.
		Assert.Equal(1, PlayerPrefs.GetInt("ppPushOkay"));
		Assert.Contains("Tapjoy.SetUserCohortVariable 1 push", log);

		// The panel is closed and reopened. It shows the saved choices, not its defaults.
		var again = play.Do("tap " + O + "BtnClose\nwait 1" + Open + "\nscreen");
		Assert.Contains("Bgm\n            On [ ]\n            Off [x]\n          Fx\n            On [ ]\n            Off [x]\n          Push\n            On [x]\n            Off [ ]", again);
		Assert.Contains("Vibrate [ ]\n          Alarm [x]", again);
	}

	[Fact]
	public void J26_the_profile_data_is_edited_and_the_password_changed_with_Change_Password()
	{
		using var play = new Play();
		var profile = play.Do(InOptions + "\ntap " + D + "BtnProfile\nscreen");
		// The profile page is filled from the user record, and it replaces the first options page.
		Assert.Contains("ProfileInfo\n          Nick \"Tester\"\n          Name [input: Test User]\n          Phone [input: 010-0000-0000]\n          Zip1 [input: 04524]", profile);
		Assert.DoesNotContain("BtnProfile", profile);
		// Save writes the edited address into the user record and closes the options.
		Assert.DoesNotContain("AllPanel_Option", play.Do("type " + O + "ProfileInfo/Address2 Jung-gu 2\ntap " + O + "ProfileInfo/BtnSave\nwait 1\nscreen"));
		Assert.Equal("Jung-gu 2", DataManager.Instance.User_Info.Address2);

		var done = play.Do(Open.Substring(1) + "\n" + ChangePassword("test1234", "newpass1", "newpass1") + "\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"OldPass\":\"test1234\",\"Pass\":\"newpass1\",\"Pass2\":\"newpass1\"}", play.Payload("Change_Password"));
		Assert.Contains("SystemMessage:  비밀번호가 변경되었습니다.", done);
		// After the change, the user record holds the MD5 hash of the new password, not the text.
		Assert.Equal(Md5.GetHash("newpass1"), DataManager.Instance.User_Info.PW);
		Assert.DoesNotContain("AllPanel_Option", done);
	}

	[Fact]
	public void J26_terms_notice_credits_and_help_open_from_the_options()
	{
		using var play = new Play();
		var terms = play.Do(InOptions + "\ntap " + D + "BtnTerms\nscreen");
		Assert.Contains("Terms\n          Content\n            Text \"이용약관\"\n          BtnBack [button]", terms);
		Assert.DoesNotContain("BtnProfile", terms);
		Assert.Contains("Notice\n          Content\n            Text \"공지사항\"", play.Do("tap " + O + "Terms/BtnBack\ntap " + D + "BtnNotice\nscreen"));

		var credits = play.Do("tap " + O + "Notice/BtnBack\ntap " + D + "BtnCredits\nwait 1\nscreen");
		// Credits open outside the options panel, which closes.
		Assert.Contains("Credits\n        RollRect\n          Contents\n            Text \"Garsalio Society\"\n        BtnClose [button]", credits);
		Assert.DoesNotContain("AllPanel_Option", credits);
		Assert.DoesNotContain("RollRect", play.Do("tap " + P + "Credits/BtnClose\nwait 1\nscreen"));

		play.Do(Open.Substring(1) + "\ntap " + D + "BtnHelp\nwait 1");
		// Help changes the current GUI to Town_Help. The town UI entry at index 30 is shown and
		// the one at index 8 is hidden.
		Assert.Equal(SceneUI.Town_Help, SceneManager.Instance().GetNowGUI());
		Assert.True(SceneManager.Instance().TownUI[30].activeSelf);
		Assert.False(SceneManager.Instance().TownUI[8].activeSelf);
		Assert.Contains("Help\n        Text \"다 자란 밭을 누르면 작물을 거둡니다.\\n공장에서 재료로 과자를 만들어 보세요.\"\n        BtnClose [button]", play.Do("screen"));
		play.Do("tap " + P + "Help/BtnClose\nwait 1");
		// Closing help brings back the default town GUI.
		Assert.Equal(SceneUI.Town_Default, SceneManager.Instance().GetNowGUI());
	}

	[Fact]
	public void J26_a_coupon_number_is_cleaned_sent_with_Use_Coupon_and_its_rewards_shown()
	{
		using var play = new Play();
		var reward = play.Do(InOptions + "\ntap " + D + "BtnCoupon\ntype " + O + "Coupon/Number abcd-efgh 1234-5678\ntap " + O + "Coupon/BtnOk\nwait 1\nscreen");
		// The number is upper-cased and its hyphens and space are removed. "abcd-efgh 1234-5678"
		// is sent as "ABCDEFGH12345678".
		Assert.StartsWith("{\"User_ID\":\"tester\",\"Coupon_Num\":\"ABCDEFGH12345678\"", play.Payload("Use_Coupon"));
		Assert.Contains("CouponReword\n          Item1\n            Icon <100003000>\n            szCount \"10\"\n          Item2\n            Icon <100005001>\n            szCount \"1,000\"\n          BtnOk", reward);
		// The reward page replaces the coupon form. Its OK button returns to the first page.
		Assert.DoesNotContain("Coupon\n", reward);
		var back = play.Do("tap " + O + "CouponReword/BtnOk\nscreen");
		Assert.Contains("BtnCoupon [button]", back);
		Assert.DoesNotContain("CouponReword", back);
	}

	[Fact]
	public void J26_log_out_goes_back_to_the_login_scene_and_forgets_the_saved_device()
	{
		using var play = new Play();
		// Auto is ticked at log-in, so the device record holds the account before logging out.
		play.Do(Form + "tap Canvas/Login/Garsalio/Auto\n" + InTown + Open);
		Assert.Contains("\"id\":\"tester\"", PlayerPrefs.GetString("ppUseDeviceNew"));
		var login = play.Do("tap " + D + "BtnLogOut\nwait 3\nscreen");
		Assert.Equal("networkCheck", Application.loadedLevelName);
		Assert.Contains("Login\n    BtnGarsalio [button]", login);
		// Logging out turns auto log-in off and empties the saved ID and hash.
		Assert.Contains("\"AutoLogin\":0,\"AccountType\":0,\"id\":\"\",\"pw_hash\":\"\"", PlayerPrefs.GetString("ppUseDeviceNew"));

		play.Server.Requests.Clear();
		Program.Boot(play.DataPath);
		// After the restart no Login is sent, so the networkCheck scene stays loaded.
		play.Do("wait 6");
		Assert.False(Sent(play, "Login"));
		Assert.Equal("networkCheck", Application.loadedLevelName);
	}

	[Fact]
	public void J26_deleting_the_account_asks_then_tells_then_quits()
	{
		using var play = new Play();
		var ask = play.Do(InOptions + "\ntap " + D + "BtnDelete\nwait 1\nscreen");
		// Deletion first asks a question in the two-button box.
		Assert.Contains("TextMemo \"계정을 삭제하시겠습니까? 삭제한 계정은 되살릴 수 없습니다.\"\n          Default", ask);
		var told = play.Do("tap " + Box + "Default/BtnYes\nwait 1\nscreen");
		// After Yes, a one-button box says the account is gone. The local user ID now begins with
		// "tester_" and a run of digits.
		Assert.Contains("TextMemo \"계정이 삭제되었습니다. 게임을 종료합니다.\"\n          OneBtn", told);
		Assert.StartsWith("tester_20170315", DataManager.Instance.User_Info.ID);
		// Quitting happens only when the last box is confirmed.
		Assert.False(Engine.QuitRequested);
		play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J27_the_profile_character_is_chosen_sent_with_SetCharacter_and_shown_on_the_HUD()
	{
		using var play = new Play();
		var edit = play.Do(Form + InTown + "\ntap " + P + "Default/Profile/Face\nwait 1\nscreen");
		// The current character is ticked when the editor opens.
		Assert.Contains("ProfileEdit\n        Group\n          Toggle_100001001 [x]\n          Toggle_100001002 [ ]", edit);
		var town = play.Do("tap " + P + "ProfileEdit/Group/Toggle_100001002\ntap " + P + "ProfileEdit/BtnOk\nwait 1\nscreen");
		Assert.Equal("{\"User_ID\":\"tester\",\"Char_ID\":\"100001002\",\"Game_no\":\"1\"}", play.Payload("SetCharacter"));
		// The HUD face changes to the chosen character, and the user record keeps its ID.
		Assert.Contains("Face <engineer> [button]", town);
		Assert.DoesNotContain("ProfileEdit", town);
		Assert.Equal("100001002", DataManager.Instance.User_Info.Char_ID);
	}

	[Fact]
	public void Password_changes_are_refused_for_a_wrong_old_password_unequal_short_long_or_empty_new_ones_and_a_server_error()
	{
		// Change_Password always answers with an error here. Only the last attempt reaches it.
		using var play = new Play(ServerData.With(("Change_Password.json", "{\"Error\":\"200000153\"}")));
		// The old password has one digit too many, so the edit page never opens.
		var wrong = play.Do(InOptions + "\ntap " + D + "BtnPassword\ntype " + O + "AskPassword/Password test12345\ntap " + O + "AskPassword/BtnOk\nwait 1\nscreen");
		Assert.Contains("TextMemo \"비밀번호가 일치하지 않습니다.\"", wrong);
		Assert.DoesNotContain("EditPassword", wrong);
		// Dismissing the refusal empties the old-password field.
		Assert.Contains("AskPassword\n          Password [input: ]", play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\nscreen"));
		play.Do("tap " + O + "AskPassword/BtnBack");

		// These cases are: different new passwords, too short, 26 characters (over the 4 to 12
		// allowed), and an empty second password.
		foreach (var (pass, pass2, refusal) in new[] { ("newpass1", "newpass2", "새 비밀번호가 서로 다릅니다."), ("abc", "abc", "아이디와 비밀번호를 확인해 주세요."),
			(new string('a', 26), new string('a', 26), "비밀번호는 공백 없이 4~12자입니다."), ("newpass1", "", "비밀번호를 4자 이상 입력해 주세요.") })
		{
			// Each attempt backs out of the edit page, so the next one starts from the first
			// options page.
			var log = play.Do(ChangePassword("test1234", pass, pass2) + "\nscreen\ntap " + O + "EditPassword/BtnBack");
			Assert.Contains("[Error] " + refusal, log);
			// After each refusal both new-password fields are emptied.
			Assert.Contains("EditPassword\n          Password [input: ]\n          Password2 [input: ]", log);
		}
		// None of the four cases sent Change_Password.
		Assert.False(Sent(play, "Change_Password"));

		var refused = play.Do(ChangePassword("test1234", "newpass1", "newpass1"));
		// The server's refusal leaves the stored hash on the old password.
		Assert.Contains("SystemMessage:  아이디와 비밀번호를 확인해 주세요.", refused);
		Assert.Equal(Md5.GetHash("test1234"), DataManager.Instance.User_Info.PW);
	}

	[Fact]
	public void A_malformed_coupon_is_refused_before_sending_and_a_server_refusal_shows_its_message()
	{
		// This reply carries Error "0" and a Message, and the shown text is that message.
		using var play = new Play(ServerData.With(("Use_Coupon.json", "{\"Error\":\"0\",\"Message\":\"이미 사용한 쿠폰입니다.\"}")));
		// This number contains a '!' and only 15 letters and digits. It is refused on the form,
		// and the field is emptied.
		var bad = play.Do(InOptions + "\ntap " + D + "BtnCoupon\ntype " + O + "Coupon/Number ABCD-EFGH-1234-567!\ntap " + O + "Coupon/BtnOk\nwait 1\nscreen");
		Assert.False(Sent(play, "Use_Coupon"));
		Assert.Contains("TextMemo \"쿠폰 번호가 올바르지 않습니다.\"", bad);
		Assert.Contains("Number [input: ]", bad);

		var used = play.Do("tap " + Box + "OneBtn/BtnYes\nwait 1\ntype " + O + "Coupon/Number ABCD-EFGH-1234-5678\ntap " + O + "Coupon/BtnOk\nwait 1\nscreen");
		Assert.True(Sent(play, "Use_Coupon"));
		// The server's message is shown in a box, and no reward page opens.
		Assert.Contains("TextMemo \"이미 사용한 쿠폰입니다.\"", used);
		Assert.DoesNotContain("CouponReword", used);
	}
}
