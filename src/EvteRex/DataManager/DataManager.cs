/*
 * Keeps the game's shared data for the whole session. A single persistent instance holds the
 * master tables, the logged-in user's records, friend replies and flags that scenes read and write
 * between loads. Awake keeps the first instance, restores the device options from PlayerPrefs and
 * builds the sprite key table from a bundled JSON file. Lookups scan the tables linearly and fall
 * back to the ID or to Resources, while the reply handlers copy any balances present into
 * User_Info and then update the UI through other managers. Fatigue, experience and level are
 * derived from User_Info and the level tables.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using LitJson;

// DataManager's own part: the instance, the tables and the user's records the game keeps between scenes.
public partial class DataManager : MonoBehaviour
{
	public enum BUILD_TYPE { None, none, Test, Dev, Service }

	// the device's sound and alarm settings, kept in PlayerPrefs "ppGameOptions"
	public class GameOption
	{
		public bool isBGM = true;
		public bool isFxSound = true;
		public bool isVibrate = true;
		public bool isAlim = true;
		/// <summary>
		/// Stored as text, not a number, in the saved JSON.
		/// </summary>
		public string bgmVolum = "1";
	}

	public class NoticeLink
	{
		public string url = string.Empty;
	}

	#region 인스턴스 소유
	private static DataManager s_data = null;

	/// <summary>
	/// Lets code test for an instance without Instance creating one.
	/// </summary>
	public static bool isNull
	{
		get{
			if ( s_data == null ) return true;
			return false;
		}
	}

	public static DataManager Instance{
		get{
			// The scene is searched first, then an object is created, so callers get an instance
			// even when none was placed in the scene.
			if (s_data == null){
				s_data = FindObjectOfType(typeof(DataManager)) as DataManager;
			}
			if (s_data == null)
			{
				var obj = new GameObject("DataManager");
				s_data = obj.AddComponent(typeof(DataManager)) as DataManager;
			}
			return s_data;
		}
	}

	/// <summary>
	/// Static, so it is read and set without touching Instance and outlives any one instance.
	/// </summary>
	private static bool isPurchaseProcessing = false;		// 결제 진행중

	public static bool IsPurchaseProcessing()
	{
		return isPurchaseProcessing;
	}

	public static void SetPurchaseProcessing(bool isProcessing)
	{
		isPurchaseProcessing = isProcessing;
	}

	void Awake()
	{
		// A second copy arriving with a new scene destroys itself at once, so the first instance
		// and its data survive.
		UnityEngine.Object[] objs = FindObjectsOfType(GetType());

		if (objs.Length > 1)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		string options = PlayerPrefs.GetString("ppGameOptions", string.Empty);
		// Saved options replace the defaults only when something was stored.
		if (options != string.Empty)
			_option = JsonMapper.ToObject<GameOption>(options);

		TextAsset jsonFile = Resources.Load("SpriteKey/JsonSpriteKey", typeof(TextAsset)) as TextAsset;
		if (jsonFile != null && jsonFile.text != string.Empty)
		{
			// SetSpriteToResourcesPath runs only when the file loaded and has text.
			db_SpriteKey = JsonMapper.ToObject<SpriteKey[]>(jsonFile.text);
			SetSpriteToResourcesPath();
		}
	}

	void OnDestroy()
	{
		if (s_data == this)
			s_data = null;
	}
	#endregion

	#region App
	public BUILD_TYPE AppBuildType = BUILD_TYPE.None;
	public int nAppVersion = -1;							// -1 : 아직 패키지 정보를 읽지 않음
	public string szVersionName = string.Empty;
	public string szTempVersionName = string.Empty;			// "(ver) Test", "(ver) Dev"
	/// <summary>
	/// Compared with Config.Language values, for example in ServerInfo.GetLanguageNow; 0 until it
	/// is set.
	/// </summary>
	public int LanguageType = 0;
	public int nToastType = 0;								// 토스트 길이
	public float LoadingDelay = 10f;						// 도시 이동 로딩 시간(초)
	public string szImageURi = string.Empty;
	public bool QuestFlag = true;							// 퀘스트 기능 사용
	[SerializeField]
	private string szNiapKey = string.Empty;				// 네이버 인앱 공개키 (앞뒤 10자는 서버 키로 바뀐다)
	public int[] keyIndex;
	public GameOption _option = new GameOption();
	private string m_sTableName = string.Empty;
	#endregion

	#region DB Tables
	/// <summary>
	/// Every table starts as an empty array, so lookups made before loading find nothing instead of
	/// throwing.
	/// </summary>
	public SpriteKey[] db_SpriteKey = new SpriteKey[0];
	public Tbl_Base_Adv_Info[] db_Tbl_Base_Adv_Info = new Tbl_Base_Adv_Info[0];
	public Tbl_Base_Adv_Map_Info[] db_Tbl_Base_Adv_Map_Info = new Tbl_Base_Adv_Map_Info[0];
	public Tbl_Base_Build_Info[] db_Tbl_Base_Build_Info = new Tbl_Base_Build_Info[0];
	public Tbl_Base_Crop_Info[] db_Tbl_Base_Crop_Info = new Tbl_Base_Crop_Info[0];
	public Tbl_Base_Deco_Info[] db_Tbl_Base_Deco_Info = new Tbl_Base_Deco_Info[0];
	public Tbl_Base_Disaster_Info[] db_Tbl_Base_Disaster_Info = new Tbl_Base_Disaster_Info[0];
	public Tbl_Base_Disaster_Mon_Info[] db_Tbl_Base_Disaster_Mon_Info = new Tbl_Base_Disaster_Mon_Info[0];
	public Tbl_Base_Field_Map_Info[] db_Tbl_Base_Field_Map_Info = new Tbl_Base_Field_Map_Info[0];
	public Tbl_Base_IP_Info[] db_Tbl_Base_IP_Info = new Tbl_Base_IP_Info[0];
	public Tbl_Base_LevelUp_Info[] db_Tbl_Base_LevelUp_Info = new Tbl_Base_LevelUp_Info[0];
	public Tbl_Base_Material_Info[] db_Tbl_Base_Material_Info = new Tbl_Base_Material_Info[0];
	public Tbl_Base_MiniPros_Info[] db_Tbl_Base_MiniPros_Info = new Tbl_Base_MiniPros_Info[0];
	public Tbl_Base_Pros_Info[] db_Tbl_Base_Pros_Info = new Tbl_Base_Pros_Info[0];
	public Tbl_Charge_Shop_Info[] db_Tbl_Charge_Shop_Info = new Tbl_Charge_Shop_Info[0];
	public Tbl_R_Coast_Info[] db_Tbl_R_Coast_Info = new Tbl_R_Coast_Info[0];
	public Tbl_R_Disaster_Info[] db_Tbl_R_Disaster_Info = new Tbl_R_Disaster_Info[0];
	public Tbl_R_Event_Info[] db_Tbl_R_Event_Info = new Tbl_R_Event_Info[0];
	public Tbl_R_Function_Info[] db_Tbl_R_Function_Info = new Tbl_R_Function_Info[0];
	public Tbl_R_Notice_Info[] db_Tbl_R_Notice_Info = new Tbl_R_Notice_Info[0];
	public Tbl_R_Produce_Info[] db_Tbl_R_Produce_Info = new Tbl_R_Produce_Info[0];
	public Tbl_R_Rate_Info[] db_Tbl_R_Rate_Info = new Tbl_R_Rate_Info[0];
	public Tbl_R_Reward_Info[] db_Tbl_R_Reward_Info = new Tbl_R_Reward_Info[0];
	public Tbl_R_Script_Info[] db_Tbl_R_Script_Info = new Tbl_R_Script_Info[0];
	public Tbl_R_Sell_Shop_Info[] db_Tbl_R_Sell_Shop_Info = new Tbl_R_Sell_Shop_Info[0];
	public Tbl_R_String_Info[] db_Tbl_R_String_Info = new Tbl_R_String_Info[0];
	public Tbl_R_TimeCoast_Info[] db_Tbl_R_TimeCoast_Info = new Tbl_R_TimeCoast_Info[0];
	public Tbl_R_WH_Open_Price_Info[] db_Tbl_R_WH_Open_Price_Info = new Tbl_R_WH_Open_Price_Info[0];
	public Tbl_Realimage_info[] db_Tbl_Realimage_info = new Tbl_Realimage_info[0];
	public WH_Expand_Info wh_Expand_Info = new WH_Expand_Info();
	public ExpInfo[] Tbl_Exp = new ExpInfo[0];

	public Dictionary<string, object> Dict_Base_Character_Info = new Dictionary<string, object>();
	public Dictionary<string, object> Dict_Base_Help_Info = new Dictionary<string, object>();
	public Dictionary<string, object> Dict_Base_MainProcess_info = new Dictionary<string, object>();
	public Dictionary<string, object> Dict_Base_SubProcess_info = new Dictionary<string, object>();
	public Dictionary<string, object> Dict_Base_TransportPay_info = new Dictionary<string, object>();
	public Dictionary<string, object> Dict_Base_Real_Recipe_Info = new Dictionary<string, object>();
	public List<NoticeLink> List_Notice = new List<NoticeLink>();
	#endregion

	#region User
	public string user_idx = string.Empty;
	public string user_otp = string.Empty;
	public Tbl_Account_Info User_Info = new Tbl_Account_Info();
	public Tbl_User_Etc_Info _User_Etc_Info = new Tbl_User_Etc_Info();
	public Tbl_User_Address_Info _User_Address_Info = new Tbl_User_Address_Info();
	public List<Tbl_User_Adv_Info> List_Tbl_User_Adv_Info = new List<Tbl_User_Adv_Info>();
	public List<Tbl_User_Basket_Info> List_Tbl_User_Basket_Info = new List<Tbl_User_Basket_Info>();
	public List<Tbl_User_Inven_Build_Info> List_Tbl_User_Inven_Build_Info = new List<Tbl_User_Inven_Build_Info>();
	public List<Tbl_User_Inven_Deco_Info> List_Tbl_User_Inven_Deco_Info = new List<Tbl_User_Inven_Deco_Info>();
	public List<Tbl_User_Inven_Map_Info> List_Tbl_User_Inven_Map_Info = new List<Tbl_User_Inven_Map_Info>();
	public List<Tbl_User_Inven_MiniPros_Info> List_Tbl_User_Inven_MiniPros_Info = new List<Tbl_User_Inven_MiniPros_Info>();
	public List<Tbl_User_Inven_Warehouse_Info> List_Tbl_User_Inven_Warehouse_Info = new List<Tbl_User_Inven_Warehouse_Info>();
	public List<Tbl_User_Oder_Info> List_Tbl_User_Oder_Info = new List<Tbl_User_Oder_Info>();
	public List<Tbl_User_SellShop_Info> List_Tbl_User_SellShop_Info = new List<Tbl_User_SellShop_Info>();
	public List<Tbl_User_Trade_Market_Info> List_Tbl_User_Trade_Market_Info = new List<Tbl_User_Trade_Market_Info>();
	public List<User_Inven_GiftBox_Info> List_User_Inven_GiftBox_Info = new List<User_Inven_GiftBox_Info>();
	public List<User_Real_Warehouse_Info> List_User_Real_Warehouse_Info = new List<User_Real_Warehouse_Info>();
	/// <summary>
	/// Filled by InitProcessDisplayList from User_Info.ProcessDisplay.
	/// </summary>
	public List<string> ProcessDisplayAvoidList = new List<string>();
	public List<DisasterBuildInfo> disasters = new List<DisasterBuildInfo>();

	// 친구 (서버 응답 그대로, 받기 전에는 null)
	public Dictionary<string, object> Dict_Friend_List = null;
	public Dictionary<string, object> Dict_Follower_List = null;
	public Dictionary<string, object> Dict_Recommend_List = null;
	public Dictionary<string, object> Dict_Friend_Info = null;
	public Dictionary<string, object> Dict_Gauge_Info = null;
	public int FollowerTotalCount = 0;
	/// <summary>
	/// The friend whose farm LoadingFriendFarm requests.
	/// </summary>
	public string callFriendID = string.Empty;
	public int maxHeartCount = 999;
	#endregion

	#region Game State
	public bool isGameRun = false;
	public bool isFirstAttendance = false;
	public bool isBellTowerInit = false;
	public bool isActivaeTutorial = false;
	public bool isFriendTown = false;
	public bool isGarsalioManEvent = false;
	public bool isDisasterStart = false;
	public DateTime StartDisaster = DateTime.MinValue;
	public bool IsLoginSeason = false;
	public int currSeason = 0;
	public int reserveSeason = 0;
	public int toWhere = 0;									// 0 : 농장으로, 1 : 도시로
	public int currentTransport = 0;
	public bool eventMode = false;
	public string eventContents = string.Empty;

	// 보상
	public bool isBosang = false;
	public long nBosangCoinNow = 0;
	public long nBosangCashNow = 0;
	public long nBosangCoinPlus = 0;
	public long nBosangCashPlus = 0;
	#endregion

	// 유저 테이블은 로그인에서 다시 채워진다.
	public void initDbUserTable()
	{
		// Each collection is replaced, not cleared, so anything still holding an old list keeps
		// the previous user's data.
		user_idx = string.Empty;
		user_otp = string.Empty;
		User_Info = new Tbl_Account_Info();
		_User_Etc_Info = new Tbl_User_Etc_Info();
		_User_Address_Info = new Tbl_User_Address_Info();
		List_Tbl_User_Adv_Info = new List<Tbl_User_Adv_Info>();
		List_Tbl_User_Basket_Info = new List<Tbl_User_Basket_Info>();
		List_Tbl_User_Inven_Build_Info = new List<Tbl_User_Inven_Build_Info>();
		List_Tbl_User_Inven_Deco_Info = new List<Tbl_User_Inven_Deco_Info>();
		List_Tbl_User_Inven_Map_Info = new List<Tbl_User_Inven_Map_Info>();
		List_Tbl_User_Inven_MiniPros_Info = new List<Tbl_User_Inven_MiniPros_Info>();
		List_Tbl_User_Inven_Warehouse_Info = new List<Tbl_User_Inven_Warehouse_Info>();
		List_Tbl_User_Oder_Info = new List<Tbl_User_Oder_Info>();
		List_Tbl_User_SellShop_Info = new List<Tbl_User_SellShop_Info>();
		List_Tbl_User_Trade_Market_Info = new List<Tbl_User_Trade_Market_Info>();
		List_User_Inven_GiftBox_Info = new List<User_Inven_GiftBox_Info>();
		List_User_Real_Warehouse_Info = new List<User_Real_Warehouse_Info>();
		ProcessDisplayAvoidList = new List<string>();
		disasters = new List<DisasterBuildInfo>();
	}

	public void InitRStringInfo(object json)
	{
		m_sTableName = "RStringInfo";

		Dictionary<string, object> data = (Dictionary<string, object>)json;

		// Sized from the reply's entry count; the dictionary keys are not used, because String_ID
		// comes from each value, and a value that is not a dictionary makes the cast throw.
		db_Tbl_R_String_Info = new Tbl_R_String_Info[data.Count];

		int i = 0;
		foreach (KeyValuePair<string, object> item in data) {
			Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
			db_Tbl_R_String_Info[i] = new Tbl_R_String_Info();

			db_Tbl_R_String_Info[i].String_ID	= GetDictString(obj, "String_ID");
			db_Tbl_R_String_Info[i].String_KR	= GetDictString(obj, "String_KR");
			db_Tbl_R_String_Info[i].String_EN	= GetDictString(obj, "String_EN");
			db_Tbl_R_String_Info[i].String_VN	= GetDictString(obj, "String_VN");
			db_Tbl_R_String_Info[i].String_JP	= GetDictString(obj, "String_JP");
			db_Tbl_R_String_Info[i].String_CH1	= GetDictString(obj, "String_CH1");
			db_Tbl_R_String_Info[i].String_CH2	= GetDictString(obj, "String_CH2");
			db_Tbl_R_String_Info[i].String_ES	= GetDictString(obj, "String_ES");
			db_Tbl_R_String_Info[i].String_FR	= GetDictString(obj, "String_FR");
			db_Tbl_R_String_Info[i].String_RU	= GetDictString(obj, "String_RU");
			db_Tbl_R_String_Info[i].String_TH	= GetDictString(obj, "String_TH");
			db_Tbl_R_String_Info[i].String_DE	= GetDictString(obj, "String_DE");
			db_Tbl_R_String_Info[i].String_PT	= GetDictString(obj, "String_PT");

			++i;
		}
	}

	// 없는 문자열은 ID 그대로 보여준다.
	public string GetLangString(string id)
	{
		// Linear scan on every call; the first matching String_ID wins.
		for (int i = 0; i < db_Tbl_R_String_Info.Length; ++i)
		{
			if (db_Tbl_R_String_Info[i].String_ID == id)
				return db_Tbl_R_String_Info[i].GetLangString();
		}
		return id;
	}

	public Tbl_R_Reward_Info GetRewardInfo(string itemID)
	{
		// First entry whose condition item matches; null when none does, so callers must check.
		for (int i = 0; i < db_Tbl_R_Reward_Info.Length; ++i)
		{
			if (db_Tbl_R_Reward_Info[i].Reward_Cond_Item_ID == itemID)
				return db_Tbl_R_Reward_Info[i];
		}
		return null;
	}

	#region Image
	public Sprite GetImageSprite(string id)
	{
		for (int i = 0; i < db_SpriteKey.Length; ++i)
		{
			// Entries without a sprite are skipped, so a key with no art falls through to
			// Resources.
			if (db_SpriteKey[i].key == id && db_SpriteKey[i].sprite != null)
				return db_SpriteKey[i].sprite;
		}
		// Resources.Load returns null when no asset has that name.
		return Resources.Load("Textures/Icons/" + id, typeof(Sprite)) as Sprite;
	}

	public Sprite GetProsImage(string prosID)
	{
		return Resources.Load("Textures/GUIs/pros/" + prosID, typeof(Sprite)) as Sprite;
	}

	// 다운로드해 둔 그림 ("Icon/xxx.png", "Real/xxx.png"), 없으면 null
	public Sprite GetImageToUri(string path)
	{
		// Relative to persistentDataPath, the same folder Types.PNG_DOWNLOAD_PATH returns.
		string uri = Application.persistentDataPath + "/" + path;
		if (!File.Exists(uri))
			return null;

		// The 2x2 size is only a starting size, because LoadImage resizes the texture to the image
		// data; each call creates a new texture and sprite.
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(File.ReadAllBytes(uri));
		tex.name = path;
		// Uses the whole texture with the pivot at its centre.
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}
	#endregion

	#region Fatigue
	/// <summary>
	/// Single handler; each SetFatigueChangeHandler call replaces the previous one.
	/// </summary>
	private Action<bool> onFatigueChanged = null;

	public void SetFatigueChangeHandler(Action<bool> handler)
	{
		onFatigueChanged = handler;
	}

	public int GetCurrentFatigue()
	{
		return User_Info.Fatigue;
	}

	// 유저 레벨의 최대 피로도 (레벨업 테이블은 레벨 순)
	public int GetMaxFatigue()
	{
		int max = 0;
		// Keeps the last row at or below the user's level, which relies on level order: rows for
		// levels 1, 5 and 10 with caps 10, 20 and 30 give 20 at level 7, and with no qualifying
		// row the cap is 0.
		for (int i = 0; i < db_Tbl_Base_LevelUp_Info.Length; ++i)
		{
			if (db_Tbl_Base_LevelUp_Info[i].Level_Count <= User_Info.Level)
				max = db_Tbl_Base_LevelUp_Info[i].Max_Fatigue;
		}
		return max;
	}

	// 피로도는 최대치를 넘지 않는다.
	public void SetFatigue(int fatigue)
	{
		int max = GetMaxFatigue();
		// With a cap of 0 (no matching level row) fatigue is forced to 0.
		User_Info.Fatigue = Mathf.Min(fatigue, max);

		// The handler receives true when fatigue has reached the cap.
		if (onFatigueChanged != null)
			onFatigueChanged(User_Info.Fatigue >= max);
	}

	public long GetFatigueRegenTime()
	{
		return User_Info.FatigueRegenTime;
	}

	public void SetFatigueRegenTime(long ticks)
	{
		User_Info.FatigueRegenTime = ticks;
	}
	#endregion

	// 서버 시간 문자열 (yyyyMMddHHmmss) -> Ticks
	public long ConvertTimeString(string yyyyMMddHHmmss)
	{
		// Throws FormatException when the text does not match that pattern exactly.
		return DateTime.ParseExact(yyyyMMddHHmmss, "yyyyMMddHHmmss", null).Ticks;
	}

	#region Exp & Level
	public int GetLevel(int exp)
	{
		int level = 0;
		// Walks rows in order and stops at the first whose max exceeds exp: rows (1, 0-100) and
		// (2, 100-250) give level 2 for exp 150; exp past every max keeps the last level, and an
		// empty table gives 0.
		for (int i = 0; i < Tbl_Exp.Length; ++i)
		{
			level = Tbl_Exp[i].lev;
			if (exp < Tbl_Exp[i].max)
				break;
		}
		return level;
	}

	public int AddUserExpAndGetLevel(int exp)
	{
		// Exp is stored as text; the sum is written back before the level is computed.
		int userExp = int.Parse(User_Info.Exp) + exp;
		User_Info.Exp = userExp.ToString();
		return GetLevel(userExp);
	}

	private ExpInfo GetUserExpInfo()
	{
		for (int i = 0; i < Tbl_Exp.Length; ++i)
		{
			// Matches the stored Level, not the level the exp would give.
			if (Tbl_Exp[i].lev == User_Info.Level)
				return Tbl_Exp[i];
		}
		return null;
	}

	// 현재 레벨 안에서 경험치 비율 (0 ~ 1)
	public float GetExpSize()
	{
		ExpInfo info = GetUserExpInfo();
		// A missing row or a span of zero or less returns 0 instead of dividing by zero.
		if (info == null || info.max <= info.min)
			return 0f;
		int exp = int.Parse(User_Info.Exp);
		// With min 100, max 250 and exp 175 this gives 0.5; exp outside the span is clamped to 0
		// or 1.
		return Mathf.Clamp01((float)(exp - info.min) / (float)(info.max - info.min));
	}

	public string GetExpString()
	{
		ExpInfo info = GetUserExpInfo();
		if (info == null)
			return User_Info.Exp;
		int exp = int.Parse(User_Info.Exp);
		// The same numbers give "75 / 150", with thousands separators.
		return (exp - info.min).ToString("#,##0") + " / " + (info.max - info.min).ToString("#,##0");
	}

	public void OnLevelUp(Dictionary<string, object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		if (!jsonIn.ContainsKey("Level_UP"))
			return;

		Dictionary<string, object> dicIn = (Dictionary<string, object>)jsonIn["Level_UP"];
		if (dicIn.ContainsKey("Error"))
		{
			// The error is only logged here, not shown in a message box.
			Debug.LogError("Level_UP : " + GetLangString(dicIn["Error"].ToString()));
			return;
		}

		// The level shown comes from the exp already held in User_Info, not from this reply.
		ui_profile.Instance().SetLevel(GetLevel(int.Parse(User_Info.Exp)));

		// Only the balances present in the reply are replaced; fatigue is set afterwards, so the
		// cap for the current User_Info.Level is applied.
		if (dicIn.ContainsKey("Coin"))
			User_Info.Coin = dicIn["Coin"].ToString();
		if (dicIn.ContainsKey("Cash"))
			User_Info.Cash = dicIn["Cash"].ToString();
		if (dicIn.ContainsKey("Heart"))
			User_Info.Heart = dicIn["Heart"].ToString();
		// 최대 피로도가 바뀌었다.
		SetFatigue(dicIn.ContainsKey("Fatigue") ? GetDictInt(dicIn, "Fatigue") : GetCurrentFatigue());

		SceneManager.Instance().DrawLevelUp();
	}
	#endregion

	public bool isQuestFlag()
	{
		return QuestFlag;
	}

	#region Naver IAP key
	public void SetKeyIndex(int count)
	{
		// A fresh array of count entries; GetKeyIndex throws for an index outside it.
		keyIndex = new int[count];
	}

	public int GetKeyIndex(int index)
	{
		return keyIndex[index];
	}

	public string GetKeyNiap()
	{
		return szNiapKey;
	}
	#endregion

	public void SystemMessageBox_Error(string message)
	{
		// The title is a fixed English word, while the button text comes from the string table.
		SimpleSystemUI.showMessage("Error", message, GetLangString("200000006"));
	}

	public void SystemMessageBox_Warning(string stringID)
	{
		SimpleSystemUI.showMessage("Warning", GetLangString(stringID), GetLangString("200000006"));
	}

	// 원키맨 호출 결과 : Event_Type 1 선물상자, 2 몬스터 (Event_Value "id:count,..."), 3 광고
	public void OnCallWonkiman(Dictionary<string, object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		if (!jsonIn.ContainsKey("Call_Wonkiman"))
			return;

		Dictionary<string, object> dicIn = (Dictionary<string, object>)jsonIn["Call_Wonkiman"];
		if (dicIn.ContainsKey("Error"))
		{
			SceneManager.Instance().MessageBox(GetLangString(dicIn["Error"].ToString()), string.Empty, null);
			return;
		}

		if (dicIn.ContainsKey("Cash"))
			User_Info.Cash = dicIn["Cash"].ToString();
		if (dicIn.ContainsKey("Heart"))
			User_Info.Heart = dicIn["Heart"].ToString();
		if (dicIn.ContainsKey("GarsalioFree"))
			User_Info.GarsalioFree = GetDictInt(dicIn, "GarsalioFree");
		// Without a date in the reply, the current server time from ServerInfo is stored, so a
		// call time is recorded in both cases.
		if (dicIn.ContainsKey("GarsalioDate"))
			User_Info.GarsalioDate = dicIn["GarsalioDate"].ToString();
		else
			User_Info.GarsalioDate = ServerInfo.GetNow("yyyyMMddHHmmss");

		// Counts the call toward quest missions before the event plays.
		QuestManager.Instance.PerformMission(QuestManager.MissionType.CallWonkiman);

		// A missing Event_Value is passed on as an empty string.
		string value = dicIn.ContainsKey("Event_Value") ? dicIn["Event_Value"].ToString() : string.Empty;
		GameManager.Instance().Event_GarsalioMan_Call(GetDictInt(dicIn, "Event_Type"), value);
	}

	// Process_Display_YN : 공정 보기를 끈 품목 ID ("id,id,...")
	public void InitProcessDisplayList()
	{
		// Cleared first, so repeated calls do not duplicate IDs.
		ProcessDisplayAvoidList.Clear();
		foreach (string id in User_Info.ProcessDisplay.Split(','))
		{
			// Entries are trimmed and blanks dropped: " a, ,b" yields a and b.
			if (id.Trim() != string.Empty)
				ProcessDisplayAvoidList.Add(id.Trim());
		}
	}

	public string GetVersionName()
	{
		// Appends the Test or Dev suffix, if one is set, to the version name.
		return szVersionName + szTempVersionName;
	}
}
