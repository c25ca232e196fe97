/*
 * Animates a two-part slide-out menu and opens the panel chosen from it. Opening tweens the top
 * and right backgrounds and images outward and fades the icons in. Closing reverses this and fades
 * the icons out. Icon handlers store a choice in nSelectUI and toggle the menu; when the close
 * fade completes, FinisheIconOff opens the chosen panel. FinisheRightToggle also refreshes the
 * call button's cooldown bar and CallType from the user's last call time. RequestEventWonkiman
 * then uses CallType and the daily free count to pick a free request or the paid-call popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

using UnityEngine.UI;
using LitJson;

public class ui_default_bottomMenu : MonoBehaviour {
	public RectTransform rtTopBG;
	public RectTransform rtRightBG;
	public RectTransform rtTopIMG;
	public RectTransform rtRightIMG;
	public GameObject stSlideCloseBtn;
	public Image[] Icons;
	public Text[] IconTexts;
	public GameObject[] stIcons;
	public GameObject stUiIcon_Farmmer;
	public GameObject stUiIcon_Engineer;
	public GameObject stUiIcon_Dealer;
	public GameObject stUiIcon_ItemStore;
	public GameObject stUiIcon_GoToCity;
	public GameObject stUiIcon_FrosInven;
	public GameObject stUiIcon_DecoStore;
	public GameObject stUiIcon_Quest;
	public GameObject stUiIcon_GarsalioMan;
	public RectTransform GarsalioPrograss;
	public Image GarsalioPrograssImg;
	public GameObject newQuestMark;
	/// <summary>
	/// Tracks the menu state: true means closed, which is the next toggle's argument, and false
	/// means open.
	/// </summary>
	private bool isToggleAct;
	/// <summary>
	/// Copies of isToggleAct made when each slide tween completes. While either differs from
	/// isToggleAct, an animation is still running and SetSlideMenu refuses to start another.
	/// </summary>
	private bool tempToggleTop;
	private bool tempToggleRight;
	
	/// <summary>
	/// Panel chosen by an icon button. FinisheIconOff opens that panel after the menu closes and
	/// resets the value to 0; 0 opens nothing.
	/// </summary>
	private int nSelectUI;
	
	/// <summary>
	/// The right bar's open length, set in Start by language type. It is 100 larger for language
	/// type 1, which places one more icon, GoToCity, in the row.
	/// </summary>
	private float leftMenuBar;
	
	private bool isMissionCompleteMarkShow;
	
	
	/// <summary>
	/// Set when a panel is opened from the menu, so that ReOpenProcess can slide the menu open
	/// again once.
	/// </summary>
	private bool isOpenedFromBottomMenu;
	public float slideTime = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		isToggleAct = true;
		tempToggleTop = isToggleAct;
		tempToggleRight = isToggleAct;
		
		// The menu starts closed, with both bars at the 108 by 108 collapsed size.
		rtTopBG.sizeDelta = new Vector2(108, 108);
		rtRightBG.sizeDelta = new Vector2(108, 108);
		
		rtTopIMG.localPosition = new Vector3(0, 108, 0);
		rtRightIMG.localPosition = new Vector3(108, 0, 0);
		
		stSlideCloseBtn.SetActive(false);
		
		// Icons sit 100 units apart on y 54. For language type 1, GoToCity joins the row at -431.
		// Otherwise it is moved to -131, -200, below the row.
		if(DataManager.Instance.LanguageType == 1)
		{
			//-931
			stUiIcon_Farmmer.transform.localPosition = new Vector3(-931f,54f, 0);
			stUiIcon_Engineer.transform.localPosition = new Vector3(-831f,54f, 0);
			stUiIcon_Dealer.transform.localPosition = new Vector3(-731f,54f, 0);
			stUiIcon_ItemStore.transform.localPosition = new Vector3(-631f,54f, 0);
			stUiIcon_DecoStore.transform.localPosition = new Vector3(-531f,54f, 0);
			stUiIcon_GoToCity.transform.localPosition = new Vector3(-431f,54f, 0);
			stUiIcon_GarsalioMan.transform.localPosition = new Vector3(-331f,54f, 0);
			stUiIcon_Quest.transform.localPosition = new Vector3(-231f,54f, 0);
			stUiIcon_FrosInven.transform.localPosition = new Vector3(-131f,54f, 0);
			
			leftMenuBar = 1115f;
			
		}
		else
		{
			stUiIcon_Farmmer.transform.localPosition = new Vector3(-831f,54f, 0);
			stUiIcon_Engineer.transform.localPosition = new Vector3(-731f,54f, 0);
			stUiIcon_Dealer.transform.localPosition = new Vector3(-631f,54f, 0);
			stUiIcon_ItemStore.transform.localPosition = new Vector3(-531f,54f, 0);
			stUiIcon_DecoStore.transform.localPosition = new Vector3(-431f,54f, 0);
			stUiIcon_GarsalioMan.transform.localPosition = new Vector3(-331f,54f, 0);
			stUiIcon_Quest.transform.localPosition = new Vector3(-231f,54f, 0);
			stUiIcon_FrosInven.transform.localPosition = new Vector3(-131f,54f, 0);
			stUiIcon_GoToCity.transform.localPosition = new Vector3(-131f,-200f, 0);
			
			
			leftMenuBar = 1015f;
			
		}
	}
	
	// Update is called once per frame 
	void Update () 
	{
	}
	
	public void btnToggle()
	{
		// Has GameManager check its object selection before the menu opens or closes.
		GameManager.Instance ().CheckGameObjectSelect ();
		SetSlideMenu(isToggleAct);
		SoundManager.Instance.PlaySound (global::FxSoundType.Farm_fx_Menubar);
	}
	
	/// <summary>
	/// Called with isToggleAct, so each call flips the menu: true opens it and false closes it.
	/// Open and close tweens run the same slideTime. FinisheTopToggle and FinisheRightToggle
	/// re-sync the temp flags when they complete.
	/// </summary>
	public void SetSlideMenu(bool isOn)
	{
		// Ignores the call while a previous slide is still running.
		if(isToggleAct != tempToggleTop) return;
		if(isToggleAct != tempToggleRight) return;
		
		isToggleAct = !isOn;
		
		if(isOn)
		{
			SceneManager.Instance().SetEmptyUI(isOn);
			
			for(int i = 0 ; i < stIcons.Length ; i++)
			{
				if(stIcons[i] != null)
				{
					stIcons[i].SetActive(true);
				}
			}
			stSlideCloseBtn.SetActive(true);
			
			// Each iTween.ValueTo feeds values from "from" to "to" to the named onupdate method on
			// this object, then calls oncomplete if one is given.
			Hashtable hash = new Hashtable();
			hash.Add("from", new Vector2(108,108));
			hash.Add("to", new Vector2(108,403));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateTopBG");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			hash.Add("from", new Vector2(108,108));
			hash.Add("to", new Vector2(leftMenuBar,108));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateRightBG");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			hash.Add("from", new Vector3(0,108,0));
			hash.Add("to", new Vector3(0,403,0));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateTopIMG");
			hash.Add("oncomplete", "FinisheTopToggle");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			hash.Add("from", new Vector3(108, 0,0));
			hash.Add("to", new Vector3(leftMenuBar,0,0));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateRightIMG");
			hash.Add("oncomplete", "FinisheRightToggle");
			iTween.ValueTo(gameObject, hash);
			
			// The fade starts at -1.5 and UpdateIconAlpha clamps it to 0. Icons stay invisible for
			// the first 1.5 of the 2.5 range, 60% of slideTime, then fade in.
			hash = new Hashtable();
			hash.Add("from", -1.5f);
			hash.Add("to", 1f);
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateIconAlpha");
			iTween.ValueTo(gameObject, hash);
			
		}
		else
		{
			stSlideCloseBtn.SetActive(false);
			
			Hashtable hash = new Hashtable();
			hash.Add("from", new Vector2(108,403));
			hash.Add("to", new Vector2(108,108));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateTopBG");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			// The close tweens of the right bar start from leftMenuBar - 100 rather than
			// leftMenuBar.
			hash.Add("from", new Vector2(leftMenuBar - 100 , 108)); 
			hash.Add("to", new Vector2(108,108));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateRightBG");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			hash.Add("from", new Vector3(0,403,0));
			hash.Add("to", new Vector3(0,108,0));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateTopIMG");
			hash.Add("oncomplete", "FinisheTopToggle");
			iTween.ValueTo(gameObject, hash);
			
			hash = new Hashtable();
			hash.Add("from", new Vector3(leftMenuBar - 100, 0,0));
			hash.Add("to", new Vector3(108,0,0));
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateRightIMG");
			hash.Add("oncomplete", "FinisheRightToggle");
			iTween.ValueTo(gameObject, hash);
			
			// Running 1 to -2, the clamped alpha reaches 0 a third of the way through.
			// FinisheIconOff then runs at the end, and only the close path schedules it.
			hash = new Hashtable();
			hash.Add("from", 1f);
			hash.Add("to", -2f);
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("time", slideTime);
			hash.Add("onupdate", "UpdateIconAlpha");
			hash.Add("oncomplete", "FinisheIconOff");
			iTween.ValueTo(gameObject, hash);
			
		}
		// The new-quest mark is hidden while the menu slides. It comes back in FinisheRightToggle
		// or FinisheIconOff.
		if(DataManager.Instance.isQuestFlag()) {
			newQuestMark.SetActive(false);
		}
	}
	
	public void UpdateTopBG(Vector2 val)
	{
		rtTopBG.sizeDelta = val;
	}
	
	public void UpdateRightBG(Vector2 val)
	{
		rtRightBG.sizeDelta = val;
	}
	
	public void UpdateTopIMG(Vector3 val)
	{
		rtTopIMG.localPosition = val;
	}
	
	public void UpdateRightIMG(Vector3 val)
	{
		rtRightIMG.localPosition = val;
	}
	
	public void FinisheTopToggle()
	{
		
		tempToggleTop = isToggleAct;
	}
	
	/// <summary>
	/// The cooldown refresh below runs only when the menu has just finished opening, when
	/// isToggleAct is false.
	/// </summary>
	public void FinisheRightToggle()
	{
		tempToggleRight = isToggleAct;
		
		if(tempToggleRight == false)
		{
			// A GarsalioDate of "0" means no recorded call: the bar is made square (full), and the
			// call is free.
			if(DataManager.Instance.User_Info.GarsalioDate == "0")
			{
				Vector2 orgSize = GarsalioPrograss.sizeDelta;
				GarsalioPrograss.sizeDelta = new Vector2(orgSize.x, orgSize.x);
				GarsalioPrograssImg.color = new Color(0.30980392f,0.1882353f , 0.02745098f, 1.0f);
				GameManager.Instance().CallType = CallWonkimanType.Free;
			}
			else
			{
				// Dates are read as four digits of year, then two digits each of month, day, hour,
				// minute and second. Dates of any other length leave the bar and CallType
				// unchanged.
				if(DataManager.Instance.User_Info.GarsalioDate.Length == 14)
				{
					
					string strTime = DataManager.Instance.User_Info.GarsalioDate;
					int year = int.Parse(strTime.Substring(0,4));
					int month = int.Parse(strTime.Substring(4,2));
					int day = int.Parse(strTime.Substring(6,2));
					int hour = int.Parse(strTime.Substring(8,2));
					int min = int.Parse(strTime.Substring(10,2));
					int sec = int.Parse(strTime.Substring(12,2));
					System.DateTime time = new System.DateTime(year, month, day,hour,min,sec);
					// The cooldown is ten minutes after the recorded call time.
					time = time.AddSeconds(10 * 60f);
					
					System.DateTime curTime = ServerInfo.GetNow();
					
					if (curTime >= time)
					{
						Vector2 orgSize = GarsalioPrograss.sizeDelta;
						// Ten or more free calls empties the bar. Otherwise the cooldown has
						// expired and the bar is full.
						if(DataManager.Instance.User_Info.GarsalioFree < 10)
						GarsalioPrograss.sizeDelta = new Vector2(orgSize.x, orgSize.x);
						else GarsalioPrograss.sizeDelta = new Vector2(orgSize.x, 0.0f);
						GarsalioPrograssImg.color = new Color(0.30980392f,0.1882353f , 0.02745098f, 1.0f);
						GameManager.Instance().CallType = CallWonkimanType.Free;
						
					}
					else
					{
						Vector2 orgSize = GarsalioPrograss.sizeDelta;
						if(DataManager.Instance.User_Info.GarsalioFree < 10)
						{
							// The remaining seconds become a fraction of the 600-second cooldown.
							// For example, 300 seconds left gives 0.5, so with a width of 100 the
							// bar height is 100 - 50 = 50.
							long remd = time.Ticks - curTime.Ticks;
							
							int nSecond = (int)(remd / System.TimeSpan.TicksPerSecond);
							
							float newTime = (float)((nSecond) / 600.0f);
							print (newTime);
							
							float h = newTime * orgSize.x;
							
							GarsalioPrograss.sizeDelta = new Vector2(orgSize.x, orgSize.x -h);
						}
						else GarsalioPrograss.sizeDelta = new Vector2(orgSize.x, 0.0f);
						
						GarsalioPrograssImg.color = Color.black;
						GameManager.Instance().CallType = CallWonkimanType.Pay;
					}
				}
				
			}
			
			if(GameManager.Instance().CallType == CallWonkimanType.Free)
			{
				
			}
			else
			{
				// When the call is paid, any iTween component left on this object is destroyed.
				iTween it = gameObject.GetComponent<iTween>();
				if(it != null)
				{
					Destroy(it);
				}
			}
			
			// Places the quest mark at a position that depends on language type while the menu is
			// open. FinisheIconOff moves it to 60, 60 when the menu is closed.
			if(DataManager.Instance.isQuestFlag()) {
				Vector2 newPos = Vector2.zero;
				if(DataManager.Instance.LanguageType == 1)
				{
					newPos = new Vector2(890f, 60f);
				} else {
					newPos = new Vector2(770f, 60f);
				}
				RectTransform rect = newQuestMark.GetComponent<RectTransform>();
				rect.anchoredPosition = newPos;
				
				if(QuestManager.Instance.HasNewQuest()){
					newQuestMark.SetActive(true);
				}
			}
		}
		
	}
	
	public void UpdateIconAlpha(float val)
	{
		// The tween values are clamped to 0 to 1 so the over-range fade values map onto a valid
		// alpha.
		if(val < 0.0f)
			val = 0.0f;
		
		if(val > 1.0f)
			val = 1.0f;
		
		for(int i = 0 ; i < Icons.Length ; i++)
		{
			if(Icons[i] != null)
			{
				Icons[i].color = new Color(1f,1f , 1f,val);
			}
		}
		
		for(int i = 0 ; i < IconTexts.Length ; i++)
		{
			if(IconTexts[i] != null)
			{
				IconTexts[i].color = new Color(1f,1f , 1f,val);
			}
		}
	}
	
	public void FinisheIconOff()
	{
		// Runs at the end of the close fade. It hides the icons, then opens the panel in nSelectUI
		// and resets the choice to 0.
		SceneManager.Instance().SetEmptyUI(false);
		
		for(int i = 0 ; i < stIcons.Length ; i++)
		{
			if(stIcons[i] != null)
			{
				stIcons[i].SetActive(false);
			}
		}
		
		
		switch(nSelectUI)
		{
		case 1:
			SceneManager.Instance().DrawFriendPopUp();
			nSelectUI = 0;
			break;
		case 2:
			SceneManager.Instance().DrawOption();
			nSelectUI = 0;
			break;
		case 3:
			// 가축용 임시로 돈..
			if(GameManager.Instance().nUiFarmmerCategory == 7) SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Livestock);
			else SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Farmer);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			
			break;
		case 4:
			SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Engineer);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 5:
			SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Dealer);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 6:
			SceneManager.Instance().DrawGUI(SceneUI.Town_Quest);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 7:
			SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Item);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 8:
			SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Deco);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 9:
			Dictionary<string, object> reqTownInfo = new Dictionary<string, object>();
			reqTownInfo.Add("DeviceUniqueId", SystemInfo.deviceUniqueIdentifier );
			reqTownInfo.Add( "Game_no", 1 );
			// The city panel is not drawn here; OnCityCheckUpTime decides once the reply comes
			// back.
			dt.RequestServer("CityCheckUpTime", reqTownInfo, OnCityCheckUpTime);
			nSelectUI = 0;
			break;
		case 10:
			SceneManager.Instance().DrawGUI(SceneUI.Town_MiniPros_Inven);
			isOpenedFromBottomMenu = true;
			nSelectUI = 0;
			break;
		case 11:
			// Free or paid calling is decided inside RequestEventWonkiman using the CallType set
			// by FinisheRightToggle.
			RequestEventWonkiman();
			nSelectUI = 0;
			break;
		}
		
		if(DataManager.Instance.isQuestFlag()) {
			RectTransform rect = newQuestMark.GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(60f, 60f);
			if(QuestManager.Instance.HasNewQuest()){
				newQuestMark.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// If the menu is closed, SetSlideMenu opens it instead. The stored choice then waits until the
	/// next close.
	/// </summary>
	public void BtnSelectMenu(int nMenuIdx)
	{
		nSelectUI = nMenuIdx;
		SetSlideMenu(isToggleAct);
	}
	
	
	public void BtnIconFriend()
	{
		nSelectUI = 1;
		
		SetSlideMenu(isToggleAct);
		
	}
	public void RecvGetFreinds()
	{
		
	}
	public void BtnIconOption()
	{
		nSelectUI = 2;
		
		SetSlideMenu(isToggleAct);
		
	}
	public void BtnIconFarmmer()
	{
		nSelectUI = 3;
		
		SetSlideMenu(isToggleAct);
		
	}
	public void BtnIconEngineer()
	{
		nSelectUI = 4;
		
		SetSlideMenu(isToggleAct);
		
	}
	public void BtnIconDealer()
	{
		nSelectUI = 5;
		
		SetSlideMenu(isToggleAct);
		
	}
	/// <summary>
	/// Does nothing unless the quest flag is set.
	/// </summary>
	public void BtnIconQuest()
	{
		if(DataManager.Instance.isQuestFlag() == true) {
			nSelectUI = 6;
			SetSlideMenu(isToggleAct);
		}
	}
	public void BtnIconItemStore()
	{
		nSelectUI = 7;
		
		SetSlideMenu(isToggleAct);
		
	}
	public void BtnIconDecoStore()
	{
		nSelectUI = 8;
		
		SetSlideMenu(isToggleAct);
	}
	public void BtnIconGoToCity()
	{
		nSelectUI = 9;
		
		SetSlideMenu(isToggleAct);
		
	}
	/// <summary>
	/// Has an empty body, so case 10 in FinisheIconOff is not reached from here.
	/// </summary>
	public void BtnIconFrosInven()
	{
	}
	
	
	public void BtnIconCallGarsalioMan()
	{
		nSelectUI = 11;
		SetSlideMenu(isToggleAct);
	}
	
	private void RequestEventWonkiman()
	{
		// With a box pending, a message is shown and no call is made.
		if(DataManager.Instance.User_Info.GarsalioBox != 0)
		{
			//아이템 상자가 있을때
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000" + 555), string.Empty ,null);
			
			return;
		}
		
		System.DateTime time = ServerInfo.GetNow();
		
		
		// When the day of year changes, today's date is updated and the daily free count is reset
		// to 0.
		if(GameManager.Instance().TodayDate.DayOfYear != time.DayOfYear)
		{
			GameManager.Instance().TodayDate = time;
			
			DataManager.Instance.User_Info.GarsalioFree = 0;
		}
		// Under ten free calls, CallType picks a free request (Call_Condition 1) or the paid-call
		// popup.
		if(DataManager.Instance.User_Info.GarsalioFree < 10)
		{
			if (GameManager.Instance().CallType == CallWonkimanType.Free)
			{
				//무료호출
				Dictionary<string, object> reqWonkiman = new Dictionary<string, object>();
				
				reqWonkiman.Add("User_ID", DataManager.Instance.user_idx);
				reqWonkiman.Add("Call_Condition", 1);
				
				dt.RequestServer ("Call_Wonkiman", reqWonkiman, OnCallWonkiman);
			}
			else
			{
				//유료호출
				print ("to do : 유료호출 팝업");
				
				SceneManager.Instance().DrawGUI(SceneUI.Town_GarsalioMan_MsgBox);
			}
		}
		else
		{
			// When the free count is used up, the day of the last call decides what happens next.
			// If the last call was on a different day of year, the count is reset and the method
			// runs again; the recursion then takes the under-ten branch, so it stops after one
			// level. Otherwise the paid-call popup is shown.
			string strTime = DataManager.Instance.User_Info.GarsalioDate;
			int year = int.Parse(strTime.Substring(0,4));
			int month = int.Parse(strTime.Substring(4,2));
			int day = int.Parse(strTime.Substring(6,2));
			int hour = int.Parse(strTime.Substring(8,2));
			int min = int.Parse(strTime.Substring(10,2));
			int sec = int.Parse(strTime.Substring(12,2));
			
			System.DateTime callTime = new System.DateTime(year, month, day,hour,min,sec);
			
			if(callTime.DayOfYear != time.DayOfYear)
			{
				DataManager.Instance.User_Info.GarsalioFree = 0;
				
				RequestEventWonkiman();
			}
			else
			{
				print (callTime.DayOfYear);
				print (time.DayOfYear);
				
				print ("to do : 무료 카운트 다씀. 유료호출 팝업");
				
				SceneManager.Instance().DrawGUI(SceneUI.Town_GarsalioMan_MsgBox);
			}
		}
	}
	
	/// <summary>
	/// The cash and heart confirmations both send Call_Condition 2, and OnCallWonkiman receives the
	/// reply.
	/// </summary>
	public void On_PayCashCall_Yes()
	{
		//우키맨 호출
		Dictionary<string, object> reqWonkiman = new Dictionary<string, object>();
		
		reqWonkiman.Add("User_ID", DataManager.Instance.user_idx);
		reqWonkiman.Add("Call_Condition", 2);
		
		dt.RequestServer ("Call_Wonkiman", reqWonkiman,OnCallWonkiman);
		
	}
	
	public void On_PayHeartCall_Yes()
	{

		Dictionary<string, object> reqWonkiman = new Dictionary<string, object>();
		
		reqWonkiman.Add("User_ID", DataManager.Instance.user_idx);
		reqWonkiman.Add("Call_Condition", 2);
		
		dt.RequestServer ("Call_Wonkiman", reqWonkiman,OnCallWonkiman);
	}
	
	/// <summary>
	/// Hands the reply to DataManager.OnCallWonkiman as is.
	/// </summary>
	public void OnCallWonkiman(Dictionary<string, object> jsonIn)
	{
		DataManager.Instance.OnCallWonkiman(jsonIn);
	}
    public void OnCityCheckUpTime(Dictionary<string, object> jsonIn)
    {
		print (JsonMapper.ToJson (jsonIn));
		
		if (jsonIn.ContainsKey("CityCheckUpTime"))
		{
			// Value 0 opens the transporter panel. Value 2 shows a message first, then opens the
			// panel. Any other value shows only a message box. A reply without the key does
			// nothing.
			int nIsCheck = int.Parse (jsonIn ["CityCheckUpTime"].ToString ());
			if (nIsCheck == 0 || nIsCheck == 2)	// 체크 완료
			{
				if (nIsCheck == 2)
					SimpleSystemUI.showMessage(string.Empty, DataManager.Instance.GetLangString("200000" + 662));
				
				SceneManager.Instance().DrawGUI(SceneUI.Town_Pros_Transporter);		// 도시로 가기 띄우기!
			}
			else
				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000" + 662));
		}
    }
	
	public void SetShowNewQuest(bool show) {
		if(DataManager.Instance.isQuestFlag() == false) return;
		newQuestMark.SetActive(show);
	}
	
	/// <summary>
	/// Reopens the menu once if the last panel was opened from it, then clears the flag so later
	/// calls do nothing.
	/// </summary>
	public void ReOpenProcess() {
		if(isOpenedFromBottomMenu) {
			SetSlideMenu(true);
			isOpenedFromBottomMenu = false;
		}
	}
}
