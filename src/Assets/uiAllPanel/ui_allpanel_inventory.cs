/*
 * Drives a storage panel with three tabs: a warehouse grid, a gift box and a list of real goods
 * and recipes. Init starts a chain of three server requests (warehouse, real warehouse, presents).
 * Each callback refills a DataManager list and fires the next request, and the last one rebuilds
 * whichever tab nLastSelectTab remembers. Clicking a slot fills the shared UiLeft detail panel
 * (item_id, gift_solt, real_solt and its switch objects), and Update reads that state every frame
 * to draw a countdown. Sell, delete, claim, use and expand actions confirm through message boxes,
 * call the server, and then re-run Init or the warehouse request so the lists redraw.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Serialized references below are set on the component; runtime state is the slot lists, the tab
/// index, the gift and real indexes and the pending-delete fields.
/// </summary>
public class ui_allpanel_inventory : MonoBehaviour
{
	/// <summary>
	/// PrefabUI is cloned once per warehouse slot and per gift slot; PrefabRealUI is cloned once
	/// per real-goods slot.
	/// </summary>
	public GameObject PrefabUI;
	public GameObject PrefabRealUI;
    
	/// <summary>
	/// Parents of the cloned slots; after each build their height is set to 120 per started row of
	/// three, and their position is reset to the top.
	/// </summary>
	public RectTransform ContentRect_Inven;
	public RectTransform ContentRect_Gift;
	public RectTransform ContentRect_Real;
	/// <summary>
	/// UiCount shows the current and maximum slot counts and the gift count. UiLeft is the detail
	/// panel whose item_id, gift_solt and real_solt fields act as the current selection for every
	/// tab.
	/// </summary>
	public AllInven_Count UiCount;
	public AllInven_Left UiLeft;

    /// <summary>
    /// Tooltip widgets used only by test_open_tooltip and test_close_tooltip; the rect height is 0
    /// while closed and sized to the memo text while open.
    /// </summary>
    public RectTransform 	_tooltipRect;
    public GameObject 		SwitchUi_ToolTips;
    public UnityEngine.UI.Text 	tooltip_title;
    public UnityEngine.UI.Text 	tooltip_memo;
    public GameObject			stItemMemo;
    public UnityEngine.UI.Text 	szItemMemo;

    /// <summary>
    /// Slots cloned for each tab; they are destroyed and replaced each time that tab is rebuilt, so
    /// they never hold more than one build.
    /// </summary>
    private List<GameObject> uis_inven = new List<GameObject>();
    private List<GameObject> uis_gift = new List<GameObject>();
	private List<GameObject> uis_real = new List<GameObject>();

	/// <summary>
	/// Which of these roots is active tells Update which countdown source to read, and the tab
	/// builders switch exactly one of them on.
	/// </summary>
	public GameObject _stScrollParent_Inven;
	public GameObject _srScrollParent_Gift;
	public GameObject _srScrollParent_Real;
	/// <summary>
	/// 0 = warehouse, 1 = gift box, 2 = real box; the tab builders set it and OnGetUserPresentInfo
	/// reads it to rebuild the same tab after a refresh.
	/// </summary>
	private int nLastSelectTab = 0;
	
	public UnityEngine.UI.Text szNowTime;
	public UnityEngine.UI.Text szNowTime_Real;
	/// <summary>
	/// Index into List_User_Inven_GiftBox_Info of the selected gift; SelectGiftItem sets it, or
	/// sets -1 when the same slot is clicked again, and the gift buttons read it.
	/// </summary>
	public int nGiftIdx = 0;
	/// <summary>
	/// Index into List_User_Real_Warehouse_Info of the selected real slot, set to -1 on deselect
	/// like nGiftIdx.
	/// </summary>
	public int nRealIdx = 0;

	public UnityEngine.UI.Button ui_BtnGiftGetAll;
	public UnityEngine.UI.Toggle Tab_Inven;
	public UnityEngine.UI.Toggle Tab_GiftBox;
	public UnityEngine.UI.Toggle Tab_RealBox;
	public UnityEngine.UI.Text szRealCount;
	
	public UnityEngine.UI.Text szToggleTitle;
	Transform panel_effect;
	
	public GameObject stProuceDetailInfo;
	
	/// <summary>
	/// Cash price used by AddInvenMaxSize; it is checked against and subtracted from User_Info.Cash
	/// on the client.
	/// </summary>
	const long nAddCash = 5;
	
	// -----------------------------------------------
	// 리얼을 위한 거::
	public UnityEngine.UI.Text szRealMny;
	/// <summary>
	/// Currency icon beside the real price; SelectRealItem picks one of the sprites below from
	/// DataManager.LanguageType.
	/// </summary>
	public UnityEngine.UI.Image imgMny;
	
	public Sprite pay_won;
	public Sprite pay_daler;
	public Sprite pay_dong;
	public Sprite pay_rub;
	public Sprite pay_baht;
	
	public Sprite pay_euro;
	public Sprite pay_yen;
	public Sprite pay_yuan;
	public Sprite pay_hkdollar;
	
	public GameObject expandButton;
	
	/// <summary>
	/// Cached by Init_SortDropdown on its first call so the child lookup and the menu wiring happen
	/// once.
	/// </summary>
	ui_dropdown_menu _sortMenu = null;
	public UnityEngine.UI.Text szExCashCount;
	
	// -----------------------------------------------
	
	int nDeleteItem_idx = 0;
	/// <summary>
	/// Id, list index and slot sequence of the item awaiting deletion; they carry the choice from
	/// DeleteItem to OnItemRemove because the confirm callbacks take no arguments.
	/// </summary>
	string szDeleteItem_ID = string.Empty;
	string szDeleteItem_Seq = string.Empty;
	
	// -----------------------------------------------
	public GameObject stDeliveryBoard;
	
	// -----------------------------------------------
	
	public GameObject stAskDeliver;
	
	/// <summary>
	/// Looks up the effect panel by scene path once; OnUsePresentBuffItem later sends it a message.
	/// If the path does not exist, Find returns null and reading .transform throws here.
	/// </summary>
	void Start()
	{
		panel_effect = GameObject.Find("SceneManager/UI/Panel_Effect").transform;
	}
	
	/// <summary>
	/// Each frame while the gift or real tab is open, refreshes the clock label and, when a slot is
	/// selected, rewrites the remaining-time label of whichever detail switch is active.
	/// </summary>
	void Update ()
	{	
		if( _srScrollParent_Gift.activeSelf || _srScrollParent_Real.activeSelf )
		{
			if( _srScrollParent_Gift.activeSelf )
			{
				szNowTime.text = ServerInfo.GetLanguageNow();
			}
			if( _srScrollParent_Real.activeSelf )
			{
				szNowTime_Real.text = ServerInfo.GetLanguageNow();
			}
		
			// An empty item_id means nothing is selected (UnSelectItem clears it), so no countdown
			// is drawn.
			if( UiLeft.item_id != string.Empty )
			{
				string szTime = string.Empty;
				if( _srScrollParent_Gift.activeSelf )
				{
					// The gift tab reads the end time of the entry at nGiftIdx; the real tab reads
					// the padded timer that SelectRealItem stored in UiLeft.
					szTime = DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].Item_Present_EndTime;
				}
				else if( _srScrollParent_Real.activeSelf )
				{
					szTime = UiLeft.RealRecipe_End_Timer;
				}
				
				// Only a 14-digit yyyyMMddHHmmss string is parsed; any other length leaves the
				// label as it is. int.Parse throws if any of the digits are not numeric.
				if( szTime.Length == 14 )
				{
	                string newString = szTime;
	                int wYear		= int.Parse(newString.Substring(0, 4));
	                int wMonth		= int.Parse(newString.Substring(4, 2));
	                int wDay		= int.Parse(newString.Substring(6, 2));
	                int wHour		= int.Parse(newString.Substring(8, 2));
	                int wMinutes	= int.Parse(newString.Substring(10, 2));
	                int wSeconds	= int.Parse(newString.Substring(12, 2));
	                DateTime dtEnd = new DateTime( wYear,wMonth,wDay,wHour,wMinutes,wSeconds);
	                // The remaining time is measured against ServerInfo.GetNow, the same clock
	                // used elsewhere in the panel, not against the device clock.
	                DateTime dtLast = ServerInfo.GetNow();
	                
	                if( dtEnd > dtLast )
	                {
						TimeSpan ts = dtEnd - dtLast;
	                    
		                // The label is cleared before the appends below. Only the first active
		                // switch, in the order Gift, Use, Build, Recipe, receives the text.
		                if( UiLeft.Switch_Gift.activeSelf )
		                    UiLeft.SelectGiftTime.text = string.Empty;
		                else if( UiLeft.Switch_Use.activeSelf )
		                    UiLeft.SelectUseTime.text = string.Empty;
						else if( UiLeft.Switch_Build.activeSelf )
		                    UiLeft.SelectBuildTime.text = string.Empty;
		                else if( UiLeft.Switch_Recipe.activeSelf )
		                    UiLeft.SelectRecipeTime.text = string.Empty;
		                
						// At most the two largest units are shown. For example, 1d 3h 20m shows
						// "1d 3h ", 0d 4h 0m shows "4h ", 5m 7s shows "5m 7s" and 42s shows "42s".
						if( ts.Days > 0 )
		                {
		                    if( UiLeft.Switch_Gift.activeSelf )
		                        UiLeft.SelectGiftTime.text += ts.Days.ToString() + "d ";
		                    else if( UiLeft.Switch_Use.activeSelf )
		                        UiLeft.SelectUseTime.text += ts.Days.ToString() + "d ";
							else if( UiLeft.Switch_Build.activeSelf )
		                        UiLeft.SelectBuildTime.text += ts.Days.ToString() + "d ";
		                    else if( UiLeft.Switch_Recipe.activeSelf )
		                        UiLeft.SelectRecipeTime.text += ts.Days.ToString() + "d ";
		                   
							// The hour part is omitted when it is zero, so 2 days and 0 hours
							// shows just "2d ".
							if( ts.Hours > 0 )
							{
								if( UiLeft.Switch_Gift.activeSelf )
			                        UiLeft.SelectGiftTime.text += ts.Hours.ToString() + "h ";
			                    else if( UiLeft.Switch_Use.activeSelf )
			                        UiLeft.SelectUseTime.text += ts.Hours.ToString() + "h ";
								else if( UiLeft.Switch_Build.activeSelf )
			                        UiLeft.SelectBuildTime.text += ts.Hours.ToString() + "h ";
			                    else if( UiLeft.Switch_Recipe.activeSelf )
			                        UiLeft.SelectRecipeTime.text += ts.Hours.ToString() + "h ";
		                   }
		                }
		                else if( ts.Hours > 0 )
		                {
		                    if( UiLeft.Switch_Gift.activeSelf )
		                        UiLeft.SelectGiftTime.text += ts.Hours.ToString() + "h ";
		                    else if( UiLeft.Switch_Use.activeSelf )
		                        UiLeft.SelectUseTime.text += ts.Hours.ToString() + "h ";
							else if( UiLeft.Switch_Build.activeSelf )
		                        UiLeft.SelectBuildTime.text += ts.Hours.ToString() + "h ";
		                    else if( UiLeft.Switch_Recipe.activeSelf )
		                        UiLeft.SelectRecipeTime.text += ts.Hours.ToString() + "h ";
		                   
		                    if( ts.Minutes > 0 )
		                    {
		                        if( UiLeft.Switch_Gift.activeSelf )
			                        UiLeft.SelectGiftTime.text += ts.Minutes.ToString() + "m ";
			                    else if( UiLeft.Switch_Use.activeSelf )
			                        UiLeft.SelectUseTime.text += ts.Minutes.ToString() + "m ";
								else if( UiLeft.Switch_Build.activeSelf )
			                        UiLeft.SelectBuildTime.text += ts.Minutes.ToString() + "m ";
			                    else if( UiLeft.Switch_Recipe.activeSelf )
			                        UiLeft.SelectRecipeTime.text += ts.Minutes.ToString() + "m ";
		                    }
		                }
		                else if( ts.Minutes > 0 )
		                {
		                    if( UiLeft.Switch_Gift.activeSelf )
		                        UiLeft.SelectGiftTime.text += ts.Minutes.ToString() + "m ";
		                    else if( UiLeft.Switch_Use.activeSelf )
		                        UiLeft.SelectUseTime.text += ts.Minutes.ToString() + "m ";
							else if( UiLeft.Switch_Build.activeSelf )
		                        UiLeft.SelectBuildTime.text += ts.Minutes.ToString() + "m ";
		                    else if( UiLeft.Switch_Recipe.activeSelf )
		                        UiLeft.SelectRecipeTime.text += ts.Minutes.ToString() + "m ";
		                   
		                    if( ts.Seconds > 0 )
		                    {
		                        if( UiLeft.Switch_Gift.activeSelf )
			                        UiLeft.SelectGiftTime.text += ts.Seconds.ToString() + "s";
			                    else if( UiLeft.Switch_Use.activeSelf )
			                        UiLeft.SelectUseTime.text += ts.Seconds.ToString() + "s";
								else if( UiLeft.Switch_Build.activeSelf )
			                        UiLeft.SelectBuildTime.text += ts.Seconds.ToString() + "s";
			                    else if( UiLeft.Switch_Recipe.activeSelf )
			                        UiLeft.SelectRecipeTime.text += ts.Seconds.ToString() + "s";
							}
		                }
		                else if( ts.Seconds >= 0 )
		                {
		                    if( UiLeft.Switch_Gift.activeSelf )
		                        UiLeft.SelectGiftTime.text += ts.Seconds.ToString() + "s";
		                    else if( UiLeft.Switch_Use.activeSelf )
		                        UiLeft.SelectUseTime.text += ts.Seconds.ToString() + "s";
							else if( UiLeft.Switch_Build.activeSelf )
		                        UiLeft.SelectBuildTime.text += ts.Seconds.ToString() + "s";
		                    else if( UiLeft.Switch_Recipe.activeSelf )
		                        UiLeft.SelectRecipeTime.text += ts.Seconds.ToString() + "s";
						}
	                }
					else
					{
						// Once the end time has passed, the active label is pinned to "0s" on
						// every frame instead of showing a negative span.
						if( UiLeft.Switch_Gift.activeSelf )
		                    UiLeft.SelectGiftTime.text = "0s";
		                else if( UiLeft.Switch_Use.activeSelf )
		                    UiLeft.SelectUseTime.text = "0s";
						else if( UiLeft.Switch_Build.activeSelf )
		                    UiLeft.SelectBuildTime.text = "0s";
		                else if( UiLeft.Switch_Recipe.activeSelf )
		                    UiLeft.SelectRecipeTime.text = "0s";
						
						szTime = string.Empty;
					}
				}
			}
		}
	}

    public void test_close_tooltip()
    {
        // Acts only while the tooltip is visible; it clears both texts and collapses the height so
        // the next open starts empty.
        if( SwitchUi_ToolTips.activeSelf )
        {
            tooltip_title.text = string.Empty;
            tooltip_memo.text = string.Empty;
            _tooltipRect.sizeDelta = new Vector2(_tooltipRect.sizeDelta.x, 0);
            SwitchUi_ToolTips.SetActive(false);
        }
    }

    public void test_open_tooltip(string _szid)
    {
        // Acts only while the tooltip is hidden, so a second open call does not change a tooltip
        // that is already showing.
        if( !SwitchUi_ToolTips.activeSelf )
        {
            SwitchUi_ToolTips.SetActive(true);
            string szItemID = _szid;
            // The literal id "COUPON" has a fixed title and memo and is not looked up in any
            // table.
            if( szItemID == "COUPON" )
            {
                tooltip_title.text = "Test COUPON";
                tooltip_memo.text = "이벤트로 얻을 수 있나보다. 아직은 잘 모르겠다.";
            }
            else
            {
                // The Material, IP and Crop tables are scanned in full without break, so when an
                // id appears in several tables the last match (Crop) wins; with no match, the
                // texts stay empty from the last close.
                for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++ )
                {
                    if( szItemID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID )
                    {
                        tooltip_title.text = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangName();
                        tooltip_memo.text  = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangDesc();
                    }
                }
                
                for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++ )
                {
                    if( szItemID == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID )
                    {
                        tooltip_title.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();
                        tooltip_memo.text  = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangDesc();
                    }
                }
                
                for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++ )
                {
                    if( szItemID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID )
                    {
                        tooltip_title.text = DataManager.Instance.db_Tbl_Base_Crop_Info[i].GetLangName();
                        tooltip_memo.text  = DataManager.Instance.db_Tbl_Base_Crop_Info[i].GetLangDesc();
                    }
                }
            }
            
            // The height follows the memo's preferred height plus 100; a memo preferring 180 gives
            // a 280-high tooltip.
            _tooltipRect.sizeDelta = new Vector2(_tooltipRect.sizeDelta.x, (tooltip_memo.preferredHeight + 100) );
        }
    }
	
	/// <summary>
	/// Entry point for the panel. It updates the expand button and starts the warehouse → real
	/// warehouse → presents request chain that ends in a tab rebuild.
	/// </summary>
	public void Init()
	{
		// Count
		int nWHEx = DataManager.Instance.User_Info.WareHouse_Ext_Count;
		// The button stays enabled while the extension count is below the maximum level minus one;
		// with a maximum level of 5, it is disabled once the count reaches 4.
		int nWHExMax = DataManager.Instance.wh_Expand_Info.GetMaxExpandLevel() - 1;
		
		szExCashCount.text = DataManager.Instance.GetLangString("200000732");
		if( nWHEx >= nWHExMax )
		{
			expandButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
		else
		{
			expandButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
		}
		
		// The first link of the chain; OnGetUserWarehouseInfo continues it.
		dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
	}
	
	/// <summary>
	/// Rebuilds the warehouse list from the "GetUserWarehouseInfo" table and then requests the real
	/// warehouse. If that key is absent, the old list is kept as it was.
	/// </summary>
	public void OnGetUserWarehouseInfo(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError = string.Empty;
		foreach (KeyValuePair<string, object> p in jsonIn)
		{
			if( p.Key.CompareTo("GetUserWarehouseInfo") == 0)
			{
		        DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Clear ();
				Dictionary<string, object> Table01 = (Dictionary<string, object>)p.Value;
                foreach( KeyValuePair<string, object> p2 in Table01)
                {
		            Dictionary<string, object> Row = (Dictionary<string, object>)p2.Value;
		                        
		            Tbl_User_Inven_Warehouse_Info _info = new Tbl_User_Inven_Warehouse_Info();
                    _info.SlotNo			= Row["Seq"].ToString();
					// Numeric fields go through int.Parse, so a non-numeric value in any row
					// throws and stops the chain.
					_info.Item_Type			= int.Parse(Row["Item_Type"].ToString());
                    _info.Item_ID			= Row["Item_ID"].ToString();
                    _info.Item_Count		= int.Parse(Row["Item_Count"].ToString());
					_info.Item_State		= int.Parse(Row["Item_State"].ToString());
                    _info.WareHouse_State	= int.Parse(Row["WareHouse_State"].ToString());
                
                    // Rows whose Item_ID is "0" or empty are skipped, so the list only holds slots
                    // that contain an item.
                    if( _info.Item_ID != "0" && _info.Item_ID != string.Empty )
		                DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(_info);
                }
			}
		}
		
		// The count label is updated here, before the tab is rebuilt, so it reflects the new list
		// right away.
		UiCount.szNowCount.text = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count.ToString();
		
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer("GetUserRealWarehouseInfo", _json, OnGetUserRealWarehouseInfo);
	}
	
	/// <summary>
	/// Stores the real warehouse rows through DataManager and decides whether the real tab exists,
	/// then requests the present list.
	/// </summary>
	public void OnGetUserRealWarehouseInfo(Dictionary<string,object> jsonIn)
	{
		DataManager.Instance.SetUserRealWarehouseInfo(jsonIn);
		
		// The real tab is offered only when LanguageType is 1, and then only when the list has
		// rows or GameManager reports a real event; every other language hides it.
		if( DataManager.Instance.LanguageType == 1 )
		{
			if( DataManager.Instance.List_User_Real_Warehouse_Info.Count > 0 )
			{
				Tab_RealBox.gameObject.SetActive(true);
			}
			else
			{
				// 판매 물품이 없는 경우
				if( GameManager.Instance().isRealEvent() )
					Tab_RealBox.gameObject.SetActive(true);
				else
					Tab_RealBox.gameObject.SetActive(false);
			}
		}
		else
		{
			Tab_RealBox.gameObject.SetActive(false);
		}
		
 		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer("GetUserPresentInfo", _json, OnGetUserPresentInfo);
	}

    /// <summary>
    /// Counts the rows under "GetUserPresentInfo" and shows one of two messages, depending on
    /// whether the count is zero.
    /// </summary>
    public void OnGetUserPresentInfo_toGetAllCount(Dictionary<string,object> jsonIn)
    {
        int cnt = 0;
        foreach (KeyValuePair<string, object> p in jsonIn)
		{
			if( p.Key.CompareTo("GetUserPresentInfo") == 0)
			{
				Dictionary<string, object> Table01 = (Dictionary<string, object>)p.Value;
                foreach( KeyValuePair<string, object> p2 in Table01)
                {
                    cnt += 1;
                }
			}
		}
        if( cnt == 0 )
        {
            string szMessage = DataManager.Instance.GetLangString("200000517");
            SceneManager.Instance().MessageBox( szMessage , string.Empty, null);
        }
        else
        {
            string szMessage = DataManager.Instance.GetLangString("200000519");
            SceneManager.Instance().MessageBox( szMessage, string.Empty, null);
        }
    }

	/// <summary>
	/// Rebuilds the gift box list the same way as the warehouse list, updates the gift and real
	/// counts, then rebuilds the last open tab. This is the final link of the Init chain.
	/// </summary>
	public void OnGetUserPresentInfo(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError = string.Empty;
		foreach (KeyValuePair<string, object> p in jsonIn)
		{
			if( p.Key.CompareTo("GetUserPresentInfo") == 0)
			{
		        DataManager.Instance.List_User_Inven_GiftBox_Info.Clear ();
				Dictionary<string, object> Table01 = (Dictionary<string, object>)p.Value;
                foreach( KeyValuePair<string, object> p2 in Table01)
                {
		            Dictionary<string, object> Row = (Dictionary<string, object>)p2.Value;
		                        
		            User_Inven_GiftBox_Info _info = new User_Inven_GiftBox_Info();
                    _info.SlotNo					= Row["SlotNo"].ToString();
					_info.Item_Type					= int.Parse(Row["Item_Type"].ToString());
					_info.Item_ID					= Row["Item_ID"].ToString();
					_info.Item_Count				= int.Parse(Row["Item_Count"].ToString());
					_info.Item_Use_Type				= int.Parse(Row["Item_Use_Type"].ToString());
					_info.Item_Present_StartTime	= Row["Item_Present_StartTime"].ToString();
					// The end time is kept as a string here; Update parses it later and expects 14
					// digits.
					_info.Item_Present_EndTime		= Row["Item_Present_EndTime"].ToString();
					_info.Item_Use_Time             = int.Parse(Row["Item_Use_Time"].ToString());
					
                    // Empty gift rows (Item_ID "0" or empty) are skipped, so list indexes match
                    // the gift slots that InitGiftList creates.
                    if( _info.Item_ID != "0" && _info.Item_ID != string.Empty )
		                DataManager.Instance.List_User_Inven_GiftBox_Info.Add(_info);
                }
			}
		}
		
		UiCount.stGiftCount.SetActive(true);
		UiCount.szGiftCount.text = DataManager.Instance.List_User_Inven_GiftBox_Info.Count.ToString();
		
		szRealCount.text = DataManager.Instance.List_User_Real_Warehouse_Info.Count.ToString();
		
		// nLastSelectTab starts at 0, so the first open shows the warehouse and later refreshes
		// keep the tab the user was on.
		if( nLastSelectTab == 0 )
			InitList();
		else if( nLastSelectTab == 1 )
			InitGiftList();
		else if( nLastSelectTab == 2 )
			InitRealList();
	}
	
	
	/// <summary>
	/// Shows the warehouse tab: clears the selection, sets the counts and their colour, warns about
	/// capacity, and then lets Init_SortDropdown create the slots.
	/// </summary>
	private void InitList()
	{
		UnSelectItem();
		
		szToggleTitle.text = DataManager.Instance.GetLangString("200000456");
		nLastSelectTab = 0;
		
		_stScrollParent_Inven.SetActive(true);
		_srScrollParent_Gift.SetActive(false);
		_srScrollParent_Real.SetActive(false);
		
		stItemMemo.SetActive(false);
		
		// NowCount is the number of warehouse rows, not the sum of their Item_Count values.
		UiCount.NowCount = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count;
		UiCount.MaxCount = SceneManager.Instance().GetInventoryMaxCount();
		
		UiCount.szNowCount.text = UiCount.NowCount.ToString();
		UiCount.szMaxCount.text = " / " + UiCount.MaxCount.ToString();
		
		// Reaching capacity shows a toast and turns the count red; going past it (for example 51
		// of 50) also opens a message box further down.
		if( UiCount.NowCount >= UiCount.MaxCount )
		{
			string szMessage = DataManager.Instance.GetLangString("200000416");
			SimpleSystemUI.ShowToastNotification( szMessage, DataManager.Instance.nToastType );
			UiCount.szNowCount.color = Color.red;
		}
		else
			UiCount.szNowCount.color = Color.white;
		
		UiLeft.SelectItemImage.color = new Color(1,1,1,0);
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.item_id = string.Empty;
		
		UiLeft.Switch_Sell.SetActive(false);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		UiLeft.Switch_Recipe.SetActive(false);
		UiLeft.Switch_Real.SetActive(false);
		
		if( UiCount.NowCount > UiCount.MaxCount )
		{
			string szMessage = DataManager.Instance.GetLangString("200000034");
			SceneManager.Instance().MessageBox(szMessage, string.Empty, null);
		}
		
		Init_SortDropdown();
	}
	
	/// <summary>
	/// The first call finds the "SortDropdown" child, hooks OnSortItemType and calls the menu's
	/// Init. Later calls re-apply the mode saved under the PlayerPrefs key "ppInvenDropMode"
	/// (default 0) directly.
	/// </summary>
	public void Init_SortDropdown()
	{
		if( _sortMenu == null )
        {
            _sortMenu = _stScrollParent_Inven.transform.FindChild("SortDropdown").gameObject.GetComponent<ui_dropdown_menu>();
            _sortMenu.OnAction = OnSortItemType;
            _sortMenu.Init ();
        }
        else
        {
            int sortType = PlayerPrefs.GetInt("ppInvenDropMode", 0);
            OnSortItemType(sortType);
        }
	}
	
	/// <summary>
	/// Destroys the current warehouse slots and clones one per row that passes the filter. Rows
	/// that don't pass are skipped and take no grid position.
	/// </summary>
	public void OnSortItemType( int _sortType )
	{
		// 0 -> all
		// 1 -> Crop
		// 2 -> IP
		// 3 -> Material
		// 4 -> Deco
		
		// Delete before Item
		if( uis_inven.Count > 0 )
        {
			for(int i = 0 ; i < uis_inven.Count ; i++)
			{
				Destroy(uis_inven[i]);
			}
			uis_inven.Clear ();
        }
		
		uis_inven = new List<GameObject>();
		
		int wSlot 	= 0;
		int hSlot	= 0;
		int nID		= 1;
		
		if( UiCount.NowCount > 0)
		{
			// i is 1-based over all rows, filtered or not, so "i <= MaxCount" checks a row's place
			// in the full list; with MaxCount 30, the 31st row gets the over-capacity slot form.
			for( int i = 1 ; i < UiCount.NowCount+1 ; i++)
			{
				Tbl_User_Inven_Warehouse_Info _utb = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i-1];
				string szName = string.Empty;
				Sprite _sp = null;
				
				bool bIsIn = false;
				
				// Crop
				if( _sortType == 0 || _sortType == 1 )
				{
					for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++ )
					{
						if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID )
						{
							szName = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
							_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
							bIsIn = true;
						}
					}
				}
				
				// IP
				if( _sortType == 0 || _sortType == 2 )
				{
					for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
					{
						if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
						{
							szName = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
							_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
							bIsIn = true;
						}
					}
				}
				
				// Material
				if( _sortType == 0 || _sortType == 3 )
				{
					for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++ )
					{
						if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_ID )
						{
							szName = DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
							_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
							bIsIn = true;
						}
					}
				}
				
				// Deco
				if( _sortType == 0 || _sortType == 4 )
				{
					// The Deco filter matches only the literal id "COUPON"; no deco table is
					// consulted here.
					if( _utb.Item_ID == "COUPON" )
					{
						szName = "Test Coupon";
						_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
						bIsIn = true;
					}
				}
				
				if( bIsIn == true )
				{
		            GameObject obj = Instantiate(PrefabUI) as GameObject;
	                obj.transform.SetParent( ContentRect_Inven );
	                obj.name = _utb.Item_ID;
	                obj.transform.localScale = new Vector3(1,1,1);
	                
			        ui_inven_item _item = obj.gameObject.GetComponent<ui_inven_item>();
			        // The normal slot form needs a position within capacity, a name and a sprite.
			        // Otherwise the slot gets the fallback name string, a second sprite lookup,
			        // then the "Textures/Icons/noimage" resource, and a true final flag.
			        if( i <= UiCount.MaxCount && szName != string.Empty && _sp != null)
			        {
			            _item.SetSlotItem(_utb.SlotNo, _utb.Item_ID, _sp, szName, _utb.Item_Count, wSlot, hSlot, this, false);
			        }
			        else
			        {
						if( szName == string.Empty )
			                szName = DataManager.Instance.GetLangString("200000084");
						if( _sp == null )
			                _sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
						if( _sp == null )
			                _sp = Resources.Load ("Textures/Icons/noimage", typeof(Sprite)) as Sprite;
				        _item.SetSlotItem(_utb.SlotNo, _utb.Item_ID, _sp, szName, _utb.Item_Count, wSlot, hSlot, this, true);
			        }
			        
	                uis_inven.Add(obj);
	                
	                // 슬롯 다 찼을 때..
			        if( (nID % 3) == 0 )
			        {
			            wSlot = 0;
			            hSlot += 1;
			        }
			        else
			        {
			            wSlot += 1;
			        }
					
					nID += 1;
		        }
			}
			
			// 임시 -> 사이즈 조절
	        int fSlotPxY 	= hSlot*120;
	        
	        if( wSlot > 0 )
	        {
	            fSlotPxY += 120;
	        }
	        
	        ContentRect_Inven.anchoredPosition = new Vector2(0,0);
	        ContentRect_Inven.sizeDelta = new Vector2(0, (float)fSlotPxY );
	        // 임시 -> 사이즈 조절
		}
	}
	
	
	/// <summary>
	/// Shows the gift tab: rebuilds one slot per gift entry in list order, enables or disables the
	/// claim-all button, sizes the content and clears the detail panel.
	/// </summary>
	private void InitGiftList()
	{
		UnSelectItem();
		
		szToggleTitle.text = DataManager.Instance.GetLangString("200000630");
		nLastSelectTab = 1;
		
		_stScrollParent_Inven.SetActive(false);
		_srScrollParent_Gift.SetActive(true);
		_srScrollParent_Real.SetActive(false);
		
		stItemMemo.SetActive(false);
		
		// scrollview contetn 지우기
		if( uis_gift.Count > 0 )
        {
			for(int i = 0 ; i < uis_gift.Count ; i++)
			{
				Destroy(uis_gift[i]);
			}
			uis_gift.Clear ();
        }
		
		uis_gift = new List<GameObject>();
		
		bool bIsBuffPresent = false;
		
		int wSlot = 0;
		int hSlot = 0;
		int nUseBuffCount = 0;
		
		for( int i = 1 ; i < DataManager.Instance.List_User_Inven_GiftBox_Info.Count+1 ; i++)
		{
			User_Inven_GiftBox_Info _utb = DataManager.Instance.List_User_Inven_GiftBox_Info[i-1];
			
			string szName = string.Empty;
			Sprite _sp = null;
			
			// Item_Use_Type 3, 4 and 5 count as buff-style entries; the count decides whether
			// claim-all makes sense.
			if( _utb.Item_Use_Type == 3 || _utb.Item_Use_Type == 4 || _utb.Item_Use_Type == 5 )
			{
				// -------------------------------------
				// 버프 선물 = 2리스트
				bIsBuffPresent = true;
				
				nUseBuffCount++;
			}
			else
			{
				bIsBuffPresent = false;
			}
			
			
			// Names are looked up in the Crop, IP, Material and Deco tables with no break, so the
			// last table that matches wins. An id found nowhere is passed on with an empty name
			// and a null sprite.
			for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++ )
			{
				if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID )
				{
					szName	= DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
					_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
				}
			}
			for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
			{
				if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
				{
					szName	= DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
					_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
				}
			}
			for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++ )
			{
				if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_ID )
				{
					szName	= DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
					_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
				}
			}
			for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Deco_Info.Length; j++ )
			{
				if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_Deco_Info[j].Deco_ID )
				{
					szName	= DataManager.Instance.db_Tbl_Base_Deco_Info[j].GetLangName();
					_sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
				}
			}
			
            GameObject obj = Instantiate(PrefabUI) as GameObject;
            obj.transform.SetParent( ContentRect_Gift );
            obj.name = _utb.Item_ID;
            obj.transform.localScale = new Vector3(1,1,1);
            
	        ui_inven_item _item = obj.gameObject.GetComponent<ui_inven_item>();
	        
	        // The raw end time is converted by ServerInfo.GetLanguageNow before the slot shows it.
	        string newString = ServerInfo.GetLanguageNow(_utb.Item_Present_EndTime);
            // The slot is given its list index i-1, which SelectGiftItem later uses to index
            // List_User_Inven_GiftBox_Info directly.
            _item.SetGiftItem(i-1, _utb.Item_ID, _sp, szName, _utb.Item_Count, wSlot, hSlot, newString, this, _utb.Item_Use_Type );
            uis_gift.Add(obj);
            
            // Every gift entry is placed, so the 1-based i drives the three-wide wrap, the same
            // way nID does in the warehouse grid.
            if( (i % 3 ) == 0 )
	        {
	            wSlot = 0;
	            hSlot += 1;
	        }
	        else
	        {
	            wSlot += 1;
	        }
		}
		
		// 모두받기 버튼 여부
		if( DataManager.Instance.List_User_Inven_GiftBox_Info.Count == nUseBuffCount ||
            DataManager.Instance.List_User_Inven_GiftBox_Info.Count == 0 )
        {
            ui_BtnGiftGetAll.interactable = false;
        }
        else
        {
            ui_BtnGiftGetAll.interactable = true;
        }
        
		// 임시 -> 사이즈 조절
        int fSlotPxY 	= hSlot*120;
        
        if( wSlot > 0 )
        {
            fSlotPxY += 120;
        }
        
        ContentRect_Gift.anchoredPosition = new Vector2(0,0);
        ContentRect_Gift.sizeDelta = new Vector2(0, (float)fSlotPxY );
        // 임시 -> 사이즈 조절
		
		UiLeft.SelectItemImage.color = new Color(1,1,1,0);
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.item_id = string.Empty;
		
		UiLeft.Switch_Sell.SetActive(false);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		UiLeft.Switch_Recipe.SetActive(false);
		UiLeft.Switch_Real.SetActive(false);
	}
	
	/// <summary>
	/// Shows the real tab: one slot per real warehouse row, with the name taken from the IP table
	/// (Item_Type "1") or the real recipe dictionary (Item_Type "2"), plus a flag for recipes past
	/// their end time.
	/// </summary>
	private void InitRealList()
	{
		UnSelectItem();
		
		szToggleTitle.text = DataManager.Instance.GetLangString("200000663");
		nLastSelectTab = 2;
		
		_stScrollParent_Inven.SetActive(false);
		_srScrollParent_Gift.SetActive(false);
		_srScrollParent_Real.SetActive(true);
		
		stItemMemo.SetActive(false);
		
		// scrollview contetn 지우기
		if( uis_real.Count > 0 )
        {
			for(int i = 0 ; i < uis_real.Count ; i++)
			{
				Destroy(uis_real[i]);
			}
			uis_real.Clear ();
        }
		
		uis_real = new List<GameObject>();
		
		int wSlot = 0;
		int hSlot = 0;
		
		for( int i = 1 ; i < DataManager.Instance.List_User_Real_Warehouse_Info.Count+1 ; i++)
		{
			User_Real_Warehouse_Info _utb = DataManager.Instance.List_User_Real_Warehouse_Info[i-1];
			
			string szName = string.Empty;
			Sprite _sp = DataManager.Instance.GetImageSprite(_utb.Item_ID);
			
			string szEndTimer = string.Empty;
			
			bool bIsTimer = false;
			
			// Item_Type is stored as a string here and compared as text; int.Parse later turns it
			// into the slot's type argument, which throws if it is not numeric.
			if( _utb.Item_Type == "1" )
			{
	            for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
				{
					if( _utb.Item_ID == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
					{
						szName = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
						break;
					}
				}
			}
			else if( _utb.Item_Type == "2" )
			{
				foreach (KeyValuePair<string, object> p in DataManager.Instance.Dict_Base_Real_Recipe_Info)
				{
					Base_Real_Recipe_Info _info = new Base_Real_Recipe_Info();
					Dictionary<string, object> Row = (Dictionary<string, object>)p.Value;
					
					if( _utb.Item_ID == DataManager.Instance.GetDictString(Row, "RealRecipe_ID") )
					{
						szName = DataManager.Instance.GetDictString(Row, "RealRecipe_Name");
						
						szEndTimer = DataManager.Instance.GetDictString(Row, "RealRecipe_End_Timer");

						// Short end timers are padded on the right with zeros to 14 digits; an
						// 8-digit value gets six zeros appended.
						if( szEndTimer.Length < 14 )
						{
							int nCount = 14 - szEndTimer.Length;
							for( int j = 0 ; j < nCount ; j++ )
							{
								szEndTimer += "0";
							}
						}
						
						// Both values are yyyyMMddHHmmss read as longs. Because the fields run
						// from largest to smallest, larger numbers are later times, so "now
						// greater than end" means the recipe has expired.
						long dontdel = long.Parse( ServerInfo.GetNow("yyyyMMddHHmmss") );
						long dodel = long.Parse( szEndTimer );
						
						if( dontdel > dodel )
						{
							bIsTimer = true;
						}
						
						break;
					}
				}
			}
			
            GameObject obj = Instantiate(PrefabRealUI) as GameObject;
            obj.transform.SetParent( ContentRect_Real );
            obj.name = _utb.Item_ID;
            obj.transform.localScale = new Vector3(1,1,1);
            
	        ui_inven_realitem _item = obj.gameObject.GetComponent<ui_inven_realitem>();
	        // The slot receives its list index i-1, which SelectRealItem uses to index
	        // List_User_Real_Warehouse_Info.
	        _item.SetSlotItem(szName, _sp, szEndTimer, _utb.Item_Count, int.Parse(_utb.Item_Type), i-1, wSlot, hSlot, this, bIsTimer, _utb.Item_ID, _utb.SlotNo );
            uis_real.Add(obj);
            
            if( (i % 3 ) == 0 )
	        {
	            wSlot = 0;
	            hSlot += 1;
	        }
	        else
	        {
	            wSlot += 1;
	        }
		}
		
		// 임시 -> 사이즈 조절
        int fSlotPxY 	= hSlot*120;
        
        if( wSlot > 0 )
        {
            fSlotPxY += 120;
        }
        
        ContentRect_Real.anchoredPosition = new Vector2(0,0);
        ContentRect_Real.sizeDelta = new Vector2(0, (float)fSlotPxY );
        // 임시 -> 사이즈 조절
		
		UiLeft.SelectItemImage.color = new Color(1,1,1,0);
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.item_id = string.Empty;
		
		UiLeft.Switch_Sell.SetActive(false);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		UiLeft.Switch_Recipe.SetActive(false);
		UiLeft.Switch_Real.SetActive(false);
	}
	
	/// <summary>
	/// Removes one unit of the selected item from the local inventory; on success it shows a toast
	/// and clears the selection. Init runs in either case to reload from the server.
	/// </summary>
	public void OnMB_ItemUsedYes()
	{
		DateTime dtDebuff = ServerInfo.GetNow();
		dtDebuff = dtDebuff.AddSeconds( 10 * 60 );
		
		if( SceneManager.Instance().DropInventoryItem( UiLeft.item_id , 1  ) )
		{
			print("버프 트리거를 실행");
			print(UiLeft.item_id);
			
			StringBuilder sb = new StringBuilder();
   			sb.AppendFormat(DataManager.Instance.GetLangString("200000421"), UiLeft.SelectItemName.text);
            SimpleSystemUI.ShowToastNotification( sb.ToString(), DataManager.Instance.nToastType );
            
			UnSelectItem();
		}
		
		Init();
	}
	
	public void NoneSelectItem_Error()
	{
		string szGetError = DataManager.Instance.GetLangString("200000205");
		// Passes this gameObject to the message box, unlike the calls that pass null.
		SceneManager.Instance().MessageBox(szGetError, string.Empty, gameObject );
	}
	
	/// <summary>
	/// Clears all three selection keys (item_id, gift_solt, real_solt), so the next click on any
	/// slot counts as a new selection, and hides every detail switch. Update stops drawing the
	/// countdown once item_id is empty.
	/// </summary>
	private void UnSelectItem()
	{
		UiLeft.SelectItemImage.color = new Color(1,1,1,0);
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.item_id = string.Empty;
		UiLeft.gift_solt = string.Empty;
		UiLeft.real_solt = string.Empty;
		
		UiLeft.Switch_Sell.SetActive(false);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		UiLeft.Switch_Recipe.SetActive(false);
		UiLeft.Switch_Real.SetActive(false);
	}
	
	/// <summary>
	/// Selecting a real slot fills the detail panel. Clicking the slot that is already selected
	/// (same SlotNo) deselects it and sets nRealIdx to -1.
	/// </summary>
	public void SelectRealItem(int list_idx,int useType, string itemname, Sprite itemsprite )
	{
		stItemMemo.SetActive(false);
		
		string item_id	= DataManager.Instance.List_User_Real_Warehouse_Info[list_idx].Item_ID;
		string slot_no	= DataManager.Instance.List_User_Real_Warehouse_Info[list_idx].SlotNo;
		if( UiLeft.real_solt == slot_no)
		{
			nRealIdx = -1;
			UnSelectItem();
    		return;
		}
		
		nRealIdx = list_idx;
		UiLeft.SelectItemImage.color = new Color(1,1,1,1);
		
		UiLeft.Switch_Sell.SetActive(false);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		
		// Type 1 shows the price panel. LanguageType picks the currency icon: 1 won, 3 dong, 4
		// yen, 5 yuan, 6 HK dollar, 7, 8, 11 and 12 euro, 9 ruble, 10 baht, and any other value
		// dollar.
		if( useType == 1 )
		{
			// IP
			UiLeft.Switch_Recipe.SetActive(false);
			UiLeft.Switch_Real.SetActive(true);
			if( DataManager.Instance.LanguageType == 1  )
			{		// 원
				imgMny.sprite = pay_won;
			}
			else if( DataManager.Instance.LanguageType == 3 )
			{		// 동
				imgMny.sprite = pay_dong;
			}
			else if( DataManager.Instance.LanguageType == 4 )
			{		// 엔
				imgMny.sprite = pay_yen;
			}
			else if( DataManager.Instance.LanguageType == 5 )
			{		// 위안화
				imgMny.sprite = pay_yuan;
			}
			else if( DataManager.Instance.LanguageType == 6 )
			{		// 홍콩달러
				imgMny.sprite = pay_hkdollar;
			}
			else if( DataManager.Instance.LanguageType == 7 )
			{		// 유로
				imgMny.sprite = pay_euro;
			}
			else if( DataManager.Instance.LanguageType == 8 )
			{		// 유로
				imgMny.sprite = pay_euro;
			}
			else if( DataManager.Instance.LanguageType == 9 )
			{		// 루블
				imgMny.sprite = pay_rub;
			}
			else if( DataManager.Instance.LanguageType == 10 )
			{		// 바트
				imgMny.sprite = pay_baht;
			}
			else if( DataManager.Instance.LanguageType == 11 )
			{		// 유로
				imgMny.sprite = pay_euro;
			}
			else if( DataManager.Instance.LanguageType == 12 )
			{		// 유로
				imgMny.sprite = pay_euro;
			}
			else
			{
				imgMny.sprite = pay_daler;
			}
			
			string szSale = string.Empty;
			// The price is found in two steps: the IP row's IP_Req_Material_ID_No1 is used as a
			// RealRecipe_ID key, and that recipe's RealRecipe_Goods_Price is shown with commas. If
			// either step finds nothing, the price text keeps its previous value.
			for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
			{
				if( item_id == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
				{
					szSale = DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_Req_Material_ID_No1;
					break;
				}
			}
			// IP_Id에 해당하는 무언가로 체크
	        foreach (KeyValuePair<string, object> p in DataManager.Instance.Dict_Base_Real_Recipe_Info)
			{
				Base_Real_Recipe_Info _info = new Base_Real_Recipe_Info();
				Dictionary<string, object> Row = (Dictionary<string, object>)p.Value;
				
				if( szSale == DataManager.Instance.GetDictString(Row, "RealRecipe_ID") )
				{
					string szRealMny = DataManager.Instance.GetDictString(Row, "RealRecipe_Goods_Price");
			        this.szRealMny.text = SceneManager.Instance().GetCommaString(szRealMny);
					break;
				}
			}
		}
		else if( useType == 2)
		{
			// Recipe
			UiLeft.Switch_Recipe.SetActive(true);
			UiLeft.Switch_Real.SetActive(false);
			
			foreach (KeyValuePair<string, object> p in DataManager.Instance.Dict_Base_Real_Recipe_Info)
			{
				Base_Real_Recipe_Info _info = new Base_Real_Recipe_Info();
				Dictionary<string, object> Row = (Dictionary<string, object>)p.Value;
				
				if( item_id == DataManager.Instance.GetDictString(Row, "RealRecipe_ID") )
				{
					UiLeft.RealRecipe_End_Timer = DataManager.Instance.GetDictString(Row, "RealRecipe_End_Timer");
					
					if( UiLeft.RealRecipe_End_Timer.Length < 14 )
					{
						int nCount = 14 - UiLeft.RealRecipe_End_Timer.Length;
						for( int j = 0 ; j < nCount ; j++ )
						{
							UiLeft.RealRecipe_End_Timer += "0";
						}
					}
				}
			}
		}
		
        // The selection keys are written only at the end, after the toggle check, so the earlier
        // comparison sees the previous selection.
        UiLeft.item_id			= item_id;
		UiLeft.real_solt		= slot_no;
        UiLeft.SelectItemName.text	= itemname;
        UiLeft.SelectItemImage.sprite	= itemsprite;
	}
	
	/// <summary>
	/// Selecting a gift slot chooses the detail switch by use type and records GiftUseType for the
	/// gift buttons. Clicking the same SlotNo again deselects it and sets nGiftIdx to -1.
	/// </summary>
	public void SelectGiftItem(int list_idx, int useType )
	{
		stItemMemo.SetActive(false);
		
		string item_id	= DataManager.Instance.List_User_Inven_GiftBox_Info[list_idx].Item_ID;
		string slot_no	= DataManager.Instance.List_User_Inven_GiftBox_Info[list_idx].SlotNo;
		if( UiLeft.gift_solt == slot_no)
		{
			nGiftIdx = -1;
			UnSelectItem();
    		return;
		}
		
		nGiftIdx = list_idx;
		UiLeft.SelectItemImage.color = new Color(1,1,1,1);
		
		UiLeft.Switch_Sell.SetActive(false);
		
		// Use types 3 and 4 show the Use switch, 5 shows the Build switch, and any other type
		// shows the plain claim switch.
		if( useType == 3 || useType == 4 )
		{
			UiLeft.Switch_Gift.SetActive(false);
			UiLeft.Switch_Use.SetActive(true);
			UiLeft.Switch_Build.SetActive(false);
		}
		else if( useType == 5 )
		{
			UiLeft.Switch_Gift.SetActive(false);
			UiLeft.Switch_Use.SetActive(false);
			UiLeft.Switch_Build.SetActive(true);
		}
		else
		{
			UiLeft.Switch_Gift.SetActive(true);
			UiLeft.Switch_Use.SetActive(false);
			UiLeft.Switch_Build.SetActive(false);
		}
		
		UiLeft.Switch_Recipe.SetActive(false);
		UiLeft.Switch_Real.SetActive(false);
		
		UiLeft.GiftUseType = useType;
		UiLeft.item_id = item_id;
		UiLeft.gift_solt = slot_no;
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.SelectItemImage.sprite = null;
		
		// Only the Crop, IP and Material tables are searched for the name, so an id found in none
		// of them leaves the name empty while the sprite is still loaded.
		for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
			}
		}
		
		for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
			}
		}
		for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
			}
		}
		
		UiLeft.SelectItemImage.sprite	= DataManager.Instance.GetImageSprite(item_id);
	}
	
	/// <summary>
	/// Selecting a warehouse item shows the sell panel, starting at a count of 1. The toggle
	/// compares item ids rather than slots, so clicking any slot with the same id deselects it.
	/// </summary>
	public void SelectItem( string item_id )
	{
		stItemMemo.SetActive(false);
		
		if( UiLeft.item_id == item_id )
		{
			UnSelectItem();
    		return;
		}
		
		UiLeft.SelectItemImage.color = new Color(1,1,1,1);
		
		UiLeft.Switch_Sell.SetActive(true);
		UiLeft.Switch_Gift.SetActive(false);
		UiLeft.Switch_Use.SetActive(false);
		UiLeft.Switch_Build.SetActive(false);
		
		UiLeft.item_id = item_id;
		UiLeft.SelectItemName.text = string.Empty;
		UiLeft.SelectItemImage.sprite = null;
		
		int wMax = 0;
		int nTypeReal = 0;
		
		// The sell maximum is the sum of Item_Count over every row with this id; rows of 10 and 5
		// allow selling up to 15.
		for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++ )
		{
			if( item_id == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID )
			{
				wMax += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
				nTypeReal = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Type;
			}
		}
		
		// OneCoin is the per-unit sell price parsed from the matching table; if no table matches,
		// it keeps the value from the previous selection.
		for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_Crop_Info[i].GetLangName();
				UiLeft.OneCoin				= int.Parse(DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Sell_Coin);
			}
		}

        for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();
				UiLeft.OneCoin				= int.Parse(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Sell_Coin);
			}
		}
		
        for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++ )
		{
			if( item_id == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID )
			{
				UiLeft.item_id = item_id;
				UiLeft.SelectItemName.text	= DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangName();
				UiLeft.OneCoin				= int.Parse(DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Sell_Coin);
			}
		}
        
        UiLeft.SelectItemImage.sprite	= DataManager.Instance.GetImageSprite(item_id);
        UiLeft.SelectItemCoin.text		= SceneManager.Instance().GetCommaString( UiLeft.OneCoin.ToString() );
        
        UiLeft.NowCount 				= 1;
        UiLeft.MaxCount					= wMax;
        
		UiLeft.SelectItemCount.text		= UiLeft.NowCount.ToString() + "/" + UiLeft.MaxCount.ToString();
		
		// The long-press buttons under "Count/Plus" and "Count/Minus" are rebound on every
		// selection so that they drive the count of this panel.
		ui_button_longPressed _btnCount = UiLeft.Switch_Sell.transform.FindChild("Count/Plus").gameObject.GetComponent<ui_button_longPressed>();
        _btnCount.OnAction = AddCount_Plus;
        
        ui_button_longPressed _btnCountMinus = UiLeft.Switch_Sell.transform.FindChild("Count/Minus").gameObject.GetComponent<ui_button_longPressed>();
        _btnCountMinus.OnAction = AddCount_Minus;
	}
	
	/// <summary>
	/// cnt comes from the long-press button. The guard checks only the value before the add, and
	/// SelectItemPlus then clamps it: at 14/15, adding 5 gives 19, which is clamped to 15.
	/// </summary>
	public void AddCount_Plus(int cnt)
	{
		if( UiLeft.NowCount < UiLeft.MaxCount )
		{
			UiLeft.NowCount += cnt;
			SelectItemPlus();
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
		}
	}
	
	public void SelectItemPlus()
	{
		if( UiLeft.NowCount >= UiLeft.MaxCount )
		{
			UiLeft.NowCount = UiLeft.MaxCount;
		}
		
		// The shown total is OneCoin times NowCount; at 30 coins each and a count of 4, it shows
		// 120 with comma formatting.
		UiLeft.SelectItemCoin.text		= SceneManager.Instance().GetCommaString( (UiLeft.OneCoin * UiLeft.NowCount).ToString() );
		UiLeft.SelectItemCount.text		= UiLeft.NowCount.ToString() + "/" + UiLeft.MaxCount.ToString();
	}
	
	/// <summary>
	/// Same pattern as AddCount_Plus, but downward: at 3, subtracting 5 gives -2, and
	/// SelectItemMinus raises it back to 1.
	/// </summary>
	public void AddCount_Minus(int cnt)
	{
		if( UiLeft.NowCount > 1 )
		{
			UiLeft.NowCount -= cnt;
			SelectItemMinus();
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
		}
	}
	
    public void SelectItemMinus()
    {
    	if( UiLeft.NowCount <= 1 )
		{
			UiLeft.NowCount = 1;
		}

		UiLeft.SelectItemCoin.text		= SceneManager.Instance().GetCommaString( (UiLeft.OneCoin * UiLeft.NowCount).ToString() );
		UiLeft.SelectItemCount.text		= UiLeft.NowCount.ToString() + "/" + UiLeft.MaxCount.ToString();
	}
	
	/// <summary>
	/// Builds the confirm text from the item name, plus "x" and the count when more than one unit
	/// is sold, and opens a yes/no box wired to OnMB_SellingYes and OnMB_Cancel.
	/// </summary>
	public void SelectItemSelling()
	{
		string szName = UiLeft.SelectItemName.text;
		
		if( UiLeft.NowCount > 1 )
		{
			szName += "x" + UiLeft.NowCount.ToString();
		}
		
		szName += "\n\n";
		szName += DataManager.Instance.GetLangString("200000178");
		SceneManager.Instance().MessageBox_T( string.Empty, szName, DataManager.Instance.GetLangString("200000006"), OnMB_SellingYes, DataManager.Instance.GetLangString("200000007"), OnMB_Cancel);
	}
	
	public void OnMB_SellingYes()
	{
		// Sends the id and count currently in UiLeft, so a selection change between confirming and
		// this call changes what is sold.
		dt.RequestServer(new dt_Item_Sell(DataManager.Instance.user_idx, UiLeft.item_id, UiLeft.NowCount, 1), OnItemSell);
	}
	
	/// <summary>
	/// Each top-level value is read as a row dictionary. Items are dropped locally only when the
	/// row has no Error and DropInventoryItem succeeds; then Coin and Cash are overwritten from the
	/// response and Init reloads.
	/// </summary>
	public void OnItemSell(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("Item_Sell"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") && SceneManager.Instance().DropInventoryItem( UiLeft.item_id , UiLeft.NowCount  ) )
				{
					if( Row.ContainsKey("Coin") )
				       DataManager.Instance.User_Info.Coin = Row["Coin"].ToString();
			       
				    if( Row.ContainsKey("Cash") )
				       DataManager.Instance.User_Info.Cash = Row["Cash"].ToString();
			        
				    StringBuilder sb = new StringBuilder();
	       			sb.AppendFormat(DataManager.Instance.GetLangString("200000420"), UiLeft.SelectItemName.text, UiLeft.NowCount.ToString() );
		            SimpleSystemUI.ShowToastNotification( sb.ToString(), DataManager.Instance.nToastType );
					
					Init();
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the target in fields because OnMB_DeleteYes takes no arguments, then asks for
	/// confirmation with the item text above the prompt.
	/// </summary>
	public void DeleteItem( string item_id, int idx, string seq, string iteminfo )
	{
		szDeleteItem_ID = item_id;
		nDeleteItem_idx = idx;
		szDeleteItem_Seq = seq;
		print (szDeleteItem_ID + " : " + nDeleteItem_idx);
		
		string szMessage = iteminfo + "\n\n";
		szMessage += DataManager.Instance.GetLangString("200000117"); // 삭제하시겠습니까?
		SceneManager.Instance().MessageBox_T(string.Empty, szMessage, DataManager.Instance.GetLangString("200000006"), OnMB_DeleteYes, DataManager.Instance.GetLangString("200000007"), OnMB_Cancel);
	}
	
	public void DeleteGiftItem( string item_id, int idx, string seq, string iteminfo )
	{
        
		szDeleteItem_ID = item_id;
		nDeleteItem_idx = idx;
		szDeleteItem_Seq = seq;
		print (szDeleteItem_ID + " : " + nDeleteItem_idx);
		
		string szMessage = DataManager.Instance.GetLangString("200000110");
		// This overload takes the name of the confirm method and this gameObject instead of a
		// delegate.
		SceneManager.Instance().MessageBox(iteminfo + "\n\n" + szMessage,"OnMB_DeleteGiftYes", string.Empty , gameObject );
	}
	
	public void OnMB_DeleteYes()
	{
		dt.RequestServer(new dt_Item_Remove(DataManager.Instance.user_idx, szDeleteItem_ID, szDeleteItem_Seq), OnItemRemove);
	}
	
	public void OnMB_Cancel()
	{
	}
	
	public void OnMB_DeleteGiftYes()
	{
	}
	
	/// <summary>
	/// On success, removes the first local row that matches both the stored id and slot sequence,
	/// reports its count to QuestManager as a negative change, and then reloads through Init.
	/// </summary>
	public void OnItemRemove(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("Item_Remove"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") )
				{
					// refresh item list
					print(szDeleteItem_ID + " : " + nDeleteItem_idx + " : " + szDeleteItem_Seq);
					for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++ )
					{
						if( szDeleteItem_ID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID &&
							DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].SlotNo == szDeleteItem_Seq )
						{
							int Count = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
							QuestManager.Instance.SetInvectoryCount( szDeleteItem_ID , -Count );
							
							DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.RemoveAt(i);
							break;
						}
					}
					
					Init();
				}
			}
		}
	}
	
	/// <summary>
	/// Cash is stored as a string and parsed as a long here; a balance below nAddCash shows an
	/// error, and otherwise a confirm box names the price.
	/// </summary>
	public void AddInvenMaxSize()
	{
		if( nAddCash > long.Parse(DataManager.Instance.User_Info.Cash) )
		{
			string szError = DataManager.Instance.GetLangString("200000030");
			SceneManager.Instance().MessageBox(szError, string.Empty, gameObject);
			return;
		}
		
		StringBuilder sb 	= new StringBuilder();
		sb.AppendFormat(DataManager.Instance.GetLangString("200000038"), nAddCash);
		
		SceneManager.Instance().MessageBox(sb.ToString(), "OnMB_AddInvenYes", string.Empty, gameObject);
	}
	
	/// <summary>
	/// The cost is deducted and the extension count raised on the client, then pushed with
	/// UpdateUserData. With 12 Cash, the balance becomes 7.
	/// </summary>
	public void OnMB_AddInvenYes()
	{
		long nCash = long.Parse(DataManager.Instance.User_Info.Cash);
		nCash = nCash - nAddCash;
		DataManager.Instance.User_Info.Cash = nCash.ToString();
		DataManager.Instance.User_Info.WareHouse_Ext_Count += 1;
		
		NetworkManager.Instance().UpdateUserData();
		
		string szWork = DataManager.Instance.GetLangString("200000417");
		SimpleSystemUI.ShowToastNotification(szWork, DataManager.Instance.nToastType );
		
		Init();
	}
	
	/// <summary>
	/// Toggles the description box for the current selection. A non-empty real_solt means the
	/// selection came from the real tab, so the text comes from the real recipe dictionary.
	/// </summary>
	public void ToggleItemMemo()
	{
		if( UiLeft.item_id != string.Empty )
		{
			stItemMemo.SetActive(!stItemMemo.activeSelf);
			if( stItemMemo.activeSelf )
	    	{
			    if( UiLeft.real_solt != string.Empty )
				{
					foreach (KeyValuePair<string, object> p in DataManager.Instance.Dict_Base_Real_Recipe_Info)
					{
						Base_Real_Recipe_Info _info = new Base_Real_Recipe_Info();
						Dictionary<string, object> Row = (Dictionary<string, object>)p.Value;
						
						if( UiLeft.item_id == DataManager.Instance.GetDictString(Row, "RealRecipe_ID") )
						{
							szItemMemo.text = DataManager.Instance.GetDictString(Row, "RealRecipe_Desc");
							break;
						}
					}
				}
				else
				{
					// Material, IP and Crop are searched in that order without break, so the last
					// table that matches supplies the description.
					for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++ )
					{
						if( UiLeft.item_id == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID )
						{
							szItemMemo.text = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangDesc();
						}
					}
					for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++ )
					{
						if( UiLeft.item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID )
						{
							szItemMemo.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangDesc();
						}
					}
					for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++ )
					{
						if( UiLeft.item_id == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID )
						{
							szItemMemo.text = DataManager.Instance.db_Tbl_Base_Crop_Info[i].GetLangDesc();
						}
					}
				}
			}
		}
		else
		{
			stItemMemo.SetActive(false);
		}
	}
	
	// 인벤 여는 버튼
	public void BtnOnInventory()
	{
		InitList();
	}
	
	// 선물 여는 버튼
	public void BtnOnGiftList()
	{
		InitGiftList();
	}
	
	// 선물 모두 가지기 버튼
	public void BtnGiftGetAll()
	{
		// The confirm box calls btn_GetAll_Yes by name on this gameObject.
		SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000520"), "btn_GetAll_Yes", string.Empty, gameObject);
	}
	
	public void btn_GetAll_Yes()
	{
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer("GetAllPresentItem", _json, OnGetAllPresentItem);
	}

	// 선물 받기
	public void BtnGiftGet()
	{
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		_json.Add("Item_ID", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].Item_ID);
		_json.Add("SlotNo", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].SlotNo);
		
		if( UiLeft.GiftUseType == 1 )
		{
			dt.RequestServer("GetPresentItem", _json, OnGetPresentItem);
		}
		else
		{
			dt.RequestServer("UsePresentItem", _json, OnUsePresentItem);
		}
		
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
	}
	
	// 물품 사용
	public void BtnGiftUse()
	{
		if( UiLeft.GiftUseType == 3 )
		{
			string szMessage = DataManager.Instance.GetLangString("200000181");
	        szMessage = string.Format(szMessage, UiLeft.SelectItemName.text);
	        SceneManager.Instance().MessageBox( szMessage, "GiftUseAccept", string.Empty, gameObject);
		}
		else if( UiLeft.GiftUseType == 4 )
		{
			Dictionary<string,object> _json = new Dictionary<string, object>();
			_json.Add("User_ID", DataManager.Instance.user_idx);
			_json.Add("Item_ID", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].Item_ID);
			_json.Add("SlotNo", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].SlotNo);
			
			dt.RequestServer("UsePresentBacchusItem", _json, OnUseBacchusItem);
		}
	}
	
	/// <summary>
	/// Stores the gift slot and deco id on GameManager, places the deco through the building
	/// controller, moves the default GUI and shows the placement grid.
	/// </summary>
	public void BtnGiftBuild()
	{
		GameManager.Instance().Gift_SlotNo = UiLeft.gift_solt;
		GameManager.Instance().Gift_Deco_ID = UiLeft.item_id;
		
		GameManager.Instance()._BuildingCtrl.CreateDeco(UiLeft.item_id);
		SceneManager.Instance().DrawDefaultGUI(new Vector3(0,-3.84f, 0));
		
		GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
	}
	
	/// <summary>
	/// Called by name from the confirm box; Invoke delays the request by 0.7 seconds.
	/// </summary>
	private void GiftUseAccept()
	{
		// 딜레이를 주자~
		Invoke("GiftUseAcceptLate", 0.7f);
	}
	
	private void GiftUseAcceptLate()
	{
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		_json.Add("Item_ID", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].Item_ID);
		_json.Add("SlotNo", DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].SlotNo);

		// 임시 -> 잠그기
		List<Tbl_Account_Info.BuffInfo> _info = DataManager.Instance.User_Info.BuffInfos;
		// The request is refused on the client when a buff with the same id is already in
		// BuffInfos.
		for(int i = 0 ; i < _info.Count ; i++)
		{
			if( DataManager.Instance.List_User_Inven_GiftBox_Info[nGiftIdx].Item_ID == _info[i].id )
			{
				string szGetError = DataManager.Instance.GetLangString("200000205");
				SceneManager.Instance().MessageBox(szGetError, string.Empty, null);
				return;
			}
		}
		// 임시 -> 잠그기
		
		dt.RequestServer("UsePresentBuffItem", _json, OnUsePresentBuffItem);
	}
	
	/// <summary>
	/// On success, closes the UI, records the buff locally starting at server now, and refreshes
	/// the profile buff display and the effects. Unlike the other gift callbacks, it does not
	/// reload the warehouse.
	/// </summary>
	public void OnUsePresentBuffItem(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("UsePresentBuffItem"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") )
				{
					SceneManager.Instance().SetCloseUI();
					
					Tbl_Account_Info.BuffInfo _info = new Tbl_Account_Info.BuffInfo();
					_info.id		= Row["Item_ID"].ToString();
					_info.start		= ServerInfo.GetNow().Ticks;
					
					// Reward_Item_Time is in seconds and is stored as ticks; 600 seconds becomes
					// 6,000,000,000 ticks (10,000,000 per second).
					TimeSpan t		= new TimeSpan(0,0,DataManager.Instance.GetRewardInfo(_info.id).Reward_Item_Time);
					_info.duration 	= t.Ticks;
					DataManager.Instance.User_Info.BuffInfos.Add(_info);
					
					SceneManager.Instance().TownUI[0].transform.FindChild("Profile").GetComponent<ui_profile>().SetUpBuffs();
					EffectManager.Instance.ReadyToBuffEffect( Row["Item_ID"].ToString() );
					panel_effect.SendMessage("ReadyToBuffTime", DataManager.Instance.GetRewardInfo(_info.id).GetLangDesc() );
				}
				else if( Row["Error"].ToString() == "200000205" )
				{
	                string szError = DataManager.Instance.GetLangString("200000205");
					SceneManager.Instance().MessageBox(szError, string.Empty, null);
				}
				else
				{
					print(DataManager.Instance.GetLangString(Row["Error"].ToString()));
					if( Row.ContainsKey("Message") )
					{
						print(Row["Message"].ToString());
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Accepts either response key. A Fatigue value updates DataManager and shows a message; Error
	/// "0" is ignored. The warehouse is reloaded whatever the result.
	/// </summary>
	public void OnUseBacchusItem(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("UsePresentBuffItem") || jsonIn.ContainsKey("UsePresentBacchusItem") )
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") )
				{
					if( Row.ContainsKey("Fatigue") )
					{
						DataManager.Instance.SetFatigue( int.Parse(Row["Fatigue"].ToString()) );
						SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000621"), string.Empty, null);
					}
				}
				else if( Row["Error"].ToString() != "0" )
				{
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(Row["Error"].ToString()), string.Empty, null);
					if( Row.ContainsKey("Message") )
					{
						print(Row["Message"].ToString());
					}
				}
			}
		}
		
		dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
	}
	
	/// <summary>
	/// Animates currency changes, collects one toast line per claimed row, counts failed rows and
	/// shows one of two summary messages, then reloads the warehouse.
	/// </summary>
	public void OnGetAllPresentItem(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string szMessage = string.Empty;
		
        int cnt = 0;
        foreach (KeyValuePair<string, object> p in jsonIn)
		{
			if( p.Key.CompareTo("GetAllPresentItem") == 0)
			{
		        Dictionary<string, object> Table01 = (Dictionary<string, object>)p.Value;
		        
		        // -------------------------------
		        // 재화 갱신
		        Hashtable ht = null;
                // Each currency that changed is tweened from the old to the new value over one
                // second; iTween calls UpdateCoin, UpdateCash or UpdateHeart on this object with
                // each intermediate value.
                if (DataManager.Instance.User_Info.Coin != Table01["Coin"].ToString())
                {
                    ht = new Hashtable();
                    ht.Add("from", float.Parse(DataManager.Instance.User_Info.Coin));
                    ht.Add("to", float.Parse(Table01["Coin"].ToString()));
                    ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                    ht.Add("time", 1.0f);
                    ht.Add("onupdate", "UpdateCoin");
                    iTween.ValueTo(gameObject, ht);
                }
                if (DataManager.Instance.User_Info.Cash != Table01["Cash"].ToString())
                {
                    ht = new Hashtable();
                    ht.Add("from", float.Parse(DataManager.Instance.User_Info.Cash));
                    ht.Add("to", float.Parse(Table01["Cash"].ToString()));
                    ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                    ht.Add("time", 1.0f);
                    ht.Add("onupdate", "UpdateCash");
                    iTween.ValueTo(gameObject, ht);
                }
                if (DataManager.Instance.User_Info.Heart != Table01["Heart"].ToString())
                {
                    ht = new Hashtable();
                    ht.Add("from", float.Parse(DataManager.Instance.User_Info.Heart));
                    ht.Add("to", float.Parse(Table01["Heart"].ToString()));
                    ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                    ht.Add("time", 1.0f);
                    ht.Add("onupdate", "UpdateHeart");
                    iTween.ValueTo(gameObject, ht);
                }
                
                int nType = 0;
				// A row is read only when its key is the next expected "Row" + index at the moment
				// it is enumerated; other keys such as Coin only print the expected name.
				foreach (KeyValuePair<string, object> p2 in Table01)
				{
					if( p2.Key.CompareTo("Row" + nType) == 0)
					{
						Dictionary<string, object> Row = (Dictionary<string, object>)p2.Value;
                        
                        if( !Row.ContainsKey("Error") )
                        {
                            string item_id = DataManager.Instance.GetDictString(Row, "Item_ID");
                            string item_count = DataManager.Instance.GetDictString(Row, "Item_Count");
                            QuestManager.Instance.SetInvectoryCount( item_id, int.Parse(item_count) );
                            
                            if( szMessage != string.Empty )
                                szMessage += "\n";
                            
                            szMessage += GetingMessage(item_id, item_count);
                        }
                        else
                        {
                            // Failed rows are counted, and any failure chooses the first summary
                            // message over the second.
                            cnt++;
                        }
                        
                        nType++;
					}
					else
					{
						print("Row" + nType);
					}
				}
			}
		}
		
        if( szMessage != string.Empty )
            SimpleSystemUI.ShowToastNotification( szMessage, DataManager.Instance.nToastType );
	        
		if( cnt > 0 )
		{
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000518"), string.Empty, null);
		}
		else
		{
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000519"), string.Empty, null);
		}
		
		dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
	}

    /// <summary>
    /// iTween onupdate target; the float is truncated to a whole number before it is stored as a
    /// string.
    /// </summary>
    public void UpdateCoin(float _val)
    {
        DataManager.Instance.User_Info.Coin = ((Int64)_val).ToString();
    }

    public void UpdateCash(float _val)
    {
        DataManager.Instance.User_Info.Cash = ((Int64)_val).ToString();
    }

    public void UpdateHeart(float _val)
    {
        DataManager.Instance.User_Info.Heart = ((Int64)_val).ToString();
    }
	
	/// <summary>
	/// On success, adds the claimed count to QuestManager and shows a toast. A non-zero Error shows
	/// a message box; Error "0" shows none. The warehouse is reloaded in every case.
	/// </summary>
	public void OnGetPresentItem(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("GetPresentItem"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") )
				{
					// refresh item list
					string item_id = Row["Item_ID"].ToString();
					string item_count = Row["Item_Count"].ToString();
					QuestManager.Instance.SetInvectoryCount( item_id, int.Parse(item_count) );

                    string szMessage = GetingMessage(item_id, item_count);
                    SimpleSystemUI.ShowToastNotification( szMessage, DataManager.Instance.nToastType );
				}
				else
	            {
	            	if( Row["Error"].ToString() != "0" )
					{
                    	print(DataManager.Instance.GetLangString(Row["Error"].ToString()));
						SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(Row["Error"].ToString()), string.Empty, null);
					}
                	if( Row.ContainsKey("Message") )
					{
						print(Row["Message"].ToString());
					}
	            }
			}
		}
		
		dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
	}
	
	/// <summary>
	/// Looks up the used gift by SlotNo in the current gift list, which still holds the old rows at
	/// this point, because the warehouse reload at the end rebuilds it.
	/// </summary>
	public void OnUsePresentItem(Dictionary<string,object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));
		
		string sError 		= string.Empty;
		if(jsonIn.ContainsKey("UsePresentItem"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				Hashtable ht;
				
				if( !Row.ContainsKey("Error") )
				{
					string szItemName = string.Empty;
					// If no gift row has this slot, the message is built from an empty id and the
					// count "0".
					string szItemCount = "0";
					
					string szSlotNo = Row["SlotNo"].ToString();
					for( int i = 0 ; i < DataManager.Instance.List_User_Inven_GiftBox_Info.Count ; i++)
					{
						if( szSlotNo == DataManager.Instance.List_User_Inven_GiftBox_Info[i].SlotNo )
						{
							szItemName = DataManager.Instance.List_User_Inven_GiftBox_Info[i].Item_ID;
							szItemCount = DataManager.Instance.List_User_Inven_GiftBox_Info[i].Item_Count.ToString();
							break;
						}
					}
					
					string szMessage = GetingMessage(szItemName, szItemCount);
                    SimpleSystemUI.ShowToastNotification( szMessage, DataManager.Instance.nToastType );
					
					// Currencies that changed are tweened the same way as in OnGetAllPresentItem.
					if( DataManager.Instance.User_Info.Coin != Row["Coin"].ToString() )
                    {
                        ht = new Hashtable();
                        ht.Add("from", float.Parse(DataManager.Instance.User_Info.Coin));
                        ht.Add("to", float.Parse(Row["Coin"].ToString()));
                        ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                        ht.Add("time", 1.0f);
                        ht.Add("onupdate", "UpdateCoin");
                        iTween.ValueTo(gameObject, ht);
                    }
                    if (DataManager.Instance.User_Info.Cash != Row["Cash"].ToString())
                    {
                        ht = new Hashtable();
                        ht.Add("from", float.Parse(DataManager.Instance.User_Info.Cash));
                        ht.Add("to", float.Parse(Row["Cash"].ToString()));
                        ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                        ht.Add("time", 1.0f);
                        ht.Add("onupdate", "UpdateCash");
                        iTween.ValueTo(gameObject, ht);
                    }
                    if (DataManager.Instance.User_Info.Heart != Row["Heart"].ToString())
                    {
                        ht = new Hashtable();
                        ht.Add("from", float.Parse(DataManager.Instance.User_Info.Heart));
                        ht.Add("to", float.Parse(Row["Heart"].ToString()));
                        ht.Add("easetype", iTween.EaseType.easeInOutQuart);
                        ht.Add("time", 1.0f);
                        ht.Add("onupdate", "UpdateHeart");
                        iTween.ValueTo(gameObject, ht);
                    }
				}
				else if( Row["Error"].ToString() != "0" )
	            {
                	print(DataManager.Instance.GetLangString(Row["Error"].ToString()));
                	if( Row.ContainsKey("Message") )
					{
						print(Row["Message"].ToString());
					}
	            }
			}
		}
		
		dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
	}
	
	/// <summary>
	/// Formats the string row "200000415" with "name xcount", for example "Name x3". An id found in
	/// no table gives an empty name, and a missing string row gives an empty result.
	/// </summary>
	public string GetingMessage( string itemid, string count )
	{
		StringBuilder sb 	= new StringBuilder();
		
		for( int i = 0 ; i < DataManager.Instance.db_Tbl_R_String_Info.Length ; i ++ )
        {
            if( "200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID )
            {
                string szItemName = string.Empty;
                
                for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++ )
				{
			        if( itemid == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID )
					{
						szItemName = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
						szItemName = szItemName + " x" + count;
						break;
					}
				}
                for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++ )
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID )
					{
						szItemName = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
						szItemName = szItemName + " x" + count;
						break;
					}
				}
				for( int j = 0 ; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++ )
				{
					if( itemid == DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_ID )
					{
						szItemName = DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
						szItemName = szItemName + " x" + count;
						break;
					}
				}
                
                // %s을를 획득하였습니다.
                sb.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), szItemName);
                break;
            }
        }
        
        return sb.ToString();
	}
	
	/// <summary>
	/// Toggle callbacks; the tab is rebuilt and a click sound plays only when the toggle turns on,
	/// so the off event of the previous tab does nothing.
	/// </summary>
	public void OnTabInven( bool isOn )
	{
		Tab_Inven.isOn = isOn;
		if( Tab_Inven.isOn )
		{
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
			InitList();
		}
	}
	
	public void OnTabGiftbox( bool isOn )
	{
		Tab_GiftBox.isOn = isOn;
		if( Tab_GiftBox.isOn )
		{
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
			InitGiftList();
		}
	}
	
	public void OnTabRealBox( bool isOn )
	{
		Tab_RealBox.isOn = isOn;
		if( Tab_RealBox.isOn )
		{
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
			InitRealList();
		}
	}
	
	public void OnTutorialSelectItem()
	{
		// Selects a fixed item id for the tutorial step, through the same toggle logic as a normal
		// click.
		SelectItem("100003000");
		SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
	}
	
	public void OnTutorialItemSelling()
	{
		SelectItemSelling();
	}
	
	public void OnBtnRecipeInfo()
	{
		// Realrecipe_button
		stProuceDetailInfo.SetActive(true);
		ui_Produce_Detail_Info _ui = stProuceDetailInfo.GetComponent<ui_Produce_Detail_Info>();
		// type 1 : IP 2 : 레시피
		_ui.Init(UiLeft.item_id , 2);
	}
	
	public void OnBtnRealInfo()
	{
		// Realrecipe_button
		stProuceDetailInfo.SetActive(true);
		ui_Produce_Detail_Info _ui = stProuceDetailInfo.GetComponent<ui_Produce_Detail_Info>();
		// type 1 : IP 2 : 레시피
		_ui.Init(UiLeft.item_id , 1);
	}
	
	/// <summary>
	/// Opens the delivery board and passes this panel with the item id and slot number.
	/// </summary>
	public void SetDeliveryInfo(string _id, string _slotNo)
	{
		stDeliveryBoard.SetActive(true);
		ui_realitem_delivery _ui = stDeliveryBoard.GetComponent<ui_realitem_delivery>();
		_ui.Init(this, _id, _slotNo);
	}

	// 진짜 배송
	public void OnAskDeliveryInfo(string _id, string _slotNo)
	{
		stAskDeliver.SetActive(true);
		ui_ask_Delivery _ui = stAskDeliver.GetComponent<ui_ask_Delivery>();
		_ui.Init( this, _id, _slotNo );
	}
	
	public void SendMyShop()
	{
	}
	
	/// <summary>
	/// Reloads only the real warehouse, using its own callback so the Init chain does not continue
	/// to the presents request.
	/// </summary>
	public void RefreshRealWarehouseInfo()
	{
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer("GetUserRealWarehouseInfo", _json, OnGetUserRealWarehouseInfo_Refresh);
	}
	
	/// <summary>
	/// Rebuilds the real tab and its count from the new data; unlike OnGetUserRealWarehouseInfo, it
	/// does not change whether the tab is visible.
	/// </summary>
	public void OnGetUserRealWarehouseInfo_Refresh(Dictionary<string,object> jsonIn)
	{
		DataManager.Instance.SetUserRealWarehouseInfo(jsonIn);
		
		InitRealList();
		szRealCount.text = DataManager.Instance.List_User_Real_Warehouse_Info.Count.ToString();
	}
	
	/// <summary>
	/// Does nothing at the expansion cap. Otherwise it shows the cost and the capacity change; for
	/// example, a current maximum of 40 and a next step of 10 shows "40 &gt;&gt; 50".
	/// </summary>
	public void OnButtonExpand()
	{
		int nNowEx = DataManager.Instance.User_Info.WareHouse_Ext_Count;
		int nWHExMax = DataManager.Instance.wh_Expand_Info.GetMaxExpandLevel() - 1;
		if( nNowEx >= nWHExMax )
			return;
		
		int nCash = DataManager.Instance.wh_Expand_Info.GetNextCash( nNowEx );
		int nNext = DataManager.Instance.wh_Expand_Info.GetNextExpandValue( nNowEx );
		int nNow = SceneManager.Instance().GetInventoryMaxCount();
		int nMax 	= nNow + nNext;

		string szMsg = DataManager.Instance.GetLangString("200000735");
		szMsg += "\n<color=#666666><size=20>" + DataManager.Instance.GetLangString("200000734") + " :  " + nNowEx.ToString() + ", ";
		szMsg += DataManager.Instance.GetLangString("200000733") + " : " +
					nNow.ToString() +  " >> " + nMax.ToString()
					+ "</size></color>\n";
		
		SceneManager.Instance().MessageBox_T(DataManager.Instance.GetLangString("200000732"), szMsg, (long)nCash, OnExpandOK, null );
		return;
	}
	
	/// <summary>
	/// The server performs this expansion and returns the new balances, unlike AddInvenMaxSize,
	/// which deducts on the client.
	/// </summary>
	private void OnExpandOK()
	{
		Dictionary<string,object> _json = new Dictionary<string, object>();
		_json.Add("User_ID", DataManager.Instance.user_idx);
		dt.RequestServer("Expand_WH", _json, ResponseExpandWarehouse);
	}
	
	/// <summary>
	/// Applies the returned extension count, Coin and Cash, or shows the error or message, then
	/// recomputes the maximum and disables the expand button at the cap. Nothing here enables the
	/// button again.
	/// </summary>
	private void ResponseExpandWarehouse( Dictionary<string,object> jsonIn )
	{
		Debug.Log(JsonMapper.ToJson(jsonIn));
		if(jsonIn.ContainsKey("Expand_WH"))
		{
			foreach (KeyValuePair<string, object> p in jsonIn)
			{
				Dictionary<string, object> Row 	= (Dictionary<string, object>)p.Value;
				
				if( !Row.ContainsKey("Error") )
				{
					DataManager.Instance.User_Info.WareHouse_Ext_Count = DataManager.Instance.GetDictInt(Row,"WareHouse_Ext_Count");
					DataManager.Instance.User_Info.Coin = Row["Coin"].ToString();
					DataManager.Instance.User_Info.Cash = Row["Cash"].ToString();
				}
				else if( Row["Error"].ToString() != "0" )
				{
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(Row["Error"].ToString()));
				}
				else if( Row.ContainsKey("Message") )
				{
					SceneManager.Instance().MessageBox(Row["Message"].ToString());
				}
			}
		}
		
		UiCount.MaxCount = SceneManager.Instance().GetInventoryMaxCount();
		UiCount.szMaxCount.text = " / " + UiCount.MaxCount.ToString();
		
		int nWHEx = DataManager.Instance.User_Info.WareHouse_Ext_Count;
		int nWHExMax = DataManager.Instance.wh_Expand_Info.GetMaxExpandLevel() - 1;
		
		szExCashCount.text = DataManager.Instance.GetLangString("200000732");
		if( nWHEx >= nWHExMax )
		{
			expandButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
	}
}
