/*
 * Drives a panel for browsing farm buildings and either buying a new one or planting crops in
 * copies the user already owns. SetVal moves a shared index through the build array on swipe
 * input, with a half-second lockout between swipes. SetBuildInfo then refills the right-hand label
 * from the static build and crop tables and the user's building inventory. It shows the add-crop
 * sub-panel when an inventory row has that building ID, and the new-building sub-panel otherwise.
 * On the add-crop path it stores the earliest end date among producing copies, which Update counts
 * down each frame. AddBuilding passes OnMB_Yes by name to the scene message box; OnMB_Yes
 * instantiates the prefab at the current index, while StartCroped checks the count and coin, hands
 * slot numbers to tagged scene objects and deducts the cost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ui_Pros_Farmer : MonoBehaviour
{
	/// <summary>
	/// Parent transform that CreateObject attaches the instantiated prefab to.
	/// </summary>
	public Transform PrefabParent;
	/// <summary>
	/// Entries that the swipe index walks through; each one supplies the Build_ID, the image and
	/// the prefab for its position.
	/// </summary>
	public farmer_Build[]   build;
	public farmer_LabelRight_Info LabelRight;
	/// <summary>
	/// Slots filled in order with IP entries whose materials include this building's crops; slots
	/// beyond that count are hidden.
	/// </summary>
	public farmer_LabelLeft_Info[] LabelLeft;
	public GameObject btnOkay;
	public farmer_MessageBox_Info 	MsgBox; 

	/// <summary>
	/// Set on each accepted swipe and cleared 0.5 s later by DragFlagInit, so SetVal ignores input
	/// during that window.
	/// </summary>
	bool isDrag;
	/// <summary>
	/// Current position in build, shared by SetBuildInfo, CreateObject and StartCroped.
	/// </summary>
	int  nIndex;
    string msgbox_title = string.Empty;
    string msgbox_gold  = string.Empty;
    farmer_SelectItem_Info _select = new farmer_SelectItem_Info();
    string SelectBuildID = string.Empty;
    /// <summary>
    /// Fixed-width end-date string copied from the inventory by SetBuildInfo; an empty value means
    /// there is no countdown to run.
    /// </summary>
    string updateDisCountTime = string.Empty;

	void   Start()
	{
	}

    void Update()
    {
        // The countdown runs only while the add-crop sub-panel is visible.
        if (LabelRight.addBuild.UIPanel.activeSelf)
        {
            if (updateDisCountTime != string.Empty)
            {
                string temp = updateDisCountTime;
                // Reads the year from characters 0–3, then the month, day, hour, minute and second
                // from two-character fields at 4, 6, 8, 10 and 12; a string shorter than 14
                // characters or holding non-digits throws here.
                int disCountYear = int.Parse(temp.Substring(0, 4));
                int disCountMonth = int.Parse(temp.Substring(4, 2));
                int disCountDay = int.Parse(temp.Substring(6, 2));
                int disCountHour = int.Parse(temp.Substring(8, 2));
                int disCountMinute = int.Parse(temp.Substring(10, 2));
                int disCountSecond = int.Parse(temp.Substring(12, 2));
                System.DateTime trgTime = new System.DateTime(disCountYear, disCountMonth, disCountDay, disCountHour, disCountMinute, disCountSecond);
                // Compares against the time from ServerInfo.GetNow rather than the local clock.
                System.DateTime nowTime = ServerInfo.GetNow();
                if (trgTime > nowTime)
                {
                    System.TimeSpan timeToAlarm = trgTime - nowTime;

                    // Only the non-zero parts are appended, so 1 h 0 m 5 s remaining gives "1h
                    // 5s".
                    LabelRight.addBuild.TextIngTime.text = string.Empty;
                    if (timeToAlarm.Hours > 0)
                    {
                        LabelRight.addBuild.TextIngTime.text += timeToAlarm.Hours.ToString() + "h ";
                    }
                    if (timeToAlarm.Minutes > 0)
                    {
                        LabelRight.addBuild.TextIngTime.text += timeToAlarm.Minutes.ToString() + "m ";
                    }
                    if (timeToAlarm.Seconds > 0)
                    {
                        LabelRight.addBuild.TextIngTime.text += timeToAlarm.Seconds.ToString() + "s";
                    }
                }
                else
                {
                    // Once the target is reached, the method shows zero and clears the stored time
                    // so later frames skip parsing, then hides the clock.
                    LabelRight.addBuild.TextIngTime.text = "0m 0s";
                    updateDisCountTime = string.Empty;
                    LabelRight.addBuild.isIngClock.SetActive(false);
                }
            }
        }
    }

	/// <summary>
	/// Resets to the first building and refills the panel; build must hold at least one entry or
	/// SetBuildInfo indexes out of range.
	/// </summary>
	public void Init()        
	{
		nIndex = 0;
        SetBuildInfo(nIndex);
		MsgBox.UIPanel.SetActive(false);
	}
	
	private void DragFlagInit()
	{
		isDrag = false;
	}
	/// <summary>
	/// The cast y value 0 moves forward and 1 moves back, both clamped to the array ends. Any other
	/// value leaves the index unchanged but still starts the lockout. Input is ignored while the
	/// local message box is shown.
	/// </summary>
	public void SetVal(Vector2 val)
	{
		if (!MsgBox.UIPanel.activeSelf && !isDrag)
		{
			int preIndex = nIndex;
			if ((int)val.y == 0)
			{
				if (nIndex < build.Length - 1)
				{
					nIndex++;
				}
			}
			
			else if ((int)val.y == 1)
			{
				if (nIndex > 0)
				{
					nIndex--;
				}
			}
			
			isDrag = true;
			// Invoke looks the method up by its name string, so renaming DragFlagInit silently
			// stops the lockout from clearing.
			Invoke("DragFlagInit", 0.5f);
			
			// A swipe clamped at either end leaves the index unchanged, so the panel is not
			// rebuilt.
			if (preIndex != nIndex)
			{
                SetBuildInfo(nIndex);
			}
		}
	}

    /// <summary>
    /// Raises the count up to nBuildCountMax and rewrites the "now/max" label. It then prices the
    /// batch as nDefaultCoin × count against the user's coin. For example, 3 × 150 = 450 against
    /// 400 coins turns the cost red. The label and colour are refreshed even when the count is
    /// already at max.
    /// </summary>
    public void AddCountPlus()
    {
        if (LabelRight.addBuild.nBuildCountNow < LabelRight.addBuild.nBuildCountMax)
            LabelRight.addBuild.nBuildCountNow++;
        LabelRight.addBuild.BuildCount.text = LabelRight.addBuild.nBuildCountNow.ToString() + "/" + LabelRight.addBuild.nBuildCountMax.ToString();
        long nResultGold = LabelRight.addBuild.nDefaultCoin * LabelRight.addBuild.nBuildCountNow;
        // The user's coin is held as a string, so a non-numeric value throws here.
        long userGold = long.Parse(DataManager.Instance.User_Info.Coin);
        LabelRight.addBuild.TextCreatedBuyGold.text = nResultGold.ToString();
        if (nResultGold <= userGold)
        {
            LabelRight.addBuild.TextCreatedBuyGold.color = Color.white;
        }
        else
        {
            LabelRight.addBuild.TextCreatedBuyGold.color = Color.red;
        }
    }

    /// <summary>
    /// Mirror of AddCountPlus with a floor of 1 instead of a ceiling, so the batch is never empty.
    /// </summary>
    public void AddCountMinus()
    {
        if (LabelRight.addBuild.nBuildCountNow > 1)
            LabelRight.addBuild.nBuildCountNow--;

        LabelRight.addBuild.BuildCount.text = LabelRight.addBuild.nBuildCountNow.ToString() + "/" + LabelRight.addBuild.nBuildCountMax.ToString();
        long nResultGold = LabelRight.addBuild.nDefaultCoin * LabelRight.addBuild.nBuildCountNow;
        long userGold = long.Parse(DataManager.Instance.User_Info.Coin);
        LabelRight.addBuild.TextCreatedBuyGold.text = nResultGold.ToString();
        if (nResultGold <= userGold)
        {
            LabelRight.addBuild.TextCreatedBuyGold.color = Color.white;
        }
        else
        {
            LabelRight.addBuild.TextCreatedBuyGold.color = Color.red;
        }
    }

	/// <summary>
	/// Fills the right-hand label for build[idx] in one of two modes and then fills the left-hand
	/// slots with related IP entries.
	/// </summary>
	private void SetBuildInfo(int idx)
	{
        bool isB = false;
        // Ownership is decided by comparing Build_ID as strings; the loop does not stop early, and
        // any matching row sets the flag.
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
        {
            if (build[idx].Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID.ToString())
            {
                isB = true;
            }
        }

		if (isB)
		{
            btnOkay.SetActive(true);
            LabelRight.newBuild.UIPanel.SetActive(false);
            LabelRight.addBuild.UIPanel.SetActive(true);
            // The planting count restarts at 1 each time the shown building changes.
            LabelRight.addBuild.nBuildCountNow = 1;
            // The owned mode uses a smaller preview image (155) than the new-building mode (256).
            LabelRight.ImgTrans.sizeDelta = new Vector2(155, 155);
            LabelRight.addBuild.ingTemes = new List<string>();
            // Each crop row that requires this building rewrites the shared labels, so the values
            // from the last matching row are the ones left on screen.
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++)
            {
                if (build[idx].Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID)
                {
                    Tbl_Base_Crop_Info tbl = DataManager.Instance.db_Tbl_Base_Crop_Info[i];             
                    LabelRight.ImgBuildInfo.sprite = DataManager.Instance.GetImageSprite(build[idx].Build_ID);
                    LabelRight.TextBuildInfo.text = tbl.GetLangName();
                    // 작물 idcount
                    LabelRight.addBuild.nBuildCountMax = 0;
                    // Counts idle copies (Build_State 1, Build_Produce_State 0) as the maximum
                    // that can be planted; copies in produce states 1–3 contribute their end dates
                    // to the countdown list instead.
                    for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; j++)
                    {
                        if (build[idx].Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_ID &&
                            DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_State == 1 &&
                            DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_Produce_State == 0)
                        {
                            LabelRight.addBuild.nBuildCountMax++;
                        }
                        else if (build[idx].Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_ID &&
                            DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_State == 1 &&
                            DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_Produce_State > 0 &&
                            DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_Produce_State < 4)
                        {
                            LabelRight.addBuild.ingTemes.Add(DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_End_Date);
                        }
                    }
                    // 재배시간
                    if (LabelRight.addBuild.ingTemes.Count > 0)
                    {
                        // Sorting the fixed-width digit strings as text puts the earliest end date
                        // first, and Update counts down to that one.
                        LabelRight.addBuild.ingTemes.Sort();
                        updateDisCountTime = LabelRight.addBuild.ingTemes[0];
                        LabelRight.addBuild.TextIngTime.text = "0m 0s";
                        LabelRight.addBuild.isIngClock.SetActive(true);
                    }
                    else
                    {
                        updateDisCountTime = string.Empty;
                        LabelRight.addBuild.TextIngTime.text = "0m 0s";
                        LabelRight.addBuild.isIngClock.SetActive(false);
                    }
                    // Per-building price later multiplied by the count in AddCountPlus,
                    // AddCountMinus and StartCroped.
                    LabelRight.addBuild.nDefaultCoin = long.Parse(tbl.Crop_Buy_Coin.ToString());
                    LabelRight.addBuild.TextCreatedBuyGold.text = SceneManager.Instance().GetCommaString(tbl.Crop_Buy_Coin.ToString());
                    LabelRight.addBuild.TextCreatedBuyGold.color = Color.white;
                    // Crop_Req_Time is stored as a string and must parse as an int before it is
                    // formatted.
                    LabelRight.addBuild.TextCreatedTime.text = SceneManager.Instance().GetTimeString(int.Parse(tbl.Crop_Req_Time));
                }
            }
            // Written once after the crop scan, using whatever count the scan left.
            LabelRight.addBuild.BuildCount.text = LabelRight.addBuild.nBuildCountNow.ToString() + "/" + LabelRight.addBuild.nBuildCountMax.ToString();
		}

		else
		{
            // Not owned: the OK button is hidden and the purchase sub-panel is shown instead.
            btnOkay.SetActive(false);
            LabelRight.newBuild.UIPanel.SetActive(true);
            LabelRight.addBuild.UIPanel.SetActive(false);
            LabelRight.ImgTrans.sizeDelta = new Vector2(256, 256);

            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i++)
            {
                if (build[idx].Build_ID == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID.ToString())
                {
                    Tbl_Base_Build_Info tbl = DataManager.Instance.db_Tbl_Base_Build_Info[i];
                    LabelRight.ImgBuildInfo.sprite = build[idx].imgBuild.sprite;
                    LabelRight.TextBuildInfo.text = tbl.GetLangName();
					LabelRight.newBuild.TextCreatedTime.text = SceneManager.Instance().GetTimeString(int.Parse(tbl.Build_Req_Time));
                    LabelRight.newBuild.TextCreatedBuyGold.text = SceneManager.Instance().GetCommaString(tbl.Build_Buy_Coin.ToString());
                    // The buy button is enabled only when the coin covers the price.
                    if (long.Parse(DataManager.Instance.User_Info.Coin) >= long.Parse(tbl.Build_Buy_Coin))
                    {
                        LabelRight.newBuild.btnNewBuild.interactable = true;
                        LabelRight.newBuild.TextCreatedBuyGold.color = Color.white;
                    }
                    else
                    {
                        LabelRight.newBuild.btnNewBuild.interactable = false;
                        LabelRight.newBuild.TextCreatedBuyGold.color = Color.red;
                    }
                    // The level check runs after the coin check, so a level below
                    // Build_Apper_Level disables the button even when the coin would have enabled
                    // it.
                    if (DataManager.Instance.User_Info.Level >= tbl.Build_Apper_Level)
                    {
                        LabelRight.newBuild.btnTextNewBuild.text = "생성 가능";
                        LabelRight.newBuild.btnNewBuild.colors = new ColorBlock() { normalColor = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.5f),
                            highlightedColor = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.5f),
                            pressedColor = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f),
                            disabledColor = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f), 
                            colorMultiplier = 1f, fadeDuration = 0.1f };
                    }
                    else
                    {
                        LabelRight.newBuild.btnTextNewBuild.text = "생성 불가능";
                        LabelRight.newBuild.btnNewBuild.colors = new ColorBlock() { normalColor = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f),
                            highlightedColor = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f),
                            pressedColor = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f),
                            disabledColor = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f), 
                            colorMultiplier = 1f, fadeDuration = 0.1f };
                        LabelRight.newBuild.btnNewBuild.interactable = false;
                    }
                }
            }
        }

		// Runs in both modes: gathers the IDs of every crop that requires this building.
		List<string> list = new List<string>();
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++)
		{
			if (build[idx].Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Req_Build_ID)
			{
				list.Add(DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID);
			}
		}

		// An IP entry is added once for each of its three material slots that matches a crop, so
		// it can appear more than once.
		List<string> IP_id = new List<string>();
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++)
			{
				if (list[i] == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_Req_Material_ID_No1 ||
					list[i] == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_Req_Material_ID_No2 ||
					list[i] == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_Req_Material_ID_No3)
				{
					IP_id.Add(DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID);
				}
			}
		}

		// Slots are filled in IP_id order. For example, 2 IDs and 4 slots fill slots 0 and 1 and
		// hide slots 2 and 3.
		for (int i = 0; i < LabelLeft.Length; i++)
		{
			if (IP_id.Count - 1 >= i)
			{
				for (int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++)
				{
					if (IP_id[i] == DataManager.Instance.db_Tbl_Base_IP_Info[j].IP_ID)
					{
						LabelLeft[i].isImageObj.SetActive(true);
						LabelLeft[i].isNameTag.SetActive(true);
						LabelLeft[i].nameInfo.text = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
						LabelLeft[i].img.sprite = DataManager.Instance.GetImageSprite(IP_id[i]);
						// The image object stays hidden when no sprite exists for the ID, while
						// the name tag stays visible.
						if (LabelLeft[i].img.sprite == null)
						{
							LabelLeft[i].isImageObj.SetActive(false);
						}
					}
				}
			}

			else
			{
				LabelLeft[i].isImageObj.SetActive(false);
				LabelLeft[i].isNameTag.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Builds a confirmation text from the shown name and price, and passes the method name
    /// OnMB_Yes with this GameObject to the scene message box.
    /// </summary>
    public void AddBuilding(string build_id)
    {
        SelectBuildID = build_id;
        SceneManager.Instance().MessageBox("[ " + LabelRight.TextBuildInfo.text + " ] 을\n생성 하시겠습시까?\n" + LabelRight.newBuild.TextCreatedBuyGold.text + "골드", "OnMB_Yes", string.Empty, gameObject);
    }

    /// <summary>
    /// Redraws the default GUI at the same point CreateObject spawns at, turns on the placement
    /// grid, and then creates the building.
    /// </summary>
    public void OnMB_Yes()
    {
        MsgBox.UIPanel.SetActive(false);
        SceneManager.Instance().DrawDefaultGUI(new Vector3(0f, -3.84f, 0f));
        GameManager.Instance()._ZoneCtrl.SetDrawActiveGrid();
        CreateObject();
    }

    public void OnMB_No()
    {
        MsgBox.UIPanel.SetActive(false);
    }

	/// <summary>
	/// Only the entry at nIndex is used, and nothing is created when its prefab is null. The clone
	/// is named after its Build_ID and parented under PrefabParent. Its components receive
	/// CreateBuildingMode; SendMessage's default options report an error if no component handles
	/// it.
	/// </summary>
	public void CreateObject()
	{
		for (int i = 0; i < build.Length; i++)
		{
			if (i == nIndex && build[i].PrefabObj != null)
			{
				Vector3 vt = new Vector3(0f, -3.84f, 0f);
				GameObject prefab = Instantiate(build[i].PrefabObj) as GameObject;
                prefab.name = build[i].Build_ID;
				prefab.transform.parent = PrefabParent;
                prefab.transform.position = vt;

                prefab.SendMessage("CreateBuildingMode");
			}
		}
	}
    
	/// <summary>
	/// Refuses when no idle copy exists or when the batch cost exceeds the coin. Both refusals
	/// route their message box to MB_Yes_NoneCroped and return before any coin changes.
	/// </summary>
	public void StartCroped()
	{
        if (LabelRight.addBuild.nBuildCountMax == 0)
        {
            SceneManager.Instance().MessageBox("구매 할 수 없습니다.", "MB_Yes_NoneCroped", string.Empty, gameObject);
            return;
        }
        if ((LabelRight.addBuild.nBuildCountNow * LabelRight.addBuild.nDefaultCoin) > long.Parse(DataManager.Instance.User_Info.Coin))
        {
            SceneManager.Instance().MessageBox("소지금이 부족 합니다.", "MB_Yes_NoneCroped", string.Empty, gameObject);
            return;
        }
        // 클릭시 대상오브젝트 찾기 
        GameObject[] gatherCrop = GameObject.FindGameObjectsWithTag(build[nIndex].Build_ID);
        // Slot numbers of the idle copies, in inventory order, matching the rows that set
        // nBuildCountMax.
        List<int> slotNo = new List<int>();

        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
        {
            if (build[nIndex].Build_ID == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID &&
                DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_State == 1 &&
                DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Produce_State == 0)
            {
                slotNo.Add(DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo);
            }
        }
        int idCount = 0;
        // Every tagged object receives the same slot number on each pass, and the index advances
        // per pass. For example, a count of 2 with slots [4, 7] sends 4 and then 7 to every
        // object.
        for (int i = 0; i < LabelRight.addBuild.nBuildCountNow; i++)
        {
            for (int j = 0; j < gatherCrop.Length; j++)
            {
                gatherCrop[j].SendMessage("SetWorkBuilding", slotNo[idCount]);
            }
            if (idCount < slotNo.Count)
                idCount++;
        }
        // The cost is deducted locally and written back as a string before the default GUI is
        // redrawn.
        long resultMoney = LabelRight.addBuild.nBuildCountNow * LabelRight.addBuild.nDefaultCoin;
        long userMoney = long.Parse(DataManager.Instance.User_Info.Coin);
        userMoney -= resultMoney;
        DataManager.Instance.User_Info.Coin = userMoney.ToString();
        SceneManager.Instance().DrawDefaultGUI();
    }

    /// <summary>
    /// Message-box callback for both StartCroped refusals; it only restores the default GUI.
    /// </summary>
    public void MB_Yes_NoneCroped()
    {
        SceneManager.Instance().DrawDefaultGUI();
    }
}
