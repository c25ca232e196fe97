/*
 * Runs the popup that unlocks the next field map. Init picks the map row after the user's current
 * one and sets four requirement rows (level, two materials, coin). Each row is either met, with
 * its button disabled and okay marker shown, or buyable, with a cash price kept in a field. The
 * cash buttons check User_Info.Cash against that price and open a confirm box whose named _Yes
 * method sends the request. Item purchases come back through OnItemBuy, which reloads the
 * warehouse, reruns MatItemsCheck and refreshes coin and cash. BtnBuyCheckToMapExtra uses the okay
 * markers as its checklist before the unlock call, and Init must run before any button handler
 * because it sets mapdata and the prices.
 */
using UnityEngine;
using System.Collections.Generic;			// 딕셔너리, 리스트
using UnityEngine.UI;

public class ui_buyMapExtra : MonoBehaviour
{
	public Text szApperLv;
	public Text szCountItem1;
	public Text szCountItem2;
	public Text szUseCoin;
	public Text szUseCashLev;
	public Text szUseCashItem1;
	public Text szUseCashItem2;

	public Image imgUseItem1;
	public Image imgUseItem2;

	public Button btnBuyLev;
	public Button btnBuyItem1;
	public Button btnBuyItem2;
	public Button btnBuyCoin;

	/// <summary>
	/// The okay markers also hold state: BtnBuyCheckToMapExtra reads their activeSelf to decide
	/// whether each requirement is met, so any code that changes a requirement must toggle its
	/// marker too.
	/// </summary>
	public GameObject stOkayLev;
	public GameObject stOkayItem1;
	public GameObject stOkayItem2;
	public GameObject stOkayCoin;

	// 현재 맵데이터..
	Tbl_Base_Field_Map_Info mapdata; 	


	// Use Item 개수 
	int useCountItem1;
	/// <summary>
	/// Material units still missing, set in MatItemsCheck as required minus owned and sent as the
	/// purchase count by the _Yes handlers.
	/// </summary>
	int useCountItem2;

	/// <summary>
	/// These prices are set in Init and MatItemsCheck only when the matching requirement is unmet;
	/// otherwise they keep their previous value, starting at 0.
	/// </summary>
	long nCashLevel;					// 맵  열기.. 캐쉬..
	long nCashItem1;					// 맵 열기 아이템..
	long nCashItem2;					// 맵 열기 아이템..

	/// <summary>
	/// Copied from mapdata in Init; while still empty, the matching BtnCashToItem handler returns
	/// at once.
	/// </summary>
	string szItem1_ID = string.Empty;
	string szItem2_ID = string.Empty;


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// 개간창 열기.. 
	/// </summary>
	public void Init()
	{
		// Cleared first so that, when there is no next map, the whole setup block below is
		// skipped.
		mapdata = null;
		// Index of the row whose Map_ID equals the user's Map_Open_Index; it stays 0 when no row
		// matches, so the second row becomes the target.
		int nId = 0;
		for (int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Field_Map_Info.Length; i++) {
			if( DataManager.Instance.User_Info.Map_Open_Index == DataManager.Instance.db_Tbl_Base_Field_Map_Info[i].Map_ID) {
				nId = i;
				break;
			}
		}		
		// The target is the row right after the current one in table order, e.g. current at index
		// 3 gives index 4; if the current map is the last row, mapdata stays null.
		if ( nId + 1 < DataManager.Instance.db_Tbl_Base_Field_Map_Info.Length) {
			mapdata = DataManager.Instance.db_Tbl_Base_Field_Map_Info[nId+1];
		}
		if ( mapdata != null ) {
			// The appear level is padded to two digits, e.g. 5 shows "LV.05".
			szApperLv.text = "LV." + mapdata.Map_Appear_Level.ToString("00");
			// 레벨 체크...
			if ( DataManager.Instance.User_Info.Level >= mapdata.Map_Appear_Level) {
				// 이미 레벨 도달.
				btnBuyLev.interactable = false;
				// The user's own level already meets the requirement.
				stOkayLev.SetActive (true);
			} else {			
				// 레벨 캐쉬 열기가 되어 있다면..
				if ( DataManager.Instance.User_Info.Map_Level_Open != 0 ) {
					// 이미 캐쉬로 열기...
					btnBuyLev.interactable = false;
					// A nonzero Map_Level_Open means the level requirement was bought with cash;
					// OnOpenLevelMap sets it to 1.
					stOkayLev.SetActive (true);
				} 
				else {											
					// 캐시로 열수있도록..
					btnBuyLev.interactable = true;
					stOkayLev.SetActive (false);
					szUseCashLev.text = mapdata.Map_Buy_Field_Unlock_Cash;

					// The price is displayed as the raw table string and parsed for the cash
					// comparison; long.Parse throws if the string is not a number.
					nCashLevel = long.Parse (mapdata.Map_Buy_Field_Unlock_Cash);
				}
			}

			szItem1_ID = mapdata.Map_Blcok_Unlock_Item1_ID;
			szItem2_ID = mapdata.Map_Blcok_Unlock_Item2_ID;

			imgUseItem1.sprite = DataManager.Instance.GetImageSprite (mapdata.Map_Blcok_Unlock_Item1_ID);
			imgUseItem2.sprite = DataManager.Instance.GetImageSprite (mapdata.Map_Blcok_Unlock_Item2_ID);

			// Item 체크..
			MatItemsCheck ();

			// 코인...
			if (long.Parse (DataManager.Instance.User_Info.Coin) >= long.Parse (mapdata.Map_Buy_Blcok_Unlock_Coin)) {
				btnBuyCoin.interactable = false;
				stOkayCoin.SetActive (true);
			} else {
				btnBuyCoin.interactable = true;
				stOkayCoin.SetActive (false);
			}
			szUseCoin.text = SceneManager.Instance().GetCommaString(mapdata.Map_Buy_Blcok_Unlock_Coin);				
		}
	}

	/// <summary>
	/// 재료 아이템 체크 및 캐쉬 가격 삽입 
	/// </summary>
	void MatItemsCheck()
	{
		// Item 체크..
		int nItemCount = SceneManager.Instance().GetCountIventoryItem (mapdata.Map_Blcok_Unlock_Item1_ID);
		// When enough is owned, only the required count is shown; otherwise it shows "owned /
		// required", e.g. 3 of 10 shows "3 / 10".
		if (nItemCount >= mapdata.Map_Blcok_Unlock_Item1_Count) {				
			btnBuyItem1.interactable = false;
			stOkayItem1.SetActive (true);
			szCountItem1.text = mapdata.Map_Blcok_Unlock_Item1_Count.ToString();
		} else {
			btnBuyItem1.interactable = true;
			stOkayItem1.SetActive (false);
			szCountItem1.text = nItemCount.ToString () + " / " + mapdata.Map_Blcok_Unlock_Item1_Count.ToString ();
			// 개수 체크..
			useCountItem1 = mapdata.Map_Blcok_Unlock_Item1_Count - nItemCount;
			// The unit price comes from the first material row whose MP_ID matches; it stays 0 if
			// none does, which makes the total 0.
			long unitCash = 0;
			for (int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++) {
				if( mapdata.Map_Blcok_Unlock_Item1_ID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID) {
					unitCash = long.Parse (DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Buy_Cash);
					break;
				}
			}	

			// Total cash is missing units times unit price, e.g. 7 × 20 = 140. The int is widened,
			// so the product is computed in long.
			nCashItem1 = useCountItem1 * unitCash;
			szUseCashItem1.text = nCashItem1.ToString ();
		}

		// The second material goes through the same steps, using its own count, price and marker.
		int nItemCount2 = SceneManager.Instance().GetCountIventoryItem (mapdata.Map_Blcok_Unlock_Item2_ID);
		if (nItemCount2 >= mapdata.Map_Blcok_Unlock_Item2_Count) {				
			btnBuyItem2.interactable = false;
			stOkayItem2.SetActive (true);
			szCountItem2.text = mapdata.Map_Blcok_Unlock_Item2_Count.ToString();
		} else {
			btnBuyItem2.interactable = true;
			stOkayItem2.SetActive (false);
			szCountItem2.text = nItemCount2.ToString () + " / " + mapdata.Map_Blcok_Unlock_Item2_Count.ToString ();
			// 개수 체크..
			useCountItem2 = mapdata.Map_Blcok_Unlock_Item2_Count - nItemCount2;
			long unitCash = 0;
			for (int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++) {
				if( mapdata.Map_Blcok_Unlock_Item2_ID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID) {
					unitCash = long.Parse (DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Buy_Cash);
					break;
				}
			}	

			nCashItem2 = useCountItem2 * unitCash;			
			szUseCashItem2.text = nCashItem2.ToString ();
		}
	}

	#region UI이벤트 처리.

	/// <summary> 창닫기.. </summary>
	public void SetCloseUI()
	{
		GameManager.Instance().MapExtraUnEffect ();					// 화면복귀..후

		SceneManager.Instance().SetCloseUI ();
	}

	/// <summary>  선택 열기 - 레벨.. </summary>
	public void BtnCashToLevel()
	{
		// Stops the level unlock from being bought twice.
		if ( DataManager.Instance.User_Info.Map_Level_Open != 0 ) {

			// 이미 레벨 구입으로 필드가 열렸으니 패스!
			return;
		}

		// Compares against the price Init stored. If Init found the level already met, nCashLevel
		// was not set there.
		if ( long.Parse (DataManager.Instance.User_Info.Cash) < nCashLevel ) {

			// 보석 부족!
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000093"), string.Empty, null);
			return;
		}

		// 하하... 보석 있다!
		SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000106"), "BtnCashToLevel_Yes", string.Empty, nCashLevel, this.gameObject);
	}

	/// <summary>
	/// 레벨로 개간 열기 .. 예를 선택 
	/// </summary>
	public void BtnCashToLevel_Yes()
	{
		// The Open_Level_Map request carries the user and the target map; the reply is handled by
		// OnOpenLevelMap.
		Dictionary<string,object> dataDic = new Dictionary<string, object>();			
		dataDic.Add("User_ID", DataManager.Instance.user_idx);			
		dataDic.Add("Map_ID", mapdata.Map_ID);
		dt.RequestServer("Open_Level_Map", dataDic, OnOpenLevelMap);
	}

	/// <summary> 선택 열기, 재료1 ,, </summary>
	public void BtnCashToItem1()
	{
		// The ID is empty when Init never found a target map.
		if ( szItem1_ID == string.Empty )
			return;

		// Cash가 충분한가?
		if ( long.Parse(DataManager.Instance.User_Info.Cash) < nCashItem1 ) {
			
			// 보석 부족!
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000093"), string.Empty, null);
			return;
		}

		// 하하... 보석 있다!
		SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000106"), "BtnCashToItem1_Yes", string.Empty, nCashItem1, this.gameObject );
	}

	/// <summary>
	/// 아이템 1.. 예를 선택! 
	/// </summary>
	public void BtnCashToItem1_Yes()
	{
		// Buys only the missing units of material 1; the two other item slots are sent as ID "0"
		// with count 0.
		dt_Items_Buy itemXfer = new dt_Items_Buy ();

		itemXfer.User_ID = DataManager.Instance.user_idx;
		itemXfer.Item_ID_1 = szItem1_ID;
		itemXfer.Item_Count_1 = useCountItem1;
		itemXfer.Item_ID_2 = "0";
		itemXfer.Item_Count_2 = 0;
		itemXfer.Item_ID_3 = "0";
		itemXfer.Item_Count_3 = 0;

		dt.RequestServer (itemXfer, OnItemBuy);
	}

	/// <summary> 선택 열기, 재료2.. </summary>
	public void BtnCashToItem2()
	{
		if ( szItem2_ID == string.Empty )
			return;

		if ( long.Parse(DataManager.Instance.User_Info.Cash) < nCashItem2 ) {
			
			// 보석 부족!
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000093"), string.Empty, null);
			return;
		}

		// 하하... 보석 있다!
		SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000106"), "BtnCashToItem2_Yes", string.Empty, nCashItem2 , this.gameObject );
	}

	/// <summary>
	/// 아이템 2.. 예를 선택! 
	/// </summary>
	public void BtnCashToItem2_Yes()
	{
		// Same request as BtnCashToItem1_Yes, but for the second material's ID and missing count.
		dt_Items_Buy itemXfer = new dt_Items_Buy ();

		itemXfer.User_ID = DataManager.Instance.user_idx;
		itemXfer.Item_ID_1 = szItem2_ID;
		itemXfer.Item_Count_1 = useCountItem2;
		itemXfer.Item_ID_2 = "0";
		itemXfer.Item_Count_2 = 0;
		itemXfer.Item_ID_3 = "0";
		itemXfer.Item_Count_3 = 0;
		
		dt.RequestServer (itemXfer, OnItemBuy);
	}

	/// <summary>
	/// 코인 충전 팝업 약식!.. 
	/// </summary>
	public void OnOpen_ChargeCoin()
	{
		// Undoes the map effect before opening the coin charge popup, just as SetCloseUI does
		// before closing.
		GameManager.Instance().MapExtraUnEffect ();					// 화면복귀..후

		SceneManager.Instance().DrawChargeCoin ();
	}

	/// <summary>
	/// 맵 개간하기.. 
	/// </summary>
	public void BtnBuyCheckToMapExtra()
	{
		// 캐쉬 레벨 구입 체크..
		if ( stOkayLev.activeSelf == false ) {

			// 레벨없이 개간 불가
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000653"), string.Empty, null);
			return;
		}

		// Like the level check above, each check reads an okay marker; the order is level,
		// materials, coin, and only the first failing requirement shows a message.
		if ( stOkayItem1.activeSelf == false || stOkayItem2.activeSelf == false) {
			
			// 재료 부족            
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000033"), string.Empty, null);
			return;
		}
		
		if ( stOkayCoin.activeSelf == false ) {
			
			// 코인 부족 안내   
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000095"), string.Empty, null);
			return;
		}


		// All markers are active, so Extend_Map is sent and the reply goes to OnExtendMap.
		Dictionary<string,object> dataDic = new Dictionary<string, object>();			
		dataDic.Add("User_ID", DataManager.Instance.user_idx);			
		dataDic.Add("Map_ID", mapdata.Map_ID);
		dt.RequestServer("Extend_Map", dataDic, OnExtendMap);
	}

	#endregion
	
	#region == 통신 리턴

	/// <summary>
	/// 아이템 구매 결과 
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnItemBuy(Dictionary<string,object> jsonIn)
	{
		print (LitJson.JsonMapper.ToJson (jsonIn));
		
		// 1. Items_Buy객체...
		if ( jsonIn.ContainsKey("Items_Buy") ) {
			// Each top-level entry is cast to a dictionary. An entry with no Error key counts as
			// success and triggers the warehouse reload and the sound.
			foreach (KeyValuePair<string, object> res in jsonIn) {	
				Dictionary<string, object> dic = (Dictionary<string, object>)res.Value;
				
				// 캐쉬 부족..
				if (!dic.ContainsKey ("Error")) {
					
					// 구매 성공이면 창고, 음식... 갱신..
					dt.RequestServer (new dt_GetUserWarehouseInfo (DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
					
					// 효과음
					SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_gemuse);
				} else {
					
					// Error "0" shows the server's Message text; any other value is used as a
					// language string ID. OnOpenLevelMap and OnExtendMap handle errors the same
					// way.
					string strData = dic ["Error"].ToString ();
					
					if (strData != "0") {
						
						// 에러 메세지...
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (strData), string.Empty, null);
					} else {
						
						// 완료 메세지...
						if (dic.ContainsKey ("Message")) {
							SceneManager.Instance ().MessageBox (dic ["Message"].ToString (), string.Empty, null);
						}
					}
				}
			}
		}	
	}

	/// <summary>
	//// 유저 정보 갱신( 간단하게.. )
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnGetUserMiniInfo(Dictionary<string,object> jsonIn)
	{	
		string strData = string.Empty;
		if( jsonIn.ContainsKey("GetUserMiniInfo") ){
			foreach (KeyValuePair<string, object> res in jsonIn) {	
				Dictionary<string, object> dic = (Dictionary<string, object>)res.Value;	
				
				if( dic.ContainsKey("Error") == false ){
					
					// Only coin and cash are updated. They are kept as strings, and Init and the
					// buy checks parse them with long.Parse.
					if( dic.ContainsKey("Coin") )  DataManager.Instance.User_Info.Coin = dic["Coin"].ToString();
					if( dic.ContainsKey("Cash") )  DataManager.Instance.User_Info.Cash = dic["Cash"].ToString();
				}
			}
		}
	}	
	
	/// <summary>
	/// 유저 창고..
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnGetUserWarehouseInfo(Dictionary<string,object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson (jsonIn));
		string	result = string.Empty;			// 동작 결과..	
		
		// After the list is rebuilt, MatItemsCheck reruns on the new counts so bought materials
		// switch to their okay state, and then coin and cash are requested from the server.
		foreach (KeyValuePair<string, object> res in jsonIn) {	
			if (res.Key.CompareTo ("GetUserWarehouseInfo") == 0) {
				
				// The shared warehouse list is cleared and rebuilt from the reply rows. Rows whose
				// Item_ID is "0" or empty are dropped.
				DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Clear ();
				
				Dictionary<string, object> dicRestxt = (Dictionary<string, object>)res.Value;
				
				foreach (KeyValuePair<string, object> row in dicRestxt) {
					
					Dictionary<string, object> dicJson = (Dictionary<string, object>)row.Value;
					
					Tbl_User_Inven_Warehouse_Info xData = new Tbl_User_Inven_Warehouse_Info ();
					
					xData.SlotNo = dicJson ["Seq"].ToString ();
					xData.Item_Type = int.Parse (dicJson ["Item_Type"].ToString ());
					xData.Item_ID = dicJson ["Item_ID"].ToString ();
					xData.Item_Count = int.Parse (dicJson ["Item_Count"].ToString ());
					xData.Item_State = int.Parse (dicJson ["Item_State"].ToString ());
					xData.WareHouse_State = int.Parse (dicJson ["WareHouse_State"].ToString ());
					
					if (xData.Item_ID != "0" && xData.Item_ID != string.Empty) {
						DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add (xData);
					}					
				}					
			}
		}
		
		// 개간에 소모될 재료확인...
		MatItemsCheck ();

		// 보석, 코인 갱신..
		dt.RequestServer (new dt_GetUserMiniInfo (DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);
	}

	/// <summary>
	/// 맵 레벨 개간 열기 
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnOpenLevelMap(Dictionary<string,object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson(jsonIn));
		if( jsonIn.ContainsKey("Open_Level_Map") ){
			foreach(KeyValuePair<string, object> res in jsonIn ){
				Dictionary<string,object> dic = (Dictionary<string,object>)res.Value;
				if( !dic.ContainsKey("Error") ){			

					// On success the returned cash is stored and Map_Level_Open is set to 1, the
					// flag Init reads. The level row is marked met directly, without rerunning
					// Init.
					if ( dic.ContainsKey("Cash") ) {
						DataManager.Instance.User_Info.Cash = dic["Cash"].ToString();
					}
					
					DataManager.Instance.User_Info.Map_Level_Open = 1;
					
					// 레벨 개간 버튼 끄기
					btnBuyLev.interactable = false;
					stOkayLev.SetActive (true);
				}
				else{						
					string strData = dic["Error"].ToString();						
					if( strData != "0" ){
						// 에러 메세지...
						SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString(strData), string.Empty, null );	
					}else{
						if( dic.ContainsKey("Message") ){
							SceneManager.Instance().MessageBox(dic["Message"].ToString(), string.Empty, null);	
						}
					}
				}	
			}	
		}
	}

	/// <summary>
	/// 맵 개간하기.. Json리턴.
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	public void OnExtendMap(Dictionary<string,object> jsonIn)
	{
		print (LitJson.JsonMapper.ToJson (jsonIn));
		if ( jsonIn.ContainsKey("Extend_Map") )	{
			foreach (KeyValuePair<string, object> res in jsonIn) {	
				Dictionary<string, object> dic = (Dictionary<string, object>)res.Value;		
				// On success a full user info reload goes to SetRefreshUseData, which closes the
				// window. On error the window stays open.
				if (!dic.ContainsKey ("Error")) {

					// 유저 정보 갱신
					dt.RequestServer (new dt_GetUserInfo (DataManager.Instance.user_idx), SetRefreshUseData);

				} else {
					string strData = dic ["Error"].ToString ();
					
					if (strData != "0") {
						// 에러 메세지...
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (strData), string.Empty, null);
					} else {
						
						// 완료 메세지...
						if (dic.ContainsKey ("Message")) {
							SceneManager.Instance ().MessageBox (dic ["Message"].ToString (), string.Empty, null);
						}
					}
				}
			}
		}		
	}

	/// <summary>
	/// User_Info(원장 속성 변동), User_Inven_Warehouse_Info(창고), Make_OTP
	/// 가공 후 하우스 지붕 렌더 및 메뉴 갱신
	/// </summary>
	/// <param name="jsonIn">Json in.</param>
	void SetRefreshUseData(Dictionary<string,object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson(jsonIn));
		foreach (KeyValuePair<string, object> res in jsonIn){
			
			// 원장정보
			if(res.Key.CompareTo("User_Info") == 0){
				Dictionary<string,object>  dicRestxt = (Dictionary<string,object> )res.Value;
				
				// A row is read only when its key equals "Row" plus its position in iteration
				// order, e.g. Row0 then Row1; j counts every entry, so an entry out of that order
				// is skipped.
				int j =0;
				foreach(KeyValuePair<string, object> row in dicRestxt){
					if(row.Key.CompareTo("Row"+j) == 0){
						Dictionary<string,object>  dicJson = (Dictionary<string,object> )row.Value;				
						
						DataManager.Instance.User_Info.User_ID = DataManager.Instance.user_idx;
						DataManager.Instance.User_Info.Level = DataManager.Instance.GetDictInt(dicJson,"Level");	
						DataManager.Instance.User_Info.Exp = DataManager.Instance.GetDictString(dicJson,"Exp");						
						DataManager.Instance.User_Info.Coin = DataManager.Instance.GetDictString(dicJson,"Coin");
						DataManager.Instance.User_Info.Cash = DataManager.Instance.GetDictString(dicJson,"Cash");
						DataManager.Instance.User_Info.Heart = DataManager.Instance.GetDictString(dicJson,"Heart");
						// Updated only when present. Init uses Map_Open_Index to choose the next
						// map to unlock.
						if( dicJson.ContainsKey("Map_Open_Index") ) 	DataManager.Instance.User_Info.Map_Open_Index = DataManager.Instance.GetDictString(dicJson,"Map_Open_Index");
						if( dicJson.ContainsKey("Map_Level_Open") )		DataManager.Instance.User_Info.Map_Level_Open = DataManager.Instance.GetDictInt(dicJson,"Map_Level_Open");	
					}
					j++;
				}									
			}

			// 창고정보
			if(res.Key.CompareTo("User_Inven_Warehouse_Info") == 0){
				Dictionary<string,object>  dicRestxt = (Dictionary<string,object> )res.Value;
				
				// The warehouse list is replaced with a new instance rather than cleared, so any
				// code still holding the old list keeps the old contents.
				DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info = new List<Tbl_User_Inven_Warehouse_Info>();
				
				int i = 0;
				foreach(KeyValuePair<string, object> row in dicRestxt){
					if(row.Key.CompareTo("Row"+i) == 0){
						Dictionary<string,object>  dicJson = (Dictionary<string,object> )row.Value;
						
						Tbl_User_Inven_Warehouse_Info xData = new Tbl_User_Inven_Warehouse_Info();
						
						xData.SlotNo = DataManager.Instance.GetDictString(dicJson,"Seq");
						xData.Item_Type = DataManager.Instance.GetDictInt(dicJson,"Item_Type");
						xData.Item_ID = DataManager.Instance.GetDictString(dicJson,"Item_ID");
						xData.Item_Count = DataManager.Instance.GetDictInt(dicJson,"Item_Count");
						xData.Item_State = DataManager.Instance.GetDictInt(dicJson,"Item_State");
						xData.WareHouse_State = DataManager.Instance.GetDictInt(dicJson,"WareHouse_State");
						
						if (xData.Item_ID != "0" && xData.Item_ID != string.Empty) {
							DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add (xData);
						}							
					}
					i++;
				}
			}

			// Make_OTP
			if(res.Key.CompareTo("Make_OTP") == 0){
				Dictionary<string,object>  dicRestxt = (Dictionary<string,object> )res.Value;
				
				if( dicRestxt.ContainsKey("OTP") ){
					DataManager.Instance.user_otp = dicRestxt["OTP"].ToString();
				}
			}
		}	

		// 책장 이펙트
		GameManager.Instance().MapExtraCreateEffect();

		// 이펙트 적용!
		GameManager.Instance().MapExtraEnable();

		// Effects are created and enabled first; SetCloseUI then calls MapExtraUnEffect before
		// closing the window.
		SetCloseUI();
	}

	#endregion

}
