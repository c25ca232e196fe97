/*
 * Runs the town scene as a scene-wide singleton component. At Start it picks the store mode from
 * DataManager's app version. StartGameRun then builds the town from DataManager's inventory lists:
 * buildings and decorations, bell tower, gift box, experience table, map extensions, and the
 * real-recipe and quest widgets. It also removes buildings placed beyond their install limit and
 * credits their buy cash back. Each LateUpdate it walks the owned buildings, changing their state
 * codes and sending messages to objects tagged with their Build_ID as stored times pass. It also
 * starts the disaster request once and keeps a 60-second OTP check going. On focus regain, a long
 * absence restarts the game and a medium one checks the OTP, and an OTP error freezes time and
 * quits after a message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Pairs a GameObject with its position in GameManager.ObjIndex; AddObject sets index to the list
/// count before adding, so index equals list position as long as entries are only appended.
/// </summary>
public class ObjectIndex{
	public int index = 0;
	public GameObject obj;
}

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Cached instance. It is filled only by Instance(), so isNull stays true until something calls
	/// Instance(), even if a GameManager already exists in the scene.
	/// </summary>
	private static GameManager			s_data = null;
	public  static bool 				isNull {
		get{
			if (s_data == null) 
				return true;
			return false;
		}
	}
	/// <summary>
	/// Returns the cached instance, otherwise the first GameManager found in the scene, otherwise a
	/// newly created "GameManager" object. The result is never null, but a created one has none of
	/// its inspector references assigned.
	/// </summary>
	public  static GameManager Instance()
	{
		if ( s_data == null )
			s_data = (GameManager)FindObjectOfType(typeof(GameManager));
		if ( s_data == null )
		{
			GameObject go = new GameObject("GameManager");
			s_data = go.AddComponent(typeof(GameManager)) as GameManager;
		}
		return s_data;
	}
	
	public InAppType						AppStoreMode;
	
	public SceneManager						_SceneMgr;
	public CtrlCamera						_CameraCtrl;
	public CtrlUnit							_UnitCtrl;
	public CtrlBuilding						_BuildingCtrl;
	public CtrlZone							_ZoneCtrl;
	
	public CastleMovedZone					_castle;
	private GameObject						_bellTower;
	public GameObject						stEventGarsalioMan;
	public GameObject						stEventToggle;
	public UnityEngine.UI.Toggle 			eventToggle;

	[HideInInspector] 
	public SceneType						_NowSceneType		= SceneType.Town;
	[HideInInspector] 
	public SceneUI							_NowSceneUI			= SceneUI.Town_Default;
	
	[HideInInspector] 
	public Vector2							GridSize			= Vector2.zero;		/// map x/y
	public UserInfo							user 				= new UserInfo();

	/// <summary>
	/// Counts Escape presses. The first press sets it to 1 and schedules ApplicationQuitCheck one
	/// second later to reset it to 0, so a second press inside that second quits the app.
	/// </summary>
	private int								nApplicationQuitCheckCount	= 0;
	
	private List<ObjectIndex>				ObjIndex			= new List<ObjectIndex>();
	
	/// <summary>
	/// At most one of these three is expected to be set; CheckGameObjectSelect cancels the first
	/// non-null one in the order building, crop field, decoration.
	/// </summary>
	public BuildActive						isObjectSelectMoved	= null;
	public CropActive						isCropFieldSelectMoved = null;
	public Deco_Obj							isDecoObjectSelectMoved = null;
	
	public GameModeInfo						GameMode			= GameModeInfo.IDLE;

	[HideInInspector]
	public bool								isBuyFros			=	false;
	[HideInInspector]
	public bool 							isArrangeFros		=	false;
	/// <summary>
	/// Gate for the periodic OTP check. LateUpdate starts OTPCheck only while this is true,
	/// OTPCheck clears it at once, and only an OnCheckOTP response holding "Return" sets it again.
	/// Any other response leaves it false, which stops further periodic checks.
	/// </summary>
	private bool 							isCheckOTP			=	true;

	[HideInInspector]
	public CallWonkimanType					CallType			= CallWonkimanType.Pay;

	public GameObject						AllPrefabs;
	[HideInInspector]
	public DateTime 						TodayDate = new DateTime();
	[HideInInspector]
	public string							Gift_Deco_ID		= string.Empty;
	[HideInInspector]
	public string							Gift_SlotNo			= string.Empty;
	/// <summary>
	/// Compared numerically with User_Info.Map_Open_Index in MapExtraEnable; the next expansion
	/// panel is offered only while the opened index is below this value.
	/// </summary>
	public string							LimitedMapExpand	= "100009012";
	/// <summary>
	/// Indexed by the expansion count read from Map_Open_Index, so its length must exceed that
	/// count whenever a further expansion can be offered.
	/// </summary>
	public MapExta[] 						exta;

	[HideInInspector]
	public int								nUiFarmmerCategory	= 1;			// 0 에서 변경

	public GameObject						stRealIcon;
	public GameObject						stTempQuestBoardUI;
	public GameObject						stTempQuestObjectTree;
	public GameObject						stTempQuestMenuIconLock;

	/// <summary>
	/// Server-time ticks saved when focus is lost. A value of 0 means focus was never lost, so the
	/// first focus gain is ignored. It is not reset after a regain.
	/// </summary>
	long 									nFocusOut		= 0;

	/// <summary>
	/// Time away is measured with server time in ticks (10,000,000 per second). Away for 600 s or
	/// more requests a restart unless the cash-charge screen is open. Away for 5 s up to under 600
	/// s sends an immediate Check_OTP with the same payload as OTPCheck. Under 5 s does nothing.
	/// Example: 120 s away gives 1,200,000,000 ticks, which falls in the OTP-check band.
	/// </summary>
	private void OnApplicationFocus (bool focusStatus)
	{
		// Unity PC client return.
		if (Application.isEditor) return;

		if( focusStatus == false )
		{
			nFocusOut = ServerInfo.GetNow().Ticks;
		}
		else
		{
			if( nFocusOut == 0 ) return;
			long nFocusIn = ServerInfo.GetNow().Ticks - nFocusOut;

			if( nFocusIn >= 600 * TimeSpan.TicksPerSecond )			// 600초 이상일 때
			{
				if( SceneManager.Instance().GetNowGUI() != SceneUI.Town_Charge_Cash )
					NetworkManager.Instance().SetRestart();
			}
			else if( nFocusIn < 600 * TimeSpan.TicksPerSecond && nFocusIn >= 5 * TimeSpan.TicksPerSecond )			// 5초 ~ 600초일 때
			{
				Dictionary<string, object> OTPCheck = new Dictionary<string, object>();
				OTPCheck.Add("User_ID", DataManager.Instance.user_idx);
				OTPCheck.Add("OTP", DataManager.Instance.user_otp);
				OTPCheck.Add("Game_no", 1);
				// This request does not clear isCheckOTP, so it can overlap a pending OTPCheck
				// coroutine; OnCheckOTP handles both.
				dt.RequestServer("Check_OTP", OTPCheck, OnCheckOTP );
			}
		}
	}

	void Awake()
	{
		// GameObject.Find only finds active objects, so the bell tower must be active when Awake
		// runs; StartGameRun and InitBellTowerPos rely on this reference.
		_bellTower = GameObject.Find("SceneManager/Scene_Town/GameObjects/Builds/Tower_Bell");

		// The registration failure and success events only show a toast, the latter with the
		// registration id.
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_failed", OnRegFailed);
		// 이렇게 해주면  addEventListener의 OnRegFailed가 실행이 됩니다.
		
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", OnRegstred);
		// 이렇게 해주면  addEventListener의 OnRegstred가 실행이 됩니다.
	}
	
	#region REGISTER_EVENTS
	public void OnRegFailed() {
		SimpleSystemUI.ShowToastNotification("GCM Registration failed");
	}
	
	
	public void OnRegstred() {
		
		SimpleSystemUI.ShowToastNotification(SA_Singleton<GoogleCloudMessageService>.instance.registrationId);
		
	}
    #endregion
    
	// Use this for initialization
	void Start () {
		// Note : 앱 스토어를 인식한다.

		if(DataManager.Instance.nAppVersion >= 2048)
			AppStoreMode = InAppType.naver;
		else if(DataManager.Instance.nAppVersion == 30)
			AppStoreMode = InAppType.chinapay;
		else
			AppStoreMode = InAppType.google;

		// By this line AppStoreMode is chosen: version 2048 and above gives naver, exactly 30
		// gives chinapay, anything else gives google (for example 31 gives google). The inventory
		// drop mode preference is then forced back to 0 and saved on every launch.
		PlayerPrefs.SetInt("ppInvenDropMode", 0);
		PlayerPrefs.Save();

		StartGameRun();
	}

	private void OnApplicationQuit()
	{
	}

	public bool isRealEvent()
	{
		return stRealIcon.activeSelf;
	}

	/// <summary>
	/// With no user_idx it loads the networkCheck level and skips town construction. The
	/// real-recipe, quest, isGameRun and buff steps after the else still run in both cases.
	/// </summary>
	public void StartGameRun()
	{
		if( DataManager.Instance.user_idx == string.Empty)
		{
			print("DataManager.Instance.user_idx == string.Empty");
			Application.LoadLevel("networkCheck");
		}
		else
		{
			if(AllPrefabs != null) AllPrefabs.SetActive(false);

			// 시즌 정보 받아오기
			NetworkManager.Instance().RequestSeason(true);

			// The keyIndex writes between the steps below record a value in slots 1 through 7 as
			// each stage of this method finishes.
			DataManager.Instance.SetKeyIndex(8);

			int nCount;
			nCount = DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;

			for(int i=0; i<nCount; ++i)
				_BuildingCtrl.LoadBuildInit(DataManager.Instance.List_Tbl_User_Inven_Build_Info[i]);

			DataManager.Instance.keyIndex[1] = 10;

			nCount = DataManager.Instance.List_Tbl_User_Inven_Deco_Info.Count;
			
			for(int i=0; i<nCount; ++i)
				_BuildingCtrl.LoadDecoInit(DataManager.Instance.List_Tbl_User_Inven_Deco_Info[i]);
			
			// A stored position shows the bell tower and passes the position to its Init. Without
			// one it is hidden and isBellTowerInit is set directly.
			if( DataManager.Instance.User_Info.BellTowerPosition != string.Empty )
			{
				_bellTower.SetActive(true);
				_bellTower.SendMessage("Init", DataManager.Instance.User_Info.BellTowerPosition );
			}
			else
			{
				_bellTower.SetActive(false);
				DataManager.Instance.isBellTowerInit = true;
			}

			DataManager.Instance.keyIndex[2] = 20;

			if(DataManager.Instance.User_Info.GarsalioBox != 0)
				stEventGarsalioMan.SendMessage("SetGiftBox");

			DataManager.Instance.keyIndex[3] = 10;

			SetExpTable ();

			// Groups owned buildings by Build_ID. The first slot of an id is added and later ones
			// are inserted at the front. Example: slots 3, 5, 9 of one id give [3], then [5,3],
			// then [9,5,3], so excess removal below takes the later-listed slots first.
			List<BuildCountError> builds = new List<BuildCountError>();

			DataManager.Instance.keyIndex[4] = 20;

			for(int i=0; i<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; ++i)
			{
				bool 					exist = false;
				int						co = 0;

				for(int j=0; j<builds.Count; ++j)
				{
					if(builds[j].id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID)
					{
						exist = true;
						co = j;
					}
				}

				if(!exist)
				{
					BuildCountError 	ber = new BuildCountError();
					ber.id = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID;
					ber.slotNos.Clear();
					ber.slotNos.Add(DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo);
					builds.Add(ber);
				}
				else
				{
					builds[co].slotNos.Insert(0, DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo);
				}
			}
			
			long					buildRefundCash = 0;

			DataManager.Instance.keyIndex[5] = 10;

			for(int i=0; i<builds.Count; ++i)
			{
				// Finds the install limit for this id. If the id is absent from the base table,
				// Build_Max_Install_Count keeps whatever BuildCountError initializes it to.
				for(int j=0; j<DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++j)
				{
					if(builds[i].id == DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_ID)
					{
						builds[i].Build_Max_Install_Count = DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_Max_Install_Count;
						break;
					}
				}

				// Example: limit 2 with slots [9,5,3] gives count 1. Slot 9 is sent as
				// ErrorDeleteObj to every object tagged with that id. The refund is Build_Buy_Cash
				// parsed as a long times 1. Build_ID doubles as a Unity tag here, so it must be a
				// defined tag.
				if(builds[i].slotNos.Count > builds[i].Build_Max_Install_Count )
				{
					int					count = builds[i].slotNos.Count - builds[i].Build_Max_Install_Count;
					
					GameObject[] 		gos = GameObject.FindGameObjectsWithTag(builds[i].id );
					
					for(int j=0; j<gos.Length; ++j)
					{
						for(int k=0; k<count; ++k)
						{
							gos[j].SendMessage("ErrorDeleteObj", builds[i].slotNos[k] );
						}
					}

					for(int j=0; j<DataManager.Instance.db_Tbl_Base_Build_Info.Length; ++j)
					{
						if(builds[i].id == DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_ID)
						{
							long		fDebiCash = long.Parse(DataManager.Instance.db_Tbl_Base_Build_Info[j].Build_Buy_Cash);
							builds[i].reCash = fDebiCash * count;
							break;
						}
					}
				}
				// Ids within their limit add whatever reCash BuildCountError starts with.
				buildRefundCash += builds[i].reCash;
			}

			DataManager.Instance.keyIndex[6] = 10;
			
			if(buildRefundCash > 0)
			{
				// Cash is held as a string, so the refund is parsed, added and written back. Only
				// the local copy changes here.
				long					cash = long.Parse(DataManager.Instance.User_Info.Cash);
				cash += buildRefundCash;
				DataManager.Instance.User_Info.Cash = cash.ToString();
			}

			// isBosang decides whether the compensation screen or the start notice opens first.
			if(DataManager.Instance.isBosang)
				_SceneMgr.DrawCompensation();
			else 
				_SceneMgr.DrawStartNotice();

			MapExtraEnable();

			DataManager.Instance.keyIndex[7] = 20;
		}

		// The real-recipe icon is hidden unless LanguageType is 1 and the recipe table is non-null
		// and non-empty. Otherwise an entry counts as live when start ≤ now < end, or when end ≤
		// now < end-timer. When no entry is live the icon keeps its current active state.
		if(DataManager.Instance.LanguageType != 1 || (DataManager.Instance.Dict_Base_Real_Recipe_Info != null && DataManager.Instance.Dict_Base_Real_Recipe_Info.Count == 0))
		{
			stRealIcon.SetActive(false);
		}
		else if(DataManager.Instance.Dict_Base_Real_Recipe_Info != null)
		{
			int						nRealCount		= 0;
			// Times are compared as yyyyMMddHHmm numbers, whose digit order keeps numeric and
			// chronological order the same.
			long					nNow			= long.Parse(ServerInfo.GetNow("yyyyMMddHHmm"));

			foreach (KeyValuePair<string, object> node in DataManager.Instance.Dict_Base_Real_Recipe_Info)
			{
				Dictionary<string, object>	rows	= (Dictionary<string, object>)node.Value;
				long				nStart			= long.Parse(DataManager.Instance.GetDictString(rows, "RealRecipe_Start_Date"));
				long				nEnd			= long.Parse(DataManager.Instance.GetDictString(rows, "RealRecipe_End_Date"));
				long				nTimer			= long.Parse(DataManager.Instance.GetDictString(rows, "RealRecipe_End_Timer"));

				if(nNow >= nStart && nNow < nEnd)
					++nRealCount;
				else if(nNow >= nStart && nNow >= nEnd && nNow < nTimer)
					++nRealCount;
				else
					print("S/N/E/T :" + nStart.ToString() + "/" + nNow.ToString() + "/" + nEnd.ToString() + "/" + nTimer.ToString());
			}

			if(nRealCount > 0)
				stRealIcon.SetActive(true);
		}
		else
		{
			stRealIcon.SetActive(false);
		}

		// The quest flag chooses between the quest board and the locked tree and menu icon.
		if(DataManager.Instance.isQuestFlag())
		{
			stTempQuestBoardUI.SetActive(true);
			stTempQuestObjectTree.SetActive(false);
			stTempQuestMenuIconLock.SetActive(false);
		}
		else
		{
			stTempQuestBoardUI.SetActive(false);
			stTempQuestObjectTree.SetActive(true);
			stTempQuestMenuIconLock.SetActive(true);
		}

		// isGameRun is set once, and only for a user with a non-zero level. LateUpdate's OTP and
		// disaster logic wait for it, and TodayDate records when it was set.
		if(!DataManager.Instance.isGameRun && DataManager.Instance.User_Info.Level != 0)
		{
			TodayDate = ServerInfo.GetNow();
			DataManager.Instance.isGameRun = true;
		}

		ui_default.Instance.InitBuffOn();
	}

	/// <summary>
	/// Invoked one second after the first Escape press so that the next press asks again instead of
	/// quitting.
	/// </summary>
	void ApplicationQuitCheck()
	{
		nApplicationQuitCheckCount = 0;
	}
	
	/// <summary>
	/// Reads the "Timer_Disaster" rows, expected to be keyed Row0, Row1 and so on in order. Each
	/// matching row updates the disaster state and work time of the owned building with that slot
	/// and is appended to DataManager.disasters. StartJehai runs at the end even if no row arrived.
	/// </summary>
	public void res_Timer_DisasterFinish(Dictionary<string, object> jsonIn)
	{
		foreach (KeyValuePair<string, object> node in jsonIn)
		{
			if( node.Key.CompareTo("Timer_Disaster") == 0 )
			{
				Debug.Log("재해 발생정보 받음");
				Dictionary<string, object> o_Row = (Dictionary<string, object>)node.Value;
				int nCount = 0;
		
				foreach (KeyValuePair<string, object> node1 in o_Row)
				{
					// The counter advances on every key, so an out-of-order key is logged as an
					// error and does not shift later matches.
					if( node1.Key.CompareTo("Row" + nCount.ToString()) == 0 )
					{
						Dictionary<string, object> rows = (Dictionary<string, object>)node1.Value;
						
						DisasterBuildInfo dbi = new DisasterBuildInfo();
						
						dbi.build_SlotNo = DataManager.Instance.GetDictInt(rows, "SlotNo");
						dbi.disaster_id = DataManager.Instance.GetDictInt(rows, "Build_Disaster_State").ToString();	// 재해 id
						
						int nBuildListCount = 0;
						nBuildListCount = DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;
						
						// Only the first building with the slot is updated. The disaster entry is
						// added even if no building matches.
						for(int i=0; i<nBuildListCount; ++i)
						{
							if(dbi.build_SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
							{
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Disaster_State = dbi.disaster_id;
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Work_Time = DataManager.Instance.GetDictInt(rows, "Build_Work_Time").ToString();
								break;
							}
						}
						
						DataManager.Instance.disasters.Add (dbi);
					}
					else
					{
						Debug.LogError("Timer_Disaster count : " + nCount);
						Debug.Log("재해 발생되지 않음!");
					}
					
					++nCount;
				}
			}
			else
			{
				Debug.Log("서버로부터 재해 정보를 받지 못함!");
			}
		}

		ui_default.Instance.StartJehai();
	}

	void LateUpdate () {
		// F9 re-initializes TownUI[1] with 2 when it is open, then shows a fixed message box.
		if(Input.GetKeyUp(KeyCode.F9))
		{
			if(SceneManager.Instance().TownUI[1].activeSelf)
 				SceneManager.Instance().TownUI[1].SendMessage("Init",2);
			
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000180"), string.Empty, null);
		}

		if(DataManager.Instance.isGameRun && isCheckOTP)
			StartCoroutine(OTPCheck());

		// isDisasterStart is set before the request, so the request is sent once after
		// StartDisaster passes instead of every frame.
		if(DataManager.Instance.user_idx != string.Empty && DataManager.Instance.isGameRun && !DataManager.Instance.isDisasterStart)
		{
			if(DataManager.Instance.StartDisaster.Ticks <= ServerInfo.GetNow().Ticks)
			{
				DataManager.Instance.isDisasterStart = true;
				dt.RequestServer(new dt_Timer_Disaster(DataManager.Instance.user_idx), res_Timer_DisasterFinish);
			}
		}

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(nApplicationQuitCheckCount < 1)
			{
				nApplicationQuitCheckCount++;
				Invoke("ApplicationQuitCheck", 1.0f);

				// The reminder toast appears only outside the editor, but the double-press timing
				// applies everywhere.
				if( !Application.isEditor )
				{
					string					strMsg = DataManager.Instance.GetLangString("200000294");
					SimpleSystemUI.ShowToastNotification(strMsg);
				}
			}
			else
			{
				Application.Quit();
			}
		}
		
		// Every frame each owned building's state codes advance from stored yyyyMMddHHmmss times
		// compared as numbers. Objects are looked up by tag per building per frame.
		for(int i=0; i<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; ++i)
		{
			Tbl_User_Inven_Build_Info 	build = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
			GameObject[] 				gos = GameObject.FindGameObjectsWithTag(build.Build_ID);
			
			// State 1 with an empty or passed end date finishes. Types 2 and 7 move to -1, and
			// other types move to 2 with both dates cleared. CompletionBuild with the slot is sent
			// either way.
			if(build.Build_State == 1)
			{
				if(build.Build_End_Date == string.Empty || long.Parse(ServerInfo.GetNow().ToString("yyyyMMddHHmmss")) >= long.Parse(build.Build_End_Date))
				{
					if(build.Build_Type == 2 || build.Build_Type == 7)
						build.Build_State = -1;		// 마켓인 경우 사라지도록 수정
					else
					{
						build.Build_State = 2;
						build.Build_Start_Date = string.Empty;
						build.Build_End_Date = string.Empty;
					}
										
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("CompletionBuild", build.SlotNo);
					}
				}
			}
			
			// Type 1 producing buildings pick a phase from now. Between start (exclusive) and mid
			// sends WorkCrop1 and sets 1, up to end sends WorkCrop2 and sets 3, and after end
			// sends WorkCrop4 and sets 4. The message repeats every frame while the phase holds,
			// and nothing happens at or before start. IndexOf(":") != 0 also holds when the mid
			// date has no colon.
			if(build.Build_Type == 1 && build.Build_State == 2 && build.Build_Produce_State != 0 && build.Build_Mid_Date.IndexOf(":") != 0)
			{
				// An empty end date is replaced by the mid date, so the last two phases collapse
				// into the step past mid.
				if(build.Build_End_Date == string.Empty && build.Build_Mid_Date != string.Empty)
				{
					build.Build_End_Date = build.Build_Mid_Date;
				}
				long 					nNow = long.Parse(ServerInfo.GetNow().ToString("yyyyMMddHHmmss"));
				long 					nStart = long.Parse(build.Build_Start_Date);
				long 					nMid = long.Parse(build.Build_Mid_Date);
				long 					nEnd = long.Parse(build.Build_End_Date);
				
				if(nNow > nStart && nNow <= nMid)
				{
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("WorkCrop1", build.SlotNo);
					}
					
					build.Build_Produce_State = 1;
				}
				else if(nNow > nMid && nNow <= nEnd)
				{
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("WorkCrop2", build.SlotNo);
					}

					build.Build_Produce_State = 3;
				}
				else if(nNow > nEnd)
				{
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("WorkCrop4", build.SlotNo);
					}

					build.Build_Produce_State = 4;
				}
			}
			
			// Types 2 and 7 step through produce states 1→2 (SetStartWork), 2→3 once the end
			// passes (CompletionWork), and 4→5 (SetProcessDisplay). Each step returns from
			// LateUpdate, so later buildings, the scene sync and the mark timer wait for the next
			// frame, allowing at most one such step per frame.
			if(build.Build_Type == 2 || build.Build_Type == 7)
			{
				if(build.Build_State == 2 && build.Build_Produce_State == 1) // Stock 상태
				{
					build.Build_Produce_State = 2;
					
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("SetStartWork", build.SlotNo);
					}
					return;
				}
				else if(build.Build_State == 2 && build.Build_Produce_State == 2)
				{
					if(build.Build_End_Date == string.Empty || long.Parse(ServerInfo.GetNow().ToString("yyyyMMddHHmmss")) >= long.Parse(build.Build_End_Date))
					{
						build.Build_Produce_State = 3;
						
						for(int j=0; j<gos.Length; ++j)
						{
							// The payload is slot, produce id and count joined by colons; for
							// example slot 4, id "A", count 3 gives "4:A:3".
							string				efcoNPRO = build.SlotNo.ToString() + ":" + build.Build_Produce_ID + ":" + build.Build_Produce_Count.ToString();
							gos[j].SendMessage("CompletionWork", efcoNPRO);
						}

						return;
					}
				}
				else if(build.Build_State == 2 && build.Build_Produce_State == 4)
				{
					build.Build_Produce_State = 5;
					
					for(int j=0; j<gos.Length; ++j)
					{
						gos[j].SendMessage("SetProcessDisplay", build.SlotNo);
					}
					return;
				}
			}
			
			// Stores the possibly changed entry back at index i; the returning branches above
			// leave before reaching this line.
			DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = build;
		}
		
		if(_NowSceneType != SceneManager.Instance().GetNowScene())
			_NowSceneType = SceneManager.Instance().GetNowScene();
		
		if(_NowSceneUI != SceneManager.Instance().GetNowGUI())
			_NowSceneUI = SceneManager.Instance().GetNowGUI();

		// Calls NewMarkCheck once the accumulated frame time passes 10 seconds, then restarts the
		// count from zero, dropping any overshoot.
		newMarkCheckTime += Time.deltaTime;
		if(newMarkCheckTime > 10.0f){
			newMarkCheckTime = 0.0f;
			NewMarkCheck ();
		}
	}
	
	public void SetGridData()
	{
		_ZoneCtrl.CreateGridData(GridSize);
	}
	
	public int GetGridsCount()
	{
		return _ZoneCtrl.GetGridsCount();
	}
	
	public void DeleteGridData()
	{
		_ZoneCtrl.DeleteGridData();
	}

	/// <summary>
	/// ProsType.None places an empty object on the grid cell instead of a prop.
	/// </summary>
	public void CreateMainPros(ProsType prostype, BlockType block, int gridIndex)
	{
		if(prostype == ProsType.None){
			_UnitCtrl.CreateEmptyObject(block, gridIndex);
		}
		else
			_UnitCtrl.CreatePros(prostype, block, gridIndex);
	}
	/// <summary>
	/// Builds cumulative experience bands where each level's min is the previous max and its max
	/// adds that level's Exp_Count. Example: counts 100, 150, 200 give [0,100], [100,250],
	/// [250,450]. An empty base table returns before the profile UI refresh.
	/// </summary>
	public void SetExpTable()
	{
		if(DataManager.Instance.db_Tbl_Base_LevelUp_Info.Length == 0)
		{
			return;
		}
		
		DataManager.Instance.Tbl_Exp = new ExpInfo[DataManager.Instance.db_Tbl_Base_LevelUp_Info.Length];
		
		for(int i=0; i<DataManager.Instance.Tbl_Exp.Length; ++i)
		{
			DataManager.Instance.Tbl_Exp[i] = new ExpInfo();
		}
		
		DataManager.Instance.Tbl_Exp[0].lev = DataManager.Instance.db_Tbl_Base_LevelUp_Info[0].Level_Count;
		DataManager.Instance.Tbl_Exp[0].max = DataManager.Instance.db_Tbl_Base_LevelUp_Info[0].Exp_Count;
		DataManager.Instance.Tbl_Exp[0].min = 0;
		
		for(int i=1; i<DataManager.Instance.Tbl_Exp.Length; ++i)
		{
			DataManager.Instance.Tbl_Exp[i].lev = DataManager.Instance.db_Tbl_Base_LevelUp_Info[i].Level_Count;
			DataManager.Instance.Tbl_Exp[i].max = DataManager.Instance.db_Tbl_Base_LevelUp_Info[i].Exp_Count + DataManager.Instance.Tbl_Exp[i-1].max;
			DataManager.Instance.Tbl_Exp[i].min = DataManager.Instance.Tbl_Exp[i-1].max;
		}
		
		ui_profile.Instance().SetLevel(DataManager.Instance.User_Info.Level);
		ui_profile.Instance().SetProfileInfo();
	}
	
	/// <summary>
	/// Both overloads replace user with a new object, so fields they do not set (meet in the
	/// second) go back to defaults.
	/// </summary>
	public void SetUserInfo(string _name, int _lev, int _exp, int _meet, int _money, int _mushroom)
	{
		user = new UserInfo();
		user.name = _name;
		user.lev =  _lev;
		user.exp = _exp;
		user.meet = _meet;
		user.money = _money;
		user.mushroom = _mushroom;
	}
	
	public void SetUserInfo(Tbl_Account_Info userInfo)
	{
		user = new UserInfo();
		user.name = userInfo.NickName;
		user.lev  = userInfo.Level;
		// Exp, Coin and Cash are strings on the account record and are parsed with int.Parse,
		// which throws on non-numeric text or values beyond int range.
		user.exp  = int.Parse( userInfo.Exp );
		user.money = int.Parse( userInfo.Coin );
		user.mushroom = int.Parse( userInfo.Cash );
	}
	
	/// <summary>
	/// Returns the new entry's position, which GetObjIndex accepts; out-of-range positions there
	/// return null.
	/// </summary>
	public int AddObject( GameObject _obj ){
		ObjectIndex		data;
		data = new ObjectIndex();
		data.obj = _obj;
		data.index = ObjIndex.Count;
		ObjIndex.Add( data );
		return		ObjIndex.Count - 1;
	}
	
	public GameObject GetObjIndex( int idx ){
		if( idx < 0 || idx >= ObjIndex.Count)
			return null;
		
		return ObjIndex[idx].obj;
	}

	public GameManager()
	{
		
	}

	/// <summary>
	/// These setters only store the selected crop, factory or festival building in the public
	/// fields below for other code to read.
	/// </summary>
	public void SetCropInfo(string build_id, int build_no, int build_status)
	{
		crop_no = build_no;
		crop_id = build_id;
		crop_status = build_status;
	}
	
	public void SetFectoryInfo(int slot, string build_id)
	{
		fty_no = slot;
		fty_id = build_id;
	}
	
	[HideInInspector]
	public string crop_id;
	[HideInInspector]
	public int crop_no;
	[HideInInspector]
	public int crop_status;
	[HideInInspector]
	public int fty_no;			// Building No
	[HideInInspector]
	public string fty_id;
	[HideInInspector]
	public int fest_slotNo;
	[HideInInspector]
	public string fest_id = string.Empty;
	
	public void SetFestBuildInfo(string build_id, int slot_no)
	{
		fest_id = build_id;
		fest_slotNo = slot_no;
	}

	/// <summary>
	/// Clears isCheckOTP first so that LateUpdate does not start a second coroutine next frame.
	/// WaitForSeconds uses scaled time, so the wait stalls while timeScale is 0.
	/// </summary>
	IEnumerator OTPCheck()
	{
		isCheckOTP = false;
		yield return new WaitForSeconds(60.0f);

		Dictionary<string, object>	value = new Dictionary<string, object>();
		value.Add ("User_ID", DataManager.Instance.user_idx);
		value.Add ("OTP", DataManager.Instance.user_otp);
		value.Add("Game_no", 1);
		dt.RequestServer("Check_OTP", value, OnCheckOTP );
	}

	/// <summary>
	/// Time accumulated since the last NewMarkCheck call, in seconds.
	/// </summary>
	float							newMarkCheckTime = 0.0f;
	void NewMarkCheck()
	{
	}

	/// <summary>
	/// Logs the response. When a "Check_OTP" key is present, every value is cast to a dictionary.
	/// "Return" re-arms the periodic check. "Error" freezes time and shows a message whose close
	/// handler quits: error "0" uses a fixed text, and any other code is used as the language key.
	/// </summary>
	public void OnCheckOTP( Dictionary<string, object> jsonIn )
	{
		print(JsonMapper.ToJson(jsonIn));

		if(jsonIn.ContainsKey("Check_OTP"))
		{
			foreach (KeyValuePair<string, object> node in jsonIn){
				Dictionary<string, object> returnData = (Dictionary<string, object>)node.Value;

				if(returnData.ContainsKey("Return"))
				{
					// 다시 true로 돌아가면 60초에 단 한 번만 통신 가능
					isCheckOTP = true;
					return;
				}
				else if(returnData.ContainsKey("Error"))
				{

					// Setting timeScale to 0 stops scaled-time timers and coroutine waits while
					// the error message is shown.
					Time.timeScale = 0.0f;

					SystemMessage sysMsg = null;

					if(returnData["Error"].ToString() == "0")
					{
						sysMsg = SystemMessage.Create(string.Empty, DataManager.Instance.GetLangString("200000162"), DataManager.Instance.GetLangString("200000006"));
					}
					else
					{
						sysMsg = SystemMessage.Create(string.Empty, DataManager.Instance.GetLangString(returnData["Error"].ToString()), DataManager.Instance.GetLangString("200000006"));
					}

					sysMsg.AddOnCompleteHandler(OnOTPError);
					return;

				}
			}
		}
	}

	private void OnOTPError()
	{
		Application.Quit();
	}

	/// <summary>
	/// Shows the bell tower and asks it to reset its position.
	/// </summary>
	public void InitBellTowerPos()
	{
		_bellTower.SetActive(true);
		_bellTower.SendMessage("OnInitPos");
	}

	/// <summary>
	/// Type 1 opens the gift box, type 2 the monster with value, and any other type the ad timer
	/// with value.
	/// </summary>
	public void Event_GarsalioMan_Call(int nEventType, object value)		// 1 : 선물상자, 2 : 괴물몬스터, 3 : 광고보상
	{
		stEventGarsalioMan.SetActive(true);

		if(nEventType == 1)
		{
			// 선물상자인 경우
			stEventGarsalioMan.SendMessage("Init_GiftBox");
		}
		else if(nEventType == 2)
		{
			// 몬스터인 경우
			stEventGarsalioMan.SendMessage("Init_Monster", value);
		}
		else
		{
			// 광고인 경우
			stEventGarsalioMan.SendMessage("Init_AdverTime", value);			// value 가 ad time이 들어와야 함
		}
	}

	public void End_Event_GarsalioMan()
	{
		stEventGarsalioMan.SendMessage("Exit_GarsalioMan");
	}

	public void Event_SetThrowBox()
	{
		stEventGarsalioMan.SendMessage("SetThrowBox");
	}

	/// <summary>
	/// Pulls end dates earlier by decreaseSecond. Type 1 producing buildings also clamp the mid
	/// date so it never exceeds the new end, and type 2 buildings in produce state 2 shift only the
	/// end. ParseExact and AddSeconds handle clock rollover, for example 120030 minus 60 s becomes
	/// 115930. LateUpdate picks up the new times next frame.
	/// </summary>
	public void AllProduceTimeDecrease(int decreaseSecond)
	{
		for(int i=0; i<DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; ++i)
		{
			Tbl_User_Inven_Build_Info 	build = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
			GameObject[] 				gos = GameObject.FindGameObjectsWithTag(build.Build_ID);

			if(build.Build_Type == 1)
			{
				if(build.Build_State == 2 && build.Build_Produce_State != 0)
				{
					DateTime		dtEnd = DateTime.ParseExact(build.Build_End_Date, "yyyyMMddHHmmss", null);
					dtEnd = dtEnd.AddSeconds(-decreaseSecond);
					long			nEnd = long.Parse(dtEnd.ToString("yyyyMMddHHmmss"));
					long			nMid = long.Parse(build.Build_Mid_Date);

					build.Build_End_Date = nEnd.ToString();

					if(nEnd < nMid)
					{
						nMid = nEnd;
						build.Build_Mid_Date = nMid.ToString();
					}
				}
			}
			else if(build.Build_Type == 2)
			{
				if(build.Build_State == 2 && build.Build_Produce_State == 2)
				{
					DateTime		dtEnd = DateTime.ParseExact(build.Build_End_Date, "yyyyMMddHHmmss", null);
					dtEnd = dtEnd.AddSeconds(-decreaseSecond);
					long			nEnd = long.Parse(dtEnd.ToString("yyyyMMddHHmmss"));
					
					build.Build_End_Date = nEnd.ToString();
				}
			}

			DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = build;
		}
	}

	/// <summary>
	/// Resolves the tutorial flag first, then requests attendance one second later through Invoke.
	/// </summary>
	public void FInishNotice()
	{
		ReadyToActiveTutorial();
		Invoke("DelayStartAttendance", 1.0f);

	}

	public void ReadyToActiveTutorial()
	{
		// A user at tutorial state 0 is moved to 1 and the server is told. In both branches
		// isActivaeTutorial ends false.
		if( DataManager.Instance.User_Info.Tutorial_State == 0)
		{
			DataManager.Instance.User_Info.Tutorial_State = 1;
			DataManager.Instance.isActivaeTutorial = false;
			NetworkManager.Instance().RequestSetTutorial();
		}
		else
		{
			DataManager.Instance.isActivaeTutorial = false;
		}
	}

	void DelayStartAttendance()
	{
		NetworkManager.Instance().RequestAttendance();
	}

	/// <summary>
	/// The per-user preference holds "visible:yyyyMMdd". The event toggle is hidden only when
	/// visible is non-zero and the date equals today's server date; a missing, malformed or "0"
	/// value shows it unchecked. LanguageType other than 1 always hides it. A hidden toggle moves
	/// straight to the start notice, and a shown one empties the UI behind it.
	/// </summary>
	public void OnEventImage()
	{
		string					strEventImage		= PlayerPrefs.GetString("ppEventImageData" + DataManager.Instance.user_idx, string.Empty);
		
		if(strEventImage == string.Empty)
		{
			stEventToggle.SetActive(true);
			eventToggle.isOn = false;
		}
		else
		{
			char[]				seperators			= { ':' };
			string[]			cats				= strEventImage.Split(seperators);
			
			if(cats.Length != 2)
			{
				stEventToggle.SetActive(true);
				eventToggle.isOn = false;
			}
			else
			{
				// int.Parse throws if the stored first part is not a number.
				int				visibleValue		= int.Parse(cats[0]);
				
				if(visibleValue == 0)
				{
					stEventToggle.SetActive(true);
					eventToggle.isOn = false;
				}
				else if(visibleValue != 0)
				{
					string			strDateCheck		= cats[1];
					
					if(strDateCheck != ServerInfo.GetNow("yyyyMMdd"))
					{
						stEventToggle.SetActive(true);
						eventToggle.isOn = false;
					}
					else
					{
						stEventToggle.SetActive(false);
					}
				}
			}
		}

		if(DataManager.Instance.LanguageType != 1)
			stEventToggle.SetActive(false);

		if(stEventToggle.activeSelf == false)
			_SceneMgr.DrawStartNotice();
		else
			_SceneMgr.SetEmptyUI(true);
	}

	/// <summary>
	/// Saves "1:" or "0:" with today's date according to the toggle, so a checked box hides the
	/// event image until the server date changes.
	/// </summary>
	public void eventImageClose()
	{
		if(eventToggle.isOn)
		{
			PlayerPrefs.SetString("ppEventImageData" + DataManager.Instance.user_idx, "1:" + ServerInfo.GetNow("yyyyMMdd"));
		}
		else
		{
			PlayerPrefs.SetString("ppEventImageData" + DataManager.Instance.user_idx, "0:" + ServerInfo.GetNow("yyyyMMdd"));
		}
		
		PlayerPrefs.Save();
		stEventToggle.SetActive(false);
		_SceneMgr.DrawStartNotice();
	}

	/// <summary>
	/// Does nothing in IDLE. In BUILDING, MENU or MOVED it calls the matching cancel on the first
	/// selected object found.
	/// </summary>
	public void CheckGameObjectSelect()
	{
		if(GameMode != GameModeInfo.IDLE)
		{
			if(isObjectSelectMoved != null || isCropFieldSelectMoved != null || isDecoObjectSelectMoved != null)
			{
				if(GameMode == GameModeInfo.BUILDING)
				{
					if(isObjectSelectMoved != null)
						isObjectSelectMoved.BtnCreateCancel();
					else if(isCropFieldSelectMoved != null)
						isCropFieldSelectMoved.BtnCreateCancel();
					else if(isDecoObjectSelectMoved != null)
						isDecoObjectSelectMoved.BtnCreateCancel();
				}
				else if(GameMode == GameModeInfo.MENU)
				{
					if(isObjectSelectMoved != null)
						isObjectSelectMoved.BtnMenuCancel();
					else if(isCropFieldSelectMoved != null)
						isCropFieldSelectMoved.BtnMenuCancel();
					else if(isDecoObjectSelectMoved != null)
						isDecoObjectSelectMoved.BtnMenuCancel();
				}
				else if(GameMode == GameModeInfo.MOVED)
				{
					if(isObjectSelectMoved != null)
						isObjectSelectMoved.BtnMoveCancel();
					else if(isCropFieldSelectMoved != null)
						isCropFieldSelectMoved.BtnMoveCancel();
					else if(isDecoObjectSelectMoved != null)
						isDecoObjectSelectMoved.BtnMoveCancel();
				}
			}
		}
	}

	public void MapExtraEnable()
	{
		// Empty or "0" means no expansion has been bought, so nothing is enabled and no panel is
		// offered.
		if(DataManager.Instance.User_Info.Map_Open_Index == string.Empty || DataManager.Instance.User_Info.Map_Open_Index == "0")
			return;

		string						strOpenIndex		= DataManager.Instance.User_Info.Map_Open_Index;
		// 현재 가지고 있는 맵 정보 : 100009008
		int							nExtaNumber			= int.Parse(strOpenIndex.Substring(6, 3));
		
		// 가지고 있는 맵의 횟수만큼 돌면서 exta 활성화
		for(int i=0; i<nExtaNumber; ++i){
			exta[i].OnEnabledActivity();
		}
		
		// 추가 할 수 있는지 판단. 100009012 를 넘어갈 수 없으므로
		if(long.Parse(LimitedMapExpand) > long.Parse(strOpenIndex))
		{
			exta[nExtaNumber].OnPanel();
		}
	}

	/// <summary>
	/// Clears the zone of every expansion, opened or not.
	/// </summary>
	public void MapExtraUnEffect()
	{
		for(int i=0; i<exta.Length; ++i)
		{
			exta[i].OnClearZone();
		}
	}

	/// <summary>
	/// Creates the effect on every expansion, opened or not.
	/// </summary>
	public void MapExtraCreateEffect()
	{
		for(int i=0; i<exta.Length; ++i)
		{
			exta[i].OnEffectCreate();
		}
	}
}
