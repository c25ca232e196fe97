/*
 * Runs the sign-up form. The player checks the ID, password and nickname, and optionally a
 * referee, one at a time. Each check writes a coloured, localized result text and sets a matching
 * is*Validate flag. The ID, nickname and referee checks are answered by the server through
 * dt.RequestServer callbacks, while the password is judged locally when editing ends. ButtonRegist
 * accepts the form only when each required result text is non-empty and its flag is true. It then
 * sends a dt_Join request whose reply OnJoin handles. The Init* methods clear a result text and
 * its flag together, so a cleared check counts as never run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class ui_join : MonoBehaviour
{


	public GameObject UISwitchLogin;
	public InputField _id;
	public InputField _pw1;
	public InputField _pw2;
	public InputField _nickname;
	public InputField _referee;

	/// <summary>
	/// These fields are not validated here; they are only sent in the join request and cleared on
	/// cancel.
	/// </summary>
	public InputField	eMail	;
	public InputField	birthYear;
	public InputField	birthMonth;
	public InputField	birthDay;

	// ==== Vertify ===== //
	public Text idCheckResult;
	public Text pwCheckResult;
	public Text nickCheckResult;
	public Text refCheckResult;

	/// <summary>
	/// Hex colour strings in RRGGBBAA form, parsed by SetColorText for passing and failing results.
	/// </summary>
	const string			greenColor		= "3C8A20FF";
	const string			redColor		= "9E0B0FFF";

	// ==== ok or cancle ==== //
	public GameObject		Notice = null;
	public GameObject		NoticeSelect = null;


	/// <summary>
	/// When this is true, the check buttons and register return at once; each server reply
	/// schedules ClearWaitCallBack to set it back to false after 0.5 s.
	/// </summary>
	bool					isWaitCallback		= false;

	/// <summary>
	/// ButtonRegist needs the first three flags to be true, and needs the referee flag only when
	/// refCheck is set.
	/// </summary>
	bool					isIDValidate		= false;
	bool					isNicknameValidate	= false;
	bool					isPasswordValidate	= false;
	bool					isRefreeValidate	= false;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}


	/* Result Text Initiailize */
	public void	InitIDValidateInfo()
	{
		idCheckResult.text = string.Empty;
		isIDValidate = false;
	}

	public void InitRefValidateInfo()
	{
		refCheckResult.text = string.Empty;
		isRefreeValidate = false;
	}

	public void InitPwValidateInfo()
	{
		pwCheckResult.text = string.Empty;
		isPasswordValidate = false;
	}

	public void InitNickValidateInfo()
	{
		nickCheckResult.text = string.Empty;
		isNicknameValidate = false;
	}

	/// <summary>
	/// Resets all four checks at once, with the same effect as calling each Init*ValidateInfo.
	/// </summary>
	public void	InitializeValidateInfo()
	{
		idCheckResult.text = string.Empty;
		pwCheckResult.text = string.Empty;
		nickCheckResult.text = string.Empty;
		refCheckResult.text = string.Empty;
		isIDValidate = false;
		isNicknameValidate = false;
		isPasswordValidate = false;
		isRefreeValidate = false;
	}

	/// <summary>
	/// Empties every input, plays the button sound and swaps back to the login panel; the result
	/// texts and flags are not reset here.
	/// </summary>
	public void ButtonCancel()
	{
		_id.text			= string.Empty;
		_pw1.text			= string.Empty;
		_pw2.text			= string.Empty;
		_nickname.text		= string.Empty;
		_referee.text		= string.Empty;

		eMail.text			= string.Empty;
		birthYear.text		= string.Empty;
		birthMonth.text		= string.Empty;
		birthDay.text		= string.Empty;

		CtrlFx.Instance.PlaySound( FxSoundType.fx_Button );
		UISwitchLogin.SetActive( true );
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Accepts 4 to 12 lowercase letters or digits that do not start with a digit, tested on a
	/// lowercased local copy; the field keeps its own case. Example: "Abc12" is tested as "abc12"
	/// and passes, "1abc" fails the first pattern, and "abc" fails the length.
	/// </summary>
	bool IsIDSpellRight(string id)
	{
		if (string.IsNullOrEmpty(id))
			return false;

		id = id.ToLower();

		// A leading digit is rejected separately, because the second pattern alone would allow it.
		string regex = @"^[0-9]";
		Match m = Regex.Match(id, regex);
		if (m.Success)
			return false;

		regex = "^[a-z0-9]{4,12}$";
		m = Regex.Match(id, regex);
		if (m.Success == false)
			return false;

		return true;
	}

	/// <summary>
	/// Rejects a space and the listed symbols. Anything else, including an empty string, passes
	/// here and is left to the server check.
	/// </summary>
	bool IsNickNameSpellRight(string nickname)
	{
		if (nickname.Contains(" ") == true)
			return false;
		if (nickname.Contains("!") == true)
			return false;
		if (nickname.Contains("@") == true)
			return false;
		if (nickname.Contains("#") == true)
			return false;
		if (nickname.Contains("$") == true)
			return false;
		if (nickname.Contains("%") == true)
			return false;
		if (nickname.Contains("^") == true)
			return false;
		if (nickname.Contains("&") == true)
			return false;
		if (nickname.Contains("*") == true)
			return false;
		if (nickname.Contains("(") == true)
			return false;
		if (nickname.Contains(")") == true)
			return false;
		if (nickname.Contains("{") == true)
			return false;
		if (nickname.Contains("}") == true)
			return false;

		return true;
	}

	/// <summary>
	/// refCheck decides whether the referee is required. Checks run in the fixed order ID,
	/// password, nickname. For each field, an empty result text means its check was never run and a
	/// false flag means it failed, and each case has its own notice. Only the first problem found
	/// is reported.
	/// </summary>
	public void ButtonRegist(bool refCheck)
	{
		if (isWaitCallback == true)
			return;

		if (string.IsNullOrEmpty(idCheckResult.text) == true)
		{
			ShowNotice("200000627");
			return;
		}
		if (isIDValidate == false)
		{
			ShowNotice("200000159");
			return;
		}
		if (string.IsNullOrEmpty(pwCheckResult.text) == true)
		{
			ShowNotice("200000632");
			return;
		}
		if (isPasswordValidate == false)
		{
			ShowNotice("200000161");
			return; 
		}
		if (string.IsNullOrEmpty(nickCheckResult.text) == true)
		{
			ShowNotice("200000628");
			return;
		}
		if (isNicknameValidate == false)
		{
			ShowNotice("200000160");
			return;
		}

		// Referee problems use NoticeSelect rather than Notice. Without refCheck the referee text
		// is emptied, so the request carries no referee.
		if (refCheck)
		{
			if (string.IsNullOrEmpty(refCheckResult.text) == true)
			{
				ShowNoticeSelect("200000629");
				return;
			}
			if (isRefreeValidate == false)
			{
				ShowNoticeSelect("200000612");
				return;
			}
		}
		else
			_referee.text = string.Empty;

		// The join request also carries the device's unique identifier; the reply goes to OnJoin.
		dt.RequestServer(new dt_Join(_id.text
									, _pw1.text
									, _referee.text
									, _nickname.text
									, eMail.text
									, birthYear.text
									, birthMonth.text
									, birthDay.text,
									SystemInfo.deviceUniqueIdentifier),
			OnJoin);
		CtrlFx.Instance.PlaySound( FxSoundType.fx_Button );
	}


	/// <summary>
	/// Logs the reply and ignores it unless it has a "Join" key.
	/// </summary>
	public void OnJoin(Dictionary<string, object> jsonIn)
	{
		Invoke("ClearWaitCallBack", 0.5f);
		print (LitJson.JsonMapper.ToJson(jsonIn));

		if (jsonIn.ContainsKey("Join") == false)
			return;

		// The loop acts only on the first entry: on an Error it shows a notice and returns,
		// otherwise it handles success and breaks.
		foreach (KeyValuePair<string, object> it in jsonIn)
		{
			// Assumes the entry's value is a nested dictionary; a value of any other type makes
			// this cast throw.
			Dictionary<string, object> result = ( Dictionary<string, object>)it.Value;
			// Duplicate-ID and duplicate-nickname codes clear the matching field. Any other error
			// code is used directly as the localized key of the notice.
			if (result.ContainsKey("Error") == true)
			{
				/* Code 200000158 or 200000153: ID already taken. 
					Action		: ID Textbox clear.
				*/
				if (result["Error"].ToString() == "200000158" || result["Error"].ToString() == "200000153")
				{
					_id.text = string.Empty;
					ShowNotice("200000159");
				}
				/* Code 200000154 or 200000160: Nick name already taken.
					Action		: Nick name Textbox clear.
				*/
				else if (result["Error"].ToString() == "200000154" || result["Error"].ToString() == "200000160")
				{
					_nickname.text = string.Empty;
					ShowNotice("200000160");
				}
				else
					ShowNotice( result["Error"].ToString() );

				return;
			}

			// ButtonCancel empties the form and returns to the login panel before the success
			// notice is shown.
			ButtonCancel();
			ShowNotice("200000611");
			break;
		}
	}

	/// <summary>
	/// On YES, sends the same join request as ButtonRegist without running the checks again. On NO,
	/// empties the ID, password, nickname and referee fields.
	/// </summary>
	void OnDialogRegist(SystemDialogResult result)
	{
		switch (result)
		{
			case SystemDialogResult.YES:
				dt.RequestServer(new dt_Join(_id.text
											,_pw1.text
											,_referee.text
											,_nickname.text
											, eMail.text
											, birthYear.text
											, birthMonth.text
											, birthDay.text,
											SystemInfo.deviceUniqueIdentifier),
					OnJoin);
				break;

			case SystemDialogResult.NO:
				_id.text		= string.Empty;
				_pw1.text		= string.Empty;
				_pw2.text		= string.Empty;
				_nickname.text	= string.Empty;
				_referee.text	= string.Empty;
				break;
		}
	}

	/// <summary>
	/// Checks the ID format locally first and asks the server only when it passes; a format failure
	/// sets the red result without any request.
	/// </summary>
	public void OnBtnCheckID()
	{
		if (isWaitCallback == true)
			return;
			
		// ID Check
		if (IsIDSpellRight(_id.text) == false)
		{
			SetColorText(idCheckResult, "200000600", redColor);
			isIDValidate = false;
			return;
		}

		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic.Add ("ID", _id.text);
		// The game number is sent as the string "1".
		int GAME_NO = 1;
		dic.Add ("Game_no", GAME_NO.ToString());

		dt.RequestServer("Check_ID", dic, ResponseCheckID);
	}

	/// <summary>
	/// The reply must hold a "Check_ID" dictionary. A "Return" entry marks the ID valid in green
	/// and an "Error" entry marks it invalid in red. Any other shape is only logged and leaves the
	/// flag unchanged.
	/// </summary>
	void ResponseCheckID (Dictionary<string, object> jsonIn)
	{
		Invoke("ClearWaitCallBack", 0.5f);

		if (jsonIn.ContainsKey("Check_ID") == true)
		{
			Dictionary<string, object> ret = (Dictionary<string, object>) jsonIn["Check_ID"];

			if (ret.ContainsKey("Return") == true)
			{
				SetColorText(idCheckResult, "200000472", greenColor);
				isIDValidate = true;
			}
			else if( ret.ContainsKey("Error") == true ) 
			{
				SetColorText(idCheckResult, "200000600", redColor);
				isIDValidate = false;
			}
			else
				Debug.LogError("ResponseCheckID -  Return and Error is none.");
		}
		else
			Debug.LogError("ResponseCheckID -  Check_ID is none.");
	}
	

	bool isPWSpellRight (string pw)
	{
		if (string.IsNullOrEmpty (_pw1.text))
			return false;
		if (pw.Contains (" ")) 
			return false;	

		return true;
	}

	/// <summary>
	/// The rules are tried in order, and the first one that fails sets the message: spelling, then
	/// length 4 to 12, then a non-empty matching confirmation. Example: "abc" fails on length with
	/// 200000161, and "abcd" confirmed as "abce" gets 200000150. "abcd" entered twice turns green.
	/// </summary>
	public void OnEndEditPassword()
	{
		//PW Check
		if ( isPWSpellRight (_pw1.text) == false ) 
		{
			SetColorText(pwCheckResult, "200000161", redColor);
			isPasswordValidate = false;
		} 
		else if (_pw1.text.Length < 4 || _pw1.text.Length > 12) 
		{
			SetColorText(pwCheckResult, "200000161", redColor);
			isPasswordValidate = false;
		}
		else if (string.IsNullOrEmpty(_pw2.text) || _pw1.text != _pw2.text) 
		{
			SetColorText(pwCheckResult, "200000150", redColor);
			isPasswordValidate = false; 
		} 
		else 
		{
			SetColorText(pwCheckResult, "200000601", greenColor);
			isPasswordValidate = true;
		}		
	}

	/// <summary>
	/// Same shape as OnBtnCheckID: a local character check first, and a server check only if that
	/// passes.
	/// </summary>
	public void OnBtnCheckNickName()
	{
		if (isWaitCallback == true)
			return;

		//NickName Check
		if (IsNickNameSpellRight (_nickname.text) == false) {
			SetColorText(nickCheckResult, "200000503", redColor);
			isNicknameValidate = false;
			return;
		}

		print (_nickname.text);

		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic.Add ("NickName", _nickname.text);
		int GAME_NO = 1;
		dic.Add ("Game_no", GAME_NO.ToString());

		dt.RequestServer("Check_NickName", dic, ResponseCheckNickName);
	}


	/// <summary>
	/// Handles the reply like ResponseCheckID, but reads the "Check_NickName" key and sets the
	/// nickname result and flag.
	/// </summary>
	void ResponseCheckNickName (Dictionary<string, object> jsonIn)
	{
		print (LitJson.JsonMapper.ToJson(jsonIn));
		Invoke("ClearWaitCallBack", 0.5f);

		if (jsonIn.ContainsKey("Check_NickName") == true)
		{
			Dictionary<string, object> ret = (Dictionary<string, object>) jsonIn["Check_NickName"];
			if (ret.ContainsKey("Return") == true)
			{
				SetColorText(nickCheckResult, "200000502", greenColor);
				isNicknameValidate = true;
			}
			else if( ret.ContainsKey("Error") == true ) 
			{
				SetColorText(nickCheckResult, "200000503", redColor);
				isNicknameValidate = false;
			}
			else
				Debug.LogError("ResponseCheckNickName -  Return and Error is none.");
		}
		else
			Debug.LogError("ResponseCheckNickName -  Check_NickName is none.");
	}



	/// <summary>
	/// An empty referee is marked red without a request. Otherwise the server is asked with the
	/// referee text as "ID" and no game number.
	/// </summary>
	public void OnBtnCheckRef()
	{
		if (isWaitCallback == true)
			return;

		if (string.IsNullOrEmpty(_referee.text) == true)
		{
			SetColorText(refCheckResult, "200000603", redColor);
			isRefreeValidate = false;
			return;
		}

		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic.Add ("ID", _referee.text);

		dt.RequestServer("Check_Referee", dic, ResponseCheckRef);
	}

	/// <summary>
	/// Reads the "Check_Referee" dictionary. Here a "Return" entry sets the flag false in red, and
	/// an "Error" entry sets it true in green.
	/// </summary>
	void ResponseCheckRef (Dictionary<string, object> jsonIn)
	{
		Invoke("ClearWaitCallBack", 0.5f);

		if (jsonIn.ContainsKey("Check_Referee") == true)
		{
			Dictionary<string, object> ret = (Dictionary<string, object>) jsonIn["Check_Referee"];

			if (ret.ContainsKey("Return") == true)
			{
				SetColorText(refCheckResult, "200000603", redColor);
				isRefreeValidate = false;
			}
			else if (ret.ContainsKey("Error") == true) 
			{
				SetColorText(refCheckResult, "200000602", greenColor);
				isRefreeValidate = true;
			}
			else
				Debug.LogError("ResponseCheckRef -  Return and Error is none.");
		}
		else
			Debug.LogError("ResponseCheckRef -  Check_ID is none.");
	}

	/// <summary>
	/// Loads the localized text for index and applies the colour parsed from its hex string.
	/// </summary>
	void SetColorText(Text uiText, string index, string color)
	{
		uiText.text = DataManager.Instance.GetLangString(index);

		Color setColor;
		Color.TryParseHexString(color, out setColor);
		uiText.color = setColor;
	}

	void ClearWaitCallBack()
	{
		isWaitCallback = false;
	}

	/// <summary>
	/// Does nothing when no Notice object is assigned. Otherwise it activates the object and sends
	/// SetNotice with the localized text, as ShowNoticeSelect does for NoticeSelect.
	/// </summary>
	public void ShowNotice(string textIndex)
	{
		if (Notice == null)
			return;

		Notice.SetActive(true);
		Notice.SendMessage("SetNotice", DataManager.Instance.GetLangString(textIndex));
	}

	public void ShowNoticeSelect(string textIndex)
	{
		if (NoticeSelect == null)
			return;

		NoticeSelect.SetActive(true);
		NoticeSelect.SendMessage("SetNotice", DataManager.Instance.GetLangString(textIndex));
	}
}
