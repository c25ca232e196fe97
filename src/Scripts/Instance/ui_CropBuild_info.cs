/*
 * Shows the production or instant-completion popup for the building slot picked in GameManager
 * (crop_id, crop_no, crop_status), and sends the matching server requests. When crop_status is 0,
 * Init fills in the production time, the coin or material cost and the fatigue cost from the base
 * tables. Otherwise it parses the slot's end time, and LateUpdate then refreshes the countdown and
 * the cash price every frame. BtnBuy reads back the cost Init or SetTextTime wrote into szCoin,
 * checks the balance and fatigue, and sends a produce request or, after a confirmation dialog, a
 * time-cost request. The response handlers update DataManager and close through ButtonClose, which
 * clears the GameManager selection. A material shortfall starts a chain that refreshes the
 * warehouse, offers to buy the missing count for cash, then refreshes coin, cash and the
 * warehouse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class ui_CropBuild_info : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key that holds the fatigue toggle as 1 or 0. CheckUseFatigue writes it and Start
	/// reads it.
	/// </summary>
	private const string UI_CROPBUILD_FATIGUE_USE = "UI_CROPBUILD_FATIGUE_USE";

	public Text szName;					//농작물 건물 이름(ex Corn)
	public Text szTime;					//농작물 생산 시간
	public Text szCoin;					//농작물 구매 코인
	public Text szFatigue;				//농작물 생산에 사용하는 리듬
	public Image Icon;					// 생산 재화 타입 아이콘
	public Sprite iconCoin;				// 코인 아이콘
	public Sprite iconCash;				// 캐쉬 아이콘
	public Button btnConfirm;			// 구매(생산) 버튼
	public Text BtnText;				// 생산 버튼 or 캐쉬 버튼
	public GameObject Switch;
	/// <summary>
	/// Finish time of the running slot, parsed in Init from Build_End_Date. SetTextTime counts down
	/// to it against server time.
	/// </summary>
	DateTime EndTime;
	/// <summary>
	/// Fatigue cost of the crop row chosen in Init. BtnBuy compares it with the current fatigue,
	/// but only when the toggle is on.
	/// </summary>
	int Use_Fatigue;
	/// <summary>
	/// Material id and count taken from the first crop row for this building. Init uses them for
	/// the icon and count; the shortfall purchase chain reuses them later.
	/// </summary>
	string szMatItemId = string.Empty;
	int nMatItemCount = 0;
	public Toggle Usefatigue;
	public GameObject fatigueInfo;

	void Start(){
		if (PlayerPrefs.HasKey(UI_CROPBUILD_FATIGUE_USE)) {
			// Restores the player's last choice. With no saved key, the toggle keeps its scene
			// default.
			Usefatigue.isOn = (PlayerPrefs.GetInt (UI_CROPBUILD_FATIGUE_USE) == 1) ? true : false;
		}
	}

	void LateUpdate(){
		// Nonzero status means a running slot is shown, so the remaining time and the cash price
		// are recomputed every frame.
		if(GameManager.Instance().crop_status != 0){
			SetTextTime ();
		}
	}

	/// <summary>
	/// Must run after GameManager's crop_id, crop_no and crop_status are set. Status 0 builds the
	/// production view; any other value builds the instant-completion view.
	/// </summary>
	public void Init()
	{
		// 리듬 코스트
		if (GameManager.Instance ().crop_status == 0) {
			// Only the first crop row whose Crop_Req_Build_ID matches decides the currency. 1
			// shows the coin icon; 7 shows the material's sprite with its required count in
			// szCoin. Any other value leaves the icon as it was.
			int req_type = 0;
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
				if (GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
					req_type = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_Type;
					szMatItemId = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Material_ID;
					nMatItemCount = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Material_Count;
					break;
				}
			}
			// 재화타입 코인
			if (req_type == 1) {
				Icon.sprite = iconCoin;
			} else if(req_type == 7){
				Icon.sprite = DataManager.Instance.GetImageSprite(szMatItemId);
				szCoin.text = nMatItemCount.ToString ();
			}
		} else {
			// 캐쉬
			Icon.sprite = iconCash;
			// Fatigue does not apply to cash completion, so its panel is hidden.
			fatigueInfo.SetActive (false);
		}

		// 리듬 코스트
		if (GameManager.Instance ().crop_status == 0) {
			// Recomputes req_type the same way as above, for the cost label and button text in
			// this block.
			int req_type = 0;
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
				if (GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
					req_type = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_Type;
					break;
				}
			}
			fatigueInfo.SetActive(true);
			// 생산 버튼
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++) {
				if (GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Build_Info [i].Build_ID) {
					szName.text = DataManager.Instance.db_Tbl_Base_Build_Info [i].GetLangName ();
					break;
				}
			}
			// Flags whether either buff id is among the user's active buffs. They decide below
			// whether an event row replaces the normal one.
			bool check1 = false;	// 말안장 체크
			bool check2 = false;	// 농작을 위한 조끼 체크
			for (int i = 0; i < DataManager.Instance.User_Info.BuffInfos.Count; i++) {
				if ("100005400" == DataManager.Instance.User_Info.BuffInfos [i].id) {	// 말안장
					check1 = true;
				}
				if ("100005401" == DataManager.Instance.User_Info.BuffInfos [i].id) {	// 농작을 위한 조끼
					check2 = true;
				}
			}
	
			// Indices of every crop row for this building, kept in table order.
			List<int> cropIdx = new List<int> ();
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
				if (GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
					cropIdx.Add (i);
				}
			}
	
			// Every branch ends in break, so only the first collected row is examined. If that row
			// is 100003008 and buff 100005400 is active, the labels come from the 100003101 row of
			// the same set. 100003002 with 100005401 maps to 100003102 the same way. Any other
			// case uses the first row itself. If the event row is not in the set, the labels stay
			// unchanged.
			for (int i = 0; i < cropIdx.Count; i++) {
				//Margic Moment 말안장 & 농작을 위한 조끼 체크
				int idx = cropIdx [i];
				if (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_ID == "100003008") {		// Sweet Potato
					if (check1) {
						for (int j = 0; j < cropIdx.Count; j++) {
							int eventIdx = cropIdx [j];
							if (DataManager.Instance.db_Tbl_Base_Crop_Info [eventIdx].Crop_ID == "100003101") {	// Sweet Potato 이벤트
								// Crop_Req_Time is parsed as an int and formatted by the same
								// GetTimeString that SetTextTime feeds with whole seconds.
								szTime.text = SceneManager.Instance ().GetTimeString (int.Parse (DataManager.Instance.db_Tbl_Base_Crop_Info [eventIdx].Crop_Req_Time));
								if (req_type == 1) {
									// Formatted with separators. BtnBuy strips the commas and
									// parses the text back, so this label is the cost actually
									// charged.
									szCoin.text = SceneManager.Instance ().GetCommaString (DataManager.Instance.db_Tbl_Base_Crop_Info [eventIdx].Crop_Buy_Coin.ToString ());
								}
								szFatigue.text = DataManager.Instance.db_Tbl_Base_Crop_Info [eventIdx].Use_Fatigue.ToString ();
								Use_Fatigue = DataManager.Instance.db_Tbl_Base_Crop_Info[eventIdx].Use_Fatigue;
								break;
							}
						}
					} else {
						szTime.text = SceneManager.Instance ().GetTimeString(int.Parse (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_Req_Time));
						if (req_type == 1) {
							szCoin.text = SceneManager.Instance().GetCommaString(DataManager.Instance.db_Tbl_Base_Crop_Info[idx].Crop_Buy_Coin.ToString ());
						}
						szFatigue.text = DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Use_Fatigue.ToString();
						Use_Fatigue = DataManager.Instance.db_Tbl_Base_Crop_Info[idx].Use_Fatigue;
					}
					break;
				} else if (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_ID == "100003002") {	// KaleDS
					if (check2) {
						for (int j = 0; j < cropIdx.Count; j++) {
							int idx2 = cropIdx [j];
							if (DataManager.Instance.db_Tbl_Base_Crop_Info [idx2].Crop_ID == "100003102") {	// KaleDS 이벤트
								szTime.text = SceneManager.Instance ().GetTimeString (int.Parse (DataManager.Instance.db_Tbl_Base_Crop_Info [idx2].Crop_Req_Time));
								if (req_type == 1) {
									szCoin.text = SceneManager.Instance ().GetCommaString (DataManager.Instance.db_Tbl_Base_Crop_Info [idx2].Crop_Buy_Coin.ToString ());
								}
								szFatigue.text = DataManager.Instance.db_Tbl_Base_Crop_Info [idx2].Use_Fatigue.ToString ();
								Use_Fatigue = DataManager.Instance.db_Tbl_Base_Crop_Info[idx2].Use_Fatigue;
								break;
							}
						}
					} else {
						szTime.text = SceneManager.Instance ().GetTimeString (int.Parse (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_Req_Time));
						if (req_type == 1) {
							szCoin.text = SceneManager.Instance ().GetCommaString (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_Buy_Coin.ToString ());
						}
						szFatigue.text = DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Use_Fatigue.ToString ();
						Use_Fatigue = DataManager.Instance.db_Tbl_Base_Crop_Info[idx].Use_Fatigue;
					}
					break;
				} else {
					szTime.text = SceneManager.Instance ().GetTimeString (int.Parse (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_Req_Time));
					if (req_type == 1) {
						szCoin.text = SceneManager.Instance ().GetCommaString (DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Crop_Buy_Coin.ToString ());
					}
					szFatigue.text = DataManager.Instance.db_Tbl_Base_Crop_Info [idx].Use_Fatigue.ToString ();
					Use_Fatigue = DataManager.Instance.db_Tbl_Base_Crop_Info[idx].Use_Fatigue;
					break;
				}
			}
	
			if (cropIdx.Count > 0) {
				cropIdx.Clear ();
			}
	
			// Button caption depends on the currency type; the material case also plays a sound.
			if(req_type == 1){
				BtnText.text = DataManager.Instance.GetLangString ("200000008"); // COIN_BUTTON
			} else if(req_type == 7){
				BtnText.text = DataManager.Instance.GetLangString ("200000665"); // ITEM_BUTTON
				
				SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_cock_crows);
			}
		} else {
			// 작물 키우기
			for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) {
				if (string.Equals (GameManager.Instance ().crop_id, DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].Build_ID) && 
					GameManager.Instance ().crop_no == DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].SlotNo) {
					var select = DataManager.Instance.List_Tbl_User_Inven_Build_Info [i];
					int year = int.Parse (select.Build_End_Date.Substring (0, 4));
					int month = int.Parse (select.Build_End_Date.Substring (4, 2));
					int day = int.Parse (select.Build_End_Date.Substring (6, 2));
					int hour = int.Parse (select.Build_End_Date.Substring (8, 2));
					int minute = int.Parse (select.Build_End_Date.Substring (10, 2));
					int second = int.Parse (select.Build_End_Date.Substring (12, 2));
					EndTime = new System.DateTime (year, month, day, hour, minute, second);
					break;
				}
			}

			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++) {
				if (string.Equals (GameManager.Instance ().crop_id, DataManager.Instance.db_Tbl_Base_Build_Info [i].Build_ID)) {
					szName.text = DataManager.Instance.db_Tbl_Base_Build_Info [i].GetLangName ();
					break;
				}
			}
				
			// Time and price are not set here; LateUpdate fills them through SetTextTime.
			BtnText.text = DataManager.Instance.GetLangString ("200000133");	// BUTTON_NEXT
		}
	}

	/// <summary>
	/// Parameterless overload used by Invoke and SetTextTime. It closes with effect 1.
	/// </summary>
	public void ButtonClose(){
		// 창닫기
		ButtonClose (1);
	}

	/// <summary>
	/// Resets the selection so the next Init starts in production mode (status 0) with empty
	/// labels. nFx is passed through to SetCloseUI.
	/// </summary>
	public void ButtonClose(int nFx){
		GameManager.Instance ().crop_id = string.Empty;
		GameManager.Instance ().crop_no = 0;
		GameManager.Instance ().crop_status = 0;
		szName.text = string.Empty;
		szTime.text = string.Empty;
		szCoin.text = string.Empty;
		szFatigue.text = string.Empty;
		SceneManager.Instance ().SetCloseUI (nFx);
	}

	void OpenGarsalioShop()
	{
		// Reached by name as the callback of the low-fatigue MessageBox.
		SceneManager.Instance().DrawFatigueItem();
	}


	public void BtnBuy()
	{
		// Locks the button for 0.5 s against repeat taps. The lock is released through Invoke even
		// when a branch below returns early.
		btnConfirm.interactable = false;
		Invoke ("ClearWaitInputDelay", 0.5f);

		if (GameManager.Instance().crop_status == 0) {
			// 생산(건설) 버튼
			int req_type = 0;
			for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
				if (GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
					req_type = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_Type;
					break;
				}
			}
			// 재화타입 코인
			if (req_type == 1) {
				// The cost is parsed from the label Init wrote; for example, "1,200" becomes 1200.
				long needCoin = long.Parse (szCoin.text.Replace (",", string.Empty));
				long userCoin = long.Parse (DataManager.Instance.User_Info.Coin);
				if (userCoin >= needCoin) {
					if (Usefatigue.isOn) {
						// The fatigue check runs only with the toggle on. When short, a message
						// offers OpenGarsalioShop and nothing is sent.
						if (Use_Fatigue > DataManager.Instance.GetCurrentFatigue()) {
							SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString ("200000631"), "OpenGarsalioShop", string.Empty, gameObject);
							return;
						}
					}
					// Coin is deducted locally before the request is sent.
					userCoin -= needCoin;
					DataManager.Instance.User_Info.Coin = userCoin.ToString ();
					string crop_ID = string.Empty;

					// Uses the first row for this building whose material type is not 2. With none
					// found, the popup closes without a request.
					for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
						if (DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Material_Type != 2 &&
						    GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
							crop_ID = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_ID;
							break;
						}
					}

					if (crop_ID != string.Empty) {
						dt_Produce_Crops pi = new dt_Produce_Crops (DataManager.Instance.user_idx, 
							crop_ID, "1", GameManager.Instance ().crop_no.ToString (), Usefatigue.isOn ? 1 : 0);
						// Sends user, crop id, "1", slot and the fatigue flag; OnProduceCrops
						// handles the reply.
						dt.RequestServer (pi, OnProduceCrops);
					} else {
						ButtonClose (0);
					}
				} else {	
					// Delayed by 0.6 s, which is past the 0.5 s input lock.
					Invoke ("ErrorCoinLack", 0.6f);
				}
			} else if (req_type == 7) {
				if (Usefatigue.isOn) {
					if (Use_Fatigue > DataManager.Instance.GetCurrentFatigue()) {
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString ("200000631"), "OpenGarsalioShop", string.Empty, gameObject);
						return;
					}
				}
				
				string crop_ID = string.Empty;
				
				// Takes the first row for this building whose material type differs from req_type,
				// which here is 7.
				for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
					if (req_type != DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Material_Type &&
					    GameManager.Instance ().crop_id == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Req_Build_ID) {
						crop_ID = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_ID;
						break;
					}
				}
				
				if (crop_ID != string.Empty) {
					// The livestock request is sent as a named-field dictionary rather than a
					// typed request object.
					var dic = new Dictionary<string, object>();
					dic.Add("User_ID", DataManager.Instance.user_idx);
					dic.Add ("Crop_ID", crop_ID);
					dic.Add ("Buy_Condition", "1");
					dic.Add ("SlotNo", GameManager.Instance ().crop_no.ToString ());
					dic.Add ("Use_Fatigue", Usefatigue.isOn ? 1 : 0);
					dt.RequestServer ("Produce_Livestock", dic, OnProduceLivestock);
				} else {
					ButtonClose (0);
				}
			}
		} else {
			// 빠른완료 버튼
			long needCash = long.Parse (szCoin.text.Replace (",", string.Empty));
			long userCash = long.Parse (DataManager.Instance.User_Info.Cash);
			if (userCash >= needCash) {
				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000107"), "OnQuickBuilding_Yes", string.Empty, needCash, gameObject);
				return;
			} else {
				Invoke ("ErrorCashLack", 0.6f);
			}
		}
	}

	void ClearWaitInputDelay()
	{
		btnConfirm.interactable = true;
	}

	// 퀵빌딩 생산 중단
	public void OnQuickBuilding_Yes()
	{
		// Reads the label again at confirmation time. Since LateUpdate rewrites it every frame,
		// the current price tier is charged.
		long needCash = long.Parse (szCoin.text.Replace (",", string.Empty));
		long userCash = long.Parse (DataManager.Instance.User_Info.Cash);
		if (userCash >= needCash) {
			userCash -= needCash;
			DataManager.Instance.User_Info.Cash = userCash.ToString ();
			// 생산 중단
			dt_TimeCoast_Build pi = new dt_TimeCoast_Build (DataManager.Instance.user_idx, GameManager.Instance().crop_no);
			dt.RequestServer (pi, OnTimeCoastBuild);
		} else {
			Invoke ("ErrorCashLack", 0.6f);
		}
	}

	/// <summary>
	/// On success, sets status to 0 and stamps the matching building's end and mid dates with
	/// server now, so the slot counts as finished. The sound and the delayed close happen whatever
	/// the result.
	/// </summary>
	public void OnTimeCoastBuild(Dictionary<string, object> jsonIn){
		print (JsonMapper.ToJson(jsonIn));
		string errCode = string.Empty;
		// Each response value is cast to a dictionary; entries containing Error are skipped.
		if (jsonIn.ContainsKey ("TimeCoast_Build")) {
			foreach (KeyValuePair<string, object> item1 in jsonIn) {
				Dictionary<string, object> item = (Dictionary<string, object>)item1.Value;
				if (!item.ContainsKey ("Error")) {
					GameManager.Instance().crop_status = 0;
					for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; j++) {
						if (GameManager.Instance().crop_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_ID &&
							GameManager.Instance().crop_no == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].SlotNo) {
							string now = ServerInfo.GetNow ().ToString ("yyyyMMddHHmmss");
							DataManager.Instance.List_Tbl_User_Inven_Build_Info [j].Build_End_Date = now;
							DataManager.Instance.List_Tbl_User_Inven_Build_Info [j].Build_Mid_Date = now;
							break;
						}
					}
				}
			}
		}
		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_gemuse);
		// Invoke by name reaches the parameterless overload after 0.5 s.
		Invoke("ButtonClose", 0.5f);
	}

	// 남은 시간계산
	void SetTextTime()
	{
		// The tick difference wrapped in a DateTime and divided by 10,000,000 gives whole seconds;
		// for example, 90.5 s remaining becomes 90.
		if (EndTime.Ticks > ServerInfo.GetNow().Ticks) {
			long diff = EndTime.Ticks - ServerInfo.GetNow().Ticks;
			DateTime remain = new DateTime(diff);
			int rtime = (int)(remain.Ticks / 10000000);
			// 현재 남은 시간과 db값을 비교해서 얼마만큼의 코인을 필요로 하는지 뿌려줘야함
			szCoin.text = "1";
			// Row i covers [Time of row i-1, Time of row i), and row 0 starts at 0. For example,
			// with Times 60 and 300, rtime 120 falls in row 1 and shows that row's Price.
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_TimeCoast_Info.Length; i++) {
				long db_Start_Time = 0;
				long db_End_Time = 0;
				if (i == 0) {
					db_Start_Time = 0;
					db_End_Time = long.Parse(DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Time);
				} else {
					db_Start_Time = long.Parse(DataManager.Instance.db_Tbl_R_TimeCoast_Info [i - 1].Time);
					db_End_Time = long.Parse(DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Time);
				}
				if (rtime >= db_Start_Time && rtime < db_End_Time) {
					szCoin.text = DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Price;
					break;
				}
			}
			szTime.text = SceneManager.Instance().GetTimeString (rtime);
		} else {
			// Once time is up, the popup closes only while Switch is active; otherwise the labels
			// stay as they were.
			if (this.Switch.activeSelf) {
				ButtonClose ();
			}
		}
	}
		
	public void ErrorCoinLack()
	{
		string szMsg = DataManager.Instance.GetLangString ("200000031");
		SceneManager.Instance ().MessageBox (szMsg, string.Empty, gameObject);
	}
		
	public void ErrorCashLack()
	{
		string szMsg = DataManager.Instance.GetLangString ("200000093");
		SceneManager.Instance ().MessageBox (szMsg, string.Empty, gameObject);
	}

	/// <summary>
	/// On success, applies the returned fatigue and regen time and sends SetWorkBuilding with the
	/// slot to every object tagged with the building id. If an error occurred, the last error code
	/// is shown; otherwise the popup closes with effect 0.
	/// </summary>
	public void OnProduceCrops(Dictionary<string, object> jsonIn)
	{
		string errCode = string.Empty;
		if (jsonIn.ContainsKey ("Produce_Crops")) {
			foreach (KeyValuePair<string, object> item1 in jsonIn) {
				Dictionary<string, object> item = (Dictionary<string, object>)item1.Value;
				if (!item.ContainsKey ("Error")) {
					if (item.ContainsKey ("Fatigue")) {
						DataManager.Instance.SetFatigue (int.Parse (item ["Fatigue"].ToString ()));
						DataManager.Instance.SetFatigueRegenTime (DataManager.Instance.ConvertTimeString (item ["Fatigue_Date"].ToString ()));
					}
					GameObject[] obj = GameObject.FindGameObjectsWithTag (GameManager.Instance ().crop_id);
					for (int i = 0; i < obj.Length; i++) {
						obj [i].SendMessage ("SetWorkBuilding", GameManager.Instance ().crop_no);	
					}
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Cropmake);
				} else {
					errCode = item ["Error"].ToString ();
					print (errCode);
				}
			}
		}

		if (errCode != string.Empty) {
			SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (errCode));
		}else{
			ButtonClose(0);	
		}
	}

	public void OnProduceLivestock(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson(jsonIn));
		string errCode = string.Empty;
		if (jsonIn.ContainsKey ("Produce_Livestock")) {
			foreach (KeyValuePair<string, object> item1 in jsonIn) {
				Dictionary<string, object> item = (Dictionary<string, object>)item1.Value;
				if (!item.ContainsKey ("Error")) {
					if (item.ContainsKey ("Fatigue")) {
						DataManager.Instance.SetFatigue (int.Parse (item ["Fatigue"].ToString ()));
						DataManager.Instance.SetFatigueRegenTime (DataManager.Instance.ConvertTimeString (item ["Fatigue_Date"].ToString ()));
					}
					int slotNo = int.Parse (item ["SlotNo"].ToString ());
					// The slot in the reply must equal both crop_no and fty_no. The building row
					// is matched by fty_id, then set to produce state 1 with the returned dates
					// and written back into the list.
					if (slotNo == GameManager.Instance ().crop_no && slotNo == GameManager.Instance ().fty_no) {
						for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) {
							if (slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].SlotNo &&
							    GameManager.Instance ().fty_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].Build_ID) {
								Tbl_User_Inven_Build_Info tib = DataManager.Instance.List_Tbl_User_Inven_Build_Info [i];
								tib.Build_Produce_State = 1;
								tib.Build_Start_Date = item ["Build_Start_Date"].ToString ();
								tib.Build_End_Date = item ["Build_End_Date"].ToString ();
								DataManager.Instance.List_Tbl_User_Inven_Build_Info [i] = tib;
								break;
							}
						}
					}
				} else {

					errCode = item ["Error"].ToString ();
					// This code triggers a warehouse refresh followed by the shortfall purchase
					// offer. Other nonzero codes are shown as language keys, and "0" shows the
					// server's Message instead.
					if (errCode == "200000033") {
						// 아이템 부족
						dt_GetUserWarehouseInfo pi = new dt_GetUserWarehouseInfo (DataManager.Instance.user_idx);
						dt.RequestServer (pi, OnGetUserWarehouseInfo_BuyLakeItems);
					} else {
						if (errCode != "0") {
							SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (errCode));
						} else if (item.ContainsKey ("Message")) {
							SceneManager.Instance ().MessageBox (item ["Message"].ToString ());
						}
					}
				}
			}
		}
		// Only on success: refresh the warehouse, then close.
		if (errCode == string.Empty) {
			dt_GetUserWarehouseInfo pi = new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx);
			dt.RequestServer (pi, OnGetUserWarehouseInfo_Close);
		}
	}

	public void ErrorQuit(){
		this.ButtonClose (0);
	}

	/// <summary>
	/// Persists the current toggle state under the key Start reads.
	/// </summary>
	public void CheckUseFatigue(){
		PlayerPrefs.SetInt(UI_CROPBUILD_FATIGUE_USE, Usefatigue.isOn ? 1 : 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Forces the toggle on without writing PlayerPrefs.
	/// </summary>
	public void OnTutorialFatigue ()
	{
		Usefatigue.isOn = true;
	}

	public void OnGetUserWarehouseInfo_Close(Dictionary<string, object> jsonIn)
	{
		OnGetUserWarehouseInfo (jsonIn);

		this.ButtonClose (0);
	}

	public void OnGetUserWarehouseInfo_BuyLakeItems(Dictionary<string, object> jsonIn)
	{
		OnGetUserWarehouseInfo (jsonIn);
		int haveCount = SceneManager.Instance ().GetCountIventoryItem (szMatItemId);
		// Shortfall is the required count minus the held count; for example, 5 needed with 2 held
		// means 3 are bought at the unit cash price.
		int needCount = nMatItemCount - haveCount;

		string itemName = ""; 
		long buyCash = 0;

		// Three tables are searched in order, and a later match overwrites an earlier one. So a
		// material-table entry wins over an IP entry, which wins over a crop entry.
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
			if (szMatItemId == DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_ID) {
				buyCash = DataManager.Instance.db_Tbl_Base_Crop_Info [i].Crop_Buy_Cash * needCount;
				itemName = DataManager.Instance.db_Tbl_Base_Crop_Info [i].GetLangName ();
				break;		
			}
		}
		for(int i=0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++)
		{
			if (szMatItemId == DataManager.Instance.db_Tbl_Base_IP_Info [i].IP_ID) {
				buyCash = long.Parse(DataManager.Instance.db_Tbl_Base_IP_Info [i].IP_Buy_Cash) * needCount;
				itemName = DataManager.Instance.db_Tbl_Base_IP_Info [i].GetLangName ();
				break;		
			}
		}
		for(int i=0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
		{
			if (szMatItemId == DataManager.Instance.db_Tbl_Base_Material_Info [i].MP_ID) {
				buyCash = long.Parse(DataManager.Instance.db_Tbl_Base_Material_Info [i].MP_Buy_Cash) * needCount;
				itemName = DataManager.Instance.db_Tbl_Base_Material_Info [i].GetLangName ();
				break;		
			}
		}
		
		string szMsg = DataManager.Instance.GetLangString ("200000660");
		// {0} is replaced by the item name. buyCash is passed to the dialog, whose yes callback is
		// OnBuyLakeItems_Yes.
		szMsg = szMsg.Replace ("{0}", itemName);
		
		SceneManager.Instance ().MessageBox (szMsg, "OnBuyLakeItems_Yes", string.Empty, buyCash, gameObject);
	}

	public void OnGetUserWarehouseInfo(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson(jsonIn));
		string errCode = string.Empty;
		foreach(KeyValuePair<string, object> item1 in jsonIn)
		{
			// Only the GetUserWarehouseInfo key is read. It replaces the warehouse list wholesale
			// and drops items whose id is "0" or empty.
			if(item1.Key.CompareTo("GetUserWarehouseInfo") == 0)
			{
				DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Clear ();
				Dictionary<string, object> items = (Dictionary<string, object>)item1.Value;
				foreach(KeyValuePair<string, object> item in items)
				{
					Dictionary<string, object> item2 = (Dictionary<string, object>)item.Value;
					Tbl_User_Inven_Warehouse_Info iwt = new Tbl_User_Inven_Warehouse_Info();
					
					iwt.SlotNo = item2["Seq"].ToString();
					iwt.Item_Type = int.Parse(item2["Item_Type"].ToString());
					iwt.Item_ID = item2["Item_ID"].ToString();
					iwt.Item_Count = int.Parse(item2["Item_Count"].ToString());
					iwt.Item_State = int.Parse(item2["Item_State"].ToString());
					iwt.WareHouse_State = int.Parse(item2["WareHouse_State"].ToString());
					
					if(iwt.Item_ID != "0" && iwt.Item_ID != string.Empty)
					{
						DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(iwt);
					}
				}
			} 
		}
	}

	public void OnBuyLakeItems_Yes()
	{
		// Recomputes the shortfall from the current inventory instead of reusing the figure shown
		// in the dialog.
		int haveCount = SceneManager.Instance().GetCountIventoryItem(szMatItemId);	// item ID
		int needCount = nMatItemCount - haveCount;
		dt_Items_Buy pi = new dt_Items_Buy(){User_ID = DataManager.Instance.user_idx, Item_ID_1 = szMatItemId, Item_Count_1 = needCount};
		dt.RequestServer (pi, OnItemsBuy);
	}

	/// <summary>
	/// On success, plays a sound and requests the user's mini info. That handler refreshes coin and
	/// cash, then the warehouse.
	/// </summary>
	public void OnItemsBuy(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson(jsonIn));
		if (jsonIn.ContainsKey ("Items_Buy")) {
			foreach (KeyValuePair<string, object> item1 in jsonIn) {
				Dictionary<string, object> item = (Dictionary<string, object>)item1.Value;
				if (!item.ContainsKey ("Error")) {
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_gemuse);
					dt_GetUserMiniInfo pi = new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1);
					dt.RequestServer (pi, OnGetUserMiniInfo);
				} else {
					string errCode = item ["Error"].ToString ();
					if (errCode != "0") {
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (errCode));
					} else if(item.ContainsKey("Message")) {
						SceneManager.Instance ().MessageBox (item["Message"].ToString());
					}
				}
			}
		}
	}

	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
	{
		print (JsonMapper.ToJson(jsonIn));
		string errCode = string.Empty;
		if (jsonIn.ContainsKey ("GetUserMiniInfo")) {
			foreach (KeyValuePair<string, object> item1 in jsonIn) {
				Dictionary<string, object> item = (Dictionary<string, object>)item1.Value;
				if (!item.ContainsKey ("Error")) {
					if (item.ContainsKey ("Coin")) {
						DataManager.Instance.User_Info.Coin = item ["Coin"].ToString ();
					}
					if (item.ContainsKey ("Cash")) {
						DataManager.Instance.User_Info.Cash = item ["Cash"].ToString ();
					}
				}
			}
		}
		// The warehouse refresh is requested even when the mini info reply contained errors.
		dt_GetUserWarehouseInfo pi1 = new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx);
		dt.RequestServer(pi1, OnGetUserWarehouseInfo);
	}
}
