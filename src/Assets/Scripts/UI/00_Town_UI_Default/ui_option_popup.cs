/*
 * Drives the options popup: it switches between sub-panels (default, profile, password prompts,
 * terms, notice, coupon) by activating one and hiding the rest, restores and saves sound and push
 * settings, and handles profile edits, password change, account deletion and logout. Each option
 * setter writes DataManager.Instance._option back to PlayerPrefs as JSON under ppGameOptions at
 * once. Init is meant to run before the popup is shown, because it sets the language-dependent
 * buttons and layout and syncs the toggles from saved state. A password change runs
 * CheckEditPassword, then a server request whose reply arrives in OnChangePassword, which closes
 * the popup through OnMB_EditPassword on success.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using kr.telnozo.naver;
using System.Net.Sockets;
using TapjoyUnity;
using System.Security.Cryptography;


public class ui_option_popup : MonoBehaviour {

    /// <summary>
    /// Any inspector value is replaced in Awake by the scene object named NetworkManager;
    /// OnClickLogOut sends SetLogOut to it.
    /// </summary>
    public Transform targetNetworkMgr;
    public Toggle CbBgmOn;
    public Toggle CbBgmOff;
    public Toggle CbFxSoundOn;
    public Toggle CbFxSoundOff;

    public GameObject Default;
    public GameObject ProfileInfo;
    public GameObject AskPassword;
    public GameObject EditPassword;
    public GameObject Terms;
    public GameObject Terms_JP;
    public GameObject Notice;
    public GameObject stCoupon;
    public GameObject stCouponReword;

	public Text szInfoNick;
	public InputField szInfoName;
	public InputField szInfoPhone;
    public InputField szInfoZip1;
    public InputField szInfoZip2;
    public InputField szInfoAdress;
    public InputField szInfoAdress2;

    public InputField szAskPassword;
    public InputField szEditPassword;
    public InputField szEditPassword2;
	public GameObject stCredits;

    public GameObject stBtnCafe;

    public Button btnCoupon;
    public Button btnCredits;
    public Button btnTerms;

    public RectTransform RectBar1;
    public RectTransform RectBar2;
    public RectTransform RectBtn11;
    public RectTransform RectBtn12;
    public RectTransform RectBtn13;
    public RectTransform RectBtn21;
    public RectTransform RectBtn22;
    public RectTransform RectBtn23;

    public Toggle CbPushOn;
    public Toggle CbPushOff;
    /// <summary>
    /// Set to true while Init pushes saved state into the push toggles, so the handlers can tell a
    /// restore from a user change.
    /// </summary>
    private bool isInitCheck = true;


    void Awake(){
		// The scene must contain an object named NetworkManager, or reading transform on the null
		// Find result throws.
		targetNetworkMgr = GameObject.Find ("NetworkManager").transform;
	}

	
	void LateUpdate () {
	
	}

    /// <summary>
    /// Off hides both terms panels; on shows the Japanese panel only when the language is JP and
    /// that panel is assigned, otherwise the default Terms panel, and sends Init to whichever was
    /// shown.
    /// </summary>
    private void SetTermsActive(bool isOn) {
        if (isOn == false) {
            Terms.SetActive(false);
            if (Terms_JP != null) {
                Terms_JP.SetActive(false);
            }
        }
        else {
            if (DataManager.Instance.LanguageType == (int)GameLanguageType.ENUM_LANGUAGE__JP && Terms_JP != null) {
                Terms_JP.SetActive(true);
                Terms_JP.SendMessage("Init");
            }
            else {
                Terms.SetActive(true);
                Terms.SendMessage("Init");
            }
        }
    }

    /// <summary>
    /// Unlike SetTermsActive, turning on always shows the default Terms panel, whatever the
    /// language.
    /// </summary>
    private void SetTermsKrActive(bool isOn) {
        if (isOn == false) {
            Terms.SetActive(false);
            if (Terms_JP != null) {
                Terms_JP.SetActive(false);
            }
        }
        else {
            Terms.SetActive(true);
            Terms.SendMessage("Init");
        }
    }

    /// <summary>
    /// Resets to the default panel, then sets which buttons are usable for the current language and
    /// copies saved sound and push settings into their paired toggles.
    /// </summary>
    public void Init() {

        Default.SetActive(true);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);

        // Korean builds get credits, terms and the cafe button; on Android the coupon button is
        // hidden and the cafe button widens from 355 to 605 to fill its space.
        if (DataManager.Instance.LanguageType == (int)GameLanguageType.ENUM_LANGUAGE__KR) {
            btnCredits.interactable = true;
            btnTerms.interactable = true;
            stBtnCafe.SetActive(true);

            RectTransform btnRect = stBtnCafe.GetComponent<RectTransform>();

            if (Application.platform == RuntimePlatform.Android) {
                if (btnCoupon != null) {
                    btnCoupon.gameObject.SetActive(false);
                }

                btnRect.sizeDelta = new Vector2(605.0f, 55.0f);
            }
            else {
                if (btnCoupon != null) {
                    btnCoupon.gameObject.SetActive(true);
                }

                btnRect.sizeDelta = new Vector2(355.0f, 55.0f);
            }

            RectBar1.localPosition = new Vector3(22f, 121f, 0f);
            RectBar2.localPosition = new Vector3(22f, 61f, 0f);

            RectBtn11.localPosition = new Vector3(-190f, -86f, 0f);
            RectBtn12.localPosition = new Vector3(19f, -86f, 0f);
            RectBtn13.localPosition = new Vector3(230f, -86f, 0f);
            RectBtn21.localPosition = new Vector3(-190f, -146f, 0f);
            RectBtn22.localPosition = new Vector3(19f, -146f, 0f);
            RectBtn23.localPosition = new Vector3(230f, -146f, 0f);
        }
        else {
            // Terms stay usable only for JP and credits only for TH or ID; all other non-Korean
            // languages get both disabled.
            if (DataManager.Instance.LanguageType == (int)GameLanguageType.ENUM_LANGUAGE__JP) {
                btnTerms.interactable = true;
            }
            else {
                btnTerms.interactable = false;
            }

            if (DataManager.Instance.LanguageType == (int)GameLanguageType.ENUM_LANGUAGE__TH || (DataManager.Instance.LanguageType == (int)GameLanguageType.ENUM_LANGUAGE__ID)) {
                btnCredits.interactable = true;
            }
            else {
                btnCredits.interactable = false;
            }

            stBtnCafe.SetActive(false);

            if (btnCoupon != null) {
                btnCoupon.gameObject.SetActive(false);
            }

            RectBar1.localPosition = new Vector3(22f, 121f, 0f);
            RectBar2.localPosition = new Vector3(22f, 61f, 0f);

            RectBtn11.localPosition = new Vector3(-190f, -86f, 0f);
            RectBtn12.localPosition = new Vector3(19f, -86f, 0f);
            RectBtn13.localPosition = new Vector3(230f, -86f, 0f);
            RectBtn21.localPosition = new Vector3(-190f, -146f, 0f);
            RectBtn22.localPosition = new Vector3(19f, -146f, 0f);
            RectBtn23.localPosition = new Vector3(230f, -146f, 0f);
        }

		// Each setting drives an On/Off toggle pair, so exactly one of the two is set on.
		if (DataManager.Instance._option.isBGM == true) {
			CbBgmOn.isOn = true;
			CbBgmOff.isOn = false;
		}else{
			CbBgmOn.isOn = false;
			CbBgmOff.isOn = true;
		}

		if (DataManager.Instance._option.isFxSound == true) {
			CbFxSoundOn.isOn = true;
			CbFxSoundOff.isOn = false;
		}else{
			CbFxSoundOn.isOn = false;
			CbFxSoundOff.isOn = true;
		}

        isInitCheck = true;

        if (CbPushOn != null && CbPushOff != null) {
            // A missing key gives -1, and anything but 1 shows Off, so a player who never chose
            // sees push as Off.
            int pushOkay = PlayerPrefs.GetInt("ppPushOkay", -1);
            print(pushOkay);

            if(pushOkay == 1) {
                CbPushOn.isOn = true;
                CbPushOff.isOn = false;
            }
            else {
                CbPushOn.isOn = false;
                CbPushOff.isOn = true;
            }
        }

        isInitCheck = false;
    }

    /// <summary>
    /// Runs the full Init first for layout and toggle state, then switches straight to the default
    /// Terms panel.
    /// </summary>
    public void InitDrawTerms() {
        Init();

        Default.SetActive(false);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsKrActive(true);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);
    }

    /// <summary>
    /// Redraws the default GUI and persists the options once more on close.
    /// </summary>
    public void SetOptionExit() {
		SceneManager.Instance().DrawDefaultGUI();

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();
	}

	public void SetOptionSound(bool isOn){
		DataManager.Instance._option.isBGM = isOn;

		if (DataManager.Instance._option.isBGM == true) {
            // BGM playback is only started when a CityManager object exists; turning BGM off does
            // nothing here beyond saving the flag.
            if (GameObject.Find("CityManager") == null) {
            }
            else {
                SoundManager.Instance.PlayBgm();
            }
			
		}else{
		}

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();
	}

	public void SetOptionFxSound(bool isOn){
		DataManager.Instance._option.isFxSound = isOn;

		if (DataManager.Instance._option.isFxSound == true) {
			
		}else{
			
		}

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the option vibrate.
	/// </summary>
	public void SetOptionVibrate(bool isOn){
		DataManager.Instance._option.isVibrate = isOn;

		// Vibrates once when enabling, as immediate feedback.
		if (DataManager.Instance._option.isVibrate == true) {
			Handheld.Vibrate();
		}

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the option alim.
	/// </summary>
	public void SetOptionAlim(bool isOn){
		DataManager.Instance._option.isAlim = isOn;

        // Enabling schedules a local Android notification through AndroidNotificationManager;
        // disabling only saves the flag.
        if (DataManager.Instance._option.isAlim == true) {
            SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("소사이어티", "알림 설정이 변경 되었습니다.", 1);
        }

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();
	}

	public void BtnOpenUrlToCafe(){
		Application.OpenURL ("http://cafe.example/community");
	}

	#region Message Example
	/// <summary>
	/// Each handler acts only when its toggle becomes on, so the false event from the other toggle
	/// in the pair does not undo the choice.
	/// </summary>
	public void OnMessageBgmOn(bool isOn){
		if(isOn == true){
			SetOptionSound(true);
		}
	}

	public void OnMessageBgmOff(bool isOn){
		if(isOn == true){
			SetOptionSound(false);
		}
	}

	public void OnMessageFxSoundOn(bool isOn){
		if(isOn == true){
			SetOptionFxSound(true);
		}
	}

	public void OnMessageFxSoundOff(bool isOn){
		if(isOn == true){
			SetOptionFxSound(false);
		}
	}

	public void OnMessageTutorialLoadScene(){
		SetOptionExit();
	}

	/// <summary>
	/// Saves options before switching the scene GUI to the help screen.
	/// </summary>
	public void OnMessageHelp(){

        PlayerPrefs.SetString("ppGameOptions", LitJson.JsonMapper.ToJson(DataManager.Instance._option));
        PlayerPrefs.Save();

		SceneManager.Instance().DrawGUI(SceneUI.Town_Help);
	}

	#endregion

	public void DrawProfileInfo(){
		Default.SetActive(false);
		ProfileInfo.SetActive(true);
		AskPassword.SetActive(false);
		EditPassword.SetActive(false);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);

        // Fills the profile fields from the cached account so SaveToDefaultInfoAndClose can write
        // the edited values back.
        szInfoNick.text = DataManager.Instance.User_Info.NickName;
		szInfoName.text = DataManager.Instance.User_Info.Name;
		szInfoPhone.text = DataManager.Instance.User_Info.Phone;
		szInfoZip1.text = DataManager.Instance.User_Info.ZipCode1;
		szInfoZip2.text = DataManager.Instance.User_Info.ZipCode2;
		szInfoAdress.text = DataManager.Instance.User_Info.Address;
		szInfoAdress2.text = DataManager.Instance.User_Info.Address2;
	}

	public void DrawAskPassword(){
		Default.SetActive(false);
		ProfileInfo.SetActive(false);
		AskPassword.SetActive(true);
		EditPassword.SetActive(false);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);

        // Clears the previous entry each time the prompt is opened.
        szAskPassword.text = string.Empty;
	}

	public void DrawEditPasswod(){
		Default.SetActive(false);
		ProfileInfo.SetActive(false);
		AskPassword.SetActive(false);
		EditPassword.SetActive(true);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);

        szEditPassword.text = string.Empty;
        szEditPassword2.text = string.Empty;
    }

    /// <summary>
    /// Hides every panel, leaving only the message box raised by CheckPassword visible.
    /// </summary>
    private void DrawPasswodError() {
        Default.SetActive(false);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);
    }

    public void DrawTermsAll() {
        Default.SetActive(false);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsActive(true);
        Notice.SetActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);
    }

    public void DrawNotice() {
        Default.SetActive(false);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsActive(false);
        stCoupon.SetActive(false);
        stCouponReword.SetActive(false);

        Notice.SetActive(true);
        Notice.SendMessage("Init");
    }

    /// <summary>
    /// Compares the Md5.GetHash of the typed password with the stored PW, which holds a hash in the
    /// same form.
    /// </summary>
    public void CheckPassword() {
        string passAsk = Md5.GetHash(szAskPassword.text);

        if (passAsk == DataManager.Instance.User_Info.PW) {
            DrawEditPasswod();
        }
        else {
            DrawPasswodError();

            string okay = string.Empty;
            // The loop does not break, so the last entry with ID 200000150 wins; with none, the
            // message box gets an empty string.
            for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i) {
                if ("200000150" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) {
                    okay = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
                }
            }

            //확인버튼누르면, 이전으로 돌아간다.
            SceneManager.Instance().MessageBox(okay, "DrawAskPassword", this.gameObject);
        }
    }

	/// <summary>
	/// Copies the edited fields into the cached account, asks NetworkManager to upload them, then
	/// closes: through SceneManager when no CityManager exists, otherwise through the parent's
	/// DefaultUIManager, which the parent must have.
	/// </summary>
	public void SaveToDefaultInfoAndClose(){
		DataManager.Instance.User_Info.Name = this.szInfoName.text;
		DataManager.Instance.User_Info.Phone = this.szInfoPhone.text;
		DataManager.Instance.User_Info.ZipCode1 = this.szInfoZip1.text;
		DataManager.Instance.User_Info.ZipCode2 = this.szInfoZip2.text;
		DataManager.Instance.User_Info.Address = this.szInfoAdress.text;
		DataManager.Instance.User_Info.Address2 = this.szInfoAdress2.text;

		NetworkManager.Instance().UpdateUserData();

        if (GameObject.Find("CityManager") == null) {
            SceneManager.Instance().SetCloseUI();
        }
        else {
            this.transform.parent.gameObject.GetComponent<DefaultUIManager>().OnCloseOption();
        }
    }

    /// <summary>
    /// Checks run in a fixed order (empty fields, wrong current password, mismatched new passwords,
    /// length under 4, length over 25), and the first failure clears all three fields, shows the
    /// message (logged instead in the editor), plays a warning sound and returns. For example, a
    /// 3-character new password fails, 4 to 25 characters pass, 26 fails.
    /// </summary>
    public void CheckEditPassword(){
		if (this.szEditPassword.text == string.Empty || this.szEditPassword2.text == string.Empty || this.szAskPassword.text == string.Empty) {
            this.szAskPassword.text = string.Empty;
            this.szEditPassword.text = string.Empty;
            this.szEditPassword2.text = string.Empty;

            if (!Application.isEditor) {
                SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000156"), DataManager.Instance.GetLangString("200000006"));
			}else{
				Debug.LogError(DataManager.Instance.GetLangString("200000156"));
			}

			CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			return;
		}

        string passAsk = Md5.GetHash(szAskPassword.text);

        if (passAsk != DataManager.Instance.User_Info.PW) {
            this.szAskPassword.text = string.Empty;
            this.szEditPassword.text = string.Empty;
            this.szEditPassword2.text = string.Empty;

            if (!Application.isEditor) {
                SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000150"), DataManager.Instance.GetLangString("200000006"));
			}else{
				Debug.LogError(DataManager.Instance.GetLangString("200000150"));
			}
			CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			return;
		}

		if (this.szEditPassword.text != this.szEditPassword2.text) {
            this.szAskPassword.text = string.Empty;
            this.szEditPassword.text = string.Empty;
            this.szEditPassword2.text = string.Empty;

            if (!Application.isEditor) {
                SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000516"), DataManager.Instance.GetLangString("200000006"));
			}else{
				Debug.LogError(DataManager.Instance.GetLangString("200000516"));
			}
			CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			return;
		}

		if (this.szEditPassword.text.Length < 4) {
            this.szAskPassword.text = string.Empty;
            this.szEditPassword.text = string.Empty;
            this.szEditPassword2.text = string.Empty;

            if (!Application.isEditor) {
                SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000288") + " : \n" + DataManager.Instance.GetLangString("200000153"), DataManager.Instance.GetLangString("200000006"));
			}else{
				Debug.LogError(DataManager.Instance.GetLangString("200000153"));
			}
			CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			return;
		}

		if (this.szEditPassword.text.Length > 25) {
            this.szAskPassword.text = string.Empty;
            this.szEditPassword.text = string.Empty;
            this.szEditPassword2.text = string.Empty;

            if (!Application.isEditor) {
                SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000161"), DataManager.Instance.GetLangString("200000006"));
			}else{
				Debug.LogError(DataManager.Instance.GetLangString("200000161"));
			}
			CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			return;
		}

		// The request nests the user index, old password and both new entries under
		// Change_Password; the reply goes to OnChangePassword.
		Dictionary<string, object> sendData = new Dictionary<string, object>();
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("User_ID", DataManager.Instance.user_idx);
		data.Add("OldPass", this.szAskPassword.text);
		data.Add("Pass", this.szEditPassword.text);
		data.Add("Pass2", this.szEditPassword2.text);
		sendData.Add("Change_Password", data);
		Network.Instance.requestServer(sendData, OnChangePassword);
	}

	/// <summary>
	/// Every top-level value of the reply is cast to a dictionary and scanned; a Return of "1"
	/// means success, otherwise an Error key is kept.
	/// </summary>
	public void OnChangePassword (Dictionary<string, object> jsonIn){
        print(LitJson.JsonMapper.ToJson(jsonIn));

        string error = string.Empty;

		if (jsonIn.ContainsKey ("Change_Password")) {
			foreach(KeyValuePair<string, object> data in jsonIn){
				Dictionary<string, object> temp2 = (Dictionary<string, object>)data.Value;
				if(temp2.ContainsKey("Return") && temp2["Return"].ToString() == "1"){
					// Stores the hash of the new password, so later checks in CheckPassword and
					// CheckEditPassword compare against it.
					DataManager.Instance.User_Info.PW = Md5.GetHash(szEditPassword.text);
					
					szAskPassword.text = string.Empty;
                    this.szEditPassword.text = string.Empty;
                    this.szEditPassword2.text = string.Empty;

					SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000296"), DataManager.Instance.GetLangString("200000006"));
                    
                    this.OnMB_EditPassword();

                    return;
				}
                else {
                    if(temp2.ContainsKey("Error")) {
                        // When several entries carry an Error, the last one seen is the one shown.
                        error = temp2["Error"].ToString();

                        print(DataManager.Instance.GetLangString(error));
                    }
                }
			}
		}

        // With no Error key found, the message for ID 200000161 is shown; otherwise the Error
        // value itself is looked up as a string ID.
        if(error == string.Empty) {
            SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000161"), DataManager.Instance.GetLangString("200000006"));
        }
        else {
            SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString(error), DataManager.Instance.GetLangString("200000006"));
        }

        

        szAskPassword.text = string.Empty;
        this.szEditPassword.text = string.Empty;
        this.szEditPassword2.text = string.Empty;
    }

    /// <summary>
    /// Outside the level named run it closes through the parent's DefaultUIManager; inside it,
    /// SetCloseUI is called half a second later.
    /// </summary>
    public void OnMB_EditPassword() {
        if (Application.loadedLevelName != "run") {
            this.transform.parent.gameObject.GetComponent<DefaultUIManager>().OnCloseOption();
        }
        else {
            Invoke("SetCloseUI", 0.5f);
        }
    }

    public void SetCloseUI() {
        if (Application.loadedLevelName != "run") {
            this.transform.parent.gameObject.GetComponent<DefaultUIManager>().OnCloseOption();
        }
        else {
            SceneManager.Instance().SetCloseUI();
        }
    }

    public void TermsKr() {
        Terms.SetActive(true);
        Terms.SendMessage("Init");
    }

    /// <summary>
    /// Shows the local credits panel when no SceneManager instance exists; otherwise the
    /// SceneManager draws credits.
    /// </summary>
    public void Credits() {
        if (SceneManager.IsNull()) {
            stCredits.SetActive(true);
            stCredits.SendMessage("Init");
        }else{
            SceneManager.Instance().DrawCredits();
        }
    }

    /// <summary>
    /// Looks up confirmation text ID 200000308 (last match wins) and asks for confirmation, with
    /// OnMB_DeleteMember as the confirm callback.
    /// </summary>
    public void DeleteMember() {
        string okay = string.Empty;
        for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i) {
            if ("200000308" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) {
                okay = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
            }
        }

        SceneManager.Instance().MessageBox(okay, "OnMB_DeleteMember", string.Empty, this.gameObject);
    }

    public void OnMB_DeleteMember() {
        // Waits 0.6 seconds before running the deletion.
        Invoke("DeleteMember_Okay", 0.6f);
    }

    public void DeleteMember_Okay() {
        Tbl_Account_Info info = DataManager.Instance.User_Info;
        // Appends an underscore and the server time as 14 digits (yyyyMMddHHmmss) to the cached
        // account ID before NetworkManager.DeleteMember is called.
        info.ID = info.ID + "_" + ServerInfo.GetNow().ToString("yyyyMMddHHmmss");

        NetworkManager.Instance().DeleteMember();

        string okay = string.Empty;
        for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i) {
            if ("200000309" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID) {
                okay = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
            }
        }

        // After the deletion notice is confirmed, OnMB_Quit closes the application.
        SceneManager.Instance().MessageBox(okay, "OnMB_Quit", this.gameObject);
    }

    public void OnMB_Quit() {
        Application.Quit();
    }

    public void OnClickLogOut() {
        targetNetworkMgr.SendMessage("SetLogOut");
    }

    public void OnCouponUI() {
        Default.SetActive(false);
        ProfileInfo.SetActive(false);
        AskPassword.SetActive(false);
        EditPassword.SetActive(false);
        SetTermsActive(false);
        Notice.SetActive(false);
        stCouponReword.SetActive(false);

        stCoupon.SetActive(true);
        stCoupon.SendMessage("Init");
    }

    /// <summary>
    /// While isInitCheck is true, the first call only clears the flag and returns, so restoring
    /// state in Init neither saves nor shows a message.
    /// </summary>
    public void OnMessagePushOn(bool isOn) {
        if (isOn == true) {
            if (isInitCheck == true) {
                isInitCheck = false;
                print("OnMessagePushOn" );

                return;
            }

            print(isInitCheck);

            PlayerPrefs.SetInt("ppPushOkay", 1);
            //push variable added
            Tapjoy.SetUserCohortVariable(1, "push");
            var okay = DataManager.Instance.GetLangString("200000006");
            SystemMessage.Create(DataManager.Instance.GetLangString("200000064") , okay + " " + ServerInfo.GetLanguageNow());
            PlayerPrefs.Save();
        }
    }

    public void OnMessagePushOff(bool isOn) {
        if (isOn == true) {
            if (isInitCheck == true) {
                isInitCheck = false;
                print("OnMessagePushOff");

                return;
            }

            print(isInitCheck);

            PlayerPrefs.SetInt("ppPushOkay", 0);
            //push variable clear
            Tapjoy.SetUserCohortVariable(1, null);
            // Stores the refusal date as an 8-digit yyyyMMdd integer in ppPushRefusalDate, next to
            // ppPushOkay set to 0.
            var dateNow = int.Parse(ServerInfo.GetNow("yyyyMMdd"));
            PlayerPrefs.SetInt("ppPushRefusalDate", dateNow);

            var result = DataManager.Instance.GetLangString("200000007");
            SystemMessage.Create(DataManager.Instance.GetLangString("200000064") , result + " " + ServerInfo.GetLanguageNow());
            PlayerPrefs.Save();
        }
    }
}
