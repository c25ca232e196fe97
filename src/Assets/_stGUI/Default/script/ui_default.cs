/*
 * Runs the town's default overlay: a slide menu, a notifier that lists entries from
 * DataManager.Instance.disasters, a row of buff icons built from the mini-pros inventory, and an
 * all-harvest button. StartJehai fills the notifier and its four-slot scrolling list. BtnJehai and
 * the BtnIcon methods open a detail board for one build slot, and the CloseBoard variants hide it
 * and then finish through delayed Invoke calls. JehaiCancel starts a chain of timed steps
 * (ExitProsInstance, then res_Clear_DisasterFinish, then Item_EF_Fly) that pass data through the
 * shared epi field. InitBuffOn and ResetBufflist rebuild the Buff slots, and CheckBuffType and
 * GetBuffTime read them back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// A MonoBehaviour reached through the static Instance property. Several of its methods run later
/// by name through Invoke, so renaming them stops those delayed steps without any compile error.
/// </summary>
public class ui_default : MonoBehaviour {

    public GameObject stSlideMenu;
    public Sprite imgDefaultIcon = null;

    /// <summary>
    /// A key-to-sprite table that GetSpriteKey scans in order. If two entries share a key, the
    /// earlier one wins.
    /// </summary>
    public SpriteKey[] spr_id;

    /// <summary>
    /// Holds the notifier widgets, the single-entry icon (Icon0 with build_slot0), the four list
    /// icons with their build slots, and id_idx, the index of the first entry shown in the list.
    /// </summary>
    public JehaiInfo Jehai;
     /// <summary>
     /// Its active state follows the icon list's state, which BtnJehai sets right after toggling
     /// the list.
     /// </summary>
     public GameObject stCloseJeHaiList;

    public GameObject stJehaiBoard;
    public Text szJahaiName;

    /// <summary>
    /// The fixed set of buff icon slots. ResetBufflist packs the filled ones from index 0 upward,
    /// so the number of slots caps how many buff icons can show.
    /// </summary>
    public BuffIconInfo[] Buff;

    /// <summary>
    /// FunctionIcon1 and FunctionIcon2 also act as type markers: CheckBuffType compares slot
    /// sprites by reference to see which target types are already shown.
    /// </summary>
    public Sprite FunctionIcon1;
    public Sprite FunctionIcon2;
    public Sprite FunctionIcon3;
    public Sprite FunctionIcon4;
    public Sprite FunctionIcon5;

    /// <summary>
    /// While true, the detail board cannot be opened from BtnJehai's single-entry branch or from
    /// any BtnIcon method. StartJehai sets it back to false.
    /// </summary>
    [HideInInspector]public bool isShowPros;

    private static ui_default s_Instance = null;
    /// <summary>
    /// Returns the cached instance, otherwise the first ui_default found in the scene, otherwise a
    /// new component on a new GameObject named "Default".
    /// </summary>
    public static ui_default Instance {
        get {
            if(s_Instance == null) 
            {
                s_Instance = FindObjectOfType(typeof(ui_default)) as ui_default;
            }

            if(s_Instance == null)
            {
                GameObject container = new GameObject("Default");
                s_Instance = container.AddComponent(typeof(ui_default)) as ui_default;
            }

            return s_Instance;            
        }
    }

    /// <summary>
    /// Hides the notifier, the icon list, its close button and the board, so nothing shows until
    /// StartJehai decides what is visible.
    /// </summary>
    void Awake()
    {
        Jehai.stIconList.SetActive(false);

        Jehai.stJehai.SetActive(false);

        stCloseJeHaiList.SetActive(false);

        stJehaiBoard.SetActive(false);
    }

	// Use this for initialization
	void Start () 
    {
    }    
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Carries one pending clear from JehaiCancel through ExitProsInstance,
    /// res_Clear_DisasterFinish and Item_EF_Fly. Each delayed step reads whatever epi holds when it
    /// runs, and every JehaiCancel call replaces it.
    /// </summary>
    public ExitProsInstanceInfo epi;

    public void Init()
    {
        OnSlide(true);
    }

    public void OnSlide(bool isOn)
    {
        stSlideMenu.SetActive(isOn);
    }    

    public GameObject stAllGetBubble;
    
    /// <summary>
    /// Linear search by key. Returns null when nothing matches, and callers assign that null
    /// directly to an icon's sprite.
    /// </summary>
    public Sprite GetSpriteKey(string key)
    {
        for (int i = 0; i < spr_id.Length; i++)
        {
            if (key == spr_id[i].key)
                return spr_id[i].sprite;
        }
        return null;
    }

    /// <summary>
    /// Does nothing while the board is open or when the current GUI is not one of the two town
    /// states. With stTagCount active (more than one entry) it toggles the icon list. Otherwise it
    /// opens the board for the single entry in build_slot0.
    /// </summary>
    public void BtnJehai()
    {
       if(stJehaiBoard.activeSelf)
           return;

        if (SceneManager.Instance().GetNowGUI() == SceneUI.Town_Default || SceneManager.Instance().GetNowGUI() == SceneUI.Town_Event_System)
        {
            if(Jehai.stTagCount.activeSelf == true) // 재해 슬롯이 1개이상 있다.
            {  
                Jehai.stIconList.SetActive(!Jehai.stIconList.activeSelf);
                stCloseJeHaiList.SetActive(Jehai.stIconList.activeSelf);

                // The GUI is moved to Town_Event_System while the list is open. DelayCloseBoard
                // relies on this state to decide whether to return to Town_Default.
                if(Jehai.stIconList.activeSelf)
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Event_System);
                else
                    SceneManager.Instance().DrawGUI(SceneUI.Town_Default);

                SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
            }
            else
            {
				// This check sits only in the single-entry branch, so the list can still be
				// toggled while isShowPros is true.
				if(isShowPros)
					return;

				stJehaiBoard.SetActive(true);
				// SendMessage calls a method named SetJehai on the components of the board object,
				// passing the build slot number.
				stJehaiBoard.SendMessage("SetJehai", Jehai.build_slot0);
				
				// Finds the display name by matching Icon0's sprite name against Disaster_ID,
				// which works only if the sprites are named by disaster ID. If nothing matches,
				// szJahaiName keeps its previous text.
				for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Info.Length; i++)
                {
                    if (Jehai.Icon0.sprite.name == DataManager.Instance.db_Tbl_Base_Disaster_Info[i].Disaster_ID)
                    {
                        szJahaiName.text = DataManager.Instance.db_Tbl_Base_Disaster_Info[i].GetLangName();
                        break;
                    }
                }

                SceneManager.Instance().DrawGUI(SceneUI.Town_Event_System);

                SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
            }
        }
    }

    /// <summary>
    /// Rebuilds the notifier from DataManager.Instance.disasters, then registers a monster for
    /// every entry whose building still reports that same disaster. It is also called again by
    /// DelayCloseBoard_ResetJehai after an entry is removed.
    /// </summary>
    public void StartJehai()
    {
        SimpleSystemUI.ShowToastNotification("재해 정보갱신", DataManager.Instance.nToastType);

        isShowPros = false;
        
        if (DataManager.Instance.disasters.Count > 0) // 재해가 0개 이상이다. 알리미를 띄워준다.
        {
            Jehai.stJehai.SetActive(true);
            // Resets scrolling so the list starts at the first entry, which matches BtnUp being
            // disabled just below.
            Jehai.id_idx = 0;



            if (DataManager.Instance.disasters.Count > 1) // 재해가 1개이상이다. 리스트보기 버튼이 나오게 된다.
            {
                Jehai.stTagCount.SetActive(true);
                Jehai.szCount.text = DataManager.Instance.disasters.Count.ToString();

                // 이 값을 넣어줌으로 비활성화된다.
                Jehai.Icon0.sprite = imgDefaultIcon;
                // All four list icons are hidden first, and the checks below turn on only the ones
                // that have an entry.
                Jehai.stIcon1.SetActive(false);
                Jehai.stIcon2.SetActive(false);
                Jehai.stIcon3.SetActive(false);
                Jehai.stIcon4.SetActive(false);
      
                // Four icons fit without scrolling. For example, with 6 entries the icons show
                // entries 0 to 3, Up stays off and Down is enabled.
                if (DataManager.Instance.disasters.Count <5)
                {
                    Jehai.BtnUp.interactable = false;
                    Jehai.BtnDown.interactable = false;
                }
                else
                {
                    Jehai.BtnUp.interactable = false;
                    Jehai.BtnDown.interactable = true;
                }

                // Within this branch the count is at least 2, so icons 1 and 2 are always filled,
                // while icons 3 and 4 depend on the count.
                if (DataManager.Instance.disasters.Count >= 1)
                {
                    Jehai.stIcon1.SetActive(true);
                    Jehai.Icon1.sprite = GetSpriteKey(DataManager.Instance.disasters[0].disaster_id);
                    Jehai.build_slot1 = DataManager.Instance.disasters[0].build_SlotNo;
                }
                if (DataManager.Instance.disasters.Count >= 2)
                {
                    Jehai.stIcon2.SetActive(true);
                    Jehai.Icon2.sprite = GetSpriteKey(DataManager.Instance.disasters[1].disaster_id);
                    Jehai.build_slot2 = DataManager.Instance.disasters[1].build_SlotNo;
                }
                if (DataManager.Instance.disasters.Count >= 3)
                {
                    Jehai.stIcon3.SetActive(true);
                    Jehai.Icon3.sprite = GetSpriteKey(DataManager.Instance.disasters[2].disaster_id);
                    Jehai.build_slot3 = DataManager.Instance.disasters[2].build_SlotNo;
                }
                if (DataManager.Instance.disasters.Count >= 4)
                {
                    Jehai.stIcon4.SetActive(true);
                    Jehai.Icon4.sprite = GetSpriteKey(DataManager.Instance.disasters[3].disaster_id);
                    Jehai.build_slot4 = DataManager.Instance.disasters[3].build_SlotNo;
                }
            }
            else  // 재해가 1개이다. 재해버튼이 열리게 된다. (내부 변수 셋팅) 리스트보기 버튼을 비활성화시킨다.
            {
                // With exactly one entry there is no list: its sprite and slot go to Icon0 and
                // build_slot0, which BtnJehai's single-entry branch uses.
                Jehai.stTagCount.SetActive(false);
                Jehai.Icon0.sprite = GetSpriteKey(DataManager.Instance.disasters[0].disaster_id);
                Jehai.build_slot0 = DataManager.Instance.disasters[0].build_SlotNo;
                
            }
            // The list is left closed after every rebuild, whatever its state was before.
            Jehai.stIconList.SetActive(false);
        }
        else
        {
            // 알리미를 숨긴다.
            Jehai.stJehai.SetActive(false);
        }

        // Nested scan over entries and the build inventory. SetMonster is called only when the
        // slot numbers match and that building's Build_Disaster_State equals the entry's
        // disaster_id. With no entries, the loop does nothing.
        for (int i = 0; i < DataManager.Instance.disasters.Count; i++)
        {
            for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; j++)
            {
                if (DataManager.Instance.disasters[i].build_SlotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].SlotNo)
                {
                    if (DataManager.Instance.disasters[i].disaster_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_Disaster_State)
                    {
                        ProsesAction.Instance.SetMonster(DataManager.Instance.disasters[i].disaster_id, DataManager.Instance.disasters[i].build_SlotNo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the board for the entry shown in list icon 1. It is blocked by isShowPros or by a
    /// board that is already open. The name is looked up from Icon1's sprite name, as in BtnJehai.
    /// </summary>
    public void BtnIcon1()
    {
		if(isShowPros)
			return;

        if (stJehaiBoard.activeSelf)
            return;
                
        stJehaiBoard.SetActive(true);
        stJehaiBoard.SendMessage("SetJehai", Jehai.build_slot1);

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Info.Length; i++)
        {
            if (Jehai.Icon1.sprite.name == DataManager.Instance.db_Tbl_Base_Disaster_Info[i].Disaster_ID)
            {
                szJahaiName.text = DataManager.Instance.db_Tbl_Base_Disaster_Info[i].GetLangName();
                break;
            }
        }
    }

    /// <summary>
    /// Same as BtnIcon1 but uses list icon 2 and build_slot2.
    /// </summary>
    public void BtnIcon2()
    {
		if(isShowPros)
			return;

        if (stJehaiBoard.activeSelf)
            return;
                
        stJehaiBoard.SetActive(true);        
        stJehaiBoard.SendMessage("SetJehai", Jehai.build_slot2);        

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Info.Length; i++)
        {
            if (Jehai.Icon2.sprite.name == DataManager.Instance.db_Tbl_Base_Disaster_Info[i].Disaster_ID)
            {
                szJahaiName.text = DataManager.Instance.db_Tbl_Base_Disaster_Info[i].GetLangName();
                break;
            }
        }
    }

    /// <summary>
    /// Same as BtnIcon1 but uses list icon 3 and build_slot3.
    /// </summary>
    public void BtnIcon3()
    {
		if(isShowPros)
			return;

        if (stJehaiBoard.activeSelf)
            return;
        
        stJehaiBoard.SetActive(true);
        stJehaiBoard.SendMessage("SetJehai", Jehai.build_slot3);

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Info.Length; i++)
        {
            if (Jehai.Icon3.sprite.name == DataManager.Instance.db_Tbl_Base_Disaster_Info[i].Disaster_ID)
            {
                szJahaiName.text = DataManager.Instance.db_Tbl_Base_Disaster_Info[i].GetLangName();
                break;
            }
        }
    }

    /// <summary>
    /// Same as BtnIcon1 but uses list icon 4 and build_slot4.
    /// </summary>
    public void BtnIcon4()
    {
		if(isShowPros)
			return;

       if (stJehaiBoard.activeSelf)
            return;
                
        stJehaiBoard.SetActive(true);
        stJehaiBoard.SendMessage("SetJehai", Jehai.build_slot4);

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

        for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Disaster_Info.Length; i++)
        {
            if (Jehai.Icon4.sprite.name == DataManager.Instance.db_Tbl_Base_Disaster_Info[i].Disaster_ID)
            {
                szJahaiName.text = DataManager.Instance.db_Tbl_Base_Disaster_Info[i].GetLangName();
                break;
            }
        }
    }

    /// <summary>
    /// Hides the board immediately and finishes the GUI change half a second later in
    /// DelayCloseBoard.
    /// </summary>
    public void CloseBoard()
    {
        stJehaiBoard.SetActive(false);

        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
                
        Invoke("DelayCloseBoard", 0.5f);
    }

    /// <summary>
    /// If the list is closed and the GUI is still Town_Event_System, it returns to Town_Default. If
    /// the list is open, it calls BtnJehai: the board is now hidden and stTagCount is active, so
    /// the list is toggled closed and Town_Default is drawn. Closing the board therefore also
    /// collapses the list.
    /// </summary>
    public void DelayCloseBoard()
    {
        if (!Jehai.stIconList.activeSelf && SceneManager.Instance().GetNowGUI() == SceneUI.Town_Event_System)
        {
            SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
        }

        if(Jehai.stIconList.activeSelf )
        {
            BtnJehai();
        }
    }

    /// <summary>
    /// Works like CloseBoard but plays no sound, and its delayed step also rebuilds the notifier.
    /// </summary>
    public void CloseBoard_ResetJehai()
    {
        stJehaiBoard.SetActive(false);
        Invoke("DelayCloseBoard_ResetJehai", 0.5f);
    }

    public void DelayCloseBoard_ResetJehai()
    {
        if (!Jehai.stIconList.activeSelf && SceneManager.Instance().GetNowGUI() == SceneUI.Town_Event_System)
        {
            SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
        }

        if (Jehai.stIconList.activeSelf)
        {
            BtnJehai();
        }

        // Rebuilds when entries remain, which also resets isShowPros. Otherwise it just hides the
        // notifier.
        if (DataManager.Instance.disasters.Count > 0)
            StartJehai();
        else
            Jehai.stJehai.SetActive(false);
    }

    /// <summary>
    /// Works like CloseBoard but ends in the store screen.
    /// </summary>
    public void CloseBoard_ProsStore()
    {
        stJehaiBoard.SetActive(false);
        Invoke("DelayCloseBoard_ProsStore", 0.5f);
    }

    public void DelayCloseBoard_ProsStore()
    {
        if (!Jehai.stIconList.activeSelf && SceneManager.Instance().GetNowGUI() == SceneUI.Town_Event_System)
        {
            SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
        }

        if (Jehai.stIconList.activeSelf)
        {
            BtnJehai();
        }

        // Drawn last, so it replaces any Town_Default drawn by the steps above.
        SceneManager.Instance().DrawGUI(SceneUI.Town_Store_Pros);
    }

    public void BtnGoToStore()
    {
        CloseBoard_ProsStore();        
    }

    /// <summary>
    /// Clears the disaster state on the building in build_slotNo and drops that entry from the
    /// local list. It then removes the monster and stores a clear request in epi, and
    /// ExitProsInstance acts on it 5 seconds later.
    /// </summary>
    public void JehaiCancel(string pros_id, int build_slotNo)
    {
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
        {
            if (build_slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
            {
                // Only a row whose state is not "0" is reset. The loop stops at the first such row
                // for the slot, and rows already at "0" are skipped.
                if ("0" != DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Disaster_State)
                {
                    DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_Disaster_State = "0";
                    break;
                }
            }
        }

        for (int i = 0; i < DataManager.Instance.disasters.Count; i++)
        {
            if (build_slotNo == DataManager.Instance.disasters[i].build_SlotNo)
            {
                // RemoveAt inside the loop is followed at once by break, so indices are never
                // reused after the shift. Only the first entry for the slot is removed.
                DataManager.Instance.disasters.RemoveAt(i);
                break;
            }
        }

        ProsesAction.Instance.UnsetMonster();

        epi = new ExitProsInstanceInfo();
        // Later steps read MiniPros_ID from this clear data to find the inventory entry and the
        // effect to exit.
        epi.clearData = new dt_Clear_Disaster(DataManager.Instance.user_idx, build_slotNo, pros_id);

        Invoke("ExitProsInstance", 5);
    }

    /// <summary>
    /// Does nothing when epi is null. Otherwise it marks the mini-pros entry as no longer in use,
    /// exits it, hands the clear data to dt.RequestServer with res_Clear_DisasterFinish as the
    /// callback, and closes the board with a notifier rebuild.
    /// </summary>
    public void ExitProsInstance()
    {
        if (epi != null)
        {
            for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Count; i++)
            {
                if (epi.clearData.MiniPros_ID == DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_ID)
                {
                    // An empty start time is what InitBuffOn treats as "not in use", so this entry
                    // gets no buff icon on the next rebuild.
                    DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_Use_Start_Time = string.Empty;
                    break;
                }
            }

            GameManager.Instance().isBuyFros = true;
            ProsesAction.Instance.ExitPros(epi.clearData.MiniPros_ID);
            dt.RequestServer(epi.clearData, res_Clear_DisasterFinish);

            CloseBoard_ResetJehai();
        }
    }

    /// <summary>
    /// Reads Clear_Disaster, then Build_info for a spawn position and DropItem for the dropped
    /// item. Each DropItem spawns an IconFly effect and schedules Item_EF_Fly one second later.
    /// </summary>
    public void res_Clear_DisasterFinish(Dictionary<string, object> jsonIn)
    {
        foreach (KeyValuePair<string, object> item1 in jsonIn)
        {
            if (item1.Key.CompareTo("Clear_Disaster") == 0)
            {
                Dictionary<string, object> json_Clear_Disaster_info = (Dictionary<string, object>)item1.Value;

                // Stays at the origin if no Build_info is read before DropItem.
                Vector3 iconPos = Vector3.zero;

                foreach (KeyValuePair<string, object> item2 in json_Clear_Disaster_info)
                {
                    if (item2.Key.CompareTo("Build_info") == 0)
                    {
                        Dictionary<string, object> json_ClearBuild_info = (Dictionary<string, object>)item2.Value;
                        // Expects "x:y:z". For example, "1.5:0:-2" becomes (1.5, 0, -2). Parsing
                        // with the invariant culture keeps '.' as the decimal mark on any device
                        // locale, and fewer than three parts throw.
                        string[] MaxPos = DataManager.Instance.GetDictString(json_ClearBuild_info, "Build_Sub_Pos_Map_ID").Split(':');
                        iconPos = new Vector3(float.Parse(MaxPos[0], CultureInfo.InvariantCulture), float.Parse(MaxPos[1], CultureInfo.InvariantCulture), float.Parse(MaxPos[2], CultureInfo.InvariantCulture));
                    }

                    if (item2.Key.CompareTo("DropItem") == 0)
                    {
                        Dictionary<string, object> json_ClearDrop_Item = (Dictionary<string, object>)item2.Value;
                        string Itemdrop_id = DataManager.Instance.GetDictString(json_ClearDrop_Item, "Itemdrop_ID");

                        // Loads the prefab from a Resources folder path. The spawned effect's
                        // component is stored in epi so the delayed Item_EF_Fly can move it.
                        GameObject fly = Resources.Load("Effect/IconFly") as GameObject;
                        GameObject iconFly = Instantiate(fly) as GameObject;
                        iconFly.name = "EF_Fly";
                        iconFly.transform.position = iconPos;
                        epi.flyCS = iconFly.GetComponent<IconFlyEffect>();
                        epi.flyCS.InitData(Itemdrop_id, null);

                        epi.item_mpid = Itemdrop_id;

                        Invoke("Item_EF_Fly", 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the effect's move, then adds one event_mp item. Only when the add succeeds is a
    /// message shown, built from a fixed string-table entry formatted with the material's localized
    /// name.
    /// </summary>
    public void Item_EF_Fly()
    {
        if (epi != null)
        {
            epi.flyCS.Move();

            if (SceneManager.Instance().AddInventoryItem(epi.item_mpid, InventoryItemType.event_mp, 1))
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                // The table entry's text is used as a format string, and {0} becomes the item name
                // (empty if no material matches). If the string ID is missing, the message is
                // empty.
                for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; i++)
                {
                    if ("200000415" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
                    {
                        string item_name = string.Empty;

                        for (int n = 0; n < DataManager.Instance.db_Tbl_Base_Material_Info.Length; n++)
                        {
                            if (epi.item_mpid == DataManager.Instance.db_Tbl_Base_Material_Info[n].MP_ID)
                            {
                                item_name = DataManager.Instance.db_Tbl_Base_Material_Info[n].GetLangName();
                                break;
                            }
                        }
                        stringBuilder.AppendFormat(DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString(), item_name);
                        break;
                    }
                }

                SceneManager.Instance().ShowTextMessage(stringBuilder.ToString());
            }
        }
    }

    /// <summary>
    /// -1 means no bubble is open. While a bubble shows, further opens are ignored until
    /// CloseBuffBuble resets the index.
    /// </summary>
    int nBuffBubleIndex = -1;
    public void BtnOpenBuffBuble(int _index)
    {
        if (nBuffBubleIndex == -1)
        {
            nBuffBubleIndex = _index;

            Buff[nBuffBubleIndex].stTimeTag.SetActive(true);

            System.DateTime nowT = ServerInfo.GetNow();
            // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds. For example, 90
            // minutes left is 54,000,000,000 ticks, which gives 5400 seconds.
            if(nowT < Buff[nBuffBubleIndex].EndTime)
            {
                long restT = Buff[nBuffBubleIndex].EndTime.Ticks - nowT.Ticks;
                int temp = (int)(restT / 10000000);
                Buff[nBuffBubleIndex].szTime.text = SceneManager.Instance().GetTimeString(temp);
            }
            else
            {
                 print("!!");    
                // Once the buff has ended, the raw end time is shown instead of a countdown.
                Buff[nBuffBubleIndex].szTime.text = Buff[nBuffBubleIndex].EndTime.ToString();
            }
            
            SoundManager.Instance.PlaySound(FxSoundType.fx_Button);

            // The bubble always closes on its own after half a second.
            Invoke("CloseBuffBuble", 0.5f);
        }        
    }

    public void CloseBuffBuble()
    {
        Buff[nBuffBubleIndex].stTimeTag.SetActive(false);
        nBuffBubleIndex = -1;
    }

    /// <summary>
    /// For every mini-pros entry with a start time, calls EnterPros. For entries whose base type is
    /// 2, it also writes the function ID and end time into the next Buff slot. It then calls
    /// ResetBufflist to lay the icons out.
    /// </summary>
    public void InitBuffOn()
    {
        int buffIconNo = 0;
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Count; i++)
        {
            if (string.Empty != DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_Use_Start_Time)
            {
                string functionID = string.Empty;

                // Called for every in-use entry, whatever its type, every time InitBuffOn runs.
                ProsesAction.Instance.EnterPros(DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_ID, false);

                for (int n = 0; n < DataManager.Instance.db_Tbl_Base_MiniPros_Info.Length; n++)
                {

                    if (DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_ID == DataManager.Instance.db_Tbl_Base_MiniPros_Info[n].MiniPros_ID)
                    {
                        // Only type 2 yields a function ID. Other types leave functionID empty and
                        // take no slot.
                        if (DataManager.Instance.db_Tbl_Base_MiniPros_Info[n].MiniPros_Type == 2)
                        {
                            functionID = DataManager.Instance.db_Tbl_Base_MiniPros_Info[n].MiniPros_Function_ID;
                        }
                        break;
                    }
                }

                // Slots from buffIconNo onward are not cleared here, so any buff_id they hold
                // survives into ResetBufflist. SetOffBuffIcon clears its slots before calling.
                if (functionID != string.Empty)
                {
                    Buff[buffIconNo].buff_id = functionID;
                    

                    // The stored start time is read as 14 digits: a 4-digit year followed by 2
                    // digits each for month, day, hour, minute and second. A shorter string throws
                    // at Substring.
                    string endT = DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_Use_Start_Time;

                    int YY = int.Parse(endT.Substring(0, 4));
                    int MM = int.Parse(endT.Substring(4, 2));
                    int DD = int.Parse(endT.Substring(6, 2));
                    int HH = int.Parse(endT.Substring(8, 2));
                    int mm = int.Parse(endT.Substring(10, 2));
                    int ss = int.Parse(endT.Substring(12, 2));

                    Buff[buffIconNo].EndTime = new System.DateTime(YY, MM, DD, HH, mm, ss);

                    for (int n = 0; n < DataManager.Instance.db_Tbl_R_Function_Info.Length; n++)
                    {
                        if (functionID == DataManager.Instance.db_Tbl_R_Function_Info[n].Function_ID)
                        {
                            // The end time is the start time plus Function_Buff_Time seconds. If
                            // the function is not in the table, the end time equals the start
                            // time.
                            Buff[buffIconNo].EndTime = Buff[buffIconNo].EndTime.AddSeconds(DataManager.Instance.db_Tbl_R_Function_Info[n].Function_Buff_Time);//시간
                            break;
                        }
                    }

                    buffIconNo++;
                }
            }
        }

        ResetBufflist();
    }

    /// <summary>
    /// 버프추가방어
    /// </summary>
    public bool SetOnBuffIcon(Tbl_R_Function_Info _buff)
    {
        // Returns false when every slot is active or when the function is already shown. Otherwise
        // it rebuilds from inventory data and returns true, so the new buff shows only if it is
        // already recorded there.
        int count = 0;
        bool tcountYN = false;

        for (int i = 0; i < Buff.Length; i++)
        {
            if (Buff[i].stObj.activeSelf)
            {
                count++;

                // Only active slots are compared. A match breaks early and leaves count short of
                // full, but the tcountYN check still returns false.
                if (_buff.Function_ID == Buff[i].buff_id)
                {
                    tcountYN = true;
                    break;
                }
            }
        }

        if (count == Buff.Length)
        {
            return false;
        }

        if (tcountYN)
            return false;

        InitBuffOn();
        return true;
    }

    /// <summary>
    /// Clears every slot holding this function ID, which covers both slots of a type-3 buff, and
    /// then rebuilds from inventory.
    /// </summary>
    public void SetOffBuffIcon(Tbl_R_Function_Info _buff)
    {
        for (int i = 0; i < Buff.Length; i++)
        {
            if (_buff.Function_ID == Buff[i].buff_id)
            {
                Buff[i].buff_id = string.Empty;
                Buff[i].szTime.text = string.Empty;
                Buff[i].stTimeTag.SetActive(false);
                Buff[i].Icon.sprite = null;
                Buff[i].stObj.SetActive(false);
            }
        }

        InitBuffOn();
    }
    
    /// <summary>
    /// Copies the ID and end time of every filled slot, clears all slots, and lays the copies out
    /// again from slot 0. The icon comes from Function_Buff_Target_Type: 1 uses FunctionIcon1, 2
    /// uses FunctionIcon2, and 3 uses FunctionIcon1 plus a second slot with FunctionIcon2.
    /// </summary>
    public void ResetBufflist()
    {

        List<BuffIconInfo> check_sort = new List<BuffIconInfo>();
        for (int i = 0; i < Buff.Length; i++)
        {
            if (Buff[i].buff_id != string.Empty)
            {
                BuffIconInfo temp = new BuffIconInfo();
                temp.buff_id = Buff[i].buff_id;
                temp.EndTime = Buff[i].EndTime;
                check_sort.Add(temp);
            }

            Buff[i].buff_id = string.Empty;
            Buff[i].szTime.text = string.Empty;
            Buff[i].stTimeTag.SetActive(false);
            Buff[i].Icon.sprite = null;
            Buff[i].stObj.SetActive(false);
        }

        // i walks the copies and k walks the slots, and type 3 pushes k one extra step. For
        // example, copies [type 3, type 1] in 3 slots give slot0 Icon1, slot1 Icon2 and slot2
        // Icon1.
        for (int i = 0, k = 0; i < check_sort.Count && k < Buff.Length; i++, k++)
        {
            Buff[k].stObj.SetActive(true);
            Buff[k].buff_id = check_sort[i].buff_id;
            Buff[k].EndTime = check_sort[i].EndTime;

            for (int n = 0; n < DataManager.Instance.db_Tbl_R_Function_Info.Length; n++)
            {
                if (Buff[k].buff_id == DataManager.Instance.db_Tbl_R_Function_Info[n].Function_ID)
                {
                    if (DataManager.Instance.db_Tbl_R_Function_Info[n].Function_Buff_Target_Type == 1)
                    {
                        Buff[k].Icon.sprite = FunctionIcon1;
                    }
                    if (DataManager.Instance.db_Tbl_R_Function_Info[n].Function_Buff_Target_Type == 2)
                    {
                        Buff[k].Icon.sprite = FunctionIcon2;
                    }
                    if (DataManager.Instance.db_Tbl_R_Function_Info[n].Function_Buff_Target_Type == 3)
                    {
                        Buff[k].Icon.sprite = FunctionIcon1;
                        // The second slot for type 3 is added only if one remains, so with a
                        // single free slot only the FunctionIcon1 half shows.
                        if (k + 1 < Buff.Length)
                        {
                            k++;
                            Buff[k].stObj.SetActive(true);
                            Buff[k].buff_id = Buff[k - 1].buff_id;
                            Buff[k].EndTime = Buff[k - 1].EndTime;
                            Buff[k].Icon.sprite = FunctionIcon2;
                        }
                    }
                    break;
                }
            }            
        }
    }
    
    /// <summary>
    /// Finds the first active slot whose buff_id equals the argument and formats its remaining
    /// whole seconds, using the same tick conversion as BtnOpenBuffBuble. Returns "0s" when no slot
    /// matches.
    /// </summary>
    public string GetBuffTime(string _miniP_id)
    {
        int num = -1;

        for (int i = 0; i < Buff.Length; i++)
        {
            if (Buff[i].stObj.activeSelf)
            {
                if (_miniP_id == Buff[i].buff_id)
                {
                    num = i;
                    break;
                }
            }
        }

        if (num != -1)
        {
            long restTick = Buff[num].EndTime.Ticks - ServerInfo.GetNow().Ticks;
            int temp = (int)(restTick / 10000000);

            return SceneManager.Instance().GetTimeString(temp);
        }

        return "0s";
    }

    /// <summary>
    /// Buff중복방지에 따른 체크 유무
    /// </summary>
    public bool CheckBuffType(int _nType)
    {
        if (_nType == 1)
        {
            for (int i = 0; i < Buff.Length; i++)
            {
                if (Buff[i].stObj.activeSelf && Buff[i].Icon.sprite == FunctionIcon1)
                {
                    return false;
                }
            }
        }
        else if (_nType == 2)
        {
            for (int i = 0; i < Buff.Length; i++)
            {
                if (Buff[i].stObj.activeSelf && Buff[i].Icon.sprite == FunctionIcon2)
                {
                    return false;
                }
            }
        }
        else if (_nType == 3)
        {
            for (int i = 0; i < Buff.Length; i++)
            {
                if (Buff[i].stObj.activeSelf)
                {
                    if (Buff[i].Icon.sprite == FunctionIcon1 || Buff[i].Icon.sprite == FunctionIcon2)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

	/// <summary>
	/// Scrolls the four-icon window up by one entry and redraws it, then re-enables Down. At id_idx
	/// 0 it only disables Up.
	/// </summary>
	public void BtnJehaiListUp()
    {
        if (Jehai.id_idx > 0)
        {
            Jehai.id_idx--;

            if (Jehai.id_idx <= 0)
            {
                Jehai.BtnUp.interactable = false;
            }

            Jehai.stIcon1.SetActive(false);
            Jehai.stIcon2.SetActive(false);
            Jehai.stIcon3.SetActive(false);
            Jehai.stIcon4.SetActive(false);

            // Icon n shows entry id_idx + n - 1 when it exists. For example, with 6 entries and
            // id_idx 2, icons 1 to 4 show entries 2 to 5.
            if (Jehai.id_idx < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon1.SetActive(true);
                Jehai.Icon1.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx].disaster_id);
                Jehai.build_slot1 = DataManager.Instance.disasters[Jehai.id_idx].build_SlotNo;
            }
            if (Jehai.id_idx + 1 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon2.SetActive(true);
                Jehai.Icon2.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 1].disaster_id);
                Jehai.build_slot2 = DataManager.Instance.disasters[Jehai.id_idx + 1].build_SlotNo;
            }
            if (Jehai.id_idx + 2 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon3.SetActive(true);
                Jehai.Icon3.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 2].disaster_id);
                Jehai.build_slot3 = DataManager.Instance.disasters[Jehai.id_idx + 2].build_SlotNo;
            }
            if (Jehai.id_idx + 3 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon4.SetActive(true);
                Jehai.Icon4.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 3].disaster_id);
                Jehai.build_slot4 = DataManager.Instance.disasters[Jehai.id_idx + 3].build_SlotNo;
            }
            Jehai.BtnDown.interactable = true;

        }
        else
        {
            Jehai.BtnUp.interactable = false;
        }

        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);		
	}

	public void BtnJehaiListDown()
    {		
        // The largest start index is Count - 4. For example, with 6 entries the index moves 0, 1,
        // 2, and reaching 2 disables Down.
        if (Jehai.id_idx < DataManager.Instance.disasters.Count - 4)
        {
            Jehai.id_idx++;

            if (Jehai.id_idx >= DataManager.Instance.disasters.Count - 4)
            {
                Jehai.BtnDown.interactable = false;
            }

            Jehai.stIcon1.SetActive(false);
            Jehai.stIcon2.SetActive(false);
            Jehai.stIcon3.SetActive(false);
            Jehai.stIcon4.SetActive(false);

            if (Jehai.id_idx < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon1.SetActive(true);
                Jehai.Icon1.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx].disaster_id);
                Jehai.build_slot1 = DataManager.Instance.disasters[Jehai.id_idx].build_SlotNo;
            }
            if (Jehai.id_idx + 1 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon2.SetActive(true);
                Jehai.Icon2.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 1].disaster_id);
                Jehai.build_slot2 = DataManager.Instance.disasters[Jehai.id_idx + 1].build_SlotNo;
            }
            if (Jehai.id_idx + 2 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon3.SetActive(true);
                Jehai.Icon3.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 2].disaster_id);
                Jehai.build_slot3 = DataManager.Instance.disasters[Jehai.id_idx + 2].build_SlotNo;
            }
            if (Jehai.id_idx + 3 < DataManager.Instance.disasters.Count)
            {
                Jehai.stIcon4.SetActive(true);
                Jehai.Icon4.sprite = GetSpriteKey(DataManager.Instance.disasters[Jehai.id_idx + 3].disaster_id);
                Jehai.build_slot4 = DataManager.Instance.disasters[Jehai.id_idx + 3].build_SlotNo;
            }
            Jehai.BtnUp.interactable = true;

        }
        else
        {
            Jehai.BtnDown.interactable = false;
        }

        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
				
	}
	
    /// <summary>
    /// Ignored during the tutorial. CheckGameObjectSelect runs before the help screen is drawn.
    /// </summary>
    public void OnHelpUI()
    { 
        if(DataManager.Instance.isActivaeTutorial)
			return;
			
		GameManager.Instance().CheckGameObjectSelect();
		
        SceneManager.Instance().DrawGUI(SceneUI.Town_Help);

    }

    /// <summary>
    /// Same guard and order as OnHelpUI, but opens the real-event screen.
    /// </summary>
    public void OnRealEvent()
    {
        if (DataManager.Instance.isActivaeTutorial)
            return;

        GameManager.Instance().CheckGameObjectSelect();

        SceneManager.Instance().DrawGUI(SceneUI.Town_RealEvent_UI);
    }

    /// <summary>
    /// Ignored while the result bubble is visible, which is 1 or 2 seconds after the last result.
    /// SetEmptyUI(true) stays on until OnGetUserWarehouseInfo turns it off.
    /// </summary>
    public void BtnAllGet()
    {
        if (!stAllGetBubble.activeSelf)
        {
            SceneManager.Instance().SetEmptyUI(true);

            Dictionary<string, object> json = new Dictionary<string, object>();
            json.Add("User_ID", DataManager.Instance.user_idx);

            dt.RequestServer("All_Harvest", json, OnAllHarvest);
        }
    }

    /// <summary>
    /// Checks only that an All_Harvest key exists, then casts every top-level value to a
    /// dictionary. Without an Error key, it sends harvest data to matching buildings, totals
    /// produce for quests, updates Exp and level, and shows the exp bubble. With Error, it shows
    /// the localized error instead. A warehouse refresh is requested either way.
    /// </summary>
    public void OnAllHarvest(Dictionary<string, object> jsonIn)
    {
        print(LitJson.JsonMapper.ToJson(jsonIn));

        if (jsonIn.ContainsKey("All_Harvest"))
        {
            foreach (System.Collections.Generic.KeyValuePair<string, object> item in jsonIn)
            {
                var item1 = (System.Collections.Generic.Dictionary<string, object>)item.Value;
                //error 처리
                if (item1.ContainsKey("Error") == false)
                {
                    bool bQuest = false;

                    if (item1.ContainsKey("Quest_Check"))
                        bQuest = true;

                    Dictionary<string, int> arValue = new Dictionary<string, int>();

                    Dictionary<string, object> jsonHarvestInfo = (Dictionary<string, object>)item1["Harvest"];
                    foreach (KeyValuePair<string, object> item2 in jsonHarvestInfo)
                    {
                        Dictionary<string, object> jsonOccInfo = (Dictionary<string, object>)item2.Value;

                        // Buildings are found by a tag equal to Build_ID. Unity throws if that tag
                        // is not defined in the project.
                        GameObject[] tileObj = GameObject.FindGameObjectsWithTag(jsonOccInfo["Build_ID"].ToString());
                        for (int n = 0; n < tileObj.Length; n++)
                        {
                            // Builds "Seq:Build_Produce_ID:Build_Produce_Count:SlotNo:Build_ID",
                            // for example "7:1001:5:2:3001", and sends it to every object with
                            // that tag.
                            string strValue = jsonOccInfo["Seq"].ToString();
                            strValue = strValue + ":" + jsonOccInfo["Build_Produce_ID"].ToString();
                            strValue = strValue + ":" + jsonOccInfo["Build_Produce_Count"].ToString();
                            strValue = strValue + ":" + jsonOccInfo["SlotNo"].ToString();
                            strValue = strValue + ":" + jsonOccInfo["Build_ID"].ToString();

                            tileObj[n].SendMessage("HarvestAct", strValue);
                        }

                        // 퀘스트 체크
                        if (bQuest) {
                            string _item = jsonOccInfo["Build_Produce_ID"].ToString();
                            int _value = int.Parse(jsonOccInfo["Build_Produce_Count"].ToString());

                            // Counts are summed per item across buildings. For example, two
                            // buildings producing 5 of the same item record 10, so each quest call
                            // gets one total per item.
                            if (!arValue.ContainsKey(_item))
                                arValue[_item] = _value;
                            else {
                                arValue[_item] += _value;
                            }
                        }
					}

                    if (bQuest) {
                        foreach (var item1_item1 in arValue) {
                            QuestManager.Instance.PerformAllItemMission(item1_item1.Key, item1_item1.Value);
                            //창고보유갯수체크
                            QuestManager.Instance.SetQuestInvectoryCount(item1_item1.Key, item1_item1.Value); 
                        }
                    }  

                    // Exp is stored as a string. SetProfileInfo then returns the level computed
                    // from it, and only a rise above the old level passes dt_Level_UP with the old
                    // level to dt.RequestServer.
                    DataManager.Instance.User_Info.Exp = item1["Exp"].ToString();

                    

                    int oldLv = DataManager.Instance.User_Info.Level;
                    int curLv = ui_profile.Instance().SetProfileInfo();

                    if (curLv > oldLv)
                        dt.RequestServer(new dt_Level_UP(DataManager.Instance.user_idx, oldLv), DataManager.Instance.OnLevelUp);

                    // The exp bubble shows only when AddExp is present and hides after 2 seconds.
                    if (item1.ContainsKey("AddExp"))
                    {
                        stAllGetBubble.SetActive(true);
                        Text text = stAllGetBubble.transform.FindChild("Text").gameObject.GetComponent<Text>();
                        text.text = "exp +" + SceneManager.Instance().GetCommaString(item1["AddExp"].ToString());

                        Invoke("OffAllGetBubble", 2.0f);
                    }

                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_IPget);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Cropget);                    
                }
                else
                {
                    // The error path reuses the same bubble, with the localized error text, for 1
                    // second.
                    stAllGetBubble.SetActive(true);
                    Text text = stAllGetBubble.transform.FindChild("Text").gameObject.GetComponent<Text>();
                    text.text = DataManager.Instance.GetLangString(item1["Error"].ToString());

                    Invoke("OffAllGetBubble", 1.0f);

                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

                }
            }
        }

        // Requested after every response, including errors or a missing All_Harvest key, so the
        // warehouse list and SetEmptyUI are always refreshed.
        dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
    }

    /// <summary>
    /// Turns SetEmptyUI off, then replaces the local warehouse list with the server's entries. Seq
    /// is stored as SlotNo, and entries with Item_ID "0" or empty are dropped.
    /// </summary>
    public void OnGetUserWarehouseInfo(Dictionary<string, object> jsonIn)
    {
        SceneManager.Instance().SetEmptyUI(false);

        print(LitJson.JsonMapper.ToJson(jsonIn));

        foreach (KeyValuePair<string, object> item1 in jsonIn)
        {
            if (item1.Key.CompareTo("GetUserWarehouseInfo") == 0)
            {
                // The list is cleared only when GetUserWarehouseInfo is present, so a response
                // without it leaves the old list in place.
                DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Clear();

                Dictionary<string, object> json_UserWarehouseInfo = (Dictionary<string, object>)item1.Value;

                foreach (KeyValuePair<string, object> item2 in json_UserWarehouseInfo)
                {
                    Dictionary<string, object> jsonWarehouse = (Dictionary<string, object>)item2.Value;
                    Tbl_User_Inven_Warehouse_Info warehouse = new Tbl_User_Inven_Warehouse_Info();

                    warehouse.SlotNo = jsonWarehouse["Seq"].ToString();
                    warehouse.Item_Type = int.Parse(jsonWarehouse["Item_Type"].ToString());
                    warehouse.Item_ID = jsonWarehouse["Item_ID"].ToString();
                    warehouse.Item_Count = int.Parse(jsonWarehouse["Item_Count"].ToString());
                    warehouse.Item_State = int.Parse(jsonWarehouse["Item_State"].ToString());
                    warehouse.WareHouse_State = int.Parse(jsonWarehouse["WareHouse_State"].ToString());

                    if (warehouse.Item_ID != "0" && warehouse.Item_ID != string.Empty) 
                    {
                        DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(warehouse);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Called by Invoke from OnAllHarvest, which also lets BtnAllGet work again.
    /// </summary>
    public void OffAllGetBubble()
    {
        stAllGetBubble.SetActive(false);
    }

    
}
