/*
 * Drives the startup scene from launch to the main game scene. It reads the app version (from
 * Android package info outside the editor), restores saved login data, picks a default server and
 * title textures by language, optionally screens out emulators, and shows intro logos on timers.
 * Control then moves through a chain of server callbacks: version check, server info and strings,
 * maintenance status, login, nickname and terms checks, the full user record, basket/order/address
 * data, and the static game tables. Each callback starts the next request, so the callbacks fix
 * the order, not the caller. Missing icon and photo PNGs are then downloaded one at a time, reward
 * info is fetched, and the "run" scene loads asynchronously; shared state lives mostly in
 * DataManager.Instance and in UseDevice, which is saved as JSON in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using TapjoyUnity;
using UnityEngine.UI;

/// <summary>
/// Login-scene controller. Awake calls SetActive on the panel fields directly, so every panel must
/// be assigned in the inspector or Awake throws before any startup step runs.
/// </summary>
public class DeviceChecker : MonoBehaviour
{
    /// <summary>
    /// Outside the editor this is overwritten by the Android version code or by DataManager's
    /// value; in the editor the inspector value is copied into DataManager.nAppVersion.
    /// CheckAppVersion sends it to the server as a string.
    /// </summary>
    public int				AppVersion;						// App 버전
    public GameObject		UiSwitchLanguage		 = null;	// UI - 0 - 언어 선택
    public GameObject		UiSwitchTerms		 	 = null;	// UI - 1 - 동의서
    public GameObject		UiSwitchLogin		     = null;	// UI - 2 - 로그인
    public GameObject		UiSwitchBtnSecretLogin   = null;	// UI - 2 - 로그인의 퇴폐성 버튼
    public GameObject		UiSwitchLoginGarsalio		 = null;	// UI - 3 - 로그인 - Sub
    public GameObject		UiSwitchLoginSecret		 = null;	// UI - 4 - 로그인 - Sub
    public GameObject		UiSwitchJoin		 	 = null;	// UI - 5 - 회원가입
    public GameObject		UiSwitchCheckUpTime	     = null;	// UI - 6 - 서버 점검
    public GameObject		UiSwitchCheckNickname	 = null;	// UI - 6 - 닉네임 설정
    public GameObject		UiSwitchCheckUpTNaverCafe= null;	// UI - 6 - 서버 점검 - 네이버 카페 버튼
    public GameObject		UiSwitchAddJoin		 	 = null;	// UI - 6 - 추가 인적 사항
    public GameObject       UiGuestLoginBtn          = null;    // UI - 2 - 게스트 로그인
    private bool            isCheckUpTime            = false;

    /// <summary>
    /// ResultGetNick sets 1 and ResultCheckClause sets 2 just before the terms panel is activated
    /// and sent Init.
    /// </summary>
    public int              stateTerm                = 0;       // 0: base, 1: set join, 2 : old Clause, 3: sub

    /// <summary>
    /// Shown during auto-login and while the run scene loads; loadAsync only writes the label while
    /// this object is active.
    /// </summary>
    public GameObject       UiSwitchLoading         = null;	    // UI - Loading 화면 On,Off 스위치
    /// <summary>
    /// Holds a percent line plus a version line, written first by CheckAutoLogin and then each
    /// frame by loadAsync.
    /// </summary>
    public Text             szLoadingCount          = null;		// UI - Loading 당시 당시 파일량 퍼센테이지

    /// <summary>
    /// Filled from string key 200000041 once RStringInfo has been loaded in reqRStringInfo.
    /// </summary>
    public Text             szNanum                 = null;

    /// <summary>
    /// Init assigns mainTexture on this material and on matBg_LogoTitle by language, so every
    /// renderer sharing either material shows the chosen texture.
    /// </summary>
    public Material         matLogoTitle            = null;
    public Texture          texLogoTitle_kr         = null;
    public Texture          texLogoTitle_en         = null;
    public Texture          texLogoTitle_jp         = null;
    public Texture          texLogoTitle_ch         = null;
    public Material         matBg_LogoTitle         = null;
    public Texture          texBg_LogoTitle         = null;
    public Texture          texBg_LogoTitle_ch      = null;

	/// <summary>
	/// Set in OnCheckAppVersion when the server rejects the version while the build type is still
	/// None; OnCheckUpTime then sends status-0 players to the error scene instead of the login
	/// flow.
	/// </summary>
	private bool			isUpdateVersion			= false;	// 앱버전 업데이트 필요함.

    private Dictionary<string, object> tempDtTable;

    public GameObject       stMainTitleLogo         = null;
    public GameObject       stChinaLogo             = null;
    public GameObject       stAgeLabel              = null;
    /// <summary>
    /// When true on Android, Init runs a package and device-model check in OnPackageCheckResult
    /// before the intro can continue.
    /// </summary>
    public bool             isAntiVM                = false;


    /// <summary>
    /// Saved login state (id, pw_hash, AutoLogin, LanguageType). Init loads it, and it is written
    /// back as JSON under ppUseDeviceNew after both a failed login and a parsed user record.
    /// </summary>
    public UserDeviceInfo UseDevice = new UserDeviceInfo();
    [HideInInspector]
	public string	test_pw				= string.Empty;

	private static DeviceChecker s_Instance		= null;
    /// <summary>
    /// Returns the scene's DeviceChecker, searching with FindObjectOfType while none is cached and
    /// creating a new GameObject with the component if the search finds nothing; a created instance
    /// has none of the inspector-assigned references.
    /// </summary>
    public static DeviceChecker Instance
    {
        get
        {
            if ( s_Instance == null )
            {
                s_Instance = (DeviceChecker)FindObjectOfType(typeof(DeviceChecker));
            }
            if ( s_Instance == null )
            {
                GameObject go = new GameObject( "DeviceChecker" );
                s_Instance = (DeviceChecker)go.AddComponent( typeof( DeviceChecker ) );
            }
            return s_Instance;
        }
    } 

    /// <summary>
    /// Hides every login panel, then starts the version path. Outside the editor a DataManager
    /// version of -1 triggers an asynchronous Android package-info load ending in
    /// OnPackageInfoLoaded, while any other value is reused without asking Android. In the editor
    /// the inspector AppVersion is used. Every path ends in Init.
    /// </summary>
    void Awake()
    {
        this.UiSwitchLanguage.SetActive(false);
		this.UiSwitchTerms.SetActive(false);
        this.UiSwitchLogin.SetActive(false);
        this.UiSwitchLoginGarsalio.SetActive(false);
        this.UiSwitchLoginSecret.SetActive(false);
		this.UiSwitchJoin.SetActive(false);
		this.UiSwitchCheckUpTime.SetActive(false);
		this.UiSwitchCheckNickname.SetActive(false);
		this.UiSwitchAddJoin.SetActive(false);

        this.UiSwitchLoading.SetActive(false);


        // Both flags are reset here because Init and the callbacks that follow read them;
        // stateTerm 0 is the base state.
        stateTerm = 0;
		isUpdateVersion = false;		// 앱버전 업데이트 필요함.

        if (!Application.isEditor)
        {
			if(DataManager.Instance.nAppVersion == -1)
			{
				// The listener is registered before LoadPackageInfo so the loaded event has a
				// handler when it fires.
				AndroidAppInfoLoader.instance.addEventListener(AndroidAppInfoLoader.PACKAGE_INFO_LOADED, OnPackageInfoLoaded);
				AndroidNative.LoadPackageInfo();
			}
			else
			{
				AppVersion = DataManager.Instance.nAppVersion;
				Init();
			}
        }
        else
        {
			// The editor has no package info, so the version name is fixed to Editor and the
			// inspector value becomes the shared version.
			DataManager.Instance.szVersionName = "Editor";
			DataManager.Instance.nAppVersion = AppVersion;
            Init();
        }
    }

	/// <summary>
	/// Removes itself first so a later PACKAGE_INFO_LOADED event does not run Init a second time.
	/// versionCode is parsed with int.Parse, which throws on a non-numeric string, and the parsed
	/// value is stored in DataManager and under ppAppVersion before Init.
	/// </summary>
	void OnPackageInfoLoaded()
	{
		AndroidAppInfoLoader.instance.removeEventListener(AndroidAppInfoLoader.PACKAGE_INFO_LOADED, OnPackageInfoLoaded);
		DataManager.Instance.szVersionName = AndroidAppInfoLoader.instance.PacakgeInfo.versionName;
		AppVersion = int.Parse(AndroidAppInfoLoader.instance.PacakgeInfo.versionCode);
		DataManager.Instance.nAppVersion = AppVersion;

		PlayerPrefs.SetInt("ppAppVersion", AppVersion);
		PlayerPrefs.Save();
		Init();
	}

	/// <summary>
	/// Sets the default server, restores UseDevice, sets the language and title textures, then
	/// either starts the emulator check or continues to CheckChinaLogo. DataManager.nAppVersion
	/// must already hold the version, since both the server choice and the Korean-to-Chinese rule
	/// read it.
	/// </summary>
	private void Init()
	{
		// Version code 30 selects a different default server; either value is only a starting
		// point, because OnCheckAppVersion replaces SERVER_URL with the host the server returns.
		if(DataManager.Instance.nAppVersion != 30)
		{
			Types.SERVER_URL = "http://game.sample-studio.example/Server.aspx";
		}else
		{
			Types.SERVER_URL = "http://203.0.113.1/Server.aspx";
		}
        // ZPlayerPrefs receives the device model and name here and is initialized before the
        // ZPlayerPrefs read below.
        ZPlayerPrefs.Initialize(SystemInfo.deviceModel, SystemInfo.deviceName);
		// Saved login state is looked up in order: PlayerPrefs ppUseDeviceNew, then the
		// ZPlayerPrefs entry ppUseDevice, then a fresh record with empty id and pw_hash, so the
		// empty checks in CheckAutoLogin always have strings to test.
		string data = PlayerPrefs.GetString("ppUseDeviceNew", string.Empty);
		if(data == string.Empty)
		{
			string ppdata = ZPlayerPrefs.GetString("ppUseDevice", string.Empty);
	        if (ppdata != string.Empty)
	        {
				UseDevice = JsonMapper.ToObject<UserDeviceInfo>(ppdata);
	        }else
	        {
	        	UseDevice = new UserDeviceInfo();
				UseDevice.id = string.Empty;
	            UseDevice.pw_hash = string.Empty;
	        }
		}else
		{
			UseDevice = JsonMapper.ToObject<UserDeviceInfo>(data);
		}
		
		DataManager.Instance.initDbUserTable();				// DB Tables
		
		// The system language overwrites any saved LanguageType on every start; GetLanguageNo maps
		// unlisted languages to 2, the same as English.
		UseDevice.LanguageType = GetLanguageNo();
		// With version code 30, a Korean system is treated as Chinese, which also selects the
		// Chinese textures and the China logo delay in CheckChinaLogo.
		if(DataManager.Instance.nAppVersion == 30 && UseDevice.LanguageType == (int)LanguageType.KOREAN)
		{
			UseDevice.LanguageType = (int)LanguageType.CHINESE;
		}
		
		// Only the Korean branch turns on the age label; the CHINESE/JTAIWAN branch is the only
		// one with its own background texture, and every other language uses the English title.
		if(UseDevice.LanguageType == (int)LanguageType.KOREAN)
		{
			matLogoTitle.mainTexture = texLogoTitle_kr;
			matBg_LogoTitle.mainTexture = texBg_LogoTitle;
            stAgeLabel.SetActive(true);
		}
		else if(UseDevice.LanguageType == (int)LanguageType.JAPAN)
		{
			matLogoTitle.mainTexture = texLogoTitle_jp;
			matBg_LogoTitle.mainTexture = texBg_LogoTitle;
		}
		else if(UseDevice.LanguageType == (int)LanguageType.CHINESE || UseDevice.LanguageType == (int)LanguageType.JTAIWAN)
		{
			matLogoTitle.mainTexture = texLogoTitle_ch;
			matBg_LogoTitle.mainTexture = texBg_LogoTitle_ch;
		}
		else
		{
			matLogoTitle.mainTexture = texLogoTitle_en;
			matBg_LogoTitle.mainTexture = texBg_LogoTitle;
		}
		// CheckChinaLogo and CheckAutoLogin read DataManager.LanguageType, so it is set before
		// either can run.
		DataManager.Instance.LanguageType = UseDevice.LanguageType;

        // The title logo stays hidden until IntroSocietyLogo turns it on.
        stMainTitleLogo.SetActive(false);
        // The emulator check runs only when isAntiVM is set and the platform is Android; its
        // result handler either quits or continues to CheckChinaLogo, so the intro always resumes
        // from one of these two branches.
        if(isAntiVM && Application.platform == RuntimePlatform.Android)
        {
            AndroidNativeUtility.instance.OnPackageCheckResult += OnPackageCheckResult;
            AndroidNativeUtility.instance.CheckIsPackageInstalled ("com.pop.store");
        }else
        {
            CheckChinaLogo();
        }
	}


    /// <summary>
    /// Unsubscribes first so a later check result cannot re-run this path. A device fails when the
    /// checked package is installed or when its lowercased model name contains any listed keyword;
    /// for example, a model containing "BlueStacks" becomes "bluestacks" and matches. On failure a
    /// multi-language message is shown and the app quits when the dialog completes, so the intro
    /// never continues.
    /// </summary>
    void OnPackageCheckResult(AN_PackageCheckResult res) {
        AndroidNativeUtility.instance.OnPackageCheckResult -= OnPackageCheckResult;
        string devcInfo = SystemInfo.deviceModel.ToLower();
        if (res.IsSucceeded || devcInfo.Contains("bignox") || devcInfo.Contains("windroy") || devcInfo.Contains("generic") || devcInfo.Contains("genymotion")
             || devcInfo.Contains("bluestacks"))
        {
            string errStr = "虚拟设备驱动程序错误\n";
            errStr += "虛擬設備驅動程序錯誤\n";
            errStr += "仮想デバイスドライバエラー\n";
            errStr += "virtual device driver error\n";
            SystemMessage sm = SystemMessage.Create("Device Error", errStr);
            sm.AddOnCompleteHandler(() =>
            {
                Application.Quit();
            });
        }else
        {
            CheckChinaLogo();
        }
    }

    /// <summary>
    /// CHINESE or JTAIWAN language types show the China logo for 4 seconds before the title; every
    /// other language goes to the title at once.
    /// </summary>
    private void CheckChinaLogo()
    {
        if (DataManager.Instance.LanguageType == (int)LanguageType.CHINESE || DataManager.Instance.LanguageType == (int)LanguageType.JTAIWAN)
        {
            stChinaLogo.SetActive(true);
            // Invoke finds the method by its name string, so renaming IntroSocietyLogo also means
            // changing this string.
            Invoke("IntroSocietyLogo", 4.0f);
        }else
        {
            IntroSocietyLogo();
        }
    }

    /// <summary>
    /// Hides the China logo, shows the title and plays the intro sound, then waits 4 seconds before
    /// the version check (none in the editor). On a device this gives about 4 seconds of title for
    /// most languages and about 8 seconds in total for CHINESE/JTAIWAN, counting the China logo.
    /// </summary>
    private void IntroSocietyLogo()
    {
        stChinaLogo.SetActive(false);
        stMainTitleLogo.SetActive(true);
        CtrlFx.Instance.PlaySound(FxSoundType.Intro);
        if (Application.isEditor)
        {
            CheckAppVersion();
        }
        else
        {
            Invoke("CheckAppVersion", (float)4.0);
        }
    }

	/// <summary>
	/// Sends AppVersion and a fixed game number 1, both as strings, under AppVerInfoReadNew, with
	/// OnCheckAppVersion as the callback.
	/// </summary>
	private void CheckAppVersion()
	{
		Dictionary<string,object> temp = new Dictionary<string, object>();
		temp.Add("Version", this.AppVersion.ToString());
		int Game_no = 1;
		temp.Add ("Game_no", Game_no.ToString());
		dt.RequestServer ("AppVerInfoReadNew", temp, OnCheckAppVersion);
	}

	/// <summary>
	/// Maps Unity's system language to the game's language number. Chinese and ChineseSimplified
	/// both give 5, ChineseTraditional gives 6, and any unlisted language, such as Italian, falls
	/// back to 2 like English. Every case returns a value from 1 to 12, so the result is never 0.
	/// </summary>
	private int GetLanguageNo()
	{
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Korean:
			return 1;
		case SystemLanguage.English:
			return 2;
		case SystemLanguage.Vietnamese:
			return 3;
		case SystemLanguage.Japanese:
			return 4;
		case SystemLanguage.ChineseSimplified:
		case SystemLanguage.Chinese:
			return 5;
		case SystemLanguage.ChineseTraditional:
			return 6;
		case SystemLanguage.Spanish:
			return 7;
		case SystemLanguage.French:
			return 8;
		case SystemLanguage.Russian :
			return 9;
		case SystemLanguage.Thai :
			return 10;
		case SystemLanguage.German :
			return 11;
		case SystemLanguage.Portuguese :
			return 12;
		default :
			return 2;
		}
	}
	
	/// <summary>
	/// Applies the system language through SetLanguageType, which continues to CheckAutoLogin and
	/// hides the language panel.
	/// </summary>
	void CallUI_SetLanguage()
	{
		SetLanguageType(GetLanguageNo());
	}

    /// <summary>
    /// Escape works as a double press. The first press raises nApplicationQuitCheckCount to 1,
    /// shows a toast (outside the editor) and schedules a reset after 1 second; a second press
    /// before the reset quits. The method also copies the current image download's progress into
    /// the slider while the slider is visible.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            if(nApplicationQuitCheckCount < 1) {
                nApplicationQuitCheckCount++;
                Invoke("ApplicationQuitCheck", 1.0f);
                if(!Application.isEditor)
                {
                    string str = DataManager.Instance.GetLangString("200000294");
                    SimpleSystemUI.ShowToastNotification (str);
                }
            } else {
                Application.Quit();
            }
        }

        if(DnImgWWW != null && dnSlider != null && dnSlider.gameObject.activeSelf) {
            dnSlider.value = DnImgWWW.progress;
        }
    }

    /// <summary>
    /// Stays at 0 or 1; 1 means a first Escape press is waiting out its 1-second window.
    /// </summary>
    int nApplicationQuitCheckCount = 0;
    void ApplicationQuitCheck()
    {
        nApplicationQuitCheckCount = 0;
    }

	/// <summary>
	/// Reads the return code of the AppVerInfoReadNew entry. A non-zero code accepts the version: 2
	/// marks a Test build, 3 a Dev build and any other value Service, and the returned ip replaces
	/// SERVER_URL and PNG_DOWNLOAD_URL and is cached as ppServerIP. Code 0 rejects the version.
	/// After the loop the method requests ServerInfo and RStringInfo.
	/// </summary>
	private void OnCheckAppVersion(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson (jsonIn));
		foreach (var item in jsonIn) {
			if(item.Key.CompareTo("AppVerInfoReadNew") == 0) {
				if(item.Value != null) {
					Dictionary<string,object> dicIn = (Dictionary<string,object>)item.Value;
					print (dicIn["return"].ToString());
					if(dicIn["return"].ToString() != "0") {
						if(dicIn["return"].ToString() == "2") {
							// Example: version 42 with code 2 gives the temporary version name
							// "(42) Test".
							DataManager.Instance.szTempVersionName = "(" + DataManager.Instance.nAppVersion.ToString() + ") Test";
							DataManager.Instance.AppBuildType = DataManager.BUILD_TYPE.Test;
						}else if(dicIn["return"].ToString() == "3") {
							DataManager.Instance.szTempVersionName = "(" + DataManager.Instance.nAppVersion.ToString() + ") Dev";
							DataManager.Instance.AppBuildType = DataManager.BUILD_TYPE.Dev;
						}else {
							DataManager.Instance.szTempVersionName = string.Empty;
							DataManager.Instance.AppBuildType = DataManager.BUILD_TYPE.Service; 
						}
                        // The returned ip becomes the host for both the API path ServerNew.aspx
                        // and the PNG folder Data/PNG/, so later image downloads come from the
                        // same host as API calls.
                        Types.SERVER_URL = "http://" + dicIn["ip"].ToString() + "/ServerNew.aspx";
                        Types.PNG_DOWNLOAD_URL = "http://" + dicIn["ip"].ToString() + "/Data/PNG/";

                        // Cached so a later start that receives code 0 can still reach this server
                        // through the fallback below.
                        PlayerPrefs.SetString("ppServerIP", dicIn["ip"].ToString());
                        PlayerPrefs.Save();

                        isUpdateVersion = false;
					}  else {
                        // Code 0 is only acted on while AppBuildType is still None. The app is
                        // then flagged for update; if an earlier run cached ppServerIP, that host
                        // is used as a Service build and any URL in the reply becomes UPDATE_URL,
                        // and with no cached ip the error scene loads.
                        if ( DataManager.Instance.AppBuildType == DataManager.BUILD_TYPE.None)       // 베타기간
                        {
                            Debug.LogError("AppVersion is not Match!");
                            isUpdateVersion = true;
                            string ip = PlayerPrefs.GetString("ppServerIP", string.Empty);
                            if (ip != string.Empty)
                            {
                                DataManager.Instance.szTempVersionName = string.Empty;
                                DataManager.Instance.AppBuildType = DataManager.BUILD_TYPE.Service;
                                Types.SERVER_URL = "http://" + ip + "/ServerNew.aspx";
                                Types.PNG_DOWNLOAD_URL = "http://" + ip + "/Data/PNG/";
                                if (dicIn.ContainsKey("URL"))
                                {
                                    Types.UPDATE_URL = dicIn["URL"].ToString();
                                }
                            } else
                            {
                                Application.LoadLevel("error");
                            }
                        }
                    }
				}
			}
		}

        // Both modules go out in one request; reqRStringInfo handles the reply.
        var ds = new Dictionary<string, object>();
        ds.Add("ServerInfo", string.Empty);
        ds.Add("RStringInfo", string.Empty);

        Network.Instance.requestServer(ds, reqRStringInfo);
    }

    /// <summary>
    /// ServerInfo is set first because the push-date checks read server time through
    /// ServerInfo.GetNow. The maintenance check is sent only from the RStringInfo branch, so a
    /// reply without RStringInfo ends the startup chain here.
    /// </summary>
    private void reqRStringInfo(Dictionary<string, object> jsonIn) {
        if (jsonIn.ContainsKey("ServerInfo")) {
            ServerInfo.Set((Dictionary<string, object>)jsonIn["ServerInfo"]);
        }

        foreach (KeyValuePair<string, object> item in jsonIn) {
            if (item.Key.CompareTo("RStringInfo") == 0) {
                DataManager.Instance.InitRStringInfo(item.Value);
                szNanum.text = DataManager.Instance.GetLangString("200000041");
                // Strings are loaded before the maintenance check, so every later GetLangString
                // call in this flow has data; OnCheckUpTime receives the reply.
                dt.RequestServer(new dt_CheckUpTime(SystemInfo.deviceUniqueIdentifier, 1), OnCheckUpTime);
            }
        }
    }

    /// <summary>
    /// Records the answer to the push-permission dialog. OKAY stores ppPushOkay 1 and sets Tapjoy
    /// cohort variable 1 to "push". Any other result stores 0, clears that cohort value and saves
    /// today's server date as a yyyyMMdd integer in ppPushRefusalDate, which CheckAutoLogin
    /// compares so the dialog only comes back on a later day.
    /// </summary>
    public void OnPushResult(SystemDialogResult result)
    {
        if (result == SystemDialogResult.OKAY)
        {
            PlayerPrefs.SetInt("ppPushOkay", 1);
            TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "push");
        }else
        {
            PlayerPrefs.SetInt("ppPushOkay", 0);
            TapjoyUnity.Tapjoy.SetUserCohortVariable(1, null);
            int dNow = int.Parse(ServerInfo.GetNow("yyyyMMdd"));
            PlayerPrefs.SetInt("ppPushRefusalDate", dNow);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Status 0 is normal: the maintenance panel is hidden and login continues unless the version
    /// was flagged for update, in which case the error scene loads. Status 2 shows the maintenance
    /// panel but still continues to CheckUserDataLogic, without the update check. Any other value
    /// shows the maintenance panel and stops. A reply without CheckUpTime does nothing.
    /// </summary>
    public void OnCheckUpTime(Dictionary<string, object> jsonIn)
    {
        MonoBehaviour.print(JsonMapper.ToJson(jsonIn));
        if (jsonIn.ContainsKey("CheckUpTime"))
        {
            // int.Parse throws if the value is not a whole number.
            int nCheckUpTime = int.Parse(jsonIn["CheckUpTime"].ToString());
            if (nCheckUpTime == 0 || nCheckUpTime == 2)  // 점검이 아니거나, 아이폰이거나
            {
                if (nCheckUpTime == 2)
                {
                    UiSwitchCheckUpTime.SetActive(true);
                    int nLanguage = GetLanguageNo();
                    // GetLanguageNo returns 1 only for a Korean system language, so the cafe
                    // button stays visible only on Korean systems, regardless of the saved
                    // LanguageType.
                    if (nLanguage != 1)
                    {
                        UiSwitchCheckUpTNaverCafe.SetActive(false);
                    }
                    CheckUserDataLogic();
                    // 아이폰 인경우
                }
                else
                {
                    UiSwitchCheckUpTime.SetActive(false);
                    if (!isUpdateVersion)   // 앱이 최신버전이라 !! 업데이트하지 않음.
                    {
                        CheckUserDataLogic();
                    }else
                    {
                        Application.LoadLevel("error");
                    }
                }
            }
            else                        // 서버 점검
            {
                UiSwitchCheckUpTime.SetActive(true);
                int nLanguage = GetLanguageNo();
                if (nLanguage != 1)
                {
                    UiSwitchCheckUpTNaverCafe.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Opens the external community page and quits the app straight after.
    /// </summary>
    public void BtnMoveToNaverCafe()
    {
        Application.OpenURL("http://cafe.naver.com/samplegamecafe");
        Application.Quit();
    }

    /// <summary>
    /// A LanguageType of 0 goes through CallUI_SetLanguage, which sets the language and then calls
    /// CheckAutoLogin; any other value goes to CheckAutoLogin directly, so both paths end there.
    /// </summary>
    void CheckUserDataLogic()
    {
        if (UseDevice.LanguageType == 0)          // 현재 사용언어
        {
            CallUI_SetLanguage();
        }
        else
        {
            CheckAutoLogin();
        }
    }

	/// <summary>
	/// With AutoLogin 1, the saved credentials are used when id is at least 4 characters long and
	/// pw_hash is non-empty; an id of "abc" (3 characters) shows the login panel instead. Otherwise
	/// the login panel opens and, on Android or iOS, the push-permission dialog may appear. The
	/// last block sets up the login panel's buttons whenever that panel ended up active.
	/// </summary>
	private void CheckAutoLogin()
	{
		if (UseDevice.AutoLogin == 1) {
            if (UseDevice.id == string.Empty || UseDevice.id.Length < 4 || UseDevice.pw_hash == string.Empty)
            {
                UiSwitchLogin.SetActive(true);
            }
			else
			{
                UiSwitchLoading.SetActive(true);
                // Starts the loading label at 0.00% with the version on a second line while the
                // automatic login request runs.
                szLoadingCount.text = "0.00%";
                szLoadingCount.text += "\nVersion " + DataManager.Instance.GetVersionName();
                reqUserID(UseDevice.id, UseDevice.pw_hash, true);
			}
		}
		else
		{
            UiSwitchLogin.SetActive(true);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)       // 푸쉬 계약 여부
            {
                // A stored 1 means the player already accepted, so the dialog is never shown
                // again.
                int okay = PlayerPrefs.GetInt("ppPushOkay", 0);
                if (okay != 1)
                {
                    // Dates are yyyyMMdd integers, so numeric order matches calendar order: a
                    // refusal saved today equals now and suppresses the dialog, and any later day
                    // is larger. The default 0 means the first check always asks.
                    int lastPushAsk = PlayerPrefs.GetInt("ppPushRefusalDate", 0);
                    int now = int.Parse(ServerInfo.GetNow("yyyyMMdd"));
                    if (now > lastPushAsk)
                    {
                        string title = DataManager.Instance.GetLangString("200000751");
                        string message = DataManager.Instance.GetLangString("200000752");
                        string okayTxt = DataManager.Instance.GetLangString("200000749");
                        string cancelTxt = DataManager.Instance.GetLangString("200000750");
                        var sys = SystemDialog.Create(title, message, okayTxt, cancelTxt);
                        // The answer arrives in OnPushResult; the login panel stays usable while
                        // the dialog is up.
                        sys.OnComplete += OnPushResult;
                    }
                }
            }
		}
        // The secret-login button shows only for the KOREAN language type, and the guest button is
        // always hidden here.
        if(UiSwitchLogin.activeSelf)
        {
            if (DataManager.Instance.LanguageType == (int)LanguageType.KOREAN)
            {
                UiSwitchBtnSecretLogin.SetActive(true);
            }else
            {
                UiSwitchBtnSecretLogin.SetActive(false);
            }
            UiGuestLoginBtn.SetActive(false);
        }
	}

	/// <summary>
	/// Requests every static table in one call. BaseIPInfo and BaseRealRecipeInfo carry the app
	/// version under Ver; the rest send an empty string. MessageFinish handles the reply, so each
	/// key added here needs a matching branch there to be stored.
	/// </summary>
	public void GetNetworkDataBase()		// DB Table 값은 네트워크로 다운로드
	{
		var requestModules = new Dictionary<string,object>();
		// One RTime dictionary is shared by both versioned modules.
		var RTime = new Dictionary<string,object>();
		RTime.Add ("Ver", DataManager.Instance.nAppVersion);
		
		requestModules.Add("BaseMiniProsInfo", string.Empty);
		requestModules.Add("BaseBuildInfo", string.Empty);
		requestModules.Add("BaseCropsInfo", string.Empty);
		requestModules.Add("BaseIPInfo", RTime);
		requestModules.Add("BaseMaterialInfo", string.Empty);
		requestModules.Add("BaseDecoInfo", string.Empty);
		requestModules.Add("BaseFieldMapInfo", string.Empty);
		requestModules.Add("RFunctionInfo", string.Empty);
		requestModules.Add("RScriptInfo", string.Empty);
		requestModules.Add("RRewardInfo", string.Empty);
		requestModules.Add("RStringInfo", string.Empty);
		requestModules.Add("RTimeCoastInfo", string.Empty);
		requestModules.Add("SellShopInfo", string.Empty);
		requestModules.Add("BaseLevelUpInfo", string.Empty);
		requestModules.Add("BaseChargeShopInfo", string.Empty);
		requestModules.Add("NoticeInfo", string.Empty);
		requestModules.Add("RWH_OpenInfo", string.Empty);
		requestModules.Add("Base_Character_Info", string.Empty);
		requestModules.Add("Base_Help_Info", string.Empty);
		requestModules.Add("Base_MainProcess_info", string.Empty);
		requestModules.Add("Base_SubProcess_info", string.Empty);
		requestModules.Add("BaseDisasterMonInfo", string.Empty);
		requestModules.Add("BaseDisasterInfo", string.Empty);
		requestModules.Add("RCityMove", string.Empty);
		requestModules.Add("BaseRealRecipeInfo", RTime);
		requestModules.Add ("GetPngUrl", string.Empty);
		requestModules.Add("RWH_ExpandInfo", string.Empty);
		requestModules.Add("BaseRealImageInfo", string.Empty);
		Network.Instance.requestServer(requestModules, new System.Action<Dictionary<string,object>>(MessageFinish));
	}

	/// <summary>
	/// Sends user_idx under GetUserRewardInfo; OnGetUserRewardInfo handles the reply and loads the
	/// run scene.
	/// </summary>
	private void CheckRunTutorial()
	{
		var requestModules = new Dictionary<string,object>();
		requestModules.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer ("GetUserRewardInfo", requestModules, OnGetUserRewardInfo);
	}

	/// <summary>
	/// Only logs the reply as JSON.
	/// </summary>
	public void OnItemSell(Dictionary<string, object> jsonIn)
	{
		MonoBehaviour.print(JsonMapper.ToJson(jsonIn));
	}

	/// <summary>
	/// Each entry of the reply is cast to a dictionary, and any Coin_now, Cash_now, Coin_plus or
	/// Cash_plus found is parsed as a long into DataManager. A value missing from the reply keeps
	/// whatever DataManager already held. isBosang becomes true if any of the four is non-zero, for
	/// example Cash_plus 50 alone. The loading panel is then forced on and the run scene loads,
	/// whether or not the reply had data.
	/// </summary>
	public void OnGetUserRewardInfo(Dictionary<string, object> jsonin)
	{
		MonoBehaviour.print(JsonMapper.ToJson(jsonin));
		if(jsonin.ContainsKey("GetUserRewardInfo")){
            foreach (var item in jsonin)
            {
                Dictionary<string, object> dicIn = (Dictionary<string, object>)item.Value;
                if (dicIn.ContainsKey("Coin_now"))
                {
                    DataManager.Instance.nBosangCoinNow = long.Parse(dicIn["Coin_now"].ToString());
                }
                if (dicIn.ContainsKey("Cash_now"))
                {
                    DataManager.Instance.nBosangCashNow = long.Parse(dicIn["Cash_now"].ToString());
                }
                if (dicIn.ContainsKey("Coin_plus"))
                {
                    DataManager.Instance.nBosangCoinPlus = long.Parse(dicIn["Coin_plus"].ToString());
                }
                if (dicIn.ContainsKey("Cash_plus"))
                {
                    DataManager.Instance.nBosangCashPlus = long.Parse(dicIn["Cash_plus"].ToString());
                }
            }
		}

        if(DataManager.Instance.nBosangCoinNow != 0 || DataManager.Instance.nBosangCashNow != 0 ||
            DataManager.Instance.nBosangCoinPlus != 0 || DataManager.Instance.nBosangCashPlus != 0) {
            DataManager.Instance.isBosang = true;
        }
        else {
            DataManager.Instance.isBosang = false;
        }
        if (UiSwitchLoading.activeSelf == false)
        {
            UiSwitchLoading.SetActive(true);
        }
        StartCoroutine(loadAsync("run"));
	}

    /// <summary>
    /// Starts the scene load and rewrites the loading label each frame until it finishes, then
    /// shows a final waiting message.
    /// </summary>
    IEnumerator loadAsync(string levelName)
    {
        AsyncOperation operation = Application.LoadLevelAsync(levelName);
        while(!operation.isDone)
        {
            yield return operation.isDone;
            // Unity reports load progress up to 0.9 until the scene activates, so the 1.11 factor
            // lifts 0.9 to 0.999, shown as "99.90%" by the 0.00% format (which multiplies by 100);
            // a progress of 0.5 shows "55.50%".
            float progress = operation.progress * 1.11f;
            if(UiSwitchLoading.activeSelf)
            {
                szLoadingCount.text = progress.ToString("0.00%");
                szLoadingCount.text += "\nVersion " + DataManager.Instance.GetVersionName();
            }
        }
        if(UiSwitchLoading.activeSelf)
        {
            szLoadingCount.text = "Game Loading : 100%\n";
            szLoadingCount.text += "Wait Please!";            
        }
    }
	
	/// <summary>
	/// Loads the load_run scene synchronously.
	/// </summary>
	void ChangeScene_IntroRun() 					// Device Check Finish - Server Check Ok!
	{
		Application.LoadLevel("load_run");
	}

	/// <summary>
	/// Saves the error type's hash code (for an enum, its underlying value) in ZPlayerPrefs and
	/// reads it back. When the stored value matches, the error scene loads; otherwise the method
	/// calls itself and writes again, repeating until the value reads back.
	/// </summary>
	void CallUI_SetErrorMessage(Check_ErrerMessage errorType)
	{
		ZPlayerPrefs.SetInt("ppErrorType",errorType.GetHashCode());
		ZPlayerPrefs.Save();
		if(ZPlayerPrefs.GetInt("ppErrorType") == errorType.GetHashCode())
		{
			Application.LoadLevel("error");
		}else
		{
			CallUI_SetErrorMessage(errorType);
		}
	}

	/// <summary>
	/// Writes the language into both DataManager and UseDevice before CheckAutoLogin, which reads
	/// DataManager.LanguageType for the secret-login button; the language panel is hidden after
	/// that.
	/// </summary>
	public void SetLanguageType( int nLangType )
	{
		DataManager.Instance.LanguageType = nLangType;
		UseDevice.LanguageType = nLangType;
		CheckAutoLogin();

		this.UiSwitchLanguage.SetActive(false);
	}

	/// <summary>
	/// Hides the language, terms and login panels and sends a new account under MGUserWrite. _id is
	/// the lowercased id, PW is the MD5 hash of the plain password, and nick and referee are sent
	/// as given. JoinMemberFinish handles the reply.
	/// </summary>
	public void SetJoinMember(string id, string pw, string nick, string referee)
	{
		this.UiSwitchLanguage.SetActive(false);
		this.UiSwitchTerms.SetActive(false);
		this.UiSwitchLogin.SetActive(false);

		UserData user = new UserData();
		user._id = id.ToLower();
		user.ID = id;
		user.PW = Md5.GetHash(pw);

		user.NickName = nick;
		user.Referee = referee;
		
		print ("SetJoinMember " + id);

		var requestModules = new Dictionary<string,object>();
		requestModules.Add("MGUserWrite", user.ToDictionary());
		Network.Instance.requestServer(requestModules, new System.Action<Dictionary<string,object>>(JoinMemberFinish));
	}

	/// <summary>
	/// For every reply key other than MGUserRead, the login panel opens and the join panel closes;
	/// a reply holding only MGUserRead, or nothing, leaves the panels as they are.
	/// </summary>
	private void JoinMemberFinish(Dictionary<string,object> jsonIn)
	{
		foreach (var item in jsonIn) {
			if(item.Key.CompareTo("MGUserRead") != 0) {								// 최종적으로 인적사항 초기화
				this.UiSwitchLogin.SetActive(true);
				this.UiSwitchJoin.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Marks auto-login and sends the device's unique identifier as ID under Guest_Login;
	/// GetUserIDFinish accepts that key as a login reply.
	/// </summary>
	public void GuestLogin()
	{
		UseDevice.AutoLogin = 1;
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		var adc = new Dictionary<string,object>();
		adc.Add("ID", deviceId);
		dt.RequestServer("Guest_Login",adc, GetUserIDFinish);
	}

	/// <summary>
	/// Stores id and pw into UseDevice before the request so GetUserIDFinish and SetUseDataFinish
	/// can save or clear them later. pw goes into pw_hash unchanged; the auto-login path passes the
	/// stored pw_hash straight back in.
	/// </summary>
	public void reqUserID(string id, string pw, bool isAuto)
	{
		UseDevice.id = id;
		UseDevice.pw_hash = pw;
		// This flag decides whether SetUseDataFinish keeps the credentials (1) or clears them (0)
		// before saving.
		if(isAuto) 
		{
			UseDevice.AutoLogin = 1;
		}else 
		{
			UseDevice.AutoLogin = 0;
		}
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		dt_Login userIdData = new dt_Login(UseDevice.id, UseDevice.pw_hash,deviceId);
		dt.RequestServer(userIdData, GetUserIDFinish);
	}

    /// <summary>
    /// Logs in with an external user id through df_Login, then asks the hosting web page to run its
    /// FBFreindList function with "Get"; Application.ExternalCall only reaches a page in a browser
    /// build.
    /// </summary>
    public void reqUserID(string facebook_id)
    {
        df_Login userIdData = new df_Login(facebook_id);
        dt.RequestServer(userIdData, GetUserIDFinish);
        Application.ExternalCall("FBFreindList", "Get");
    }

	/// <summary>
	/// A Login or Guest_Login entry holding User_ID is a success: that id becomes user_idx and the
	/// Tapjoy user id, User_Info is cleared, the nickname request follows, and the method returns
	/// at once. Any other reply falls through to failure, which turns off auto-login, saves
	/// UseDevice, shows the Error text looked up as a string key, hides loading and reopens the
	/// login panel.
	/// </summary>
	private void GetUserIDFinish(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson (jsonIn));
		string ResultErrorMsg = string.Empty;
		foreach (var item in jsonIn) {
			if(item.Key.CompareTo("Login") == 0 || item.Key.CompareTo("Guest_Login") == 0) {
				if(item.Value != null) {
					Dictionary<string,object> dicIn = (Dictionary<string,object>)item.Value;
					if(dicIn.ContainsKey("User_ID")) {
						DataManager.Instance.user_idx = dicIn["User_ID"].ToString();
                        Tapjoy.SetUserID(DataManager.Instance.user_idx);
                        // Cleared so the final check in SetUseDataFinish only passes for a record
                        // built from this login's reply.
                        DataManager.Instance.User_Info = null;
						int gameNo = 1;
						dt.RequestServer(new dt_GetUser_NicName(DataManager.Instance.user_idx,gameNo.ToString()), ResultGetNick);
                        CtrlFx.Instance.PlaySound(FxSoundType.fx_Button);
                        return;
					}else
					{
						if(dicIn.ContainsKey("Error")) 
						{
							ResultErrorMsg = dicIn["Error"].ToString();
						}
					}
				}
			}
		}
		// Failure turns off auto-login, so the next start shows the login panel instead of
		// retrying the same credentials.
		UseDevice.AutoLogin = 0;
		PlayerPrefs.SetString ("ppUseDeviceNew", JsonMapper.ToJson(UseDevice));
		PlayerPrefs.Save ();

		if (!Application.isEditor) {
			// ResultErrorMsg is used as a string key; when the reply had no Error entry it stays
			// empty and that empty key is what gets looked up.
			SimpleSystemUI.showMessage (string.Empty, DataManager.Instance.GetLangString(ResultErrorMsg), DataManager.Instance.GetLangString("200000006"));
		}else 
		{
			print ("로그인 실패 " + DataManager.Instance.GetLangString(ResultErrorMsg));
		}
		if (UiSwitchLoading.activeSelf == true)
        {
            UiSwitchLoading.SetActive(false);
        }
        if (UiSwitchLogin.activeSelf == false)
        {
            UiSwitchLogin.SetActive(true);
        }
        CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
    }

	/// <summary>
	/// Routes on the GetUser_NicName entry. No NickName key means the account must first accept
	/// terms (stateTerm 1); an empty nickname hides the Garsalio form and opens the nickname panel;
	/// any other value moves on to the terms check. A missing entry is reported through
	/// SystemMessageBox_Error and the flow stops.
	/// </summary>
	private void ResultGetNick(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey("GetUser_NicName")) {
			Dictionary<string, object> temp = (Dictionary<string, object>)jsonIn["GetUser_NicName"];
			if (!temp.ContainsKey("NickName"))
			{
				//안드로이드 업데이트 시 기존 유저는 약관동의가 선행되어져야 한다.
				Instance.stateTerm = 1;
				UiSwitchTerms.SetActive(true);
				UiSwitchTerms.SendMessage("Init");
			}else if(temp["NickName"].ToString() == string.Empty)
			{
				UiSwitchLoginGarsalio.SetActive(false);
				UiSwitchCheckNickname.SetActive(true);
			}
			else
			{
				RequestCheckClause();
			}
		}else
		{
			var errorMsg = "ResultGetNick -  GetUser_NicName is none.";
			Debug.LogError (errorMsg);
			DataManager.Instance.SystemMessageBox_Error(errorMsg);
		}
	}

	/// <summary>
	/// Asks whether user_idx has agreed to the terms for game 1; ResultCheckClause then either
	/// loads user data or reopens the terms panel.
	/// </summary>
	public void RequestCheckClause()
	{
		int gameNo = 1;
		dt.RequestServer(new dt_Check_Clause(DataManager.Instance.user_idx, gameNo.ToString()), ResultCheckClause);
	}

	/// <summary>
	/// Clause_Agree_YN "1" continues to RequestGetUserInfo, and "0" sets stateTerm 2 and reopens
	/// the terms panel. Any other value, a missing key or a missing Check_Clause entry is logged
	/// and reported, and the flow ends there.
	/// </summary>
	private void ResultCheckClause(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey ("Check_Clause")) {
			Dictionary<string, object> temp = (Dictionary<string, object>)jsonIn["Check_Clause"];
			if(temp.ContainsKey("Clause_Agree_YN"))
			{
				if (temp["Clause_Agree_YN"].ToString() == "1")
				{
					Debug.Log ("Clause_Agree_YN = 1");
					RequestGetUserInfo();
				}else if(temp["Clause_Agree_YN"].ToString() == "0")
				{
					//올드 유저의 새로 추가된 약관동의.
					Debug.Log ("Clause_Agree_YN = 0");
                    stateTerm = 2;
                    UiSwitchTerms.SetActive(true);
					UiSwitchTerms.SendMessage("Init");
				}else 
				{
					string errorMsg = "ResultCheckClause - Clause_Agree_YN = other";
					Debug.LogError(errorMsg);
					DataManager.Instance.SystemMessageBox_Error(errorMsg);
				}
			}else 
			{
				string errorMsg = "ResultCheckClause - Clause_Agree_YN is none!";
				Debug.LogError(errorMsg);
				DataManager.Instance.SystemMessageBox_Error(errorMsg);
			}
		}else 
		{
			var errorMsg = "ResultCheckClause - Check_Clause is none";
			Debug.LogError (errorMsg);
			DataManager.Instance.SystemMessageBox_Error(errorMsg);
		}
	}

	/// <summary>
	/// Requests the full user record for user_idx; SetUseDataFinish parses it.
	/// </summary>
	public void RequestGetUserInfo()
	{
		dt_GetUserInfo UserInfo = new dt_GetUserInfo(DataManager.Instance.user_idx);
		dt.RequestServer(UserInfo, SetUseDataFinish);
	}
	
	/// <summary>
	/// Walks the reply and parses each known section into DataManager. Tables come as dictionaries
	/// whose keys must run Row0, Row1, Row2 in enumeration order: a counter is compared with each
	/// key and advanced every time, so with keys Row0 and Row2 the second is compared with Row1,
	/// logged as a count error and skipped. The login only counts as complete when User_Info was
	/// built with a non-empty User_ID, which then starts RequestCityInfo.
	/// </summary>
	private void SetUseDataFinish(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson (jsonIn));
		foreach (var item in jsonIn) {
			if(item.Key.CompareTo("User_Info") == 0) 
			{
				Dictionary<string,object> dicIn = (Dictionary<string,object>)item.Value;
				int second = 0;
				// Each matching row builds a new User_Info, so with more than one row the last
				// matching row wins.
				foreach (var sec in dicIn) {
					if(sec.Key.CompareTo("Row" + second.ToString()) == 0) {
						Dictionary<string,object> temp = (Dictionary<string,object>)sec.Value;
						DataManager.Instance.User_Info = new Tbl_Account_Info();
						DataManager.Instance.User_Info._id = UseDevice.id.ToLower();
						DataManager.Instance.User_Info.ID = UseDevice.id;
						DataManager.Instance.User_Info.User_ID = DataManager.Instance.user_idx;
						// PW holds the MD5 of the stored pw_hash value, not of the typed password.
						DataManager.Instance.User_Info.PW = Md5.GetHash(UseDevice.pw_hash);
						DataManager.Instance.User_Info.NickName = DataManager.Instance.GetDictString(temp, "NickName");			// 닉네임
						DataManager.Instance.User_Info.Referee = DataManager.Instance.GetDictString(temp, "Referee");			// 추천인
						DataManager.Instance.User_Info.Level = DataManager.Instance.GetDictInt(temp, "Level");					// 유저레벨
                        Tapjoy.SetUserLevel(DataManager.Instance.User_Info.Level);
                        DataManager.Instance.User_Info.Exp = DataManager.Instance.GetDictString(temp, "Exp");					// 경험치
						DataManager.Instance.User_Info.Coin = DataManager.Instance.GetDictString(temp, "Coin");					// 코인
						DataManager.Instance.User_Info.Cash = DataManager.Instance.GetDictString(temp, "Cash");					// 캐쉬
						DataManager.Instance.User_Info.Heart = DataManager.Instance.GetDictString(temp, "Heart");				// 하트
						DataManager.Instance.User_Info.Char_ID = DataManager.Instance.GetDictString(temp, "Char_ID");			// 캐릭터 ID
						DataManager.Instance.User_Info.Tutorial_State = DataManager.Instance.GetDictInt(temp, "Tutorial_State");// 튜토리얼 완료
						DataManager.Instance.User_Info.Last_LoginDate = DataManager.Instance.GetDictString(temp, "Last_LoginDate");//최근 로그인 일자
						DataManager.Instance.User_Info.Last_LogoutDate = DataManager.Instance.GetDictString(temp, "Last_LogoutDate");//최근 로그아웃 일자
						DataManager.Instance.User_Info.Name = DataManager.Instance.GetDictString(temp, "Name");					// 실명
						DataManager.Instance.User_Info.Email = DataManager.Instance.GetDictString(temp, "Email");				// 이메일
						DataManager.Instance.User_Info.Phone = DataManager.Instance.GetDictString(temp, "Phone");				// 폰
						DataManager.Instance.User_Info.ZipCode1 = DataManager.Instance.GetDictString(temp, "ZipCode1");			// 우편번호 1
						DataManager.Instance.User_Info.ZipCode2 = DataManager.Instance.GetDictString(temp, "ZipCode2");			// 우편번호 2
						DataManager.Instance.User_Info.Address = DataManager.Instance.GetDictString(temp, "Address");			// 주소
						DataManager.Instance.User_Info.Address2 = DataManager.Instance.GetDictString(temp, "Address2");			// 상세주소
                        DataManager.Instance.User_Info.registrationId = DataManager.Instance.GetDictString(temp, "registrationId");   // 푸쉬 레지스트레이션 id
                        DataManager.Instance.User_Info.ProcessDisplay = DataManager.Instance.GetDictString(temp, "Process_Display_YN");
						DataManager.Instance.InitProcessDisplayList();

                        DataManager.Instance.User_Info.BellTowerPosition = DataManager.Instance.GetDictString(temp, "Bell_Tower_Pos");  // 나무종 위치

                        // The Garsalio fields are written only when their keys are present; a
                        // missing key leaves the new record's default value.
                        if (temp.ContainsKey("GarsalioFree")) {
                            DataManager.Instance.User_Info.GarsalioFree = DataManager.Instance.GetDictInt(temp, "GarsalioFree");
                        }
                        if(temp.ContainsKey("GarsalioDate")) {
                            DataManager.Instance.User_Info.GarsalioDate = DataManager.Instance.GetDictString(temp, "GarsalioDate");
                        }
                        if(temp.ContainsKey("GarsalioBox")) {
                            // Any value other than the string "1" stores 0.
                            if(temp["GarsalioBox"].ToString() == "1") {
                                DataManager.Instance.User_Info.GarsalioBox = 1;
                            }else {
                                DataManager.Instance.User_Info.GarsalioBox = 0;
                            }
                        }
                        if(temp.ContainsKey("GarsalioDisaster")) {
                            DataManager.Instance.User_Info.GarsalioDisaster = DataManager.Instance.GetDictInt(temp, "GarsalioDisaster");
                        }
						DataManager.Instance.User_Info.Fatigue = DataManager.Instance.GetDictInt(temp, "Fatigue");                 // 피로도
						string fatiTime = DataManager.Instance.GetDictString(temp, "Fatigue_Date");                 // 피로도 리젠시간
						// A value of "0" means no regeneration time, and FatigueRegenTime keeps
						// its default.
						if(fatiTime != "0")
						{
							DataManager.Instance.User_Info.FatigueRegenTime = DataManager.Instance.ConvertTimeString(fatiTime);
						}

						if(temp.ContainsKey("Map_Open_Index")) {
							DataManager.Instance.User_Info.Map_Open_Index = DataManager.Instance.GetDictString(temp, "Map_Open_Index");
                        }
                        if(temp.ContainsKey("Map_Level_Open")) {
                            DataManager.Instance.User_Info.Map_Level_Open = DataManager.Instance.GetDictInt(temp, "Map_Level_Open");
                        }

                        // Manual logins (AutoLogin 0) clear id and pw_hash before saving, so only
                        // auto-login keeps credentials on the device. The ZPlayerPrefs copy is
                        // emptied, leaving ppUseDeviceNew as the only stored record.
                        print (UseDevice.AutoLogin);
						if(UseDevice.AutoLogin == 0)
						{
							UseDevice.id = string.Empty;
							UseDevice.pw_hash = string.Empty;
						}
						ZPlayerPrefs.SetString ("ppUseDevice", string.Empty);
						ZPlayerPrefs.Save ();
						PlayerPrefs.SetString ("ppUseDeviceNew", JsonMapper.ToJson (UseDevice));
						PlayerPrefs.Save ();

						// Every login-related panel closes once a user record has been parsed.
						this.UiSwitchLanguage.SetActive(false);
                        UiSwitchTerms.SetActive(false);
                        this.UiSwitchLogin.SetActive(false);
						this.UiSwitchLoginGarsalio.SetActive(false);
                        this.UiSwitchLoginSecret.SetActive(false);
                        this.UiSwitchJoin.SetActive(false);
						DataManager.Instance.User_Info.WareHouse_Ext_Count = DataManager.Instance.GetDictInt(temp, "WareHouse_Ext_Count");
                    }
					else
					{
                        Debug.LogError("User_Info count : " + second.ToString());
					}
					second ++;
				}
			}
			
			// Buffs are added to User_Info.BuffInfos, so the User_Info section must come earlier
			// in this loop's enumeration, because GetUserIDFinish left User_Info null.
			if(item.Key.CompareTo("User_Inven_Buff_Info") == 0)  //유저의 인벤 정보
			{
                Dictionary<string, object> dicIn = (Dictionary<string, object>)item.Value;
                int third = 0;
                foreach (var thi in dicIn)
                {
                    if (thi.Key.CompareTo("Row" + third.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)thi.Value;
                        Tbl_Account_Info.BuffInfo bf = new Tbl_Account_Info.BuffInfo();
						bf.id = DataManager.Instance.GetDictString(temp, "Buff_ID");
						string strBuffStart = DataManager.Instance.GetDictString(temp, "Buff_Use_Start_Time");
						int nResidualSec = DataManager.Instance.GetDictInt(temp, "Buff_Use_Residual_Time");

						bf.start = DataManager.Instance.ConvertTimeString(strBuffStart);
						// Residual seconds become ticks at 10,000,000 per second, so 3600 seconds
						// is 36,000,000,000 ticks. A buff is kept only if its start plus that
						// duration is still after the server's current time; expired buffs are
						// dropped.
						bf.duration = new System.TimeSpan(0, 0, nResidualSec).Ticks;
						System.DateTime dNow = ServerInfo.GetNow();
						if(bf.start + bf.duration > dNow.Ticks) {
							DataManager.Instance.User_Info.BuffInfos.Add(bf);
						}
                    }
                    third++;
                }
			}

			if(item.Key.CompareTo("User_Inven_Build_Info") == 0)  //유저의 인벤 정보
			{
                Dictionary<string, object> dicIn = (Dictionary<string, object>)item.Value;
                // A new list replaces the old one, so data from an earlier login is discarded; the
                // deco, minipros, warehouse and sell-shop sections below do the same.
                DataManager.Instance.List_Tbl_User_Inven_Build_Info = new List<Tbl_User_Inven_Build_Info>();
                int third = 0;
                foreach (var thi in dicIn)
                {
                    if (thi.Key.CompareTo("Row" + third.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)thi.Value;
                        Tbl_User_Inven_Build_Info ti = new Tbl_User_Inven_Build_Info();
                        ti.Seq = DataManager.Instance.GetDictInt(temp, "Seq");
                        ti.SlotNo = DataManager.Instance.GetDictInt(temp, "SlotNo");								// 슬롯번호
                        ti.Build_ID = DataManager.Instance.GetDictString(temp, "Build_ID");						// 건물ID
                        ti.Build_Type = DataManager.Instance.GetDictInt(temp, "Build_Type");						// 건물Type
                        ti.Build_Main_Pos_Map_ID = DataManager.Instance.GetDictString(temp, "Build_Main_Pos_Map_ID");// 건물위치 필드맵번호
                        ti.Build_Sub_Pos_Map_ID = DataManager.Instance.GetDictString(temp, "Build_Sub_Pos_Map_ID");	// 건물위치 미니맵번호
                        ti.Build_State = DataManager.Instance.GetDictInt(temp, "Build_State");						// 건물상태 
                        ti.Build_Produce_State = DataManager.Instance.GetDictInt(temp, "Build_Produce_State");		// 건물 가동상황
                        ti.Build_Produce_ID = DataManager.Instance.GetDictString(temp, "Build_Produce_ID");			// 건물 가동중인 품목 ID
                        ti.Build_Produce_Count = DataManager.Instance.GetDictInt(temp, "Build_Produce_Count");		// 건물 가동중인 수량
                        ti.Build_Produce_Max_Count = DataManager.Instance.GetDictInt(temp, "Build_Produce_Max_Count");//건물 제조가능한수량
                        ti.Build_Start_Date = DataManager.Instance.GetDictString(temp, "Build_Start_Date");			// 건물 건설시작시간
                        ti.Build_Mid_Date = DataManager.Instance.GetDictString(temp, "Build_Mid_Date");				// 건물 건설 중간시간
                        ti.Build_End_Date = DataManager.Instance.GetDictString(temp, "Build_End_Date");				// 건물 건설완료시간
                        ti.Build_Disaster_State = DataManager.Instance.GetDictString(temp, "Build_Disaster_State");	// 건물 재난상태
                        ti.Build_Work_Time = DataManager.Instance.GetDictString(temp, "Build_Work_Time");			// 노동요정 생산시간
                        ti.Process_Step = DataManager.Instance.GetDictString(temp, "Process_Step");				// 공정단계
                        ti.Process_Date = DataManager.Instance.GetDictString(temp, "Process_Date"); 				// 해당 공정 경과일자

						DataManager.Instance.List_Tbl_User_Inven_Build_Info.Add(ti);
					}else
					{
                        Debug.LogError("User_Inven_Build_Info count : " + third.ToString());
					}
                    third++;
				}
			}

			if(item.Key.CompareTo("User_Inven_Deco_Info") == 0) 		//유저 장식품 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				print (JsonMapper.ToJson(retDic));

					DataManager.Instance.List_Tbl_User_Inven_Deco_Info = new List<Tbl_User_Inven_Deco_Info>();
					int elev = 0;
					foreach (var ele in retDic) {						// elev - 줄별
						if(ele.Key.CompareTo("Row" + elev.ToString()) == 0) {
							Dictionary<string,object> temp = (Dictionary<string,object>)ele.Value;
							Tbl_User_Inven_Deco_Info di = new Tbl_User_Inven_Deco_Info();
							di.Seq = DataManager.Instance.GetDictInt(temp, "Seq");
							di.SlotNo = DataManager.Instance.GetDictInt(temp, "SlotNo");				// 슬롯번호
							di.State = DataManager.Instance.GetDictInt(temp, "State"); 					// 상태
							di.Item_ID = DataManager.Instance.GetDictString(temp, "Item_ID");			// 장식품ID
							di.Main_Pos_Map_ID = DataManager.Instance.GetDictInt(temp, "Main_Pos_Map_ID");	// 건물위치 필드맵번호
							di.Sub_Pos_Map_ID = DataManager.Instance.GetDictString(temp, "Sub_Pos_Map_ID");	// 건물위치 미니맵번호
							di.Install_Date = DataManager.Instance.GetDictString(temp, "Install_Date");	// 설치날짜
							di.Destroy_Date = DataManager.Instance.GetDictString(temp, "Destroy_Date");	// 파괴날짜
							
							DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Add(di);
						}else
						{
                            Debug.LogError("User_Inven_Deco_Info count : " + elev.ToString());
						}
						elev++;
					}
			}

			if(item.Key.CompareTo("User_Inven_Map_Info") == 0) 		//유저 맵 해금 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				
                DataManager.Instance.List_Tbl_User_Inven_Map_Info = new List<Tbl_User_Inven_Map_Info>();
                int sxv = 0;
                foreach (var ele in retDic)
                {                        // elev - 줄별
                    if (ele.Key.CompareTo("Row" + sxv.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)ele.Value;
                        Tbl_User_Inven_Map_Info tm = new Tbl_User_Inven_Map_Info();
                    }
                    else
                    {
                        Debug.LogError("User_Inven_Map_Info count : " + sxv.ToString());
					}
                    sxv++;
                }
			}

			if(item.Key.CompareTo("User_Inven_MiniPros_Info") == 0) 			//유저의 미니공정 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info = new List<Tbl_User_Inven_MiniPros_Info>();
				int elev = 0;
				foreach (var ele in retDic) {						// elev - 줄별
					if(ele.Key.CompareTo("Row" + elev.ToString()) == 0) {
						Dictionary<string,object> temp = (Dictionary<string,object>)ele.Value;
						Tbl_User_Inven_MiniPros_Info mp = new Tbl_User_Inven_MiniPros_Info();
						mp.SlotNo = DataManager.Instance.GetDictInt(temp, "SlotNo");					// 슬롯번호
						mp.MiniPros_ID = DataManager.Instance.GetDictString(temp, "MiniPros_ID");		// 미니공정ID
						mp.MiniPros_Have_Count = DataManager.Instance.GetDictInt(temp, "MiniPros_Have_Count"); // 미니공정 수량
						mp.MiniPros_Use_Start_Time = DataManager.Instance.GetDictString(temp, "MiniPros_Use_Start_Time"); // 미니공정 사용시작시간
						mp.MiniPros_Use_Residual_Time = DataManager.Instance.GetDictString(temp, "MiniPros_Use_Residual_Time"); // 미니공정 사용시작후남은시간

						DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Add(mp);
					}else
					{
                        Debug.LogError("User_Inven_MiniPros_Info count : " + elev.ToString());
					}
					elev++;
				}
			}

			if(item.Key.CompareTo("User_Inven_Warehouse_Info") == 0) 			//유저의 창고 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info = new List<Tbl_User_Inven_Warehouse_Info>();
				int elev = 0;
				foreach (var ele in retDic) {						// elev - 줄별
                    if (ele.Key.CompareTo("Row" + elev.ToString()) == 0)
                    {
						Dictionary<string,object> temp = (Dictionary<string,object>)ele.Value;
						Tbl_User_Inven_Warehouse_Info wh = new Tbl_User_Inven_Warehouse_Info();
						// SlotNo is read from the Seq column.
						wh.SlotNo = DataManager.Instance.GetDictString(temp, "Seq");					// 슬롯번호
						wh.Item_Type = DataManager.Instance.GetDictInt(temp, "Item_Type");			// 품목Type
						wh.Item_ID = DataManager.Instance.GetDictString(temp, "Item_ID");			// 품목ID
						wh.Item_Count = DataManager.Instance.GetDictInt(temp, "Item_Count");			// 수량
                        wh.Item_State = DataManager.Instance.GetDictInt(temp, "Item_State");			// 품목상태
                        wh.WareHouse_State = DataManager.Instance.GetDictInt(temp, "WareHouse_State");          // 보관상태
                        //창고에 비어있는 칸이 있을 떄는 
						if (wh.Item_ID != "0" && wh.Item_ID != string.Empty) {
							DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(wh);
						}							
					}else
					{
                        Debug.LogError("User_Inven_Warehouse_Info count : " + elev.ToString());
					}
					elev++;
				}
			}

			if(item.Key.CompareTo("User_SellShop_Info") == 0) 			//유저의 상점 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				DataManager.Instance.List_Tbl_User_SellShop_Info = new List<Tbl_User_SellShop_Info>();
				int elev = 0;
				foreach (var ele in retDic) {						// elev - 줄별
					if(ele.Key.CompareTo("Row" + elev.ToString()) == 0) {
						Dictionary<string,object> temp = (Dictionary<string,object>)ele.Value;
						Tbl_User_SellShop_Info si = new Tbl_User_SellShop_Info();
						si.SlotNo = DataManager.Instance.GetDictInt(temp, "SlotNo");				// 슬롯번호
						si.Item_ID = DataManager.Instance.GetDictString(temp, "Item_ID");			// 상점 품목 ID
						si.Item_Sell_Count = DataManager.Instance.GetDictInt(temp, "Item_Sell_Count"); //상점 품목 판매수량
						si.User_Lv = DataManager.Instance.GetDictInt(temp, "User_Lv");				// 유저레벨			
						si.Slot_Status = DataManager.Instance.GetDictInt(temp, "Slot_Status");		// 슬롯상태
						si.Refresh_Start_Date = DataManager.Instance.GetDictString(temp, "Refresh_Start_Date"); //초기화시작
						si.Refresh_End_Date = DataManager.Instance.GetDictString(temp, "Refresh_End_Date");// 초기화 종료
						
						DataManager.Instance.List_Tbl_User_SellShop_Info.Add(si);
					}else
					{
                        Debug.LogError("User_SellShop_Info count : " + elev.ToString());
					}
					elev++;
				}
			}

			if(item.Key.CompareTo("User_Trade_Market_Info") == 0) 			//유저 거래소 정보
			{
				Dictionary<string,object> retDic = (Dictionary<string,object>)item.Value;
				DataManager.Instance.List_Tbl_User_Trade_Market_Info = new List<Tbl_User_Trade_Market_Info>();
				int elev = 0;
				foreach (var ele in retDic) {						// elev - 줄별
					if(ele.Key.CompareTo("Row" + elev.ToString()) == 0) {
						Dictionary<string,object> temp = (Dictionary<string,object>)ele.Value;
						Tbl_User_Trade_Market_Info ti = new Tbl_User_Trade_Market_Info();
					}else
					{
                        Debug.LogError("User_Trade_Market_Info count : " + elev.ToString());
					}
					elev++;
				}
			}
            // The OTP is stored only when the entry contains it.
            if (item.Key.CompareTo("Make_OTP") == 0)
            {
                Dictionary<string, object> temp = (Dictionary<string, object>)item.Value;
                if(temp.ContainsKey("OTP")) {
                    DataManager.Instance.user_otp = temp["OTP"].ToString();
                }
            }

            // Quest data is read only when the quest flag is on; the same flag decides in
            // MessageFinish whether quest tables are requested.
            if (DataManager.Instance.isQuestFlag() && item.Key.CompareTo("User_Quest_Info") == 0)
            {
                QuestManager.Instance.InitUserInfo(item.Value);
            }
		}

        // Requires a parsed User_Info with a user id; otherwise the flow stops here with only a
        // log line.
        if(DataManager.Instance.User_Info != null && DataManager.Instance.User_Info.User_ID != string.Empty) {
            RequestCityInfo();
        }else {
            print("To Do : Logine Error");
        }
	}

    /// <summary>
    /// Requests basket, order and address data for user_idx in one call, passing the same User_ID
    /// dictionary to all three.
    /// </summary>
    void RequestCityInfo()
    {
        var adc = new Dictionary<string, object>();
        adc.Add("User_ID", DataManager.Instance.user_idx);

        var mdc = new Dictionary<string, object>();
        mdc.Add("GetUser_Basket_Info", adc);
        mdc.Add("GetUser_Order_Info", adc);
        mdc.Add("GetUser_Address_Info", adc);
        Network.Instance.requestServer(mdc, ResultCityInfo);
    }

    /// <summary>
    /// Parses the three sections with the same Row0, Row1 ordering rule as SetUseDataFinish, then
    /// always continues to GetNetworkDataBase, even when sections are missing.
    /// </summary>
    void ResultCityInfo(Dictionary<string,object> jsonIn)
    {
        foreach (var item in jsonIn) {
            if(item.Key.CompareTo("GetUser_Basket_Info") == 0) {
                Dictionary<string, object> retDic = (Dictionary<string, object>)item.Value;
                int elev = 0;
                foreach (var ele in retDic) {                        // elev - 줄별
                    if (ele.Key.CompareTo("Row" + elev.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)ele.Value;
                        Tbl_User_Basket_Info bi = new Tbl_User_Basket_Info();
                        bi.Seq = DataManager.Instance.GetDictInt(temp, "Seq");
                        bi.SlotNo = DataManager.Instance.GetDictInt(temp, "SlotNo");                                // 슬롯번호
                        bi.Product_Name = DataManager.Instance.GetDictString(temp, "Product_Name");                 // 상품 이름
                        bi.Store_Code = DataManager.Instance.GetDictString(temp, "Store_Code");                     // 상점 식별
                        bi.Mproduct_Code = DataManager.Instance.GetDictString(temp, "Mproduct_Code");               // 대구분 코드
                        bi.Product_Code = DataManager.Instance.GetDictString(temp, "Product_Code");                 // 상품 코드
                        bi.Option_Text = DataManager.Instance.GetDictString(temp, "Option_Text");                   // 상품 중국후원 옵션
                        bi.Product_ImageIndex = DataManager.Instance.GetDictInt(temp, "Product_ImageIndex");        // 상품 이미지 인덱스
                        bi.Product_Count = DataManager.Instance.GetDictInt(temp, "Product_Count");                  // 상품 수량
                        bi.Product_Price = DataManager.Instance.GetDictInt(temp, "Product_Price");                  // 상품 가격
                        bi.Delivery_Type = DataManager.Instance.GetDictInt(temp, "Delivery_Type");                  // 배송비 타입
                        bi.Delivery_Cost = DataManager.Instance.GetDictInt(temp, "Delivery_Cost");                  // 배송비
                        bi.IsCheck = DataManager.Instance.GetDictInt(temp, "IsCheck");
                        bi.Image_URL = DataManager.Instance.GetDictString(temp, "Image_URL");
                        // Basket rows are appended to the existing List_Tbl_User_Basket_Info
                        // without clearing it first, unlike orders, whose list is replaced above.
                        DataManager.Instance.List_Tbl_User_Basket_Info.Add(bi);
                    }
                    else {
                        Debug.LogError("GetUser_Basket_Info count : " + elev.ToString());
                    }
                    elev++;
                }
            }

            if(item.Key.CompareTo("GetUser_Order_Info") == 0) {
                Dictionary<string, object> retDic = (Dictionary<string, object>)item.Value;
                DataManager.Instance.List_Tbl_User_Oder_Info = new List<Tbl_User_Oder_Info>();
                int elev = 0;
                foreach (var ele in retDic) {                        // elev - 줄별
                    if (ele.Key.CompareTo("Row" + elev.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)ele.Value;
                        Tbl_User_Oder_Info oi = new Tbl_User_Oder_Info();
                        oi.Seq = DataManager.Instance.GetDictInt(temp, "Seq");
                        oi.Slot_No = DataManager.Instance.GetDictInt(temp, "SlotNo");								// 슬롯번호
                        oi.Sender_Name = DataManager.Instance.GetDictString(temp, "Sender_Name");					// 보내는 사람
                        oi.Sender_No = DataManager.Instance.GetDictString(temp, "Sender_No");						// 보내는사람 번호
                        oi.Recipient_Name = DataManager.Instance.GetDictString(temp, "Recipient_Name");				// 받는 사람
                        oi.Recipient_No = DataManager.Instance.GetDictString(temp, "Recipient_No");				// 받는사람 핸드폰 번호
                        oi.Recipient_Postcode = DataManager.Instance.GetDictString(temp, "Recipient_Postcode");	// 받는사람 우편번호
                        oi.Recipient_Address = DataManager.Instance.GetDictString(temp, "Recipient_Address");	// 받는사람 주소
                        oi.Delivery_Start_Date = DataManager.Instance.GetDictString(temp, "Delivery_Start_Date");	// 주문일자
                        oi.Oder_Store_Code = DataManager.Instance.GetDictString(temp, "Oder_Store_Code");			// 구매한 품목의 대구분 코드
                        oi.Oder_Mproduct_Code = DataManager.Instance.GetDictString(temp, "Oder_Mproduct_Code");	// 대구분 코드
                        oi.Oder_Sproduct_Code = DataManager.Instance.GetDictString(temp, "Oder_Sproduct_Code");	// 품목 코드
                        oi.Oder_Product_Name = DataManager.Instance.GetDictString(temp, "Oder_Product_Name");		// 상품 이름
                        oi.Oder_Product_Image = DataManager.Instance.GetDictInt(temp, "Oder_Product_Image");		// 상품 이미지 인덱스
                        oi.Oder_Image_Url = DataManager.Instance.GetDictString(temp, "Oder_Image_Url");			// 상품 이미지 URL
                        oi.Oder_Option_Text = DataManager.Instance.GetDictString(temp, "Oder_Option_Text");		// 상품 구매 옵션
                        oi.Oder_Product_Option1 = DataManager.Instance.GetDictString(temp, "Oder_Product_Option1");//상품 구매 정보 색상
                        oi.Oder_Product_Option2 = DataManager.Instance.GetDictString(temp, "Oder_Product_Option2");//상품 구매 정보 사이즈
                        oi.Oder_Product_Option3 = DataManager.Instance.GetDictString(temp, "Oder_Product_Option3");//상품 구매 정보 기타
                        oi.Oder_Product_Price = DataManager.Instance.GetDictInt(temp, "Oder_Product_Price");		// 상품 가격
                        oi.Oder_Product_Count = DataManager.Instance.GetDictInt(temp, "Oder_Product_Count");		// 상품 수량
                        oi.Oder_Product_Tprice = DataManager.Instance.GetDictInt(temp, "Oder_Product_Tprice");		// 상품 총 가격
                        oi.Delivery_Charge = DataManager.Instance.GetDictInt(temp, "Delivery_Charge");				// 배송비
                        oi.Oder_Status = DataManager.Instance.GetDictInt(temp, "Oder_Status");						// 주문 상태
                        oi.Oder_Code = DataManager.Instance.GetDictString(temp, "Oder_Code");						// 주문 번호
                        oi.Delivery_Code = DataManager.Instance.GetDictString(temp, "Delivery_Code");				// 택배사 번호
                        oi.Oder_Cor_Name = DataManager.Instance.GetDictString(temp, "Oder_Cor_Name");				// 택배사명
                        oi.Invoice_Code = DataManager.Instance.GetDictString(temp, "Invoice_Code");				// 운송장 번호
                        oi.Pay_Method = DataManager.Instance.GetDictString(temp, "Pay_Method");					// 결제 목록
						
                        DataManager.Instance.List_Tbl_User_Oder_Info.Add(oi);
                    }
                    else {
                        Debug.LogError("GetUser_Order_Info count : " + elev.ToString());
                    }
                    elev++;
                }
            }
            if(item.Key.CompareTo("GetUser_Address_Info") == 0) {
                Dictionary<string, object> retDic = (Dictionary<string, object>)item.Value;
                int elev = 0;
                foreach (var ele in retDic) {                        // elev - 줄별
                    if (ele.Key.CompareTo("Row" + elev.ToString()) == 0)
                    {
                        Dictionary<string, object> temp = (Dictionary<string, object>)ele.Value;
                        // Each matching row writes into DataManager._User_Address_Info rather than
                        // into a new record.
                        var ti = DataManager.Instance._User_Address_Info;
                        ti.Base_Recipient = DataManager.Instance.GetDictString(temp, "Base_Recipient");                     // 유저기본 받으시는 분
                        ti.Base_No = DataManager.Instance.GetDictString(temp, "Base_No");                                   // 유저기본 전화번호
                        ti.Base_Add_Type = DataManager.Instance.GetDictInt(temp, "Base_Add_Type");                          // 유저기본 주소타입
                        ti.Base_Postcode = DataManager.Instance.GetDictString(temp, "Base_Postcode");                       // 유저기본 우편번호
                        ti.Base_Address = DataManager.Instance.GetDictString(temp, "Base_Address");                         // 유저기본 주소
                        ti.Lately_Recipient = DataManager.Instance.GetDictString(temp, "Lately_Recipient");                 // 최근주문 받으시는 분
                        ti.Lately_No = DataManager.Instance.GetDictString(temp, "Lately_No");                               // 최근주문 전화번호
                        ti.Lately_Add_Type = DataManager.Instance.GetDictInt(temp, "Lately_Add_Type");                      // 최근주문 주소타입
                        ti.Lately_Postcode = DataManager.Instance.GetDictString(temp, "Lately_Postcode");                   // 최근주문 우편번호
                        ti.Lately_Address = DataManager.Instance.GetDictString(temp, "Lately_Address");                     // 최근주문 주소
                        ti.List1_Recipient = DataManager.Instance.GetDictString(temp, "List1_Recipient");                   // 주소목록1 받으시는 분
                        ti.List1_No = DataManager.Instance.GetDictString(temp, "List1_No");                                 // 주소목록1 전화번호
                        ti.List1_Add_Type = DataManager.Instance.GetDictInt(temp, "List1_Add_Type");                        // 주소목록1 주소타입
                        ti.List1_Postcode = DataManager.Instance.GetDictString(temp, "List1_Postcode");                     // 주소목록1 우편번호
                        ti.List1_Address = DataManager.Instance.GetDictString(temp, "List1_Address");                       // 주소목록1 주소
                        ti.List2_Recipient = DataManager.Instance.GetDictString(temp, "List2_Recipient");                   // 주소목록2 받으시는 분
                        ti.List2_No = DataManager.Instance.GetDictString(temp, "List2_No");                                 // 주소목록2 전화번호
                        ti.List2_Add_Type = DataManager.Instance.GetDictInt(temp, "List2_Add_Type");                        // 주소목록2 주소타입
                        ti.List2_Postcode = DataManager.Instance.GetDictString(temp, "List2_Postcode");                     // 주소목록2 우편번호
                        ti.List2_Address = DataManager.Instance.GetDictString(temp, "List2_Address");                       // 주소목록2 주소
                        ti.List3_Recipient = DataManager.Instance.GetDictString(temp, "List3_Recipient");                   // 주소목록3 받으시는 분
                        ti.List3_No = DataManager.Instance.GetDictString(temp, "List3_No");                                 // 주소목록3 전화번호
                        ti.List3_Add_Type = DataManager.Instance.GetDictInt(temp, "List3_Add_Type");                        // 주소목록3 주소타입
                        ti.List3_Postcode = DataManager.Instance.GetDictString(temp, "List3_Postcode");                     // 주소목록3 우편번호
                        ti.List3_Address = DataManager.Instance.GetDictString(temp, "List3_Address");                       // 주소목록3 주소
                        ti.Base_Country = DataManager.Instance.GetDictInt(temp, "Base_Country");                            // 국가 구분
                        ti.Lately_Country = DataManager.Instance.GetDictInt(temp, "Lately_Country");                        // 국가 구분
                        ti.List1_Country = DataManager.Instance.GetDictInt(temp, "List1_Country");                          // 국가 구분
                        ti.List2_Country = DataManager.Instance.GetDictInt(temp, "List2_Country");                          // 국가 구분
                        ti.List3_Country = DataManager.Instance.GetDictInt(temp, "List3_Country");                          // 국가 구분
                    }
                    else {
                        Debug.LogError("GetUser_Address_Info count : " + elev.ToString());
                    }
                    elev++;
                }
            }
        }
        GetNetworkDataBase();
    }

	/// <summary>
	/// Sends each reply entry to its DataManager initializer by key; some tables are stored as raw
	/// dictionaries instead, and GetPngUrl sets the image URL string. After all entries, the quest
	/// tables are requested when the quest flag is on (ResponseBaseQuestInfo continues from there);
	/// otherwise the image check starts at once.
	/// </summary>
	private void MessageFinish(Dictionary<string,object> jsonIn)
	{
		foreach (var item in jsonIn) {
			if(item.Key.CompareTo("BaseMiniProsInfo") == 0) 			//미니공정 정보
			{
				DataManager.Instance.InitBaseMiniProsInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseBuildInfo") == 0) 				//건물정보
			{
				DataManager.Instance.InitBaseBuildInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseCropsInfo") == 0) 				//품목정보
			{
				DataManager.Instance.InitBaseCropsInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseIPInfo") == 0) 				//식재료정보
			{
				DataManager.Instance.InitBaseIPInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseMaterialInfo") == 0) 					//재료 정보
			{
				DataManager.Instance.InitBaseMaterialInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseDecoInfo") == 0) 				//장식품 정보
			{
				DataManager.Instance.InitBaseDecoInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseFieldMapInfo") == 0) 				//맵정보
			{
				DataManager.Instance.InitBaseFieldMapInfo(item.Value);
			}
			
			if(item.Key.CompareTo("RFunctionInfo") == 0) 				//노드정보
			{
				DataManager.Instance.InitRFunctionInfo(item.Value);
			}
			
			if(item.Key.CompareTo("RScriptInfo") == 0) 					//스크립트 정보
			{
				DataManager.Instance.InitRScriptInfo(item.Value);
			}
			
			if(item.Key.CompareTo("RRewardInfo") == 0) 					//보상 정보
			{
				DataManager.Instance.InitRRewardInfo(item.Value);
			}
			
			// RStringInfo was already loaded in reqRStringInfo; this reply loads it again.
			if(item.Key.CompareTo("RStringInfo") == 0) 					//문자열 정보
			{
				DataManager.Instance.InitRStringInfo(item.Value);
			}
			
			if(item.Key.CompareTo("RTimeCoastInfo") == 0) 				//시간 비용 정보
			{
				DataManager.Instance.InitRTimeCoastInfo(item.Value);
			}
			
			if(item.Key.CompareTo("SellShopInfo") == 0) 				//판매 상점 정보
			{
				DataManager.Instance.InitSellShopInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseLevelUpInfo") == 0) 				//유저레벨업 정보
			{
				DataManager.Instance.InitBaseLevelUpInfo(item.Value);
			}
			
			if(item.Key.CompareTo("BaseChargeShopInfo") == 0) 				//충전 상점 정보
			{
				DataManager.Instance.InitBaseChargeShopInfo(item.Value);
			}

			if(item.Key.CompareTo("NoticeInfo") == 0) 				    // 공지사항
			{
				DataManager.Instance.InitNoticeInfo(item.Value);
			}
			if(item.Key.CompareTo("RWH_OpenInfo") == 0) 				//창고확장비 정보
			{
				DataManager.Instance.InitRWHOpenInfo(item.Value);
			}
			if(item.Key.CompareTo("Base_Character_Info") == 0) 			 //스프라이트 바뀌는 캐릭터 정보
			{
				DataManager.Instance.Dict_Base_Character_Info = (Dictionary<string,object>)item.Value;
			}
			if(item.Key.CompareTo("Base_Help_Info") == 0) 				//도움말 정보
			{
				print (JsonMapper.ToJson(item.Value));
				DataManager.Instance.Dict_Base_Help_Info = (Dictionary<string,object>)item.Value;
			}
			if(item.Key.CompareTo("Base_MainProcess_info") == 0) 		//메인 공정 정보
			{
				DataManager.Instance.Dict_Base_MainProcess_info = (Dictionary<string,object>)item.Value;
			}
			if(item.Key.CompareTo("Base_SubProcess_info") == 0) 		//서브 공정 정보
			{
				DataManager.Instance.Dict_Base_SubProcess_info = (Dictionary<string,object>)item.Value;
			}
			
			if(item.Key.CompareTo("BaseDisasterMonInfo") == 0) 			//재난 몬스터 정보
			{
                print(JsonMapper.ToJson(item.Value));
				DataManager.Instance.InitBaseDisasterMonInfo(item.Value);
			}
			if(item.Key.CompareTo("BaseDisasterInfo") == 0) 			//재난 정보
			{
				DataManager.Instance.InitBaseDisasterInfo(item.Value);
			}
			if(item.Key.CompareTo("RCityMove") == 0) 			//도시 이동 비용 정보
			{
                print(JsonMapper.ToJson(item.Value));
				DataManager.Instance.Dict_Base_TransportPay_info = (Dictionary<string, object>)item.Value;
			}
			
			if(item.Key.CompareTo("BaseRealRecipeInfo") == 0) 	// 조리법 정보
			{
				print(JsonMapper.ToJson(item.Value));
				// CheckDownLoadImages iterates this dictionary, so the reply must include
				// BaseRealRecipeInfo before images are checked.
				DataManager.Instance.Dict_Base_Real_Recipe_Info = (Dictionary<string, object>)item.Value;
			}
		    if(item.Key.CompareTo("GetPngUrl") == 0) 				//이미지 다운로드 주소
            {
                DataManager.Instance.szImageURi = item.Value.ToString();
				print(DataManager.Instance.szImageURi);
			}
			
			if(item.Key.CompareTo("RWH_ExpandInfo") == 0) {
				// wh_Expand_Info parses this section itself from the raw dictionary.
				DataManager.Instance.wh_Expand_Info.ParseJson((Dictionary<string,object>)item.Value);
			}
			
			if (item.Key.CompareTo("BaseRealImageInfo") == 0)		// 실사 정보
			{
				DataManager.Instance.InitRealimageinfo(item.Value);
			}

		}

        if(DataManager.Instance.isQuestFlag())
        {
            var rqs = new Dictionary<string, object>();
            rqs.Add("Base_QuestInfo", string.Empty);
            rqs.Add("RQuestStringInfo", string.Empty);
            Network.Instance.requestServer(rqs,ResponseBaseQuestInfo);
        }else
        {
            CheckDownLoadImages();
        }
	}

    /// <summary>
    /// Loads the quest base data and quest strings, runs InitCheckCountMission once both are in,
    /// then starts the image check.
    /// </summary>
    private void ResponseBaseQuestInfo(Dictionary<string, object> jsonIn)
    {
        foreach (var item in jsonIn)
        {
            if (item.Key.CompareTo("Base_QuestInfo") == 0)
            {
                QuestManager.Instance.InitBaseInfo(item.Value);
            }
            if (item.Key.CompareTo("RQuestStringInfo") == 0)				//퀘스트 문자열 정보
            {
                QuestManager.Instance.InitBaseLangInfo(item.Value);
            }
        }
        QuestManager.Instance.InitCheckCountMission();
        CheckDownLoadImages();
    }

	/// <summary>
	/// Builds a queue of images named in the loaded tables but not yet on disk under
	/// persistentDataPath. Recipe images and icons, and crop, IP and material icons go to Icon;
	/// photo images go to Real. Each entry pairs the local path (uri) with PNG_DOWNLOAD_URL plus
	/// the same subfolder and name. An empty queue goes straight to CheckRunTutorial; otherwise
	/// DownloadImageToUrlList works through it.
	/// </summary>
	public void CheckDownLoadImages()
	{
        // Both folders are created first so File.WriteAllBytes has a directory to write into
        // later.
        string folder = Application.persistentDataPath + "/Icon";
        DirectoryInfo directory = new DirectoryInfo(folder);

		if(!directory.Exists) {
			directory.Create();
		}

        folder = Application.persistentDataPath + "/Real";
        directory = new DirectoryInfo(folder);

        if (!directory.Exists)
        {
            directory.Create();
        }

        List<string> szTempStr = new List<string>();
        foreach (var item in DataManager.Instance.Dict_Base_Real_Recipe_Info)        // 조리법
        {
            Dictionary<string, object> dicTemp = (Dictionary<string, object>)item.Value;
            string value = DataManager.Instance.GetDictString(dicTemp, "RealRecipe_Goods_Image1");
            // Recipe fields are kept only when they contain ".png": "a.png" is queued, while an
            // empty value or a name without that text is skipped.
            if (value.Contains(".png"))
            {
                szTempStr.Add(value);
            }
            string value2 = DataManager.Instance.GetDictString(dicTemp, "RealRecipe_Goods_Image2");
            if (value2.Contains(".png"))
            {
                szTempStr.Add(value2);
            }
            string value3 = DataManager.Instance.GetDictString(dicTemp, "RealRecipe_Goods_Image3");
            if (value3.Contains(".png"))
            {
                szTempStr.Add(value3);
            }
            string value4 = DataManager.Instance.GetDictString(dicTemp, "RealRecipe_Icon");
            if (value4.Contains(".png"))
            {
                szTempStr.Add(value4);
            }
        }

         // Existence is checked at queuing time, before any download runs, so a name found in
         // several tables or fields is queued once per appearance.
         for (int i = 0; i < szTempStr.Count; i++)
         {
                if (szTempStr[i] != string.Empty && !File.Exists(Application.persistentDataPath + "/Icon/" + szTempStr[i]))
                {
                  DownImages dnTemp = new DownImages();
                   dnTemp.uri = Application.persistentDataPath + "/Icon/" + szTempStr[i];
                   dnTemp.url = Types.PNG_DOWNLOAD_URL + "Icon/" + szTempStr[i];
                   List_DnImgs.Add(dnTemp);
                }
         }

         for (int i = 0; i < DataManager.Instance.db_Tbl_Realimage_info.Length; i++)		// 실사
         {
             if (DataManager.Instance.db_Tbl_Realimage_info[i].Image != string.Empty && !File.Exists(Application.persistentDataPath + "/Real/" + DataManager.Instance.db_Tbl_Realimage_info[i].Image))
             {
                 DownImages dnTemp = new DownImages();
                 dnTemp.uri = Application.persistentDataPath + "/Real/" + DataManager.Instance.db_Tbl_Realimage_info[i].Image;
                 dnTemp.url = Types.PNG_DOWNLOAD_URL + "Real/" + DataManager.Instance.db_Tbl_Realimage_info[i].Image;
                 List_DnImgs.Add(dnTemp);
             }
         }

         for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++)
         {
             if (DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Icon != string.Empty && !File.Exists(Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Icon))
             {
                 DownImages dnTemp = new DownImages();
                 dnTemp.uri = Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Icon;
                 dnTemp.url = Types.PNG_DOWNLOAD_URL + "Icon/" + DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Icon;
                 List_DnImgs.Add(dnTemp);
             }
         }
         for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++)
         {
             if (DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Icon != string.Empty && !File.Exists(Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Icon))
             {
                 DownImages dnTemp = new DownImages();
                 dnTemp.uri = Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Icon;
                 dnTemp.url = Types.PNG_DOWNLOAD_URL + "Icon/" + DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Icon;
                 List_DnImgs.Add(dnTemp);
             }
         }
         for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
         {
             if (DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Icon != string.Empty && !File.Exists(Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Icon))
             {
                 DownImages dnTemp = new DownImages();
                 dnTemp.uri = Application.persistentDataPath + "/Icon/" + DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Icon;
                 dnTemp.url = Types.PNG_DOWNLOAD_URL + "Icon/" + DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Icon;
                 List_DnImgs.Add(dnTemp);
             }
         }
         // nDnImgsMaxCount keeps the starting queue size for the "n/total" label; the slider is
         // optional and skipped when unassigned.
         if (List_DnImgs.Count > 0)
         {
			 if(this.dnSlider != null) {
				 this.dnSlider.gameObject.SetActive(true);
				 this.dnSlider.value = 0.0f;
				 nDnImgsMaxCount = List_DnImgs.Count;
				 this.szSliderCount.text = "Download Icons 0/" + nDnImgsMaxCount.ToString();
			 }
             StartCoroutine(DownloadImageToUrlList());
         }else
         {
			 if(this.dnSlider != null) {
				 this.dnSlider.gameObject.SetActive(false);
			 }
             // Clearing DnImgWWW stops Update from driving the slider.
             DnImgWWW = null;
			CheckRunTutorial();
         }
	}

	public Slider dnSlider = null;
	public Text szSliderCount = null;
    private int nDnImgsMaxCount = 0;
    private WWW DnImgWWW = null;
    /// <summary>
    /// Downloads the first queued image, waiting one frame at a time until it is done. On success
    /// with a non-zero size it decodes the image as a texture and writes it out as PNG to the
    /// queued path. Errors are logged and the entry is dropped anyway, so a failed image is not
    /// retried in this run. Each finished download starts a new coroutine for the next entry, and
    /// the last one calls CheckRunTutorial.
    /// </summary>
    IEnumerator DownloadImageToUrlList()
	{
        DnImgWWW = new WWW(List_DnImgs[0].url);
        do
		{
			yield return null;
		}
        while (!DnImgWWW.isDone);
        if (DnImgWWW.error == null)
        {
            if (DnImgWWW.size != 0)
            {
                // The file holds a PNG re-encoded from the decoded texture, not the raw downloaded
                // bytes.
                File.WriteAllBytes(List_DnImgs[0].uri, DnImgWWW.texture.EncodeToPNG());
            }
        }
        else
        {
            Debug.LogError(List_DnImgs[0].url + "\n" + DnImgWWW.error);
        }
        // The head is removed whether the download succeeded or failed, so the queue always
        // shrinks by one.
        List_DnImgs.RemoveAt(0);
        if (List_DnImgs.Count > 0)
        {
			 if(this.dnSlider != null) {
				 this.dnSlider.gameObject.SetActive(true);
				 this.dnSlider.value = 0.0f;
				 // Example: with 10 queued at the start and 7 left, the label reads "Download
				 // Icons 3/10".
				 int nNowCount = nDnImgsMaxCount - List_DnImgs.Count;
				 this.szSliderCount.text = "Download Icons " + nNowCount.ToString() + "/" + nDnImgsMaxCount.ToString();
			 }
			StartCoroutine(DownloadImageToUrlList());
        }
        else
        {
			 if(this.dnSlider != null) {
				 this.dnSlider.gameObject.SetActive(false);
			 }
            DnImgWWW = null;
			CheckRunTutorial();
		}
	}

    /// <summary>
    /// CheckDownLoadImages fills this queue and DownloadImageToUrlList consumes it from the front.
    /// </summary>
    public List<DownImages> List_DnImgs = new List<DownImages>();
    

    /// <summary>
    /// Opens the Garsalio login sub-panel with the open-box sound; CloseGarsalioLoginForm hides it
    /// again with the button sound.
    /// </summary>
    public void DrawGarsalioLoginForm()
    {
        this.UiSwitchLoginGarsalio.SetActive(true);
        CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
	}

	/// <summary>
	/// Logs the received id and starts the one-argument reqUserID login with it.
	/// </summary>
	public void RecvFacebookLogin(string user_id)
	{
		Debug.Log( "UserId : " + user_id );
        reqUserID(user_id);
	}

    public void CloseGarsalioLoginForm()
    {
        CtrlFx.Instance.PlaySound(FxSoundType.fx_Button);
        this.UiSwitchLoginGarsalio.SetActive(false);
	}

    /// <summary>
    /// Opens the secret login sub-panel with the open-box sound; CloseSecretLoginForm reverses it.
    /// </summary>
    public  void DrawSecretLoginForm()
    {
        this.UiSwitchLoginSecret.SetActive(true);
        CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
	}

	public void CloseSecretLoginForm()
	{
		CtrlFx.Instance.PlaySound(FxSoundType.fx_Button);
		this.UiSwitchLoginSecret.SetActive(false);
	}
}
