/*
 * Acts as the app's persistent network and session controller. Each request method builds a
 * dictionary under one top-level key, sends it through Network.Instance.requestServer and names a
 * Result callback, and that callback checks the same key before writing into DataManager or
 * finding scene UI by name. Some request data that the callbacks need, such as the season login
 * flag and the purchase SKU, is stored in DataManager or in a field before sending. This is needed
 * because a callback receives only the response. Logout and restart both end in SetRestart_okay,
 * which resets session state and loads the Login scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using System.Xml.Serialization;

public class NetworkManager : MonoBehaviour {

	[HideInInspector]
	public bool isLogOut = false;

	#region Singleton...
	/// <summary>
	/// Cached instance, filled on first use of Instance() and set back to null in OnApplicatinQuit.
	/// </summary>
	static private NetworkManager s_data = null;
	/// <summary>
	/// Returns the cached instance, otherwise the first NetworkManager found in loaded scenes,
	/// otherwise creates a new GameObject carrying one, so a caller gets an instance even when none
	/// was placed in a scene.
	/// </summary>
	static public NetworkManager Instance()
	{
		if (s_data == null)
		{
			s_data = (NetworkManager)FindObjectOfType(typeof(NetworkManager));
		}
		if (s_data == null)
		{
			GameObject obj = new GameObject("NetworkManager");
			s_data = (NetworkManager)obj.AddComponent(typeof(NetworkManager));
		}

		return s_data;
	}


	void OnApplicatinQuit()
	{
		s_data = null;
	}
	#endregion

	
	void Awake()
	{
		// Duplicate guard: when another NetworkManager already exists, for example after a scene
		// that contains one is loaded again, this object is destroyed; the one kept is marked to
		// survive scene loads.
		UnityEngine.Object[] objs = FindObjectsOfType(GetType());
		if (objs.Length > 1)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}

		isLogOut = false;

		ZPlayerPrefs.Initialize(SystemInfo.deviceModel, SystemInfo.deviceName);

		Init();
	}



	// Update is called once per frame
	void Update ()
	{
		
	}



	/// <summary>
	/// Loads localization data, then initializes the payment manager only when isInited is still
	/// false, so a repeated Init does not initialize it again.
	/// </summary>
	private void Init()
	{
		LocalizationManager lcm = LocalizationManager.Instance;
		lcm.Load();

		if(!GPaymnetManagerExample.isInited)
		{
		    GPaymnetManagerExample.init();
		}
	}





	/// <summary>
	/// Adds the experience through DataManager, then passes the updated User_Info to the profile UI
	/// so it shows the new values.
	/// </summary>
	public void UpdateUserExp(int _exp)
	{
		DataManager.Instance.AddUserExpAndGetLevel(_exp);
		ui_profile.Instance().SetProfileInfo(DataManager.Instance.User_Info);
	}

	/// <summary>
	/// Reads fixed positions of a 14-digit yyyyMMddHHmmss string: characters 0-3 give the year, and
	/// each following pair gives month, day, hour, minute and second. A shorter string makes
	/// Substring throw, non-digits make int.Parse throw, and out-of-range parts make the DateTime
	/// constructor throw.
	/// </summary>
	private DateTime GetDateTimeToString(string yyyyMMddHHmmss)
	{
		int year = int.Parse(yyyyMMddHHmmss.Substring(0,4));
		int month = int.Parse(yyyyMMddHHmmss.Substring(4,2));
		int day = int.Parse(yyyyMMddHHmmss.Substring(6,2));
		int hour = int.Parse(yyyyMMddHHmmss.Substring(8,2));
		int minute = int.Parse(yyyyMMddHHmmss.Substring(10,2));
		int seconds = int.Parse(yyyyMMddHHmmss.Substring(12,2));

		return new DateTime(year,month,day,hour,minute,seconds);

	}

	public void DeleteUserData()
	{
	}


	/// <summary>
	/// Formats ServerInfo.GetNow() in the same 14-digit layout that GetDateTimeToString parses.
	/// </summary>
	private string GetNowDateTime()
	{
		return ServerInfo.GetNow().ToString("yyyyMMddHHmmss");
	}

	/// <summary>
	/// Shifts a value up by 2147483648 (2147483647 + 1) in long arithmetic; for example 5 becomes
	/// 2147483653.
	/// </summary>
	private long SetLong(long no)
	{
		long no_fix = no + 1 + (long)2147483647 ;
		return no_fix;
	}
	
	/// <summary>
	/// Subtracts the same 2147483648, then returns 0 whenever the result is below 2147483647; for
	/// example GetLong(2147483653) first gives 5, which becomes 0, while GetLong(4294967296) keeps
	/// 2147483648.
	/// </summary>
	private long GetLong(long no)
	{
		long no_fix = no - (long)2147483647 - 1;
		
		if( no_fix < 0 || no_fix < (long)2147483647)
		{
			no_fix = 0;
		}

		return no_fix;
	}




	// 유저 데이터 업데이터

	public void UpdateUserData() {
	}

	public void ApplicationQuit_UpdateUserData()
	{
	}


	public void DeleteMember()
	{
	}
	
	/// <summary>
	/// Clears the saved device login and restarts at the Login scene through SetLogOut_okay.
	/// </summary>
	public void ApplicationQuit()
	{
		SetLogOut_okay();
	}

	public void requestServerInfoForLogout()
	{
	}

	/// <summary>
	/// Refreshes ServerInfo first when the response carries it, so the logout time taken next from
	/// GetNowDateTime uses the updated values, then calls ApplicationQuit_UpdateUserData.
	/// </summary>
	private void ServerInfoFinishedForLogout(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey("ServerInfo"))
		{
			ServerInfo.Set((Dictionary<string, object>)jsonIn["ServerInfo"]);
		}

		DataManager.Instance.User_Info.Last_LogoutDate = GetNowDateTime();


		ApplicationQuit_UpdateUserData();
	}



	/// <summary>
	/// Unity calls this when focus changes. Gaining focus resyncs the server time outside the
	/// editor. Losing focus requests a backup, but only when User_Info exists and its ID is not
	/// empty.
	/// </summary>
	public void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus){
			
		if(!Application.isEditor){
			ServerInfo.SetServerTime();
		}
			
		}else{

			if(DataManager.Instance.User_Info == null || DataManager.Instance.User_Info.ID == string.Empty){
				return;
			}
			RequestBackupOnLostFocus();
		}
	}

	private void RequestBackupOnLostFocus()
	{
	}

	private void BackupFinishedOnLostFocus(Dictionary<string, object> jsonIn)
	{
	}







	/// <summary>
	/// Full logout: sets isLogOut, then ApplicationQuit clears the saved device login and returns
	/// to Login.
	/// </summary>
	public void SetLogOut()
	{
		isLogOut = true;
		ApplicationQuit();
	}


	/// <summary>
	/// Restart without logging out: sets isLogOut but skips SetLogOut_okay, so the device record
	/// saved under ppUseDeviceNew stays as it is.
	/// </summary>
	public void SetRestart()
	{
		isLogOut = true;
		SetRestart_okay();
	}

	private void SetLogOut_okay()
	{
		// Replaces the stored device record with an empty id and pw_hash and every flag at 0, so
		// no auto-login data remains for the next launch.
		UserDeviceInfo insertDeviceInfo = new UserDeviceInfo();
		insertDeviceInfo.id = string.Empty;
		insertDeviceInfo.pw_hash = string.Empty;
		insertDeviceInfo.AutoLogin = 0;
		insertDeviceInfo.LanguageType = 0;
		insertDeviceInfo.Terms = 0;
		insertDeviceInfo.AccountType = 0;
		
		PlayerPrefs.SetString("ppUseDeviceNew", LitJson.JsonMapper.ToJson(insertDeviceInfo));
		// Saves at once so the cleared record is written before the scene changes.
		PlayerPrefs.Save();
	

		SetRestart_okay();
	}


	/// <summary>
	/// Resets session state before returning to Login. Clearing isFirstAttendance lets
	/// ResultAttendance open the attendance screen again, and the server URL is chosen from
	/// nAppVersion (30 selects one address, any other value the other). The method also stops the
	/// BGM and puts a fresh empty account in User_Info.
	/// </summary>
	private void SetRestart_okay()
	{
		DataManager.Instance.isFirstAttendance = false;
  		DataManager.Instance.isGameRun = false;

		DataManager.Instance.AppBuildType = DataManager.BUILD_TYPE.none;

		if( DataManager.Instance.nAppVersion != 30){
			Types.SERVER_URL = "http://game-server.example/Server.aspx";
		}else{
			Types.SERVER_URL = "http://203.0.113.10/Server.aspx";
		}

		print (Types.SERVER_URL);

		SoundManager.Instance.StopBgm();

		DataManager.Instance.User_Info = new Tbl_Account_Info();
		
		Application.LoadLevel((int)SceneDef.Scene.Login);
	}

	private void LocalNitificationsListExample()
	{
	}

	private void OnNotificationIdLoaded (int notificationid)
	{
	}
	



	public void RequestSeason()
	{
		RequestSeason(false);
	}

	/// <summary>
	/// bLogin is stored in DataManager because ResultSeason reads it to decide how the season is
	/// applied; the request carries only Check_Season with an empty value.
	/// </summary>
	public void RequestSeason(bool bLogin)
	{
		DataManager.Instance.IsLoginSeason = bLogin;


		Dictionary<string, object> SeasonInfo = new Dictionary<string, object>();
		SeasonInfo.Add("Check_Season",string.Empty);

		Network.Instance.requestServer(SeasonInfo,ResultSeason);
	}

	/// <summary>
	/// Keeps the old currSeason in reserveSeason before overwriting it. Outside login, only the
	/// map's season-transfer button is set; during login the season is enforced at once. Both paths
	/// need a MapTiles object with a ChunkModifier, and the Season number is cast directly to
	/// ChunkModifier.Seasons.
	/// </summary>
	private void ResultSeason(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey("Check_Season"))
		{
			Dictionary<string, object> subSeason = (Dictionary<string, object>)jsonIn["Check_Season"];
			
			if (subSeason.ContainsKey("Season"))
			{
				DataManager.Instance.reserveSeason = DataManager.Instance.currSeason;

				DataManager.Instance.currSeason = int.Parse(subSeason["Season"].ToString());
				
				if( !DataManager.Instance.IsLoginSeason ){
					GameObject.Find("MapTiles").GetComponent<ChunkModifier>().SetSeasonTransferBtn(DataManager.Instance.currSeason);
				}else{
					GameObject.Find("MapTiles").GetComponent<ChunkModifier>().OnEnforceSeason((ChunkModifier.Seasons)DataManager.Instance.currSeason);
				}
			}else{

				Debug.LogError("ResultSeason - Season is none");
			}
			
		}else{

			Debug.LogError("ResultSeason - Check_Season is none");
		}	
	}
	
	/// <summary>
	/// Sends the user index and the position string nested under Move_Bell_Tower, the key the
	/// response is checked for.
	/// </summary>
	public void RequestMoveBellTower(string pos)
	{
		Dictionary<string, object> Info = new Dictionary<string, object>();
		Info.Add("User_ID", DataManager.Instance.user_idx);
		Info.Add("Bell_Tower_Pos", pos);

		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add("Move_Bell_Tower",Info);
		
		Network.Instance.requestServer(dicData,ResultMoveBellTower);
	}
	
	private void ResultMoveBellTower(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey("Move_Bell_Tower"))
		{
			// Success means the value's text is exactly "1", which clears isBellTowerInit; any
			// other value only logs an error.
			if(jsonIn["Move_Bell_Tower"].ToString() == "1")
			{
				Debug.Log("ResultMoveBellTower - Success!!");
				DataManager.Instance.isBellTowerInit=false;
			}else{
				
				Debug.LogError("ResultMoveBellTower - Move_Bell_Tower != 1");
			}
		}else{
			
			Debug.LogError("ResultMoveBellTower - Move_Bell_Tower is none");
		}	
	}

	/// <summary>
	/// Resends a Google purchase's signature, token, SKU and developer payload for confirmation.
	/// The SKU goes into purchase_SKU because ResultRetryConsume needs it and gets only the
	/// response; a later call replaces it.
	/// </summary>
	public void RequestRetryConsume( GooglePurchaseTemplate product )
	{
		purchase_SKU = product.SKU;

		Dictionary<string, object> Info = new Dictionary<string, object>();
		Info.Add("User_ID", DataManager.Instance.user_idx);
		Info.Add("Signature", product.signature);
		Info.Add("Token", product.token);
		Info.Add("Item_ID", product.SKU);
		Info.Add("Payload", product.developerPayload);

		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add("ReConfirmPayLoad",Info);
		
		Network.Instance.requestServer(dicData,ResultRetryConsume);
	}

	private string purchase_SKU = string.Empty;
	/// <summary>
	/// Checks only that a Return entry exists, not its value. If the stored SKU matches a Charge_ID
	/// in the charge shop table, it refreshes the currencies through OnGetUserMiniInfo and shows a
	/// localized message, stopping at the first match; with no match nothing happens.
	/// </summary>
	public void ResultRetryConsume(Dictionary<string, object> jsonIn)
	{
		string res = string.Empty;
		if (jsonIn.ContainsKey("ReConfirmPayLoad"))
		{
			Dictionary<string, object> subValue = (Dictionary<string, object>)jsonIn["ReConfirmPayLoad"];
			
			if (subValue.ContainsKey("Return"))
			{
				for(int i=0; i <DataManager.Instance.db_Tbl_Charge_Shop_Info.Length ; i++)
				{
					if( purchase_SKU == DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID ) 
					{
						dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);					
						SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000180"),string.Empty,null);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks every top-level entry, not just GetUserMiniInfo, and casts each value to a dictionary,
	/// so a value of another type throws. Entries holding Error are skipped; otherwise Coin, Cash
	/// and Heart are copied as strings, each only when present.
	/// </summary>
	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
	{
		string res = string.Empty;
		if (jsonIn.ContainsKey("GetUserMiniInfo"))
		{
			
			foreach ( KeyValuePair<string, object> subList in jsonIn )
			{
				Dictionary<string, object> subValue = (Dictionary<string, object>)subList.Value;
				
				if (subValue.ContainsKey("Error"))
				{
					
				}else{
					if (subValue.ContainsKey("Coin"))
					{
						DataManager.Instance.User_Info.Coin = subValue["Coin"].ToString();
					}
					if (subValue.ContainsKey("Cash"))
					{
						DataManager.Instance.User_Info.Cash = subValue["Cash"].ToString();
					}
					if (subValue.ContainsKey("Heart"))
					{
						DataManager.Instance.User_Info.Heart = subValue["Heart"].ToString();
					}
					
				}
			}	 
		}
	}

	public void RequestAttendance()
	{
		RequestAttendance(false);
	}
	
	/// <summary>
	/// Posts the user index under Check_Attendance; ResultAttendance fills the attendance panel
	/// from the reply.
	/// </summary>
	public void RequestAttendance(bool bLogin)
	{
		Dictionary<string, object> Attendance = new Dictionary<string, object>();
		Attendance.Add("User_ID",DataManager.Instance.user_idx);
		
		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add("Check_Attendance",Attendance);
		
		Network.Instance.requestServer(dicData,ResultAttendance);
	}
	
	private void ResultAttendance(Dictionary<string, object> jsonIn)
	{
		// Finds AttendancePanel among all children of UI before the response is read; the
		// includeInactive argument true lets a hidden panel be found.
		GameObject ui = GameObject.Find("UI");
		GameObject attendancePanel = null;

		Transform[] Transform = ui.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in Transform)
		{
			if(child.name == "AttendancePanel")
			{
				attendancePanel = child.gameObject;
				break;
			}
		}

		if (jsonIn.ContainsKey("Check_Attendance"))
		{
			Dictionary<string, object> subValue = (Dictionary<string, object>)jsonIn["Check_Attendance"];

			if (subValue.ContainsKey("Attendance"))
			{
				attendancePanel.GetComponent<ui_attendance>().bActivateEffect = (bool)subValue["Attendance"];
				attendancePanel.GetComponent<ui_attendance>().AttendanceAddDate = int.Parse(subValue["AttendanceAddDate"].ToString());
				// If the server sends eight-digit yyyyMMdd dates, appending six zeros gives the
				// 14-digit yyyyMMddHHmmss layout set to midnight.
				attendancePanel.GetComponent<ui_attendance>().AttendanceStartDate = subValue["AttendanceStartDate"].ToString()+"000000";
				attendancePanel.GetComponent<ui_attendance>().AttendanceEndDate = subValue["AttendanceEndDate"].ToString()+"000000";
				Dictionary<string, object> Info = (Dictionary<string, object>)subValue["Attend_Info"];
				// Rows are read by the keys Row0 to Row{Count-1}, so the keys must run without
				// gaps; seven rows fill day_0 to day_6.
				for(int i=0; i < Info.Count; i++)
				{
					string subrow = "Row" + i.ToString();
					Dictionary<string, object> Info1 = (Dictionary<string, object>)Info[subrow];
					ui_attendance.stAttendanceUnit attendanceUnit = new ui_attendance.stAttendanceUnit();
					attendanceUnit.Acc_Day 		= int.Parse(Info1["Acc_Day"].ToString());
					attendanceUnit.Item_ID 		= Info1["Item_ID"].ToString();
					attendanceUnit.Item_Count 		= int.Parse(Info1["Item_Count"].ToString());
					attendanceUnit.AddItem_ID 	= Info1["AddItem_ID"].ToString();
					attendanceUnit.AddItem_Count 		= int.Parse(Info1["AddItem_Count"].ToString());
					attendancePanel.GetComponent<ui_attendance>().attendanceUnitMap.Add("day_"+i.ToString(),attendanceUnit);


					// A row with a bonus item that is not empty or "0" also adds an entry under
					// day_7, whose Item_ID and Item_Count come from AddItem_ID and AddItem_Count.
					if( !string.IsNullOrEmpty(attendanceUnit.AddItem_ID) && !attendanceUnit.AddItem_ID.Equals("0"))
					{
						attendanceUnit.Acc_Day		= int.Parse(Info1["Acc_Day"].ToString());
						attendanceUnit.Item_ID 	= Info1["AddItem_ID"].ToString();
						attendanceUnit.Item_Count	= int.Parse(Info1["AddItem_Count"].ToString());

						attendancePanel.GetComponent<ui_attendance>().attendanceUnitMap.Add("day_7",attendanceUnit);
					}
				}

				// Opens the attendance screen on its own only once, until SetRestart_okay clears
				// isFirstAttendance.
				if(DataManager.Instance.isFirstAttendance == false)//이벤트초기화가 되고 출석체크체크화면 미확인시
				{
					DataManager.Instance.isFirstAttendance = true;
					SceneManager.Instance().DrawGUI(SceneUI.Town_Attendance);
				}
			}else{
				
				Debug.LogError("ResultAttendance - Attendance is none");
			}
			
		}else{
			
			Debug.LogError("ResultAttendance - Check_Attendance is none");
		}	
	}

	/// <summary>
	/// Sends the user index and app version under GetOnePlusOneEventInfo; the reply's
	/// sub-dictionary goes unchanged to SetShopEvent on the charge shop panel.
	/// </summary>
	public void RequestCashShopEvent()
	{
		Dictionary<string, object> OnePlusOne = new Dictionary<string, object>();
		OnePlusOne.Add("User_ID",DataManager.Instance.user_idx);
		OnePlusOne.Add("Ver",DataManager.Instance.nAppVersion);
		
		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add("GetOnePlusOneEventInfo",OnePlusOne);
		
		Network.Instance.requestServer(dicData,ResultCashShopEvent);
	}
	
	private void ResultCashShopEvent(Dictionary<string, object> jsonIn)
	{
		GameObject ui = GameObject.Find("UI");
		GameObject cashShopEvent = null;
		
		// includeInactive true lets AllPanel_AddCash be found even while it is hidden.
		Transform[] Transform = ui.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in Transform)
		{
			if(child.name == "AllPanel_AddCash")
			{
				cashShopEvent = child.gameObject;
				break;
			}
		}
		
		if (jsonIn.ContainsKey("GetOnePlusOneEventInfo"))
		{
			Dictionary<string, object> subValue = (Dictionary<string, object>)jsonIn["GetOnePlusOneEventInfo"];
			
			cashShopEvent.GetComponent<ui_allpanel_chargeShop>().SetShopEvent(subValue);

		}else{
			
			Debug.LogError("GetOnePlusOneEventInfo - GetOnePlusOneEventInfo is none");
		}	
	}

	public void RequestSetTutorial()
	{
		Dictionary<string, object> Info = new Dictionary<string, object>();
		Info.Add("User_ID", DataManager.Instance.user_idx);
		
		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add("UpdateTutorial",Info);
		
		Network.Instance.requestServer(dicData,ResultSetTutorial);
	}
	
	/// <summary>
	/// A Tutorial_State of 1 turns the tutorial on: it sets isActivaeTutorial and sends Init to
	/// ActiveTutorial under SceneManager/UI/Panel_Event. Other values are only stored in User_Info.
	/// </summary>
	private void ResultSetTutorial(Dictionary<string, object> jsonIn)
	{
		if (jsonIn.ContainsKey("UpdateTutorial"))
		{
			Dictionary<string, object> subValue = (Dictionary<string, object>)jsonIn["UpdateTutorial"];
			if(subValue.ContainsKey("Tutorial_State"))
			{
				DataManager.Instance.User_Info.Tutorial_State = int.Parse(subValue["Tutorial_State"].ToString());
				if(DataManager.Instance.User_Info.Tutorial_State == 1){
					DataManager.Instance.isActivaeTutorial = true;
					Transform parent = GameObject.Find("SceneManager/UI/Panel_Event").transform;
					Transform child = parent.FindChild("ActiveTutorial");
					child.SendMessage("Init");				
				}
			}else if (subValue.ContainsKey("Error")){
				
				Debug.LogError("ResultSetTutorial - Error!!!!");
			}else{
				
				Debug.LogError("ResultSetTutorial - Tutorial_State is none");
			}
		}else{
			
			Debug.LogError("ResultSetTutorial - UpdateTutorial is none");
		}	
	}
}
