/*
 * Drives the login screen: it checks the typed credentials and passes them to DeviceChecker,
 * switches to the terms panel for sign-up, or starts a guest login. Two credential field pairs,
 * _id/_pw and _id_S/_pw_S, go through the same checks and share the one _auto toggle. A failed
 * check shows a SimpleSystemUI message built from localized strings and returns before any request
 * is made.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_login : MonoBehaviour 
{
	public GameObject UISwitchJoin;
	public GameObject UiSwitchTerms;
	public GameObject UiSwitchLoginForm;

	public GameObject				UiGuestLoginNotice;

	public InputField _id;
	public InputField _pw;
	public Toggle _auto;
	public InputField _id_S;
	public InputField _pw_S;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ButtonSignInGoogle()
	{
	}
	
	public void ButtonSignInFacebook()
	{
	}
	
	/// <summary>
	/// Hides the login form, resets DeviceChecker's stateTerm to 0, activates the terms panel and
	/// then sends it Init, plays a sound, and finally deactivates this panel.
	/// </summary>
	public void ButtonJoin()
	{
		UiSwitchLoginForm.SetActive( false );
		DeviceChecker.Instance.stateTerm = 0;
		UiSwitchTerms.SetActive(true);
		UiSwitchTerms.SendMessage( "Init" );
		CtrlFx.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
		gameObject.SetActive( false );
	}
	
	public void ButtonLogin()                                      //로그인 버튼을 클릭시 실행하게될 함수
	{
		// The stripped ID is written back into the field, so the request uses the cleaned text;
		// the password is not stripped.
		_id.text = _id.text.Replace (" ", string.Empty);     //로그인 창에을 입력받아 공백을 제외하는 명령문
		// Example: "ab c d" becomes "abcd" (4 characters) and passes, while "ab c" becomes "abc"
		// and is rejected.
		if (_id.text == string.Empty || _id.text.Length < 4 )   //로그인 창이 비어있거나 4자리 미만인경우 실행되는 명령문
		{
			SimpleSystemUI.showMessage( 
				DataManager.Instance.GetLangString("200000155")
			, DataManager.Instance.GetLangString("200000153")
			, DataManager.Instance.GetLangString("200000006"));
			return; // 리턴을 받아 함수 종료
		}
		if (_pw.text == string.Empty || _pw.text.Length < 4) //비밀번호가 없거나 4자리 미만인 경우 실행되는 명령문
		{
			SimpleSystemUI.showMessage(DataManager.Instance.GetLangString("200000156"),DataManager.Instance.GetLangString("200000153"), DataManager.Instance.GetLangString("200000006"));
			return;
		}
		// Only reached when both fields hold at least 4 characters; the auto-login toggle value
		// goes along with them.
		DeviceChecker.Instance.reqUserID(_id.text, _pw.text, _auto.isOn);// DeviceChecker의 reqUserID 함수 실행
	}                                                                    

	/// <summary>
	/// Uses the _S field pair but reads the same _auto toggle as ButtonLogin.
	/// </summary>
	public void ButtonLoginS()  //ButtonLogin 함수와 기능은 동일함
	{
		_id_S.text = _id_S.text.Replace (" ", string.Empty);
		if (_id_S.text == string.Empty || _id_S.text.Length < 4 )
		{
			SimpleSystemUI.showMessage(DataManager.Instance.GetLangString("200000155"),DataManager.Instance.GetLangString("200000153"), DataManager.Instance.GetLangString("200000006"));
			return;
		}
		if (_pw_S.text == string.Empty || _pw_S.text.Length < 4)
		{
			SimpleSystemUI.showMessage(DataManager.Instance.GetLangString("200000156"),DataManager.Instance.GetLangString("200000153"), DataManager.Instance.GetLangString("200000006"));
			return;
		}
		DeviceChecker.Instance.reqUserID(_id_S.text, _pw_S.text, _auto.isOn);
	}

	/// <summary>
	/// Activates the notice object before sending it SetNotice with its localized text.
	/// </summary>
	public void DrawGuestLoginNotice()
	{
		UiGuestLoginNotice.SetActive(true);
		UiGuestLoginNotice.SendMessage("SetNotice", DataManager.Instance.GetLangString("200000664"));
	}

	public void OnBtnGuestLogin()
	{
		DeviceChecker.Instance.GuestLogin();
	}
}
