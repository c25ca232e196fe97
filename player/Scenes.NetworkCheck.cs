// The scenes "networkCheck" (DeviceChecker: language, terms, log-in, sign-up, nickname, loading) and "error".
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the sign-in scene: one DeviceChecker plus the ui_login, ui_join, ui_terms and
	/// ui_nickInit panels under Canvas, then cross-links their objects so each panel holds the
	/// others it switches to. The step order matters wherever a later line reads an object set
	/// earlier, such as the log-in panel before join and terms.
	/// </summary>
	static void NetworkCheck()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		Add<QuestManager>("QuestManager");
		var dc = Add<DeviceChecker>("DeviceChecker");
		dc.AppVersion = 100;
		dc.stMainTitleLogo = Picture("Canvas/Title", "title_logo").gameObject;
		dc.szNanum = Add<Text>("Canvas/Nanum");
		dc.dnSlider = Add<Slider>("Canvas/Download");
		dc.szSliderCount = Add<Text>("Canvas/Download/Count");
		// The download bar starts hidden; its Count text is a child, so it is hidden with it.
		dc.dnSlider.gameObject.SetActive(false);
		dc.UiSwitchLoading = Obj("Canvas/Loading");
		dc.szLoadingCount = Add<Text>("Canvas/Loading/Count");
		dc.UiSwitchLanguage = Obj("Canvas/Language");
		// All three language buttons call the one SetLanguageType handler and differ only in the
		// number they pass (1, 2 or 4).
		foreach (var lang in new[] { 1, 2, 4 }) Button(Obj("Canvas/Language/Lang" + lang), dc, "SetLanguageType", lang);
		dc.UiSwitchCheckUpTime = Picture("Canvas/CheckUpTime", "checkuptime").gameObject;
		dc.UiSwitchCheckUpTNaverCafe = Button(Obj("Canvas/CheckUpTime/BtnNaverCafe"), dc, "BtnMoveToNaverCafe").gameObject;

		// log-in: the panel, the Garsalio ID form, the "secret" form (Korean) and the guest notice
		var login = Add<ui_login>("Canvas/Login");
		dc.UiSwitchLogin = login.gameObject;
		Button(Obj("Canvas/Login/BtnGarsalio"), dc, "DrawGarsalioLoginForm");
		dc.UiSwitchBtnSecretLogin = Button(Obj("Canvas/Login/BtnSecret"), dc, "DrawSecretLoginForm").gameObject;
		// Unlike the other two log-in buttons, the guest button goes to ui_login, not to
		// DeviceChecker.
		dc.UiGuestLoginBtn = Button(Obj("Canvas/Login/BtnGuest"), login, "DrawGuestLoginNotice").gameObject;
		// The chained assignment gives DeviceChecker and ui_login the same form object, so both
		// show and hide one form.
		dc.UiSwitchLoginGarsalio = login.UiSwitchLoginForm = Obj("Canvas/Login/Garsalio");
		login._id = Add<InputField>("Canvas/Login/Garsalio/ID");
		login._pw = Add<InputField>("Canvas/Login/Garsalio/PW");
		login._auto = Add<Toggle>("Canvas/Login/Garsalio/Auto");
		Button(Obj("Canvas/Login/Garsalio/BtnLogin"), login, "ButtonLogin");
		Button(Obj("Canvas/Login/Garsalio/BtnJoin"), login, "ButtonJoin");
		// Each form's close button is handled by DeviceChecker, while its log-in and join buttons
		// are handled by ui_login.
		Button(Obj("Canvas/Login/Garsalio/BtnClose"), dc, "CloseGarsalioLoginForm");
		dc.UiSwitchLoginSecret = Obj("Canvas/Login/Secret");
		login._id_S = Add<InputField>("Canvas/Login/Secret/ID");
		login._pw_S = Add<InputField>("Canvas/Login/Secret/PW");
		Button(Obj("Canvas/Login/Secret/BtnLogin"), login, "ButtonLoginS");
		Button(Obj("Canvas/Login/Secret/BtnClose"), dc, "CloseSecretLoginForm");
		login.UiGuestLoginNotice = NcNotice("Canvas/Login/GuestNotice");
		Button(Obj("Canvas/Login/GuestNotice/BtnOk"), login, "OnBtnGuestLogin");

		// sign-up
		var join = Add<ui_join>("Canvas/Join");
		dc.UiSwitchJoin = join.gameObject;
		// ui_join is handed the log-in panel's object, as ui_terms is below.
		join.UISwitchLogin = login.gameObject;
		join._id = NcInput("Canvas/Join/ID", join, "InitIDValidateInfo");
		join._pw1 = NcInput("Canvas/Join/PW1", join, "InitPwValidateInfo");
		join._pw2 = NcInput("Canvas/Join/PW2", join, "InitPwValidateInfo");
		// Each password field thus has two listeners: every value change calls InitPwValidateInfo
		// through NcInput, and finishing the edit calls OnEndEditPassword.
		join._pw1.onEndEdit.AddPersistentListener(join, "OnEndEditPassword");
		join._pw2.onEndEdit.AddPersistentListener(join, "OnEndEditPassword");
		join._nickname = NcInput("Canvas/Join/NickName", join, "InitNickValidateInfo");
		join._referee = NcInput("Canvas/Join/Referee", join, "InitRefValidateInfo");
		join.idCheckResult = Add<Text>("Canvas/Join/ID/Result");
		join.pwCheckResult = Add<Text>("Canvas/Join/PW2/Result");
		join.nickCheckResult = Add<Text>("Canvas/Join/NickName/Result");
		join.refCheckResult = Add<Text>("Canvas/Join/Referee/Result");
		Button(Obj("Canvas/Join/ID/BtnCheck"), join, "OnBtnCheckID");
		Button(Obj("Canvas/Join/NickName/BtnCheck"), join, "OnBtnCheckNickName");
		Button(Obj("Canvas/Join/Referee/BtnCheck"), join, "OnBtnCheckRef");
		// ButtonRegist is reached two ways: with true from this form's button and with false from
		// the NoticeSelect OK button below.
		Button(Obj("Canvas/Join/BtnRegist"), join, "ButtonRegist", true);
		Button(Obj("Canvas/Join/BtnCancel"), join, "ButtonCancel");
		// Both notices sit under Canvas, outside Join, so hiding the Join panel does not hide
		// them.
		join.Notice = NcNotice("Canvas/Notice");
		join.NoticeSelect = NcNotice("Canvas/NoticeSelect");
		// This is the same BtnOk path NcNotice wired to the notice's OnClickClose; here it also
		// gets ButtonRegist with false.
		Button(Obj("Canvas/NoticeSelect/BtnOk"), join, "ButtonRegist", false);
		Button(Obj("Canvas/NoticeSelect/BtnCancel"), join.NoticeSelect.GetComponent<ui_notice>(), "OnClickClose");

		// terms (Korean and Japanese boxes, the full texts), the welcome after them, the nickname
		var terms = Add<ui_terms>("Canvas/Terms");
		dc.UiSwitchTerms = terms.gameObject;
		terms.UiSwitchLogin = login.gameObject;
		terms.UISwitchJoin = join.gameObject;
		login.UiSwitchTerms = terms.gameObject;
		terms.UiSwitchAddJoin = dc.UiSwitchAddJoin = Obj("Canvas/Welcome");
		Button(Obj("Canvas/Welcome/BtnOk"), Add<ui_welcome>("Canvas/Welcome"), "OnClickConfirm");
		terms.UISwitchTermsKR = Obj("Canvas/Terms/KR");
		// The Korean box has two agreement toggles, the Japanese box one.
		terms._ToggleKR = new[] { Add<Toggle>("Canvas/Terms/KR/Agree1"), Add<Toggle>("Canvas/Terms/KR/Agree2") };
		terms.UISwitchTermsJP = Obj("Canvas/Terms/JP");
		terms._ToggleJP = new[] { Add<Toggle>("Canvas/Terms/JP/Agree1") };
		terms.TermsTextKr1 = Add<Text>("Canvas/Terms/AllKR/TermsPanel/Content/Text1");
		terms.TermsTextKr2 = Add<Text>("Canvas/Terms/AllKR/TermsPanel/Content/Text2");
		terms.TermsTextJp1 = Add<Text>("Canvas/Terms/AllJP/TermsPanel/Content/Text1");
		// The texts passed in were created under AllKR/TermsPanel/Content above, the same path
		// NcTermsAll uses for its Content, so the paths must stay in step.
		terms.UISwitchTermsAll_Kr = NcTermsAll("Canvas/Terms/AllKR", terms, terms.TermsTextKr1, terms.TermsTextKr2);
		terms.UISwitchTermsAll_JP = NcTermsAll("Canvas/Terms/AllJP", terms, terms.TermsTextJp1);
		Button(Obj("Canvas/Terms/BtnOk"), terms, "ButtonTermsCheck");
		Button(Obj("Canvas/Terms/BtnClose"), terms, "CloseTerms");
		Button(Obj("Canvas/Terms/BtnAll"), terms, "DrawTermsAll");
		var nick = Add<ui_nickInit>("Canvas/Nickname");
		dc.UiSwitchCheckNickname = nick.gameObject;
		nick.txtInputNick = Add<Text>("Canvas/Nickname/Input/Text");
		// The input field draws into txtInputNick, so ui_nickInit reads the typed nickname from
		// that Text.
		Add<InputField>("Canvas/Nickname/Input").textComponent = nick.txtInputNick;
		nick.txtNotice = Add<Text>("Canvas/Nickname/Notice");
		nick.btnCheckDuplicate = Button(Obj("Canvas/Nickname/BtnCheck"), nick, "OnClickDuplicate");
		nick.btnChangeNick = Button(Obj("Canvas/Nickname/BtnOk"), nick, "OnClickConfirm");
	}

	/// <summary>
	/// Adds an InputField at path and registers the target's named method as a persistent
	/// onValueChanged listener, so each edit calls it, for example InitIDValidateInfo on the ID
	/// field; the field is returned so callers can add more listeners.
	/// </summary>
	static InputField NcInput(string path, Component target, string onChange)
	{
		var field = Add<InputField>(path);
		field.onValueChanged.AddPersistentListener(target, onChange);
		return field;
	}

	/// <summary>A notice popup (text by SetNotice), closed by its OK button; hidden until shown.</summary>
	static GameObject NcNotice(string path)
	{
		var notice = Add<ui_notice>(path);
		notice.txtNotice = Add<Text>(path + "/Text");
		Button(Obj(path + "/BtnOk"), notice, "OnClickClose");
		notice.gameObject.SetActive(false);
		return notice.gameObject;
	}

	/// <summary>A full-text terms popup: TermsPanel (ui_terms_all) scrolling the texts, and a close button.</summary>
	static GameObject NcTermsAll(string path, ui_terms terms, params Text[] texts)
	{
		// The ui_terms_all and its ScrollRect share the TermsPanel object.
		var all = Add<ui_terms_all>(path + "/TermsPanel");
		all.scroll = Add<ScrollRect>(path + "/TermsPanel");
		all.Content = (RectTransform)Obj(path + "/TermsPanel/Content").transform;
		all.TermsTexts = texts;
		// Closing goes to ui_terms.CloseTermsAll, not to ui_terms_all.
		Button(Obj(path + "/BtnClose"), terms, "CloseTermsAll");
		// The whole popup at path is hidden and returned, not just its TermsPanel; ui_terms stores
		// this outer object.
		Obj(path).SetActive(false);
		return Obj(path);
	}

	/// <summary>
	/// The error scene is only a camera and one picture under Canvas/Error.
	/// </summary>
	static void Error()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		Picture("Canvas/Error", "error");
	}
}
