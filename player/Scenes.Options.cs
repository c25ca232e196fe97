// The town's part for the options, profile and coupons (J26, J27): what "run" holds for it.
// TownUI[8] AllPanel_Option: ui_option_popup (pages Default, ProfileInfo, AskPassword, EditPassword, Terms, Notice,
// Coupon (ui_coupon_input), CouponReword (ui_coupon_reword)) and, on the same panel, ui_option (its "Init" too:
// the sound toggles it shares, the volume, vibration and alarm). TownUI[24] Credits: ui_credits (the roll's scroll
// view, the language's contents chosen by DrawGUI's "Init"). CreditsAct has no place here: on the same panel its
// roll's onupdate "MovedUpdate" (a Vector3) would also reach ui_credits.MovedUpdate(float), and nothing else starts it.
// TownUI[28] ProfileEdit: ui_profile_edit (Animator, Group/Toggle_<Char_ID> per Base_Character_Info row).
// TownUI[30] Help: ui_help (the Base_Help_Info entries in one text, its close button).
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunOptions()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		OptionPanel(sm.TownUI[8]);
		CreditsPanel(sm.TownUI[24]);

		var edit = sm.TownUI[28].GetComponent<ui_profile_edit>();
		edit.gameObject.AddComponent<Animator>();
		var group = Add<ToggleGroup>(edit.gameObject, "Group");
		foreach (var id in new[] { "100001001", "100001002" })
			ToggleAt(group.gameObject, "Toggle_" + id, null, null, false, group).onValueChanged.AddPersistentListener(edit, "OnSelectPros", id);
		Button(Obj(edit.gameObject, "BtnOk"), edit, "OnClickConfirm");
		Button(Obj(edit.gameObject, "BtnCancel"), edit, "OnClickCancel");

		var help = sm.TownUI[30].GetComponent<ui_help>();
		help.szHelp = Label(help.gameObject, "Text");
		Button(Obj(help.gameObject, "BtnClose"), sm, "SetCloseUI");
	}

	static void OptionPanel(GameObject p)
	{
		var o = p.GetComponent<ui_option_popup>();
		o.targetNetworkMgr = Obj("NetworkManager").transform;
		Button(Obj(p, "BtnClose"), o, "SetOptionExit");

		// Default: the sound rows (RectBar1/2), push, vibration, alarm, the page buttons (RectBtn11..23), cafe, coupon, log-out, delete
		var d = o.Default = Obj(p, "Default");
		o.RectBar1 = (RectTransform)Obj(d, "Bgm").transform;
		var bgm = Add<ToggleGroup>(d, "Bgm");
		o.CbBgmOn = ToggleAt(d, "Bgm/On", o, "OnMessageBgmOn", true, bgm);
		o.CbBgmOff = ToggleAt(d, "Bgm/Off", o, "OnMessageBgmOff", false, bgm);
		o.RectBar2 = (RectTransform)Obj(d, "Fx").transform;
		var fx = Add<ToggleGroup>(d, "Fx");
		o.CbFxSoundOn = ToggleAt(d, "Fx/On", o, "OnMessageFxSoundOn", true, fx);
		o.CbFxSoundOff = ToggleAt(d, "Fx/Off", o, "OnMessageFxSoundOff", false, fx);
		var push = Add<ToggleGroup>(d, "Push");
		o.CbPushOn = ToggleAt(d, "Push/On", o, "OnMessagePushOn", true, push);
		o.CbPushOff = ToggleAt(d, "Push/Off", o, "OnMessagePushOff", false, push);
		var opt = p.AddComponent<ui_option>();
		opt.isOnSound = o.CbBgmOn;
		opt.isOnFxSound = o.CbFxSoundOn;
		opt.isSoundVolum = Add<Slider>(d, "Volume");
		opt.isOnVibrate = ToggleAt(d, "Vibrate", o, "SetOptionVibrate", true);
		opt.isOnAlim = ToggleAt(d, "Alarm", o, "SetOptionAlim", true);

		var pages = new[] { ("BtnProfile", "DrawProfileInfo"), ("BtnPassword", "DrawAskPassword"), ("BtnTerms", "DrawTermsAll"),
			("BtnNotice", "DrawNotice"), ("BtnCredits", "Credits"), ("BtnHelp", "OnMessageHelp") };
		var b = new Button[pages.Length];
		for (var i = 0; i < pages.Length; i++) b[i] = Button(Obj(d, pages[i].Item1), o, pages[i].Item2);
		o.RectBtn11 = (RectTransform)b[0].transform; o.RectBtn12 = (RectTransform)b[1].transform; o.RectBtn13 = (RectTransform)(o.btnTerms = b[2]).transform;
		o.RectBtn21 = (RectTransform)b[3].transform; o.RectBtn22 = (RectTransform)(o.btnCredits = b[4]).transform; o.RectBtn23 = (RectTransform)b[5].transform;
		o.stBtnCafe = Button(Obj(d, "BtnCafe"), o, "BtnOpenUrlToCafe").gameObject;
		o.btnCoupon = Button(Obj(d, "BtnCoupon"), o, "OnCouponUI");
		Button(Obj(d, "BtnLogOut"), o, "OnClickLogOut");
		Button(Obj(d, "BtnDelete"), o, "DeleteMember");

		o.ProfileInfo = Obj(p, "ProfileInfo");
		o.szInfoNick = Label(o.ProfileInfo, "Nick");
		o.szInfoName = Add<InputField>(o.ProfileInfo, "Name");
		o.szInfoPhone = Add<InputField>(o.ProfileInfo, "Phone");
		o.szInfoZip1 = Add<InputField>(o.ProfileInfo, "Zip1");
		o.szInfoZip2 = Add<InputField>(o.ProfileInfo, "Zip2");
		o.szInfoAdress = Add<InputField>(o.ProfileInfo, "Address");
		o.szInfoAdress2 = Add<InputField>(o.ProfileInfo, "Address2");
		Button(Obj(o.ProfileInfo, "BtnSave"), o, "SaveToDefaultInfoAndClose");

		o.AskPassword = Obj(p, "AskPassword");
		o.szAskPassword = Add<InputField>(o.AskPassword, "Password");
		Button(Obj(o.AskPassword, "BtnOk"), o, "CheckPassword");
		o.EditPassword = Obj(p, "EditPassword");
		o.szEditPassword = Add<InputField>(o.EditPassword, "Password");
		o.szEditPassword2 = Add<InputField>(o.EditPassword, "Password2");
		Button(Obj(o.EditPassword, "BtnOk"), o, "CheckEditPassword");

		o.Terms = TextPage(p, "Terms", "이용약관");
		o.Notice = TextPage(p, "Notice", "공지사항");

		var coupon = Add<ui_coupon_input>(p, "Coupon");
		o.stCoupon = coupon.gameObject;
		coupon._parentCS = o;
		coupon.ipCoupon = Add<InputField>(o.stCoupon, "Number");
		Button(Obj(o.stCoupon, "BtnOk"), coupon, "OnOkay");
		Button(Obj(o.stCoupon, "BtnCancel"), coupon, "OnCancle");
		var reword = coupon._rewordBoxCS = Add<ui_coupon_reword>(p, "CouponReword");
		o.stCouponReword = reword.gameObject;
		reword._parentCS = o;
		var items = new GameObject[5];
		for (var i = 0; i < items.Length; i++)
		{
			items[i] = Obj(o.stCouponReword, "Item" + (i + 1));
			Add<Image>(items[i], "Icon");
			Label(items[i], "szCount");
		}
		reword.stItem1 = items[0]; reword.stItem2 = items[1]; reword.stItem3 = items[2]; reword.stItem4 = items[3]; reword.stItem5 = items[4];
		Button(Obj(o.stCouponReword, "BtnOk"), reword, "OnCloseUI");

		// every page but Default has a back button to the first page
		foreach (var page in new[] { o.ProfileInfo, o.AskPassword, o.EditPassword, o.Terms, o.Notice }) Button(Obj(page, "BtnBack"), o, "Init");
	}

	/// <summary>A page of fixed text (a ui_terms_all scroll view, its "Init" scrolls to the top).</summary>
	static GameObject TextPage(GameObject p, string name, string text)
	{
		var all = Add<ui_terms_all>(p, name);
		all.scroll = all.gameObject.AddComponent<ScrollRect>();
		all.Content = (RectTransform)Obj(all.gameObject, "Content").transform;
		all.TermsTexts = new[] { Label(all.gameObject, "Content/Text", text) };
		return all.gameObject;
	}

	static void CreditsPanel(GameObject p)
	{
		var c = p.GetComponent<ui_credits>();
		c._RollRect = Add<ScrollRect>(p, "RollRect");
		c.rtContents = (RectTransform)Obj(p, "RollRect/Contents").transform;
		Label(c.rtContents.gameObject, "Text", "Garsalio Society");
		c.rtContents_China = (RectTransform)Obj(p, "RollRect/Contents_China").transform;
		Label(c.rtContents_China.gameObject, "Text", "Garsalio Society");
		c._scrollbar = Add<Scrollbar>(p, "Scrollbar");
		c._scrollImage = Add<Image>(p, "Scrollbar/Sliding Area/Handle");
		Button(Obj(p, "BtnClose"), c, "SetCloseUI");
	}
}
