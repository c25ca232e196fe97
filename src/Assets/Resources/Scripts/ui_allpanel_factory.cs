/*
 * Runs a factory production panel: Init picks a tab, the tab rebuilds a horizontal scroll list of
 * producible items for the current building, and SelectItem fills the material boards, the cost
 * and time preview and the button states for the chosen item. State for each slot lives in
 * LastContents, keyed by GameManager's fty_no: its content RectTransform, its last selected item
 * and its last tab. Reopening the panel for the same slot reuses that content and selection.
 * Purchase and production buttons go through message boxes to dt.RequestServer, and the callbacks
 * update DataManager's cached user and building data, then refresh or close the UI. The buy and
 * produce handlers read key_item and the preview totals, so SelectItem must have run for the
 * current item before they are used.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

using UnityEngine.UI;

public class ui_allpanel_factory : MonoBehaviour {

	/// <summary>
	/// Instantiated once per row of the normal list, as PrefabRealUI is for the real list. Each
	/// prefab must carry a ui_allpanel_factory_item component, because the result of GetComponent
	/// is used without a check.
	/// </summary>
	public GameObject PrefabUI;
	public GameObject PrefabRealUI;

	public Text Build_Name;

	/// <summary>
	/// Boards are chosen by how many materials the selected item needs: board 0 for one material,
	/// board 1 for two, and so on. Each active board's Item slots are filled in step with key_item
	/// by index.
	/// </summary>
	public Fty_TopBoardInfo[] ItemBoard;

	public FtyMakeItemPreview preview;

	/// <summary>
	/// Lock overlays for batch sizes 2 and 3. SetListToCategory_Item and OnLiftSlotBuild show or
	/// hide them from the slot's Build_Produce_Max_Count.
	/// </summary>
	public GameObject Btn2Lock;
	public Text szBtn2Cash;
	public GameObject Btn3Lock;
	public Text szBtn3Cash;

	/// <summary>
	/// Unlock prices written into szBtn2Cash and szBtn3Cash. SetCountBtn2 and SetCountBtn3 parse
	/// them back out of those labels as the amount to confirm.
	/// </summary>
	private const string CONST_CASH_ONE = "5";
	private const string CONST_CASH_TWO = "10";
	private const string CONST_CASH_THREE = "15";


	/// <summary>
	/// Row objects of the list currently shown. They are destroyed and rebuilt on every list build.
	/// </summary>
	private List<GameObject> uis = new List<GameObject>();
	public Toggle FirstToggle;
	public GameObject ImageGinsengA;
	public GameObject ImageGinsengB;



	public GameObject normal_sets;
	public GameObject real_sets;
	public GameObject stBtn_RealInfo;



	public GameObject objScrollView;
	public GameObject prefabScrollContent;
	private ScrollRect sRect;
	public GameObject stItemMemo;
	public Text szItemMemo;
	/// <summary>
	/// Located in Awake by the child name "Toggle". SelectItem sets its state from
	/// DataManager.ProcessDisplayAvoidList.
	/// </summary>
	private Toggle tglJoinProcess;
	public Toggle Usefatigue; 

	public Toggle Tab_Items;
	public Toggle Tab_RealItems;

	public GameObject stTempRealsInfo;
	public Image imgRealIcon;
	public RectTransform RealImageRC;



	/// <summary>
	/// Required materials of the selected item, rebuilt by every SelectItem call. The buy-lack
	/// flow, its server callback and the produce callbacks all read this list, so it must match
	/// preview.item_id.
	/// </summary>
	private List<Fty_TopBoardItemInfo> key_item = new List<Fty_TopBoardItemInfo>();

	private string szLastSelectItemID = string.Empty;
	private Vector2 v2LastSizeDelta = Vector2.zero;
	private Vector3 v3LastPosition = Vector3.zero;
	/// <summary>
	/// Holds at most one entry per fty_no, because GetLastContentRect adds an entry only when Find
	/// returns none.
	/// </summary>
	private List<ItemContentRect> LastContents = new List<ItemContentRect>();

	/// <summary>
	/// World position of the most recently created content rect. SetListToCategory_Item compares
	/// against it to decide whether to reset the content layout.
	/// </summary>
	private Vector3 initContentPos = Vector3.zero;

	public GameObject tab1;
	public GameObject tab2;


	private string ui_build_id = string.Empty;
	private List<FtyMakeItemInfo> ItemList = new List<FtyMakeItemInfo>();

	/// <summary>
	/// Carries a server error code from OnItemsBuy to the delayed ErrorPopUp. InitTempErrorCode
	/// clears it after the message box.
	/// </summary>
	private string tempErrorCode = string.Empty;

	private bool pressedTab1 = false;
	private bool pressedTab2 = false;

	/// <summary>
	/// Only flipped and logged by OnClickJoinDirecting.
	/// </summary>
	private bool bChkJoinDirecting = true;

	/// <summary>
	/// Last GetUserRealWarehouseInfo response, which isHasRealItem reads. OnToggleRealItems empties
	/// it before each request, so until the reply arrives isHasRealItem returns false.
	/// </summary>
	private Dictionary<string, object> dict_RealWarehouseInfo = new Dictionary<string, object>();

	/// <summary>
	/// Which tab last laid out the content: 1 for items, 2 for real items. The item tab resets the
	/// content layout whenever this is not 1.
	/// </summary>
	private int tempTapRect = 0;


	/// <summary>
	/// PlayerPrefs key under which the fatigue toggle is stored as 1 or 0.
	/// </summary>
	private const string UI_PRODUCEIP_FATIGUE_USE = "UI_PRODUCEIP_FATIGUE_USE";

	void Awake(){
		// Cached once here, because every list build reassigns sRect.content and Update reads it
		// each frame.
		sRect = objScrollView.GetComponent<ScrollRect>();

		tglJoinProcess = transform.FindChild ("Toggle").GetComponent<Toggle> ();
	}

	// Use this for initialization
	void Start () {	
		// The selection is only cleared here; Init restores it from the slot's LastContents entry.
		szLastSelectItemID = string.Empty;
		v2LastSizeDelta = Vector2.zero;
		v3LastPosition = Vector3.zero;

		// Restores the saved fatigue choice. With no saved key, the toggle keeps its scene value.
		if (PlayerPrefs.HasKey(UI_PRODUCEIP_FATIGUE_USE)) {
			Usefatigue.isOn = PlayerPrefs.GetInt(UI_PRODUCEIP_FATIGUE_USE) == 1 ? true : false;
		}


		// Outside the real event, both tab toggles are hidden, and Init builds the item list
		// directly.
		if (!GameManager.Instance().isRealEvent()) {
			Tab_Items.gameObject.SetActive(false);
			Tab_RealItems.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// While rows exist, pins the content's local y to 0 every frame, so the list can only scroll
	/// sideways.
	/// </summary>
	void Update(){
		if (uis.Count > 0) {
			if (sRect != null && sRect.content != null) {
				if (sRect.content.localPosition.y != 0f) {
					Vector3 t = sRect.content.localPosition;
					sRect.content.localPosition = new Vector3(t.x, 0f, t.z);
				}
			}
		}
	}

	/// <summary>
	/// Entry point for opening the panel on a building. In event mode it reopens the tab remembered
	/// for the current slot; GetLastContentTab gives 1 when there is no entry. The real tab only
	/// sends a server request here, and its list is built later in OnGetUserRealWarehouseInfo.
	/// </summary>
	public void Init(string build_id){
		
		
		ui_build_id = build_id;

		pressedTab1 = false;
		pressedTab2 = false;

		if(GameManager.Instance().isRealEvent()){
			if(GetLastContentTab()==1){
				OnToggleItems(true);		
			}else{
				OnToggleRealItems(true);
			}

		}else{
			SetListToCategory_Item();
		}
	}


	/// <summary>
	/// Builds the normal item list: it sets the batch-lock buttons, fills Build_Name, collects and
	/// sorts the matching items, instantiates one row each, then chooses and highlights the
	/// selection.
	/// </summary>
	void SetListToCategory_Item(){
		pressedTab1 = true;


		// The tab is remembered only in event mode, because outside it Init never reads the tab.
		if(GameManager.Instance().isRealEvent()){
			SetLastContentTab(1);
		}


		stItemMemo.SetActive(false);

		normal_sets.SetActive(true);
		stBtn_RealInfo.SetActive(false);
		real_sets.SetActive(false);

		// Both locks are shown and their texts cleared first, then the slot's max count unlocks
		// them. For example, max count 2 hides Btn2Lock and shows "10" on Btn3. When no inventory
		// entry matches, the count stays 0 and takes the first branch. A count above 3 leaves both
		// locks on with empty text.
		Btn2Lock.SetActive(true);
		Btn3Lock.SetActive(true);

		szBtn2Cash.text = string.Empty;
		szBtn3Cash.text = string.Empty;

		int slot_no = GameManager.Instance().fty_no;
		int batch_Build_Produce_Max_Count = 0;
		// Matches the inventory entry on both slot number and build id, and stops at the first
		// match.
		for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++){
			
			if(slot_no == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && ui_build_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID){
				batch_Build_Produce_Max_Count = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_Max_Count;
				break;
			}
		}

		if(batch_Build_Produce_Max_Count<=1){
			Btn2Lock.SetActive(true);
			Btn3Lock.SetActive(true);
			szBtn2Cash.text = CONST_CASH_ONE;
			szBtn3Cash.text = CONST_CASH_THREE;
		}else if(batch_Build_Produce_Max_Count==2){
			Btn2Lock.SetActive(false);
			Btn3Lock.SetActive(true);
			szBtn3Cash.text = CONST_CASH_TWO;
		}else if(batch_Build_Produce_Max_Count==3){
			Btn2Lock.SetActive(false);
			Btn3Lock.SetActive(false);
		}

		// Each rebuild resets the batch size to one set and turns on the first count toggle.
		FirstToggle.isOn = true;
		preview.CountSet = 1;  //일단 1로 초기화

		// There is no break here, so if several rows share the build id, the name from the last
		// one stays.
		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++){
			if(ui_build_id == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID){
				Build_Name.text = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
				
			}
		}


		if(uis.Count > 0){
			for(int i = 0; i < uis.Count; i++){
				Destroy(uis[i]);
			}
			uis.Clear();
		}


		uis = new List<GameObject>();
		ItemList = new List<FtyMakeItemInfo>();



		// Keeps items that require this building, have category 0 or 1, and have IP_Hidden_Choice
		// set.
		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
			if(ui_build_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Build_ID && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category <= 1 && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Hidden_Choice){
				FtyMakeItemInfo info = new FtyMakeItemInfo();
				info.item_id = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID;
				info.Apper_Lev = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Apper_Level;
				info.Category = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category;
				ItemList.Add(info);
			}
		}


		print (ui_build_id);
		print (ItemList.Count);
		// Ascending by appear level, so lower-level items sit at the left of the list.
		ItemList.Sort(CompareLevel);

		// Gets this slot's own content rect, creating it on first use, so each slot keeps its own
		// scroll content.
		sRect.content = GetLastContentRect();
	


		// Rows scale with screen width against a 1280 baseline, and each row takes 260 scaled
		// units. At 1920 wide the zoom is 1.5 and the pitch 390, so row 3 sits at x = 1170.
		float fScreenZoom = (float) Screen.width / 1280;
		float scale_pitch = (fScreenZoom * 260f);

		for(int i = 0; i < ItemList.Count ; i++){
			GameObject obj = Instantiate(PrefabUI) as GameObject;

			obj.transform.SetParent (sRect.content);
			obj.name = ItemList[i].item_id;

			obj.transform.localScale = new Vector3(fScreenZoom, fScreenZoom, fScreenZoom); 

			obj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
			obj.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
			obj.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);

			obj.transform.localPosition = new Vector3(i * scale_pitch, 0f, 0f);

			ui_allpanel_factory_item item = obj.gameObject.GetComponent<ui_allpanel_factory_item>();
			item.SetSlotItem (ItemList[i].item_id, i, this);

			uis.Add(obj);
		}

		// Content width covers every row less a 10-unit trim. For example, 4 rows at 1280 wide
		// give 4 × 260 − 10 = 1030.
		float fContentWidth = uis.Count * scale_pitch - 10;

		// The layout is reset when the content still sits where it was created, or when the real
		// tab laid it out last. Otherwise the current scroll position and size are kept.
		if (sRect.content.position == initContentPos || tempTapRect != 1) {
			sRect.content.GetComponent<RectTransform> ().anchorMin = new Vector2 (0, 0);
			sRect.content.GetComponent<RectTransform> ().anchorMax = new Vector2 (0, 1);
			sRect.content.GetComponent<RectTransform> ().pivot = new Vector2 (0, 1);
			sRect.content.sizeDelta = new Vector2 (fContentWidth, 210);
			sRect.content.localPosition = new Vector3 (0, 0, 0);
			tempTapRect = 1;
		}

		// With no remembered id, the first item is chosen without calling SelectItem in this
		// branch. A remembered id that is still in the list is kept as it is.
		szLastSelectItemID = GetLastContentItemID();
		if(szLastSelectItemID == string.Empty){
			if (ItemList.Count > 0) {
				szLastSelectItemID = ItemList[0].item_id;
			}
		}else{
			bool bHasLastSelect = false;
			for(int i =0; i < ItemList.Count; i++){
				if(szLastSelectItemID == ItemList[i].item_id){
					bHasLastSelect = true;
				}
			}

			// The remembered item is no longer listed, so the first item is selected instead. If
			// the list is empty, a message is shown and the panel switches to the real tab,
			// returning before any row is toggled.
			if(bHasLastSelect == false){
				
				if (ItemList.Count > 0) {
					szLastSelectItemID = ItemList [0].item_id;
					SelectItem (szLastSelectItemID);	
				} else {
					
					SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString("200000719"));

					OnToggleRealItems(true);
					return;
				}

			}
		}
		
		
		// Each row receives the selected id through SendMessage("toggleOn"), which the row's own
		// component handles.
		for(int i = 0; i < uis.Count; i++){
			uis[i].SendMessage("toggleOn", szLastSelectItemID);
		}

		// The two ginseng images are shown only for this one build id and hidden for every other
		// building.
		if(ui_build_id == "100002409"){ //인삼 조합소
			if(ImageGinsengA != null){
				ImageGinsengA.SetActive(true);
			}
			if(ImageGinsengB != null){
				ImageGinsengB.SetActive(true);
			}
		}else{
			if(ImageGinsengA != null){
				ImageGinsengA.SetActive(false);
			}
			if(ImageGinsengB != null){
				ImageGinsengB.SetActive(false);
			}
		}
	}





	/// <summary>
	/// Builds the real-item list. It follows the same steps as SetListToCategory_Item, but uses a
	/// different filter and prefab, hides normal_sets, and always resets the content layout.
	/// </summary>
	void SetListToCategory_Real(){
		pressedTab2 = true;


		// The tab is recorded unconditionally, because this tab is only reachable in event mode.
		SetLastContentTab(2);



		stItemMemo.SetActive(false);

		normal_sets.SetActive(false);
		stBtn_RealInfo.SetActive(true);
		real_sets.SetActive(true);



		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++){
			if(ui_build_id == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID){
				Build_Name.text = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
				
			}
		}


		if(uis.Count > 0){
			for(int i = 0; i < uis.Count; i++){
				Destroy(uis[i]);
			}
			uis.Clear();
		}
	

		uis = new List<GameObject>();

		ItemList = new List<FtyMakeItemInfo>();




		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
			// Category != 1, so this list includes category 0 and every category of 2 and above.
			// Category 0 items therefore appear in both tabs.
			if(ui_build_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Build_ID && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category != 1 && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Hidden_Choice){

				FtyMakeItemInfo info = new FtyMakeItemInfo();
				info.item_id = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID;
				info.Apper_Lev = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Apper_Level;
				info.Category = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category;
				ItemList.Add(info);
			}
		}

		// The second sort decides the final order, so the list ends ordered by Category.
		ItemList.Sort(CompareLevel);
		ItemList.Sort (CompareCategory);

		sRect.content = GetLastContentRect();


		float fScreenZoom = (float) Screen.width / 1280;
		float scale_pitch = (fScreenZoom * 260f);

		// Marks the real tab as the last layout, so the next item-tab build resets position and
		// size.
		tempTapRect = 2;
		for(int i = 0; i < ItemList.Count ; i++){
			GameObject obj = Instantiate(PrefabRealUI) as GameObject;

			obj.transform.SetParent (sRect.content);
			obj.name = ItemList[i].item_id;

			obj.transform.localScale = new Vector3(fScreenZoom, fScreenZoom, fScreenZoom); 

			obj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
			obj.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
			obj.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);

			obj.transform.localPosition = new Vector3(i * scale_pitch, 0f, 0f);

			ui_allpanel_factory_item item = obj.gameObject.GetComponent<ui_allpanel_factory_item>();
			item.SetSlotItem (ItemList[i].item_id, i, this);

			uis.Add(obj);
		}

		print (uis.Count);
		float fContentWidth = uis.Count * scale_pitch - 10;
		print (fContentWidth);

		sRect.content.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
		sRect.content.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
		sRect.content.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
		sRect.content.sizeDelta = new Vector2(fContentWidth, 210);
		sRect.content.localPosition = new Vector3(0, 0, 0);



		szLastSelectItemID = GetLastContentItemID();
		print (szLastSelectItemID);

		// An empty list here leaves the id empty, which shows the message and falls back to the
		// item tab.
		if(szLastSelectItemID == string.Empty){
			if (ItemList.Count > 0) {
				szLastSelectItemID = ItemList[0].item_id;
			}

			if(szLastSelectItemID == string.Empty){
			
				SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString("200000719"));

				OnToggleItems(true);
				return;
			}
		}else{
			bool bHasLastSelect = false;
			for(int i =0; i < ItemList.Count; i++){
				if(szLastSelectItemID == ItemList[i].item_id){
					bHasLastSelect = true;
				}
			}
			print (bHasLastSelect);
 
			// Same fallback as the item tab: pick the first listed item, or with an empty list
			// switch back to the item tab.
			if(bHasLastSelect == false){
				if (ItemList.Count > 0) {
					szLastSelectItemID = ItemList [0].item_id;
					SelectItem (szLastSelectItemID);						
				}else{
					SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString("200000719"));
				
					OnToggleItems(true);
					return;
				}
			}
		}

		for(int i = 0; i < uis.Count; i++){
			uis[i].SendMessage("toggleOn", szLastSelectItemID);
		}
	}

	/// <summary>
	/// Ascending comparer on Apper_Lev; equal levels return 0.
	/// </summary>
	static int CompareLevel(FtyMakeItemInfo x, FtyMakeItemInfo y) {
		if (x.Apper_Lev < y.Apper_Lev) {
			return -1;
		}
		else if (x.Apper_Lev > y.Apper_Lev) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Ascending comparer on Category; equal categories return 0.
	/// </summary>
	static int CompareCategory(FtyMakeItemInfo x, FtyMakeItemInfo y) {
		if (x.Category < y.Category) {
			return -1;
		}
		else if (x.Category > y.Category) {
			return 1;
		}
		return 0;
	}


	/// <summary>
	/// Recomputes everything that depends on the selected item and batch size: the required
	/// materials and what the user holds, the shortfall cash, the coin and time preview, button
	/// availability, the process toggle and the real icon. It is called again after purchases and
	/// count changes to refresh the totals.
	/// </summary>
	public void SelectItem(string item_id){
		if (item_id == string.Empty) { //처음에 아이템이 없을 때 클릭하면 예외처리
			return;
		}

		stItemMemo.SetActive(false);

		// Remembered for the current slot, so reopening or switching batch size returns to this
		// item.
		SetLastContentItemID(item_id);
		if(preview.item_id != item_id){
			preview.item_id = item_id;
			szLastSelectItemID = item_id;
		}

		// All boards are hidden first; at most one is switched back on below.
		for(int i = 0; i < ItemBoard.Length; i++){
			ItemBoard[i].Switch.SetActive(false);
		}

		key_item = new List<Fty_TopBoardItemInfo>();


		// Only the first row with this id is used. Material slots 1–3 count when their id is
		// neither "0" nor empty. Required counts scale by batch size except in the real tab: a
		// base count of 4 with CountSet 3 gives 12.
		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
			if(item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID){
				if(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No1 != "0" && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No1 != string.Empty){
					Fty_TopBoardItemInfo input = new Fty_TopBoardItemInfo();
					input.Req_Material_ID	 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No1;
					input.Req_Material_Count 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Count_No1 * (real_sets.activeSelf? 1 : preview.CountSet);
					input.Req_Material_Type			= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Type_No1;
					key_item.Add(input);
				}
								
				if(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No2 != "0" && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No2 != string.Empty){
					Fty_TopBoardItemInfo input = new Fty_TopBoardItemInfo();
					input.Req_Material_ID	 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No2;
					input.Req_Material_Count 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Count_No2 * (real_sets.activeSelf? 1 : preview.CountSet);
					input.Req_Material_Type			= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Type_No2;
					key_item.Add(input);
				}
				
				if(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No3 != "0" && DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No3 != string.Empty){
					Fty_TopBoardItemInfo input = new Fty_TopBoardItemInfo();
					input.Req_Material_ID	 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_ID_No3;
					input.Req_Material_Count 		= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Count_No3 * (real_sets.activeSelf? 1 : preview.CountSet);
					input.Req_Material_Type			= DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Req_Material_Type_No3;
					key_item.Add(input);
				}

				// Items above the user's level disable both the cash and the make buttons. The
				// cash button may be disabled again below for lack of cash.
				if(DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Apper_Level > DataManager.Instance.User_Info.Level){
					preview.ItemBtnCash.interactable = false;
					preview.ItemMakeBTN.interactable = false;
				}else{
					preview.ItemBtnCash.interactable = true;
					preview.ItemMakeBTN.interactable = true;
				}
				break;
			}
		}


		// key_item gets at most three entries above, so only the first three boards can be
		// switched on from here.
		if(key_item.Count == 1){
			ItemBoard[0].Switch.SetActive(true);
		}else if(key_item.Count == 2){
			ItemBoard[1].Switch.SetActive(true);
		}else if(key_item.Count == 3){
			ItemBoard[2].Switch.SetActive(true);
		}else if(key_item.Count == 4){
			ItemBoard[3].Switch.SetActive(true);
		}else if(key_item.Count >= 5){
			ItemBoard[4].Switch.SetActive(true);
		}

		// Each material id is looked up in the item, material and crop tables in turn without
		// stopping. If an id appeared in more than one table, the last table's values would stay.
		for(int i = 0; i < ItemBoard.Length; i++){
			if(ItemBoard[i].Switch.activeSelf){
				for(int o = 0; o < ItemBoard[i].Item.Length; o++){

					//IP
					for(int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++){
						if(key_item[o].Req_Material_ID == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID){
							ItemBoard[i].Item[o].ItemImage.sprite = DataManager.Instance.GetImageSprite(key_item[o].Req_Material_ID);
							ItemBoard[i].Item[o].ItemName.text = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
							int nCount = SceneManager.Instance ().GetCountIventoryItem(key_item[o].Req_Material_ID);
							key_item[o].Has_InvenItem_Count = nCount;

							// Only the label is capped at 9999; Has_InvenItem_Count keeps the real
							// amount for the shortfall sum. Holding 12000 of a material that needs
							// 12 shows "9999/12".
							if(nCount > 9999){
								nCount = 9999;
							}	
							
							ItemBoard[i].Item[o].ItemCount.text = nCount.ToString();
							ItemBoard[i].Item[o].ItemCount.text += "/" + key_item[o].Req_Material_Count.ToString();
							
							
							key_item[o].ItemBuyCash = int.Parse(DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_Buy_Cash);
							// A unit price of zero or below is raised to 1, so every missing unit
							// adds to the shortfall cost.
							if(key_item[o].ItemBuyCash <= 0){
								key_item[o].ItemBuyCash = 1;
							}
						}
					}

					//MP
					for(int j = 0; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++){
						if(key_item[o].Req_Material_ID == DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_ID){
							ItemBoard[i].Item[o].ItemImage.sprite = DataManager.Instance.GetImageSprite(key_item[o].Req_Material_ID);
							ItemBoard[i].Item[o].ItemName.text = DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
							int nCount = SceneManager.Instance ().GetCountIventoryItem(key_item[o].Req_Material_ID);
							key_item[o].Has_InvenItem_Count = nCount;
							
							if(nCount > 9999){
								nCount = 9999;
							}	
							
							ItemBoard[i].Item[o].ItemCount.text = nCount.ToString();
							ItemBoard[i].Item[o].ItemCount.text += "/" + key_item[o].Req_Material_Count.ToString();
							

							
							key_item[o].ItemBuyCash = int.Parse(DataManager.Instance.db_Tbl_Base_Material_Info[j].MP_Buy_Cash);
							if(key_item[o].ItemBuyCash <= 0){
								key_item[o].ItemBuyCash = 1;
							}
						}
					}


					//CP
					for(int j = 0; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++){
						if(key_item[o].Req_Material_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_ID){
							ItemBoard[i].Item[o].ItemImage.sprite = DataManager.Instance.GetImageSprite(key_item[o].Req_Material_ID);
							ItemBoard[i].Item[o].ItemName.text = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
							int nCount = SceneManager.Instance ().GetCountIventoryItem(key_item[o].Req_Material_ID);
							key_item[o].Has_InvenItem_Count = nCount;
							
							if(nCount > 9999){
								nCount = 9999;
							}	
							
							ItemBoard[i].Item[o].ItemCount.text = nCount.ToString();
							ItemBoard[i].Item[o].ItemCount.text += "/" + key_item[o].Req_Material_Count.ToString();
							

							
							// Crop prices are stored as numbers, while the item and material
							// tables are parsed from strings.
							key_item[o].ItemBuyCash = DataManager.Instance.db_Tbl_Base_Crop_Info[j].Crop_Buy_Cash;
							if(key_item[o].ItemBuyCash <= 0){
								key_item[o].ItemBuyCash = 1;
							}
						}
					}

				
					//setting
					if(stBtn_RealInfo.activeSelf){


						foreach (KeyValuePair<string, object> pair in DataManager.Instance.Dict_Base_Real_Recipe_Info) {
							Base_Real_Recipe_Info data = new Base_Real_Recipe_Info();
							Dictionary<string, object> buildInfo = (Dictionary<string, object>)pair.Value;
							
							if(key_item[o].Req_Material_ID == DataManager.Instance.GetDictString(buildInfo, "RealRecipe_ID") ){
								ItemBoard[i].Item[o].ItemImage.sprite = DataManager.Instance.GetImageSprite(key_item[o].Req_Material_ID);
								ItemBoard[i].Item[o].ItemName.text = DataManager.Instance.GetDictString(buildInfo, "RealRecipe_Name");
								int nCount = 0;

								if(isHasRealItem(key_item[o].Req_Material_ID)){
									nCount = 1;
								}else{
									nCount = 0;
								}

								
								key_item[o].Has_InvenItem_Count = nCount;
								
								ItemBoard[i].Item[o].ItemCount.text = nCount.ToString();
								ItemBoard[i].Item[o].ItemCount.text += "/" + key_item[o].Req_Material_Count.ToString();
								
								key_item[o].ItemBuyCash = DataManager.Instance.GetDictInt(buildInfo, "RealRecipe_Buy_Cash");

								if(key_item[o].ItemBuyCash <= 0){
									key_item[o].ItemBuyCash = 1;
								}

								break;
							}
						}

					}
				}
			}
		}

		// The shortfall cost adds, for each material, the missing units times the unit price.
		// Needing 12, holding 5, at price 3 adds 21.
		preview.nTotalCash = 0;
		preview.OneSetLakeCash = 0;
				
		for(int i = 0;  i < key_item.Count; i++){
			if(key_item[i].Has_InvenItem_Count < key_item[i].Req_Material_Count){
				int Gap = key_item[i].Req_Material_Count - key_item[i].Has_InvenItem_Count;
				preview.OneSetLakeCash += Gap * key_item[i].ItemBuyCash;
			}
		}
		
		preview.nTotalCash = preview.OneSetLakeCash;
		// Too little cash disables the cash button even when the level check enabled it.
		if(long.Parse(DataManager.Instance.User_Info.Cash) < preview.nTotalCash){
			preview.ItemBtnCash.interactable = false;
		}
	
		preview.ItemImage.sprite = DataManager.Instance.GetImageSprite(item_id);
		for(int i = 0;  i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
			if(item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID){
				Tbl_Base_IP_Info temp 	= DataManager.Instance.db_Tbl_Base_IP_Info[i];
				preview.OneSetCoin 		= int.Parse(temp.IP_Buy_Coin);
				preview.OneSetTimeSec	= int.Parse(temp.IP_Req_Time);

				// Coin and time scale with batch size. CountSet 2 with OneSetCoin 150 shows 300,
				// and 60 seconds per set shows 120 seconds.
				preview.ItemCoin.text 	= SceneManager.Instance().GetCommaString(((real_sets.activeSelf? 1 : preview.CountSet) * preview.OneSetCoin).ToString());
				preview.ItemTimeSec.text= SceneManager.Instance ().GetTimeString ((real_sets.activeSelf? 1 : preview.CountSet) * preview.OneSetTimeSec);
				preview.ItemBuyCash.text = preview.nTotalCash.ToString();
				preview.ItemBuyFatigue.text = temp.Use_Fatigue.ToString();
				preview.Use_Fatigue = temp.Use_Fatigue;
			}
		}
		
		// Items in ProcessDisplayAvoidList start with the process toggle off and let the user
		// change it. Every other item has it forced on and locked.
		if(DataManager.Instance.ProcessDisplayAvoidList.Contains(preview.item_id)){
			tglJoinProcess.isOn = false;
			tglJoinProcess.interactable = true;
		}else{
			tglJoinProcess.isOn = true;
			tglJoinProcess.interactable = false;
		}

		if(real_sets.activeSelf){

			imgRealIcon.sprite = preview.ItemImage.sprite;

			// The real icon is sized to the sprite texture's pixel dimensions.
			float t_width = imgRealIcon.sprite.texture.width;
			float t_height = imgRealIcon.sprite.texture.height;
			RealImageRC.sizeDelta = new Vector2 (t_width, t_height);
		}
	}
		

	/// <summary>
	/// Confirms buying every missing material with cash. In the real tab, a first material that is
	/// a real recipe must be in the warehouse, because it cannot be bought.
	/// </summary>
	public void BuyLackAllMaterial(){

		if(real_sets.activeSelf){
			bool _isRealRecipe = false;
			foreach (KeyValuePair<string, object> pair in DataManager.Instance.Dict_Base_Real_Recipe_Info) {
				Base_Real_Recipe_Info data = new Base_Real_Recipe_Info();
				Dictionary<string, object> buildInfo = (Dictionary<string, object>)pair.Value;
				if(key_item[0].Req_Material_ID == DataManager.Instance.GetDictString(buildInfo, "RealRecipe_ID") ){
					_isRealRecipe = true;
				}
			}

			if(_isRealRecipe){

				if(!isHasRealItem(key_item[0].Req_Material_ID)){
					SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString("200000720"));
					return;
				}
			}
		}

		

		string szMSG = string.Empty;
		// With no shortfall there is nothing to buy, so only a notice is shown.
		if (preview.nTotalCash == 0) {
			szMSG = DataManager.Instance.GetLangString("200000030");
			SceneManager.Instance ().MessageBox (szMSG, string.Empty, this.gameObject);
			return;
		} else {
			szMSG = DataManager.Instance.GetLangString("200000106");

			// Yes leads to OnMB_BuyLackYes and No to OnMB_Cancel, with nTotalCash shown as the
			// price.
			SceneManager.Instance ().MessageBox_T (
				string.Empty
				, szMSG
				, (long) preview.nTotalCash
				, DataManager.Instance.GetLangString("200000006")
				, OnMB_BuyLackYes
				, DataManager.Instance.GetLangString("200000007")
				, OnMB_Cancel);



			
			return;
		}
	}
	/// <summary>
	/// Empty callback, so that Cancel simply closes the box.
	/// </summary>
	public void OnMB_Cancel(){

	}

	public void SetCountBtn2(){
		string szMSG = DataManager.Instance.GetLangString("200000106");
		// The price comes from the lock label text, and the yes handler is passed by name together
		// with this gameObject.
		SceneManager.Instance ().MessageBox (szMSG, "OnMB_Btn2OpenYes", string.Empty, (long) (int.Parse(szBtn2Cash.text)), this.gameObject);
	}
	public void SetCountBtn3(){
		string szMSG = DataManager.Instance.GetLangString("200000106");
		SceneManager.Instance ().MessageBox (szMSG, "OnMB_Btn3OpenYes", string.Empty, (long) (int.Parse(szBtn3Cash.text)), this.gameObject);
	}
	
	
	/// <summary>
	/// Sends the shortfall purchase. Cash is checked again and deducted locally before the request.
	/// The first three materials that are not over-stocked fill the request's item slots in order,
	/// each with its missing amount.
	/// </summary>
	public void OnMB_BuyLackYes(){
		long need_cash = preview.nTotalCash;
		long has_cash  = long.Parse(DataManager.Instance.User_Info.Cash);
		
		if(has_cash < need_cash){
			// Shown after 0.6 seconds instead of at once.
			Invoke ("LackCashError", 0.6f);
			return;
		}
		
		dt_Items_Buy post_data = new dt_Items_Buy();
		post_data.User_ID = DataManager.Instance.user_idx;
		
		
		DataManager.Instance.User_Info.Cash = (has_cash - need_cash).ToString();


		int nCount = 0;				
		for(int i = 0;  i < key_item.Count; i++){


			// In the real tab, the first material is skipped when it is a real recipe, because the
			// warehouse supplies it.
			if(real_sets.activeSelf && i == 0){
				bool _isRealRecipe = false;
				foreach (KeyValuePair<string, object> pair in DataManager.Instance.Dict_Base_Real_Recipe_Info) {
					Base_Real_Recipe_Info data = new Base_Real_Recipe_Info();
					Dictionary<string, object> buildInfo = (Dictionary<string, object>)pair.Value;
					if(key_item[i].Req_Material_ID == DataManager.Instance.GetDictString(buildInfo, "RealRecipe_ID") ){
						_isRealRecipe = true;
					}
				}
				
				if(_isRealRecipe){
					continue;
				}
			}


			// Only strictly larger holdings are skipped. A material held exactly at its
			// requirement still takes a slot, with a count of 0.
			if(key_item[i].Has_InvenItem_Count > (key_item[i].Req_Material_Count)){
				continue;
			}
			
			nCount++;
			
			int Gap = key_item[i].Req_Material_Count - key_item[i].Has_InvenItem_Count;
			
			if(nCount == 1){
				post_data.Item_ID_1		= key_item[i].Req_Material_ID;
				post_data.Item_Count_1	= Gap;
			}else if(nCount == 2){
				post_data.Item_ID_2		= key_item[i].Req_Material_ID;
				post_data.Item_Count_2	= Gap;
			}else if(nCount == 3){
				post_data.Item_ID_3		= key_item[i].Req_Material_ID;
				post_data.Item_Count_3	= Gap;
			}
		}
		dt.RequestServer(post_data, OnItemsBuy);
	}
	/// <summary>
	/// On success, adds each material's missing amount to the local inventory and plays a sound. A
	/// non-"0" error is shown after 0.5 seconds. Either way it refreshes coin and cash from the
	/// server and calls SelectItem again so the board shows the new counts.
	/// </summary>
	public void OnItemsBuy(Dictionary<string, object> jsonIn){
		print(JsonMapper.ToJson (jsonIn));
		if(jsonIn.ContainsKey("Items_Buy")){	
			foreach (KeyValuePair<string, object> pair in jsonIn) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;
				if(!nmsp.ContainsKey("Error")){
					for(int i = 0;  i < key_item.Count; i++){

						if(key_item[i].Has_InvenItem_Count > (key_item[i].Req_Material_Count)){
							continue;
						}
						
						int Gap = key_item[i].Req_Material_Count - key_item[i].Has_InvenItem_Count;
						SceneManager.Instance ().AddInventoryItem(key_item[i].Req_Material_ID, key_item[i].Req_Material_Type, Gap);
					}			

					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_gemuse);
				}else{
					if(nmsp["Error"].ToString() != "0"){
						tempErrorCode = nmsp["Error"].ToString();
						Invoke ("ErrorPopUp", 0.5f);
					}
				}
			}
		}

		dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);

		SelectItem (preview.item_id);
	}

	/// <summary>
	/// Looks up the stored code as a language string key, and clears it through InitTempErrorCode
	/// when the box closes.
	/// </summary>
	public void ErrorPopUp(){
		if (tempErrorCode != string.Empty) {
			SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (tempErrorCode), "InitTempErrorCode", this.gameObject);
		}
	}

	public void InitTempErrorCode(){
		tempErrorCode = string.Empty;
	}
		
	public void OnMB_Btn2OpenYes(){
		// Asks the server to raise this slot's batch limit to 2; OnMB_Btn3OpenYes asks for 3.
		dt.RequestServer(new dt_Lift_Slot_Build(DataManager.Instance.user_idx, GameManager.Instance().fty_id, GameManager.Instance().fty_no, 2), OnLiftSlotBuild);
	}
	public void OnMB_Btn3OpenYes(){
		dt.RequestServer(new dt_Lift_Slot_Build(DataManager.Instance.user_idx, GameManager.Instance().fty_id, GameManager.Instance().fty_no, 3), OnLiftSlotBuild);
	}



	/// <summary>
	/// Applies the server's new cash and Max_Count. It updates the locks on screen and the cached
	/// build entry, so the next list build agrees with them. A reply with an Error key changes
	/// nothing.
	/// </summary>
	public void OnLiftSlotBuild(Dictionary<string, object> jsonIn){
		print(JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		if(jsonIn.ContainsKey("Lift_Slot_Build")){	
			foreach (KeyValuePair<string, object> pair in jsonIn) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;
				if(!nmsp.ContainsKey("Error")){

					DataManager.Instance.User_Info.Cash = nmsp["Cash"].ToString ();
					int Max_Count = int.Parse(nmsp["Max_Count"].ToString ());
					if(Max_Count == 2){

						Btn2Lock.SetActive(false);
						szBtn3Cash.text = CONST_CASH_TWO;

					}else if(Max_Count == 3){

						Btn2Lock.SetActive(false);
						Btn3Lock.SetActive(false);

					}


					int Slot_No = int.Parse(nmsp["SlotNo"].ToString());
					string Build_ID = nmsp["Build_ID"].ToString ();
					for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++){
						
						if(Slot_No == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID){
							
							DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_Max_Count = Max_Count;
							break;
						}
					}


					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_gemuse);
				}
			}
		}
	}



	public void LackCashError(){
		string szMSG = DataManager.Instance.GetLangString("200000093");
		SceneManager.Instance().MessageBox(szMSG,string.Empty,this.gameObject);
	}







	/// <summary>
	/// Batch-size toggles 1 to 3. Each acts only when switched on: it sets CountSet and reselects
	/// the remembered item, or the first listed one, so every required count and cost is rescaled.
	/// </summary>
	public void SetItemCount1(bool isOn){
		if (isOn == true) {
			szLastSelectItemID = GetLastContentItemID();
			if(szLastSelectItemID == string.Empty && ItemList.Count > 0){
				szLastSelectItemID = ItemList[0].item_id;
			}
			preview.CountSet = 1;
			SelectItem(szLastSelectItemID);
		}
	}
	
	public void SetItemCount2(bool isOn){
		if (isOn == true) {
			szLastSelectItemID = GetLastContentItemID();
			if(szLastSelectItemID == string.Empty && ItemList.Count > 0){
				szLastSelectItemID = ItemList[0].item_id;
			}
			preview.CountSet = 2;
			SelectItem(szLastSelectItemID);
		}
	}
	public void SetItemCount3(bool isOn){
		if (isOn == true) {
			szLastSelectItemID = GetLastContentItemID();
			if(szLastSelectItemID == string.Empty && ItemList.Count > 0){
				szLastSelectItemID = ItemList[0].item_id;
			}
			preview.CountSet = 3;
			SelectItem(szLastSelectItemID);
		}
	}





	public void OnJoinDirecting_YES(){
		Debug.LogError ("OnJoinDirecting_YES");
		// Opens the production process screen.
		SceneManager.Instance ().DrawGUI (SceneUI.Town_Producing_Process);
	}

	public void OnJoinDirecting_NO(){
		Debug.LogError ("OnJoinDirecting_NO");
	}


	/// <summary>
	/// Starts production of the selected item. Category 2 items go straight to Produce_Real_IP with
	/// no checks. Others are refused while any material is short, while coin is too low for the
	/// batch, or when fatigue is on and the current fatigue is too low.
	/// </summary>
	public void BuyBtn(){
		
		int c_type = 0;
		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
			if(preview.item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID){
				c_type = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Category;
			}
		}
		
		if(c_type != 2){ //풍년소망제이므로 조건에서 제외한다..
			string szMSG = string.Empty;
			if(preview.nTotalCash != 0){
				szMSG = DataManager.Instance.GetLangString("200000033");
				SceneManager.Instance ().MessageBox (szMSG, string.Empty, this.gameObject);
				return;
			}
			
			if((real_sets.activeSelf ? 1 : preview.CountSet) * preview.OneSetCoin > long.Parse(DataManager.Instance.User_Info.Coin)){
				szMSG = DataManager.Instance.GetLangString("200000031");
				SceneManager.Instance ().MessageBox (szMSG, string.Empty, this.gameObject);
				return;
			}

			if (Usefatigue.isOn && preview.Use_Fatigue > DataManager.Instance.GetCurrentFatigue()) {
				szMSG = DataManager.Instance.GetLangString("200000631");
				SceneManager.Instance ().MessageBox (szMSG, "OpenGarsalioShop", string.Empty, this.gameObject);
				return;
			}

			if(!real_sets.activeSelf) {
				// The normal tab sends the chosen batch size and the fatigue flag. The real tab
				// always sends one set with fatigue off.
				dt.RequestServer(new dt_Produce_IP(DataManager.Instance.user_idx, preview.item_id, 1, GameManager.Instance().fty_no, preview.CountSet, Usefatigue.isOn ? 1 : 0), OnProduceIP);
			}else{
				dt.RequestServer(new dt_Produce_IP(DataManager.Instance.user_idx, preview.item_id, 1, GameManager.Instance().fty_no, 1, 0), OnProduceRealIP);//리얼은 항상 1세트
			}
		} else {
			Dictionary<string, object> param = new Dictionary<string, object> ();
			param.Add ("User_ID", DataManager.Instance.user_idx);
			param.Add ("IP_ID", preview.item_id);
			param.Add ("Buy_Condition", 1);
			param.Add ("SlotNo", GameManager.Instance ().fty_no);
			dt.RequestServer ("Produce_Real_IP", param, OnProduceRealIP);
		}
	}
	
		
	/// <summary>
	/// Invoked by name from the fatigue message box.
	/// </summary>
	private void OpenGarsalioShop(){
		SceneManager.Instance ().DrawFatigueItem ();
	}

	/// <summary>
	/// Handles replies to both Produce_IP and Produce_Real_IP. If the reply is for the open slot,
	/// it marks the cached build entry as producing, copies the dates and item, and removes the
	/// required materials from the inventory. Any error shows a message whose close calls "Init".
	/// </summary>
	public void OnProduceRealIP(Dictionary<string, object> jsonIn){
		print(JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		if(jsonIn.ContainsKey("Produce_IP") || jsonIn.ContainsKey ("Produce_Real_IP")){	
			foreach (KeyValuePair<string, object> pair in jsonIn) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;
				if(!nmsp.ContainsKey("Error")){

					int Slot_No = int.Parse(nmsp["SlotNo"].ToString());


					if(Slot_No == GameManager.Instance().fty_no){

						for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++){
							
							if(Slot_No == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && GameManager.Instance().fty_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID){
								Tbl_User_Inven_Build_Info build_info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
								build_info.Build_Produce_State = 1;
								build_info.Build_Produce_Count = (real_sets.activeSelf? 1 : preview.CountSet);
								build_info.Build_Start_Date = nmsp["Build_Start_Date"].ToString();
								build_info.Build_End_Date = nmsp["Build_End_Date"].ToString();

								build_info.Build_Produce_ID = preview.item_id;
								build_info.Build_Produce_Count = (real_sets.activeSelf? 1 : preview.CountSet);

								// Writing the entry back keeps the list current even if the
								// element type is a value type.
								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = build_info;

								print(JsonMapper.ToJson (build_info));

								for(int j = 0; j < key_item.Count; j++){
									SceneManager.Instance ().DropInventoryItem(key_item[j].Req_Material_ID, key_item[j].Req_Material_Count);
								}
								
								break;
							}
						}
					}


				}else{
					Error = nmsp["Error"].ToString();
					if(nmsp["Error"].ToString() != "0"){
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (Error), "Init",  this.gameObject);
					}else{
						if(nmsp.ContainsKey("Message")){
							Debug.LogError(nmsp["Message"].ToString ());
						}
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString ("200000166"), "Init",  this.gameObject);
					}
				}
			}
		}
		
		// Error stays empty only when no reply entry had an Error key. Only then does it play the
		// sound and refresh user info, which then closes the UI.
		if(Error == string.Empty){
		

			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPmake);

			dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo_Close);
			
		}
	}

		
	/// <summary>
	/// Same flow as OnProduceRealIP, but it also takes new fatigue and regen time from the reply
	/// when present.
	/// </summary>
	public void OnProduceIP(Dictionary<string, object> jsonIn){
		print(JsonMapper.ToJson (jsonIn));
		string Error = string.Empty;
		if(jsonIn.ContainsKey("Produce_IP")){	
			foreach (KeyValuePair<string, object> pair in jsonIn) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;
				if(!nmsp.ContainsKey("Error")){
					int Slot_No = int.Parse(nmsp["SlotNo"].ToString());
					print (Slot_No);
					if(nmsp.ContainsKey("Fatigue")){//생산 피로도 처리
						DataManager.Instance.SetFatigue(int.Parse(nmsp["Fatigue"].ToString()));
						DataManager.Instance.SetFatigueRegenTime(DataManager.Instance.ConvertTimeString(nmsp["Fatigue_Date"].ToString()));
					}
                    if(Slot_No == GameManager.Instance().fty_no){

						for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++){
							
							if(Slot_No == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo && GameManager.Instance().fty_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID){
								Tbl_User_Inven_Build_Info build_info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
								build_info.Build_Produce_State = 1;
								build_info.Build_Produce_Count = (real_sets.activeSelf? 1 : preview.CountSet);
								build_info.Build_Start_Date = nmsp["Build_Start_Date"].ToString();
								build_info.Build_End_Date = nmsp["Build_End_Date"].ToString();

								build_info.Build_Produce_ID = preview.item_id;
								build_info.Build_Produce_Count = (real_sets.activeSelf? 1 : preview.CountSet);

								DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = build_info;

								print(JsonMapper.ToJson (build_info));

								for(int j = 0; j < key_item.Count; j++){
									SceneManager.Instance ().DropInventoryItem(key_item[j].Req_Material_ID, key_item[j].Req_Material_Count);
								}
								
								break;
							}
						}
					}


				}else{
					Error = nmsp["Error"].ToString();
					if(nmsp["Error"].ToString() != "0"){
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString (Error), "Init",  this.gameObject);
					}else{
						if(nmsp.ContainsKey("Message")){
							Debug.LogError(nmsp["Message"].ToString ());
						}
						SceneManager.Instance ().MessageBox (DataManager.Instance.GetLangString ("200000166"), "Init",  this.gameObject);
					}
				}
			}
		}
		
		if(Error == string.Empty){
		

			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPmake);

			dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo_Close);
			
		}
	}

	/// <summary>
	/// Refreshes coin and cash, then closes the panel.
	/// </summary>
	public void OnGetUserMiniInfo_Close(Dictionary<string, object> jsonIn){
		print(JsonMapper.ToJson (jsonIn));
		OnGetUserMiniInfo (jsonIn);
		SceneManager.Instance().SetCloseUI();
	}
	/// <summary>
	/// Copies Coin and Cash into the cached user info when the reply carries them. Entries with an
	/// Error key are ignored.
	/// </summary>
	public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn){
		string Error = string.Empty;
		if(jsonIn.ContainsKey("GetUserMiniInfo")){
			foreach (KeyValuePair<string, object> pair in jsonIn) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;
				
				if(!nmsp.ContainsKey("Error")){
					
					if(nmsp.ContainsKey("Coin")){
						DataManager.Instance.User_Info.Coin = nmsp["Coin"].ToString();
					}
					if(nmsp.ContainsKey("Cash")){
						DataManager.Instance.User_Info.Cash = nmsp["Cash"].ToString();
					}
				
				}			
			}
		}
	}

	/// <summary>
	/// Only logs the UpdateProcess_Display entry of a reply.
	/// </summary>
	private void ResultProcessDisplay(Dictionary<string, object> jsonIn){
		foreach (KeyValuePair<string, object> pair in jsonIn) {
			if(pair.Key.CompareTo("UpdateProcess_Display") == 0){
				Debug.Log(pair.Key.ToString() + ":" + pair.Value.ToString());	
			}
		}
	}
	
	public void SetCloseUI(){
		SceneManager.Instance ().SetCloseUI ();
	}

	/// <summary>
	/// Returns the current slot's content rect. On the first visit it creates one under the scroll
	/// view with a top-left pivot, records its position in initContentPos, and adds an entry with
	/// no selection and the tab taken from Tab_Items.
	/// </summary>
	private RectTransform GetLastContentRect(){
		ItemContentRect ictemp = LastContents.Find(
			delegate (ItemContentRect x)
		{
			return x.no == GameManager.Instance().fty_no;
		}
		);

		if (ictemp != null) {
			return ictemp.ContentRect;
		} else {
			GameObject NewcontentGO = Instantiate(prefabScrollContent) as GameObject;
			NewcontentGO.transform.SetParent (objScrollView.transform);		
			NewcontentGO.transform.position = Vector3.zero;
			NewcontentGO.name = "Contents_fty_" + GameManager.Instance().fty_no;
			
			NewcontentGO.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
			NewcontentGO.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
			NewcontentGO.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
			NewcontentGO.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 210);
			NewcontentGO.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
			
			
			initContentPos = NewcontentGO.GetComponent<RectTransform>().position;
			
			
			
			ItemContentRect IC = new ItemContentRect();
			
			IC.no = GameManager.Instance().fty_no;
			IC.szLastSelectItemID = string.Empty;
			IC.ContentRect = NewcontentGO.GetComponent<RectTransform>();

			if(Tab_Items.isOn){
				IC.Tab =1;
			}else{
				IC.Tab =2;
			}
			LastContents.Add(IC);
		
			return IC.ContentRect;
		}
	}
	/// <summary>
	/// Empty when there are no entries or none for the current slot, which makes callers fall back
	/// to the first listed item.
	/// </summary>
	private string GetLastContentItemID(){

		if (LastContents.Count == 0) {
			return string.Empty;
		} else {

			ItemContentRect ictemp = LastContents.Find(
				delegate (ItemContentRect x)
			{
				return x.no == GameManager.Instance().fty_no;
			}
			);
			
			
			if (ictemp != null) {
				return ictemp.szLastSelectItemID;
			} else {
				return string.Empty;
			}
			
		}
	}

	/// <summary>
	/// Defaults to tab 1 when the slot has no entry.
	/// </summary>
	private int GetLastContentTab(){
		
		if(LastContents.Count == 0){
			return 1;
		}else{
			ItemContentRect ictemp = LastContents.Find(
				delegate (ItemContentRect x)
			{
				return x.no == GameManager.Instance().fty_no;
			}
			);
			
			
			if (ictemp != null) {
				return ictemp.Tab;
			} else {
				return 1;
			}
		}
	}

	/// <summary>
	/// The field is always updated. The slot's entry is updated only if it exists, which
	/// GetLastContentRect ensures once a list has been built.
	/// </summary>
	private void SetLastContentItemID(string szId){
		szLastSelectItemID = szId;
		ItemContentRect ictemp = LastContents.Find(
			delegate (ItemContentRect x)
		{
			return x.no == GameManager.Instance().fty_no;
		}
		);
		

		if (ictemp != null) {
			ictemp.szLastSelectItemID = szLastSelectItemID;
		}
	}

	/// <summary>
	/// A slot without an entry keeps no tab; GetLastContentTab will then return 1.
	/// </summary>
	private void SetLastContentTab(int nTab){
		ItemContentRect ictemp = LastContents.Find(
			delegate (ItemContentRect x)
		{
			return x.no == GameManager.Instance().fty_no;
		}
		);

		if (ictemp != null) {
			ictemp.Tab = nTab;
		}
		
	}
	/// <summary>
	/// Toggles the description panel. When it opens, it shows the description of the selected item
	/// from the item table.
	/// </summary>
	public void ToggleItemMemo(){
		stItemMemo.SetActive(!stItemMemo.activeSelf);
		if(stItemMemo.activeSelf){
			for(int i = 0;  i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++){
				if(preview.item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID){
					
					szItemMemo.text = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangDesc ();
					break;
				}
			}
		}
	}


	/// <summary>
	/// Saves the fatigue toggle, which Start restores on the next run.
	/// </summary>
	public void CheckUseFatigue(){
		PlayerPrefs.SetInt(UI_PRODUCEIP_FATIGUE_USE, Usefatigue.isOn ? 1 : 0);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Flips the given object's visibility and mirrors the new state in bChkJoinDirecting.
	/// </summary>
	public void OnClickJoinDirecting(GameObject obj){
		if (obj.activeInHierarchy) {
			obj.SetActive(false);
			bChkJoinDirecting = false;
		} else {
			obj.SetActive(true);
			bChkJoinDirecting = true;
		}

		Debug.LogError ("bChkJoinDirecting = " + bChkJoinDirecting);
	}

	/// <summary>
	/// 튜토리얼에서 피로도 처리
	/// </summary>
	public void OnTutorialSetFatigue(){
		Usefatigue.isOn = false;
	}


	/// <summary>
	/// Sets the item tab and, when on, rebuilds the item list at once.
	/// </summary>
	public void OnToggleItems(bool isOn){
		Tab_Items.isOn = isOn;
		if(Tab_Items.isOn){
			
			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
			
			SetListToCategory_Item();
		}
	}
	/// <summary>
	/// Sets the real tab and, when on, discards the old warehouse data and requests new data. The
	/// list is built in OnGetUserRealWarehouseInfo.
	/// </summary>
	public void OnToggleRealItems(bool isOn){
		Tab_RealItems.isOn = isOn;
		if(Tab_RealItems.isOn){

			SoundManager.Instance.PlaySound(FxSoundType.fx_Button);

			dict_RealWarehouseInfo = new Dictionary<string, object> ();

			Dictionary<string, object> param = new Dictionary<string, object> ();
			param.Add ("User_ID", DataManager.Instance.user_idx);
			dt.RequestServer ("GetUserRealWarehouseInfo", param, OnGetUserRealWarehouseInfo);
		} 
	}

	public void OnGetUserRealWarehouseInfo(Dictionary<string, object> jsonIn){
		print (JsonMapper.ToJson (jsonIn));

		// Stored before the list is built, because SelectItem's real-recipe counts read it through
		// isHasRealItem.
		dict_RealWarehouseInfo = jsonIn;


		// Builds the real list only if the tab is still selected when the reply arrives.
		if (Tab_RealItems.isOn) {
			SetListToCategory_Real ();
		}	
	}

	/// <summary>
	/// Searches the warehouse reply. For each namespace that has any "Row0"…"Row{n−1}" key, it
	/// scans all its rows for the id. A matching row counts only if Item_Hidden_Choice is "True" or
	/// "1". A match with any other value stops that scan.
	/// </summary>
	private bool isHasRealItem(string _id){

		if(dict_RealWarehouseInfo.ContainsKey("GetUserRealWarehouseInfo")){
			foreach (KeyValuePair<string, object> pair in dict_RealWarehouseInfo) {
				Dictionary<string, object> nmsp = (Dictionary<string, object>)pair.Value;

				for(int i = 0; i < nmsp.Count; i++){
					if(nmsp.ContainsKey("Row" + i.ToString())){
						
						foreach (KeyValuePair<string, object> item_info in nmsp) {
							Dictionary<string, object> _info_temp = (Dictionary<string, object>) item_info.Value;
							
							if(_info_temp.ContainsKey("Item_ID")){
								if(_id == _info_temp["Item_ID"].ToString()){

									if(_info_temp["Item_Hidden_Choice"].ToString() == "True" || _info_temp["Item_Hidden_Choice"].ToString() == "1"){
										return true;
									}else{
										break;
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}

	public void OnBtnRealInfo(){
		// Shows the real item info panel and starts it on the selected item.
		stTempRealsInfo.SetActive (true);
		ui_tempRealItemsInfo info_realItem = stTempRealsInfo.GetComponent<ui_tempRealItemsInfo> ();

		info_realItem.Init (preview.item_id);
	}

	/// <summary>
	/// Empty handler.
	/// </summary>
	public void OnCloseUIEvent(){
	}
}
