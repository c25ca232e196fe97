/*
 * Central singleton for the town scene. It switches between panels held at fixed indexes in the
 * TownUI array and runs message boxes. It also keeps warehouse stacks, quest helper figures and
 * animated currency counters in step with DataManager. Panels are driven by name through
 * SendMessage, so each panel is made active before Init is sent. _UI holds the logical screen: a
 * message box saves it in _TempMsgBox and restores it half a second after a button is pressed, and
 * a close returns to Town_Default after 0.2 s. Inventory changes edit DataManager's list in place
 * and then call NetworkManager.UpdateUserData.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Several members are reached only by string name, through Invoke or iTween callbacks:
/// SetEmptyTouchType, InitTempMsgBox, delayCloseUI, delayCloseUIWithBottomMenu, InitUnitIndex,
/// UpdatePayUi_* and EndUpdatePayUi. Renaming any of them breaks those calls without a compile
/// error.
/// </summary>
public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Every drawing path in DrawGUI and SetDefaultGUI checks this against SceneType.Town, and no
    /// other value draws anything.
    /// </summary>
    private SceneType _SceneType;
    /// <summary>
    /// Logical screen state, kept apart from which panels are active. isTownObjectActionEnable
    /// requires Town_Default, message boxes park it at SceneUI.MsgBox, and SetEmptyUI can change it
    /// without touching any panel.
    /// </summary>
    public SceneUI _UI;
    /// <summary>
    /// Index of the unit the current UI was opened for, or -1 for none. DrawGUI(ui) keeps the
    /// existing value, so it survives a return to Town_Default and is reset only by InitUnitIndex,
    /// one second after a close.
    /// </summary>
    [HideInInspector]
    public int nUnitIndex = -1;

    /// <summary>
    /// The _UI value saved when a message box opens. InitTempMsgBox restores it and then sets this
    /// field back to SceneUI.Temp.
    /// </summary>
    private SceneUI _TempMsgBox;

    /// <summary>
    /// Data for the box currently shown by TownUI[6]. Every MessageBox call replaces it with a new
    /// object, so the callbacks and sounds of an earlier box are dropped.
    /// </summary>
    public ImgMessageBox MsgBox = new ImgMessageBox();

    public GameObject Scene_Town;
    public GameObject TownCamera;
    public GameObject UIPanel_Town;

    /// <summary>
    /// Panels addressed by fixed index: 0 is the default HUD holding the bottom slide menu, 1 the
    /// charge panel, 6 the message box, 7 level-up, 13 the shared factory panel, 18 the notice
    /// list, 34 and 35 the quest list and detail, and 36 the quest reward. Reordering the array
    /// breaks every call site.
    /// </summary>
    public GameObject[] TownUI;

    public RectTransform _RectNotifyContent;
    public Text szNotifyTitle;
    public Text szNotifyMemo;
    public Text szNotifyDate;

    public GameObject SwitchNotifyLink;
    private string strNotifyLink;

    #region Singleton
    /// <summary>
    /// Cached instance, filled lazily by Instance().
    /// </summary>
    private static SceneManager s_data = null;
    /// <summary>
    /// Only checks the cache, so it reports true until Instance() has run once, even if a
    /// SceneManager already exists in the scene.
    /// </summary>
    public static bool IsNull()
    {
        if (s_data == null) return true;
        else return false;
    }
    /// <summary>
    /// Lookup order: the cached field, then any SceneManager in the scene, then a new GameObject
    /// named SceneManager carrying a fresh component. It never returns null.
    /// </summary>
    public static SceneManager Instance()
    {
        if (s_data == null)
        {
            s_data = FindObjectOfType(typeof(SceneManager)) as SceneManager;
        }
        if (s_data == null)
        {
            GameObject container = new GameObject("SceneManager");
            s_data = container.AddComponent(typeof(SceneManager)) as SceneManager;
        }

        return s_data;
    }
    void Awake()
    {
    }
    #endregion

    /// <summary>
    /// Caches the quest list, quest detail and bottom menu components that the Quest region calls
    /// without null checks, then shows the new-quest mark and spawns the quest figures. TownUI[0],
    /// [34] and [35] must be assigned before the first frame.
    /// </summary>
    void Start()
    {
        questUI = TownUI[34].GetComponent<ui_allpanel_Quest>();
        if(questUI == null)
        {
            Debug.LogError("SceneManager::Start() : Can't find QuestUI.");
        }

        questDetailUI = TownUI[35].GetComponent<ui_allpanel_QuestDetail>();
        if (questDetailUI == null)
        {
            Debug.LogError("SceneManager::Start() : Can't find QuestDetailUI.");
        }

        // The bottom menu is a child named BottomSlideMenu under the default HUD.
        // SetShowNewQuestMark and delayCloseUIWithBottomMenu both use this cached reference.
        uiDefaultBottomMenu = TownUI[0].transform.Find("BottomSlideMenu").GetComponent<ui_default_bottomMenu>();
        if(uiDefaultBottomMenu == null)
        {
            Debug.LogError("SceneManager::Start() : Can't find uiDefaultBottomMenu.");
        }

        // Must come after the uiDefaultBottomMenu lookup, because SetShowNewQuestMark calls into
        // it.
        if (QuestManager.Instance.HasNewQuest())
        {
            SetShowNewQuestMark(true);
        }

        // Builds the quest figures from QuestManager's current quests; see InitQuestPros.
        InitQuestPros();
    }

    // Update is called once per frame
    void Update()
    {
        // Releasing Insert opens the monster panel with null init data, through the same DrawGUI
        // path the game itself uses.
        if (Input.GetKeyUp(KeyCode.Insert))
        {
            DrawGUI(SceneUI.Town_GarsalioMan_Monster);
        }
    }

    #region 사용자 입력값 처리
    /// <summary>
    /// Short-lived lock that records the kind of touch that happened last; empty means the lock is
    /// free.
    /// </summary>
    private TouchType _touchType;

    /// <summary>
    /// Scheduled by SetTouchType to release the lock.
    /// </summary>
    void SetEmptyTouchType()
    {
        _touchType = TouchType.empty;
    }

    /// <summary>
    /// First writer wins. While a type is held, later calls are ignored and do not extend the 0.5 s
    /// timer. Example: a BtnGUI touch at t=0 blocks a town-object touch at t=0.3, and the lock
    /// clears at t=0.5.
    /// </summary>
    public void SetTouchType(TouchType type)
    {
        if(_touchType == TouchType.empty)
        {
            _touchType = type;
            // Invoke goes by method name, so renaming SetEmptyTouchType silently stops the reset.
            Invoke("SetEmptyTouchType", 0.5f);
        }
    }

    /// <summary>
    /// Marks a GUI button touch, so isTownObjectActionEnable returns false for the next half
    /// second.
    /// </summary>
    public void TestBTN()
    {
        print("TestBTN");
        Instance().SetTouchType(TouchType.BtnGUI);
    }

    /// <summary>
    /// Town objects react only when no touch lock is held, no unit is selected, the logical UI is
    /// Town_Default and the game mode is GAMING. If any one of these fails, the action is blocked.
    /// </summary>
    public bool isTownObjectActionEnable()
    {
        if(GetTouchType() == TouchType.empty && nUnitIndex == -1 && _UI == SceneUI.Town_Default && GameManager.Instance().GameMode == GameModeInfo.GAMING)
        {
            return true;
        }
        return false;
    }

    public TouchType GetTouchType()
    {
        return _touchType;
    }

    #endregion

    #region Text Message

    /// <summary>
    /// Toast component used by ShowTextMessage; the one-argument form shows the message for 3
    /// seconds.
    /// </summary>
    public TextMessage textMessage;

    public void ShowTextMessage(string msg)
    {
        textMessage.SetMessage(msg, 3.0f);
    }
    public void ShowTextMessage(string msg, float duration)
    {
        textMessage.SetMessage(msg, duration);
    }

    #endregion

    #region MessageBox

    /// <summary>
    /// Each MessageBox_T overload forwards to the nine-argument version below and fills defaults:
    /// cash -1 (no price), language strings 200000006 and 200000007 as the button labels, and
    /// fx_Button sounds. The first four overloads pass null as the No callback, which yields a
    /// one-button box.
    /// </summary>
    public void MessageBox_T(string _title, string _memo, System.Action _OnExYes)
    {
        MessageBox_T(_title, _memo, -1, DataManager.Instance.GetLangString("200000006"), _OnExYes, FxSoundType.fx_Button, string.Empty, null, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, System.Action _OnExYes, FxSoundType _fxY)
    {
        MessageBox_T(_title, _memo, -1, DataManager.Instance.GetLangString("200000006"), _OnExYes, _fxY, string.Empty, null, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, string _szYes, System.Action _OnExYes)
    {
        MessageBox_T(_title, _memo, -1, _szYes, _OnExYes, FxSoundType.fx_Button, string.Empty, null, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, string _szYes, System.Action _OnExYes, FxSoundType _fxY)
    {
        MessageBox_T(_title, _memo, -1, _szYes, _OnExYes, _fxY, string.Empty, null, FxSoundType.fx_Button);
    }

    public void MessageBox_T(string _title, string _memo, System.Action _OnExYes, System.Action _OnExNo)
    {
        MessageBox_T(_title, _memo, -1, DataManager.Instance.GetLangString("200000006"), _OnExYes, FxSoundType.fx_Button, DataManager.Instance.GetLangString("200000007"), _OnExNo, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, System.Action _OnExYes, FxSoundType _fxY, System.Action _OnExNo, FxSoundType _fxN)
    {
        MessageBox_T(_title, _memo, -1, DataManager.Instance.GetLangString("200000006"), _OnExYes, _fxY, DataManager.Instance.GetLangString("200000007"), _OnExNo, _fxN);
    }
    public void MessageBox_T(string _title, string _memo, string _szYes, System.Action _OnExYes, string _szNo, System.Action _OnExNo)
    {
        MessageBox_T(_title, _memo, -1, _szYes, _OnExYes, FxSoundType.fx_Button, _szNo, _OnExNo, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, string _szYes, System.Action _OnExYes, FxSoundType _fxY, string _szNo, System.Action _OnExNo, FxSoundType _fxN)
    {
        MessageBox_T(_title, _memo, -1, _szYes, _OnExYes, _fxY, _szNo, _OnExNo, _fxN);
    }

    public void MessageBox_T(string _title, string _memo, long _cash, System.Action _OnExYes, System.Action _OnExNo)
    {
        MessageBox_T(_title, _memo, _cash, DataManager.Instance.GetLangString("200000006"), _OnExYes, FxSoundType.fx_Button, DataManager.Instance.GetLangString("200000007"), _OnExNo, FxSoundType.fx_Button);
    }
    public void MessageBox_T(string _title, string _memo, long _cash, System.Action _OnExYes, FxSoundType _fxY, System.Action _OnExNo, FxSoundType _fxN)
    {
        MessageBox_T(_title, _memo, _cash, DataManager.Instance.GetLangString("200000006"), _OnExYes, _fxY, DataManager.Instance.GetLangString("200000007"), _OnExNo, _fxN);
    }
    public void MessageBox_T(string _title, string _memo, long _cash, string _szYes, System.Action _OnExYes, string _szNo, System.Action _OnExNo)
    {
        MessageBox_T(_title, _memo, _cash, _szYes, _OnExYes, FxSoundType.fx_Button, _szNo, _OnExNo, FxSoundType.fx_Button);
    }
    /// <summary>
    /// Callback-based box. The button layout comes from the arguments: cash of 0 or more shows the
    /// price layout, two non-null callbacks give two buttons, and anything else gives one button.
    /// Example: cash -1 with only a Yes callback sends SetType1Btn. ReturnYes and ReturnNo are
    /// emptied, so MessageBox_Yes and MessageBox_No skip the name-based route and use the callbacks
    /// only.
    /// </summary>
    public void MessageBox_T(string _title, string _memo, long _cash, string _szYes, System.Action _OnExYes, FxSoundType _fxY, string _szNo, System.Action _OnExNo, FxSoundType _fxN)
    {
        // A fresh object each time, so target starts unset and nothing from an older box carries
        // over.
        MsgBox = new ImgMessageBox();
        MsgBox.title = _title;
        // Turns the two-character sequence backslash-n from text data into real line breaks.
        MsgBox.memo = _memo.Replace("\\n", "\n");
        MsgBox.ReturnYes = string.Empty;
        MsgBox.ReturnNo = string.Empty;
        MsgBox.FxY = _fxY;
        MsgBox.FxN = _fxN;
        MsgBox.OnExYes = _OnExYes;
        MsgBox.OnExNo = _OnExNo;
        MsgBox.szYes = _szYes;
        MsgBox.szNo = _szNo;

        // The panel is activated before the layout message is sent, because SendMessage does not
        // reach inactive objects.
        TownUI[6].SetActive(true);
        if (_cash >= 0)
        {
            TownUI[6].SendMessage("SetTypeCash", _cash);
        }
        else if (_OnExYes != null && _OnExNo != null)
        {
            TownUI[6].SendMessage("SetTypeDefault");
        }
        else
        {
            TownUI[6].SendMessage("SetType1Btn");
        }
        // Saves the screen state to restore once the box closes. If a box is already up,
        // SceneUI.MsgBox itself is saved and later restored.
        _TempMsgBox = _UI;
        _UI = SceneUI.MsgBox;
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
    }

    /// <summary>
    /// Name-based boxes. Instead of callbacks, the chosen button sends the method name ReturnYes or
    /// ReturnNo to _target via SendMessage. These overloads always show two buttons with the
    /// standard labels.
    /// </summary>
    public void MessageBox(string _memo, string _ReturnYes, string _ReturnNo, GameObject _target)
    {
        MessageBox(_memo, _ReturnYes, _ReturnNo, _target, FxSoundType.fx_Button, FxSoundType.fx_Button);
    }
    public void MessageBox(string _memo, string _ReturnYes, string _ReturnNo, GameObject _target, FxSoundType _fxY, FxSoundType _fxN)
    {
        MsgBox = new ImgMessageBox();
        MsgBox.title = string.Empty;
        MsgBox.memo = _memo.Replace("\\n", "\n");
        MsgBox.ReturnYes = _ReturnYes;
        MsgBox.ReturnNo = _ReturnNo;
        MsgBox.target = _target;
        MsgBox.FxY = _fxY;
        MsgBox.FxN = _fxN;
        MsgBox.szYes = DataManager.Instance.GetLangString("200000006");
        MsgBox.szNo = DataManager.Instance.GetLangString("200000007");

        TownUI[6].SetActive(true);
        TownUI[6].SendMessage("SetTypeDefault");
        _TempMsgBox = _UI;
        _UI = SceneUI.MsgBox;

        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
    }
    /// <summary>
    /// Single-button notice. It routes to the three-argument overload with no return method and no
    /// target, so Yes only closes the box.
    /// </summary>
    public void MessageBox(string _memo)
    {
        MessageBox(_memo, string.Empty, null);
    }

    public void MessageBox(string _memo, string _ReturnYes, string _ReturnNo, long nCash, GameObject _target)
    {
        MessageBox(_memo, _ReturnYes, _ReturnNo, nCash, _target, FxSoundType.fx_Button, FxSoundType.fx_Button);
    }
    /// <summary>
    /// Like the two-button name-based box, but it always uses the price layout with nCash, even
    /// when nCash is negative. MessageBox_T, by contrast, falls back to a button layout when cash
    /// is negative.
    /// </summary>
    public void MessageBox(string _memo, string _ReturnYes, string _ReturnNo, long nCash, GameObject _target, FxSoundType _fxY, FxSoundType _fxN)
    {
        MsgBox = new ImgMessageBox();
        MsgBox.title = string.Empty;
        MsgBox.memo = _memo.Replace("\\n", "\n");
        MsgBox.ReturnYes = _ReturnYes;
        MsgBox.ReturnNo = _ReturnNo;
        MsgBox.target = _target;
        MsgBox.FxY = _fxY;
        MsgBox.FxN = _fxN;
        MsgBox.szYes = DataManager.Instance.GetLangString("200000006");
        MsgBox.szNo = DataManager.Instance.GetLangString("200000007");

        TownUI[6].SetActive(true);
        TownUI[6].SendMessage("SetTypeCash", nCash);
        _TempMsgBox = _UI;
        _UI = SceneUI.MsgBox;
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
    }

    /// <summary>
    /// One-button name-based box; the sound defaults to fx_Button.
    /// </summary>
    public void MessageBox(string _memo, string _ReturnYes, GameObject _target)
    {
        MessageBox(_memo, _ReturnYes, _target, FxSoundType.fx_Button);
    }
    /// <summary>
    /// Title keeps the new object's default, and FxN is set to empty, so no No sound can play. szNo
    /// is still filled even though the layout shows one button.
    /// </summary>
    public void MessageBox(string _memo, string _ReturnYes, GameObject _target, FxSoundType _fx)
    {
        MsgBox = new ImgMessageBox();
        MsgBox.memo = _memo.Replace("\\n", "\n");
        MsgBox.ReturnYes = _ReturnYes;
        MsgBox.ReturnNo = string.Empty;
        MsgBox.target = _target;
        MsgBox.FxY = _fx;
        MsgBox.FxN = FxSoundType.empty;
        MsgBox.szYes = DataManager.Instance.GetLangString("200000006");
        MsgBox.szNo = DataManager.Instance.GetLangString("200000007");

        TownUI[6].SetActive(true);
        TownUI[6].SendMessage("SetType1Btn");
        _TempMsgBox = _UI;
        _UI = SceneUI.MsgBox;
        SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
    }

    /// <summary>
    /// When both are set, the name-based target message runs first and then the callback. Clearing
    /// target keeps a later box from reaching an old object. InitTempMsgBox restores the screen
    /// state 0.5 s later, and the Yes sound plays last unless it is empty.
    /// </summary>
    public void MessageBox_Yes()
    {                        
        if (MsgBox != null)
        {
            // An empty ReturnYes or an unset target skips this step; this is how callback-only
            // boxes avoid the SendMessage route.
            if (MsgBox.ReturnYes != string.Empty && MsgBox.target != null)
            {
                MsgBox.target.SendMessage(MsgBox.ReturnYes);
            }
            if (MsgBox.OnExYes != null)
            {
                MsgBox.OnExYes();
            }
            MsgBox.target = null;
            TownUI[6].SetActive(false);
        }


        // The restore is delayed 0.5 s. During that window GetNowGUI still reports SceneUI.MsgBox
        // and isTownObjectActionEnable stays false.
        Invoke("InitTempMsgBox", 0.5f);
        if (MsgBox.FxY != FxSoundType.empty)
        {
            SoundManager.Instance.PlaySound(MsgBox.FxY);
        }
    }

    /// <summary>
    /// Mirror of MessageBox_Yes, using ReturnNo, OnExNo and FxN. The one-button name-based boxes
    /// set FxN to empty, so their No path is silent.
    /// </summary>
    public void MessageBox_No()
    {
        if (MsgBox != null)
        {
            if(MsgBox.ReturnNo != string.Empty && MsgBox.target != null)
            {
                MsgBox.target.SendMessage(MsgBox.ReturnNo);
            }
            if (MsgBox.OnExNo != null)
            {
                MsgBox.OnExNo();
            }
            MsgBox.target = null;
            TownUI[6].SetActive(false);
        }


        Invoke("InitTempMsgBox", 0.5f);
        if (MsgBox.FxN != FxSoundType.empty)
        {
            SoundManager.Instance.PlaySound(MsgBox.FxN);
        }
    }

    /// <summary>
    /// Restores the saved screen only if _UI is still MsgBox, so a DrawGUI call made during the 0.5
    /// s delay is kept. Example: a Yes callback that opens a shop leaves _UI on the shop screen,
    /// and _TempMsgBox is still reset to Temp.
    /// </summary>
    public void InitTempMsgBox()
    {
        // Returning here leaves _UI as MsgBox and _TempMsgBox as Town_Friend until some other call
        // changes them.
        if (_TempMsgBox == SceneUI.Town_Friend)//친구 컬렉션은 오픈 유지
        {
            return;
        }
        if (_UI == SceneUI.MsgBox) _UI = _TempMsgBox;
        _TempMsgBox = SceneUI.Temp;
    }

    #endregion MessageBox

    #region Quest
    /// <summary>
    /// Quest panel components cached in Start. RefreshQuestUI and RefreshQuestDetailUI call them
    /// directly.
    /// </summary>
    private ui_allpanel_Quest questUI;
    private ui_allpanel_QuestDetail questDetailUI;

    private ui_default_bottomMenu uiDefaultBottomMenu;
    /// <summary>
    /// Shows the reward panel TownUI[36], initialised with the quest ID. The sound comes from FxY
    /// of whichever MsgBox was built last.
    /// </summary>
    public void ShowQuestRewardMessageBox(string questID)
    {
        TownUI[36].SetActive(true);
        TownUI[36].SendMessage("Init", questID);
        if (MsgBox.FxY != FxSoundType.empty)
        {
            SoundManager.Instance.PlaySound(MsgBox.FxY);
        }
    }

    #endregion

    #region UI
    public SceneType GetNowScene()
    {
        return _SceneType;
    }
    /// <summary>
    /// Fixed value; nothing here measures loading progress.
    /// </summary>
    public float GetLoadingValue()
    {
        return 0.345f;
    }    
    public SceneUI GetNowGUI()
    {
        return _UI;
    }
    /// <summary>
    /// Changes only the logical state and leaves every panel as it is. Turning it off picks
    /// Town_Quest while the quest panel TownUI[34] is active, otherwise Town_Default.
    /// </summary>
    public void SetEmptyUI(bool isOn)
    {
        if (isOn)
        {
            _UI = SceneUI.EmptyUI;
        }
        else if(TownUI[34].activeSelf == true)
        {
            _UI = SceneUI.Town_Quest;
        }
        else 
        {
            _UI = SceneUI.Town_Default;
        }
    }

    public void DrawCredits()
    {
        DrawGUI(SceneUI.Town_Credits);
    }
    public void DrawAchievement()
    {
        DrawGUI(SceneUI.Town_Achievement);
    }
    /// <summary>
    /// Opens options only when GameManager reports no building, crop field or decoration being
    /// moved; otherwise the call does nothing.
    /// </summary>
    public void DrawOption()
    {
        if (GameManager.Instance().isObjectSelectMoved == null && GameManager.Instance().isCropFieldSelectMoved == null && GameManager.Instance().isDecoObjectSelectMoved == null)
        {
            DrawGUI(SceneUI.Town_Option);
        }
    }

    /// <summary>
    /// Shows the level-up panel over whatever is open, without changing _UI or hiding other panels,
    /// unlike DrawGUI(SceneUI.LevelUp).
    /// </summary>
    public void DrawLevelUp()
    {
        print("DrawLevelUp");
        TownUI[7].SetActive(true);
        TownUI[7].SendMessage("Init");
        SoundManager.Instance.PlaySound(FxSoundType.fx_Levelup);
    }

    /// <summary>
    /// True while the level-up panel is active.
    /// </summary>
    public bool isLevelUpPanel()
    {
        return TownUI[7].activeSelf;
    }

    /// <summary>
    /// Same movement guard as DrawOption; the call does nothing while any object is being moved.
    /// </summary>
    public void DrawFriendPopUp()
    {
        if (GameManager.Instance().isObjectSelectMoved == null && GameManager.Instance().isCropFieldSelectMoved == null && GameManager.Instance().isDecoObjectSelectMoved == null)
        {
            DrawGUI(SceneUI.Town_Friend);
        }
    }
    /// <summary>
    /// Overlays the compensation panel with the HUD slid away. _UI is not changed, and
    /// DrawStartNotice hides this panel again.
    /// </summary>
    public void DrawCompensation()
    {
        TownUI[0].SetActive(true);
        TownUI[0].SendMessage("OnSlide", false);
        TownUI[26].SetActive(true);
        TownUI[26].SendMessage("Init");
    }
    /// <summary>
    /// Start-of-session notices. It collects the Notice_Seq of every notice that passes GetLicense,
    /// has a non-zero Notice_Print and is not hidden for today, joined with commas. That list goes
    /// to the notice panel TownUI[18]. When nothing is left to show, it closes to the default
    /// screen and tells GameManager the notice step is finished.
    /// </summary>
    public void DrawStartNotice()
    {
        print("DrawStartNotice");
        TownUI[0].SetActive(true);
        TownUI[0].SendMessage("Init");
        if (TownUI[26].activeSelf == true)
        {
            TownUI[26].SetActive(false);
        }

        string szNotice = string.Empty;
        for (int i = 0; i < DataManager.Instance.db_Tbl_R_Notice_Info.Length; ++i)
        {
            string szSeq = DataManager.Instance.db_Tbl_R_Notice_Info[i].Notice_Seq.ToString();
            // A non-zero NotShowToday_<seq> means the player chose to hide this notice, and
            // NotShowTodayTime_<seq> holds the yyyyMMdd date of that choice.
            int nNotshow = PlayerPrefs.GetInt("NotShowToday_" + szSeq, 0);

            if (DataManager.Instance.db_Tbl_R_Notice_Info[i].GetLicense() == true && DataManager.Instance.db_Tbl_R_Notice_Info[i].Notice_Print != 0)
            {
                bool isShow = false;
                if (nNotshow != 0)
                {
                    string sztTime = PlayerPrefs.GetString("NotShowTodayTime_" + szSeq);
                    // The stored date is compared as an exact string with the server's yyyyMMdd
                    // date. On any other day, earlier or later, the flag is cleared and the notice
                    // is shown again.
                    if (sztTime != ServerInfo.GetNow("yyyyMMdd"))
                    {
                        PlayerPrefs.SetInt("NotShowToday_" + szSeq, 0);
                        isShow = true;
                    }
                }
                else
                {
                    isShow = true;
                }
                if (isShow == true)
                {
                    // Builds the list without a leading comma: sequences 3 then 7 give "3,7".
                    if (szNotice == string.Empty)
                    {
                        szNotice = szSeq;
                    }
                    else
                    {
                        szNotice += "," + szSeq;
                    }
                }
            }
            else if(nNotshow != 0)
            {
                // A notice that no longer passes the license or print check drops its stored hide
                // flag and date, so if it reappears later it starts visible.
                PlayerPrefs.DeleteKey("NotShowToday_" + szSeq);
                PlayerPrefs.DeleteKey("NotShowTodayTime_" + szSeq);
            }      
            // Saves inside the loop, so the preferences are written once per notice rather than
            // once at the end.
            PlayerPrefs.Save();
        }

        if (szNotice != string.Empty)
        {
            print("Show Notice");
            // _UI is set to Town_Option while the notice list is up, so isTownObjectActionEnable
            // stays false until the notice closes.
            _UI = SceneUI.Town_Option;
            TownUI[18].SetActive(true);
            TownUI[18].SendMessage("Init", szNotice);
        }
        else
        {      
            // SetCloseUI returns to Town_Default after a 0.2 s delay, while FInishNotice runs
            // immediately.
            SetCloseUI();
            GameManager.Instance().FInishNotice();
        }
    }
    /// <summary>
    /// Opens only the first entry's url, and does nothing when the list is empty.
    /// </summary>
    public void BtnNotifyLink()
    {
        if (DataManager.Instance.List_Notice.Count > 0)
        {         
            Application.OpenURL(DataManager.Instance.List_Notice[0].url);
        }                
    }

    /// <summary>
    /// Each of these shop helpers first lets GameManager settle any selected object, then opens its
    /// panel through DrawGUI.
    /// </summary>
    public void DrawChargeCoin()
    {
        GameManager.Instance().CheckGameObjectSelect();
        DrawGUI(SceneUI.Town_Charge_Coin);
    }
    public void DrawChargeCash()
    {
        GameManager.Instance().CheckGameObjectSelect();
        DrawGUI(SceneUI.Town_Charge_Cash);
    }
    public void DrawFatigueItem()
    {
        GameManager.Instance().CheckGameObjectSelect();
        DrawGUI(SceneUI.Town_Fatigue_Item);
    }
    public void DrawProfileEdit()
    {
        GameManager.Instance().CheckGameObjectSelect();
        DrawGUI(SceneUI.Town_ProfileEdit);
    }

    /// <summary>
    /// Both short overloads keep the current nUnitIndex.
    /// </summary>
    public void DrawGUI(SceneUI _ui)
    {
        DrawGUI(_ui, nUnitIndex, null);
    }
    public void DrawGUI(SceneUI _ui, object initdata)
    {
        DrawGUI(_ui, nUnitIndex, initdata);
    }

    /// <summary>
    /// Maps the screens that must receive OnCloseUIEvent when they are left: engineer to 3, item
    /// store to 10, and every factory screen to 13. Everything else returns 0, which DrawGUI treats
    /// as "no close event".
    /// </summary>
    private int GetTownUIIndex(SceneUI ui)
    {
        if (ui == SceneUI.Town_Pros_Engineer)
        {
            return 3;
        }
        else if (ui == SceneUI.Town_Store_Item)
        {
            return 10;
        }
        else if (ui == SceneUI.Town_Fty_Snack
            || ui == SceneUI.Town_Fty_Mullberry
            || ui == SceneUI.Town_Fty_Balloon
            || ui == SceneUI.Town_Fty_Candy
            || ui == SceneUI.Town_Fty_Tteok
            || ui == SceneUI.Town_Fty_Blueberry
            || ui == SceneUI.Town_Fty_Coffee
            || ui == SceneUI.Town_Fty_Choco
            || ui == SceneUI.Town_Fty_Ginseng
            || ui == SceneUI.Town_Fty_Vegetable
            || ui == SceneUI.Town_Fty_Bread
            || ui == SceneUI.Town_Fty_100002412
            || ui == SceneUI.Town_Fty_100002413)
        {
            return 13;           
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Main screen switch. Values 100 to 199 are full town screens: the previous screen gets
    /// OnCloseUIEvent, every TownUI panel is hidden, and the branch for the new value shows its
    /// panels and sends Init. Values below 10 are overlays handled in the second block. MaxValue
    /// and Loading are ignored entirely. Any other value, or a scene other than Town, still updates
    /// _UI and nUnitIndex but changes no panel.
    /// </summary>
    public void DrawGUI(SceneUI _ui, int _unitIndex, object initdata)
    {
        if (_ui != SceneUI.MaxValue && _ui != SceneUI.Loading)
        {
            // Read from the old _UI before it is overwritten, so the close event goes to the
            // screen being left.
            int beforeUIIndex = GetTownUIIndex(_UI);

            _UI = _ui;
            nUnitIndex = _unitIndex;
            
            // GetHashCode on the enum serves as its numeric value here, so the range test groups
            // screens by their enum numbers.
            if (_SceneType == SceneType.Town && _UI.GetHashCode() >= 100 && _UI.GetHashCode() < 200)
            {
                UIPanel_Town.SetActive(true);
                // Sent before the loop below hides everything, because SendMessage does not reach
                // inactive objects.
                if (beforeUIIndex != 0)
                {
                    TownUI[beforeUIIndex].SendMessage("OnCloseUIEvent");                    
                }
                // Null entries are skipped here, but the branches below index their own slots
                // directly.
                for (int i = 0; i < TownUI.Length; ++i)
                {
                    if (TownUI[i] != null)
                    {
                        TownUI[i].SetActive(false);
                    }
                }
                // The default screen is the only one that also refreshes the profile display.
                if (_UI == SceneUI.Town_Default)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    ui_profile.Instance().SetProfileInfo();
                }
                else if (_UI == SceneUI.Town_CMoved)
                {
                    // Town_CMoved shows only the HUD, slid away through OnSlide false, with no
                    // panel on top.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                }
                else if (_UI == SceneUI.Town_Credits)
                {
                    TownUI[24].SetActive(true);
                    TownUI[24].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Pros_Farmer)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[2].SetActive(true);
                    // Panel 2 is initialised with the integer 1.
                    TownUI[2].SendMessage("Init", 1);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Pros_Engineer)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[3].SetActive(true);
                    TownUI[3].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Pros_Adventure)
                {
                    // The adventure, transporter, achievement, producing-process and credits
                    // screens leave the HUD hidden.
                    TownUI[4].SetActive(true);
                    TownUI[4].SendMessage("Init");                    
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Pros_Dealer)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[5].SetActive(true);
                    TownUI[5].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Option)
                {
                    // Town_Option and Town_OptionTerms share panel 8; the terms variant sends
                    // InitDrawTerms instead of Init.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[8].SetActive(true);
                    TownUI[8].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_OptionTerms)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[8].SetActive(true);
                    TownUI[8].SendMessage("InitDrawTerms");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Store_Deco)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[9].SetActive(true);
                    TownUI[9].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Store_Item)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[10].SetActive(true);
                    TownUI[10].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Castle_Inven)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[11].SetActive(true);
                    TownUI[11].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_WMSelec);
                }
                else if (_UI == SceneUI.Town_CropBuild_Info)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[12].SetActive(true);
                    TownUI[12].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_FestBuild_Info)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[21].SetActive(true);
                    TownUI[21].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Fty_Snack)
                {
                    
                    // All factory screens share panel 13 and differ only in the item ID string
                    // passed to Init. A new factory needs its own enum value, a branch here and an
                    // entry in GetTownUIIndex, or it gets no close event.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);                    
                    TownUI[13].SendMessage("Init", "100002401");
                }
                else if (_UI == SceneUI.Town_Fty_Mullberry)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002402");
                }
                else if (_UI == SceneUI.Town_Fty_Balloon)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002403");
                }
                else if (_UI == SceneUI.Town_Fty_Candy)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002404");
                }
                else if (_UI == SceneUI.Town_Fty_Tteok)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002405");
                }
                else if (_UI == SceneUI.Town_Fty_Blueberry)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002406");
                }
                else if (_UI == SceneUI.Town_Fty_Coffee)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002407");
                }
                else if (_UI == SceneUI.Town_Fty_Choco)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002408");
                }
                else if (_UI == SceneUI.Town_Fty_Ginseng)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002409");
                }
                else if (_UI == SceneUI.Town_Fty_Vegetable)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002410");
                }
                else if (_UI == SceneUI.Town_Fty_Bread)
                {
                    
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002411");
                }
                else if (_UI == SceneUI.Town_Fty_100002412)
                {

                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002412");
                }
                else if (_UI == SceneUI.Town_Fty_100002413)
                {

                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[13].SetActive(true);
                    TownUI[13].SendMessage("Init", "100002413");
                }

                else if (_UI == SceneUI.Town_Pros_Transporter)
                {
                    TownUI[14].SetActive(true);
                    TownUI[14].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Popup_Adventure)
                {
                    // The three adventure popups are activated without an Init message.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[15].SetActive(true);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Popup_Adventure_Pay)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[16].SetActive(true);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Popup_Adventure_Reward)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[17].SetActive(true);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Friend)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[19].SetActive(true);
                    TownUI[19].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Charge_Coin)
                {
                    // The coin, cash, fatigue-item and real-event screens all reuse panel 1,
                    // selected by the integer 1 to 4 passed to Init.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[1].SetActive(true);
                    TownUI[1].SendMessage("Init", 1);
                }
                else if (_UI == SceneUI.Town_Charge_Cash)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[1].SetActive(true);
                    TownUI[1].SendMessage("Init", 2);
                }
                else if (_UI == SceneUI.Town_Fatigue_Item)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[1].SetActive(true);
                    TownUI[1].SendMessage("Init", 3);
                }
                else if (_UI == SceneUI.Town_RealEvent_UI)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[1].SetActive(true);
                    TownUI[1].SendMessage("Init", 4);
                }
                else if (_UI == SceneUI.Town_Achievement)
                {
                    TownUI[20].SetActive(true);
                    TownUI[20].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_MiniPros_Inven)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[22].SetActive(true);
                    TownUI[22].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Producing_Process)
                {
                    TownUI[23].SetActive(true);
                    TownUI[23].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Event_System)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Store_Pros)
                {
                    // Shares panel 10 with the item store but starts it through InitPros.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[10].SetActive(true);
                    TownUI[10].SendMessage("InitPros");
                }
                else if (_UI == SceneUI.Town_GarsalioMan_Monster)
                {
                    // initdata from the caller is forwarded as the Init argument; the Insert key
                    // path passes null.
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[25].SetActive(true);
                    TownUI[25].SendMessage("Init", initdata);
                }
                else if (_UI == SceneUI.Disposable_Compensation)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[26].SetActive(true);
                    TownUI[26].SendMessage("Init");
                }

                else if (_UI == SceneUI.Town_BellTower)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[27].SetActive(true);
                    TownUI[27].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_ProfileEdit)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[28].SetActive(true);
                    TownUI[28].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_GarsalioMan_MsgBox)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[29].SetActive(true);
                    TownUI[29].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Help)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[30].SetActive(true);
                    TownUI[30].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Attendance)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    // Attendance is activated without an Init message.
                    TownUI[31].SetActive(true);
                }
                else if (_UI == SceneUI.Town_Buy_Map_Extra)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[32].SetActive(true);
                    TownUI[32].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Store_Livestock)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("OnSlide", false);
                    TownUI[33].SetActive(true);
                    // Init receives the integer 7.
                    TownUI[33].SendMessage("Init", 7);
                    SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
                }
                else if (_UI == SceneUI.Town_Quest)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[34].SetActive(true);
                    TownUI[34].SendMessage("Init");
                }
                else if (_UI == SceneUI.Town_Quest_Detail)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[35].SetActive(true);
                    // The quest detail panel receives initdata as its Init argument.
                    TownUI[35].SendMessage("Init", initdata);
                }
            }
            else if (_SceneType == SceneType.Town && _UI.GetHashCode() < 10)
            {
                // Overlay block: all panels are hidden, and no OnCloseUIEvent is sent to the
                // screen being left.
                UIPanel_Town.SetActive(true);
                for (int i = 0; i < TownUI.Length; ++i)
                {
                    if (TownUI[i] != null)
                    {
                        TownUI[i].SetActive(false);
                    }
                }
                if (_UI == SceneUI.MsgBox)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    // The message box panel is activated without a layout message; MsgBox still
                    // holds the data of the last box built.
                    TownUI[6].SetActive(true);
                }
                else if (_UI == SceneUI.LevelUp)
                {
                    TownUI[0].SetActive(true);
                    TownUI[0].SendMessage("Init");
                    TownUI[7].SetActive(true);
                    TownUI[7].SendMessage("Init");
                    SoundManager.Instance.PlaySound(FxSoundType.fx_Levelup);
                }
            }
        }
    }

    /// <summary>
    /// Resets to the default screen and releases the selected unit. Its iTween is re-enabled and,
    /// if its UnitMoved is selected, the unit is deselected and told to wait. nUnitIndex itself is
    /// left for the callers to clear.
    /// </summary>
    private void SetDefaultGUI()
    {
        if (_SceneType == SceneType.Town)
        {
            _UI = SceneUI.Town_Default;
            for (int i = 0; i < TownUI.Length; ++i)
            {
                if (TownUI[i] != null)
                {
                    TownUI[i].SetActive(false);
                }
            }
            TownUI[0].SetActive(true);
            TownUI[0].SendMessage("Init");
        }

        if (nUnitIndex != -1)
        {
            // obj is used without a null check, so nUnitIndex must name a live object whenever it
            // is not -1.
            GameObject obj = GameManager.Instance().GetObjIndex(nUnitIndex);
            iTween ite = obj.GetComponent<iTween>();
            UnitMoved move = obj.GetComponent<UnitMoved>();
            if (ite != null && ite.enabled == false)
            {
                ite.enabled = true;
            }
            if (move != null && move.isSelect == true)
            {
                move.isSelect = false;
                move.UnitWatting();
            }
        }
    }
    /// <summary>
    /// Plays the click at once and closes 0.2 s later; the delayed step also calls ReOpenProcess on
    /// the cached bottom menu.
    /// </summary>
    public void CloseUIWithBottomMenu()
    {
        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        Invoke("delayCloseUIWithBottomMenu", 0.2f);
    }
    public void SetCloseUI()
    {
        SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        Invoke("delayCloseUI", 0.2f);
    }
    /// <summary>
    /// An nFx of 0 closes silently; any other value plays the click.
    /// </summary>
    public void SetCloseUI(int nFx)
    {
        if (nFx != 0)
        {
            SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        }
        Invoke("delayCloseUI", 0.2f);
    }

    /// <summary>
    /// DrawGUI(ui) keeps nUnitIndex, so the unit stays marked as selected for one more second
    /// before InitUnitIndex clears it.
    /// </summary>
    private void delayCloseUI()
    {
        DrawGUI(SceneUI.Town_Default);
        if (nUnitIndex != -1)
        {
            Invoke("InitUnitIndex", 1);
        }
    }
    private void delayCloseUIWithBottomMenu()
    {
        DrawGUI(SceneUI.Town_Default);
        uiDefaultBottomMenu.ReOpenProcess();
        if (nUnitIndex != -1)
        {
            Invoke("InitUnitIndex", 1);
        }        
    }

    /// <summary>
    /// The camera moves back only when a unit was selected. The Vector3 overload always moves it,
    /// towards transTos.
    /// </summary>
    public void DrawDefaultGUI()
    {
        SetDefaultGUI();

        if (nUnitIndex != -1)
        {
            GameManager.Instance()._CameraCtrl.SetCameraMovedToBack();
            Invoke("InitUnitIndex", 1);
        }
    }
    public void DrawDefaultGUI(Vector3 transTos)
    {
        SetDefaultGUI();
        GameManager.Instance()._CameraCtrl.SetCameraMovedToBack(transTos);
        if (nUnitIndex != -1)
        {
            Invoke("InitUnitIndex", 1);
        }
    }
    /// <summary>
    /// Target of the delayed Invoke calls above; it turns isTownObjectActionEnable back on once the
    /// other conditions hold.
    /// </summary>
    private void InitUnitIndex()
    {
        nUnitIndex = -1;
    }
    #endregion

    #region 공정 재료 para,etc...

    /// <summary>
    /// Growth stage of a timed crop from three yyyyMMddHHmmss timestamps. The first check compares
    /// them as 14-digit numbers, which orders them the same way as the times they encode. After
    /// that, nMax is the full duration and nN the seconds left, split into thirds by integer
    /// division. Example: start 10:00:00 and end 10:30:00 give nMax 1800. At 10:05 nN is 1500,
    /// giving 1; at 10:25 nN is 300, giving 3.
    /// </summary>
    public int GetCropRemainingTime(string EndTime, string StartTime, string NowTime)
    {
        long n = long.Parse(EndTime);
        long t = long.Parse(NowTime);

        if (t >= n)
        {
            return 4; // 수확가능
        }

        DateTime dtEnd = DateTime.ParseExact(EndTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        int nMax = (int)(dtEnd - DateTime.ParseExact(StartTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture)).TotalSeconds;

        int nN = (int)(dtEnd - DateTime.ParseExact(NowTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture)).TotalSeconds;

        if (nN > 0 && nN <= nMax / 3)
        {
            return 3;// 마지막
        }
        else if (nN > nMax / 3 && nN <= nMax / 3 + nMax / 3)
        {
            return 2;// 중간
        }
        else if (nN > nMax / 3 + nMax / 3 && nN <= nMax / 3 + nMax / 3 * 2)
        {
            // The upper bound is three times nMax / 3, which can be up to two seconds below nMax.
            // With nMax 1801 the bound is 1800, so nN 1801 at the start moment returns 0, as does
            // any time before the start.
            return 1;// 처음
        }
        return 0;
    }

    /// <summary>
    /// Formats seconds as text such as "1d 1h 1m 1s", leaving out zero units. In these custom
    /// numeric formats the letters d, h, m and s are copied literally after the digit. Example:
    /// 90061 gives 1 day; the 3661 left gives 1 hour, then 1 minute and 1 second. 3600 gives "1h "
    /// with its trailing space.
    /// </summary>
    public string GetTimeString(int sec)
    {
        // 일 시간 분 초
        int remainingDay = sec / 86400;
        int remainingHour = (sec - remainingDay * 86400) / 3600;
        int remainingMinute = (sec - remainingDay * 86400 - remainingHour * 3600) / 60;
        // sec % 60 equals the remainder left after days, hours and minutes, because 86400 and 3600
        // are both multiples of 60.
        int remainingSec = sec % 60;

        string returnValue = string.Empty;

        if (remainingDay > 0)
        {
            returnValue += remainingDay.ToString("0d ");
        }
        if (remainingHour > 0)
        {
            returnValue += remainingHour.ToString("0h ");
        }
        if (remainingMinute > 0)
        {
            returnValue += remainingMinute.ToString("0m ");
        }
        if (remainingSec > 0)
        {
            returnValue += remainingSec.ToString("0s");
        }

        // When every part is zero the text would be empty, so an input of 0 becomes "0s".
        if (returnValue == string.Empty && remainingSec == 0)
        {
            returnValue = "0s";
        }

        return returnValue;
    }


    /// <summary>
    /// Inserts thousands commas into a digit string and keeps a leading minus. The first group is
    /// the length modulo 3 and each later group has three characters. Example: "1234567" has length
    /// 7, so one digit then two groups give "1,234,567". With length 6 the first group is empty, so
    /// the first comma is skipped: "123456" becomes "123,456". Null and empty input come back
    /// unchanged.
    /// </summary>
    public string GetCommaString(string value)
    {
        bool isMinus = false;

        string strValue = null;
        if (value != null && value != string.Empty)
        {

            strValue = value.ToString();
            if(strValue[0].Equals('-'))
            {
                isMinus = true;
                strValue = strValue.Substring(1, strValue.Length-1);
            
            }
            string returnValue = string.Empty;
            int size = strValue.Length;
            int cnt = size / 3;
            size = size % 3;

            for (int i = 0; i < cnt + 1; ++i)
            {
                if (i == 0)
                {
                    if (size > 0)
                    {
                        returnValue += strValue.Substring(0, size);
                    }
                }
                else
                {
                    if (size > 0)
                    {
                        // size > 0 here means some text already precedes this group, so a comma is
                        // needed; it is false only for the first group when the length is a
                        // multiple of 3.
                        returnValue = returnValue + "," + strValue.Substring(size, 3);
                    }
                    else
                    {
                        returnValue += strValue.Substring(size, 3);
                    }
                    size += 3;
                }
            }

            if (isMinus == true)
            {
                return "-"+returnValue;
            }

            return returnValue;
        }
        else
        {
            return value;
        }
    }

    /// <summary>
    /// Total quantity across all stacks with this ID, because one item can fill several warehouse
    /// entries.
    /// </summary>
    public int GetCountIventoryItem(string item_id)
    {
        int nCount = 0;
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; ++i)
        {
            if (item_id == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                nCount += DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count;
            }
        }
        return nCount;
    }

    /// <summary>
    /// Slot capacity. Every row of the open-price table whose WH_Open_Level is at most the user's
    /// level overwrites nMaxSlot, so the last qualifying row in table order wins. The expansion
    /// bonus for WareHouse_Ext_Count is then added. Example: rows (1, 20) and (10, 30) at level 12
    /// give 30 plus the expansion; below every row's level the base is 0.
    /// </summary>
    public int GetInventoryMaxCount()
    {
        int nLevel = DataManager.Instance.User_Info.Level;
        int nMaxSlot = 0;
        for (int i = 0; i < DataManager.Instance.db_Tbl_R_WH_Open_Price_Info.Length; ++i)
        {
            if (nLevel >= DataManager.Instance.db_Tbl_R_WH_Open_Price_Info[i].WH_Open_Level)
            {
                nMaxSlot = DataManager.Instance.db_Tbl_R_WH_Open_Price_Info[i].WH_Open_Slot_Count;
            }
        }
        nMaxSlot += DataManager.Instance.wh_Expand_Info.GetTotalExpandValue(DataManager.Instance.User_Info.WareHouse_Ext_Count);
        return nMaxSlot;
    }

    /// <summary>
    /// Maps the numeric item type (1 crop, 2 ip, 3 mp, 0 etc); other values add nothing. The bool
    /// result of the typed overload is discarded.
    /// </summary>
    public void AddInventoryItem(string item_id, int nType, int count)
    {
        switch (nType)
        {
            case 1:
                AddInventoryItem(item_id, InventoryItemType.crop, count);
                break;
            case 2:
                AddInventoryItem(item_id, InventoryItemType.ip, count);
                break;
            case 3:
                AddInventoryItem(item_id, InventoryItemType.mp, count);
                break;
            case 0:                
                AddInventoryItem(item_id, InventoryItemType.etc, count);
                break;
        }
    }
    /// <summary>
    /// Adds count units to the warehouse list, respecting each item's stack limit pMax and the slot
    /// capacity from GetInventoryMaxCount. Quest materials get one entry per unit, a new item gets
    /// fresh stacks, and an existing item fills its partial stacks first and opens new ones for the
    /// rest. If capacity would be exceeded, a message box is shown and the list is left unchanged.
    /// Every successful path ends with NetworkManager.UpdateUserData.
    /// </summary>
    public bool AddInventoryItem(string item_id, InventoryItemType type, int count)
    {
        // Zero and negative counts are refused before any lookup.
        if (count <= 0)
        {
            return false;
        }

        int p, pMax = 0;//pack count   
        bool find_data = false;

        // pMax is the per-stack limit from the base table for the item's kind; event variants
        // share the regular tables.
        if (type == InventoryItemType.crop || type == InventoryItemType.event_crop)
        {
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; ++i)
            {
                if (item_id == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID)
                {
                    pMax = DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_Overlapp_Count;
                    find_data = true;
                    break;
                }
            }
        }
        else if (type == InventoryItemType.ip || type == InventoryItemType.event_ip)
        {
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; ++i)
            {
                if (item_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID)
                {
                    pMax = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_Overlapp_Count;
                    find_data = true;
                    break;
                }
            }
        }
        else if (type == InventoryItemType.mp || type == InventoryItemType.event_mp)
        {
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; ++i)
            {
                if (item_id == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
                {
                    pMax = DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Overlapp_Count;
                    find_data = true;
                    break;
                }
            }
        }
        else if (type == InventoryItemType.etc)//etc
        {            
            // etc items have no stack limit.
            pMax = int.MaxValue;
            find_data = true;
        }


        // An ID not found in its table, or a type none of the branches above covers, returns true
        // without adding anything.
        if (find_data == false)
        {
            return true;
        }                

        int nInven = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count;
        int nMaxInven = GetInventoryMaxCount();

        bool mpQuest = true;//false면 무조건 개별생성

        // The material table is searched a second time; an MP_Type of 2 switches to
        // one-entry-per-unit mode.
        if (type == InventoryItemType.mp || type == InventoryItemType.event_mp)
        {
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; ++i)
            {
                if (item_id == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
                {
                    if (DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_Type == 2)//1 == 변환재료 2 == 퀘스트재료
                    {
                        mpQuest = false;
                        break;
                    }
                }
            }
        }

        if (mpQuest == false)//개별 생성
        {
            // The capacity check covers only types whose enum number is below 10; other types skip
            // the slot limit. Example: with 3 slots free, a count of 4 refuses the whole add.
            if (type.GetHashCode() < 10 && nInven + count > nMaxInven)//창고일 경우에만 가능
            {
                string msg = DataManager.Instance.GetLangString("200000034");//인벤토리가 부족합니다
                MessageBox(msg, string.Empty, this.gameObject);
                return false;
            }
            else
            {
                // Each unit becomes its own entry with Item_Count 1, whatever pMax is.
                for (int i = 0; i < count; ++i)
                {
                    Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                    data.Item_ID = item_id;
                    data.Item_Count = 1;
                    if (type == InventoryItemType.crop || type == InventoryItemType.event_crop)
                    {
                        data.Item_Type = 1;//Crop
                    }
                    else if ((type == InventoryItemType.ip || type == InventoryItemType.event_ip))
                    {
                        data.Item_Type = 2;//IP
                    }
                    else if (type == InventoryItemType.mp || type == InventoryItemType.event_mp)
                    {
                        data.Item_Type = 3;//MP  
                    }
                    DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
                }

                NetworkManager.Instance().UpdateUserData();                
                return true;
            }
        }

        List<int> warehouse_index = new List<int>();
        List<int> nCountInven = new List<int>();

        //같은 item_id 검색
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; ++i)
        {
            if (item_id == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                warehouse_index.Add(i);
                nCountInven.Add(DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count);
            }
        }

        //검색 결과 없을 경우
        if (warehouse_index.Count == nCountInven.Count && warehouse_index.Count == 0)
        {
            // A count of at most pMax fits in one new stack. For etc, pMax + 1 wraps to
            // int.MinValue in the default unchecked context, so etc always takes the else branch.
            // There, count / int.MaxValue and the remainder still produce a single stack.
            if (count < pMax + 1)
            {
                // A single new stack needs one free slot.
                if (type.GetHashCode() < 10 && nInven + 1 > nMaxInven)
                {
                    string msg = DataManager.Instance.GetLangString("200000034");
                    MessageBox(msg, string.Empty, this.gameObject);
                    return false;
                }
                else
                {
                    Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                    data.Item_ID = item_id;
                    data.Item_Count = count;
                    if (type == InventoryItemType.crop || type == InventoryItemType.event_crop)
                    {
                        data.Item_Type = 1;//Crop
                    }
                    else if ((type == InventoryItemType.ip || type == InventoryItemType.event_ip))
                    {
                        data.Item_Type = 2;//IP
                    }
                    else if (type == InventoryItemType.mp || type == InventoryItemType.event_mp)
                    {
                        data.Item_Type = 3;//MP  
                    }
                    DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);

                    NetworkManager.Instance().UpdateUserData();                    
                    return true;
                }
            }
            else
            {
                // Splits into full stacks plus one partial stack. Example: pMax 99 and count 250
                // give 2 full stacks and a remainder of 52, so 3 slots are checked and entries of
                // 99, 99 and 52 are added.
                int nPack = count / pMax;
                int nPlusPack = count % pMax;
                int nCheckMax = nPack;
                if (nPlusPack != 0)
                {
                    nCheckMax++;
                }
                if (type.GetHashCode() < 10 && nInven + nCheckMax > nMaxInven)
                {
                    string msg = DataManager.Instance.GetLangString("200000034");//인벤이 부족합니다
                    MessageBox(msg, string.Empty, this.gameObject);
                    return false;
                }
                else
                {
                    for (p = 0; p < nPack; ++p)
                    {
                        Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                        data.Item_ID = item_id;
                        data.Item_Count = pMax;//Maxvalue
                        // On this path Item_Type takes the enum's numeric value, while the
                        // single-stack and per-unit paths use 1, 2 or 3.
                        data.Item_Type = type.GetHashCode();

                        DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
                    }

                    if (nPlusPack != 0)
                    {
                        Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                        data.Item_ID = item_id;
                        data.Item_Count = nPlusPack;
                        data.Item_Type = type.GetHashCode();
                        DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
                    }

                    NetworkManager.Instance().UpdateUserData();                    
                    return true;
                }
            }
        }

        //검색 결과 있을 경우
        if (warehouse_index.Count == nCountInven.Count && warehouse_index.Count != 0)
        {
            // Fills partial stacks in list order, working on the copied counts in nCountInven. The
            // real entries are written only after the capacity check below passes. Example: stacks
            // of 90 and 99 with pMax 99 and count 30: the first stack takes 9 and reaches 99, the
            // second is already full, and nWork is left at 21.
            int nWork = count;
            for (int i = 0; i < nCountInven.Count; ++i)
            {
                if (nWork <= 0)
                {
                    break;
                }
                if (nCountInven[i] < pMax)
                {
                    int nPlusCount = pMax - nCountInven[i];
                    if (nWork >= nPlusCount)
                    {
                        nWork -= nPlusCount;
                        nCountInven[i] += nPlusCount;
                    }
                    else
                    {
                        nCountInven[i] += nWork;
                        nWork = 0;
                        break;
                    }
                }
            }

            if (nWork == 0)//모두 다 넣음
            {
                // Everything fitted into existing stacks, so no slot check is needed before the
                // counts are written back.
                for (int i = 0; i < warehouse_index.Count; ++i)
                {
                    DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[warehouse_index[i]].Item_Count = nCountInven[i];
                }
                NetworkManager.Instance().UpdateUserData();                
                return true;
            }

            // 남은게 있음
            int nCountPack = nWork / pMax;
            int nCountPlusPack = nWork % pMax;
            int nCountMax = nCountPack;
            if (nCountPlusPack != 0)
            {
                nCountMax++;
            }
            // The leftover needs nCountPack full stacks plus one more for any remainder. If this
            // check fails, the top-ups computed above are discarded and the list stays untouched.
            // In the example, the 21 left needs one slot.
            if (type.GetHashCode() < 10 && nInven + nCountMax > nMaxInven)
            {
                string msg = DataManager.Instance.GetLangString("200000034");//인벤이 부족합니다
                MessageBox(msg, string.Empty, this.gameObject);
                return false;
            }

            // A leftover of at most pMax becomes one new stack; a larger leftover is split as in
            // the new-item case.
            if (nWork < pMax+1)
            {
                Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                data.Item_ID = item_id;
                data.Item_Count = nWork;
                data.Item_Type = type.GetHashCode();
                DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
            }
            else
            {
                for (p = 0; p < nCountPack; ++p)
                {
                    Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                    data.Item_ID = item_id;
                    data.Item_Count = pMax;//Maxvalue
                    data.Item_Type = type.GetHashCode();
                    DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
                }
                if (nCountPlusPack != 0)
                {
                    Tbl_User_Inven_Warehouse_Info data = new Tbl_User_Inven_Warehouse_Info();
                    data.Item_ID = item_id;
                    data.Item_Count = nCountPlusPack;
                    data.Item_Type = type.GetHashCode();
                    DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(data);
                }
            }

            // Writes the topped-up counts back by their saved indices. New entries were appended
            // after them, so those indices still point to the same entries.
            for (int i = 0; i < warehouse_index.Count; ++i)
            {
                DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[warehouse_index[i]].Item_Count = nCountInven[i];
            }

            NetworkManager.Instance().UpdateUserData();            
            return true;
        }
        return true;
    }
    /// <summary>
    /// Removes count units of an item, draining the smallest stacks first. It returns false with
    /// nothing changed when the item is absent or its stacks hold fewer than count units. Example:
    /// stacks of 5, 20 and 3, dropping 7: sorted 3, 5, 20; the 3 empties, the 5 drops to 1, and the
    /// 20 is untouched. Afterwards QuestManager is told of the negative change and the data is sent
    /// with UpdateUserData.
    /// </summary>
    public bool DropInventoryItem(string item_id, int count)
    {

        List<Vector2> nSellItem = new List<Vector2>();
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; ++i)
        {
            if (item_id == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_ID)
            {
                // Each pair stores the list index in x and the count in y as floats, which hold
                // integers exactly up to 16,777,216.
                Vector2 v = new Vector2(i, (int)DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count);
                nSellItem.Add(v);
            }
        }

        if (nSellItem.Count == 0)
        {
            Debug.LogError("SellItem.Count == 0");
            return false;//상점에 없는 아이템 판매
        }

        // List.Sort is not stable, so stacks with equal counts may be drained in either order.
        nSellItem.Sort(CompareAscending);

        int nWork = count;
        for (int i = 0; i < nSellItem.Count; ++i)
        {
            if (nWork > 0)
            {
                // A strictly larger remainder empties this stack and moves on; otherwise this
                // stack covers the rest, and the loop stops on the next pass.
                if (nWork > nSellItem[i].y)
                {
                    nWork -= (int)nSellItem[i].y;
                    nSellItem[i] = new Vector2(nSellItem[i].x, 0);
                }
                else
                {
                    int n = (int)nSellItem[i].y;
                    n -= nWork;
                    nSellItem[i] = new Vector2(nSellItem[i].x, n);

                    nWork = 0;
                }
            }
            else
            {
                break;
            }
        }

        if (nWork != 0)
        {
            Debug.LogError("nCount != 0 // 에러 발생");
            return false;//에러발생
        }

        for (int i = 0; i < nSellItem.Count; ++i)
        {
            int index = (int)nSellItem[i].x;
            DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[index].Item_Count = (int)nSellItem[i].y;
        }

        // Removes every entry whose count is 0, whatever its ID; i-- re-checks the index the next
        // entry has moved into.
        for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; ++i)
        {
            if (DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[i].Item_Count == 0)
            {
                DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.RemoveAt(i);
                i--;
            }
        }
        Debug.LogError("Drop item : " + item_id);
        QuestManager.Instance.SetInvectoryCount(item_id, -count);
        NetworkManager.Instance().UpdateUserData();
        return true;
    }
    /// <summary>
    /// Orders the pairs by count (y), ascending.
    /// </summary>
    private static int CompareAscending(Vector2 x, Vector2 y)
    {
        if (x.y < y.y) return -1;
        if (x.y > y.y) return 1;
        return 0;
    }
    #endregion

    #region Quest
    public void RefreshQuestUI()
    {
        questUI.Refresh();
    }
    public void RefreshQuestDetailUI()
    {
        questDetailUI.Refresh();
    }

    public void SetShowNewQuestMark(bool show)
    {
        uiDefaultBottomMenu.SetShowNewQuest(show);
    }

    /// <summary>
    /// One spawned quest figure per pros ID. questCount counts the quests beyond the first that map
    /// to the same figure: it is 0 on creation and rises by one for each further quest.
    /// </summary>
    private class QuestProsInfo
    {
        public GameObject pros;
        public int questCount;
    }

    private List<QuestProsInfo> prosList = new List<QuestProsInfo>();
    /// <summary>
    /// At most this many figures exist. A quest whose figure would be the sixth is neither spawned
    /// nor counted.
    /// </summary>
    private int maxProsCount = 5;

    /// <summary>
    /// Rebuilds the figures from scratch: destroys all current ones, then, when the quest flag is
    /// on, calls AddQuestPros for each user quest.
    /// </summary>
    public void InitQuestPros()
    {
        // 남아있는 퀘스트 Pros 모두 제거
        for(int i = 0; i < prosList.Count; ++i)
        {
            Destroy(prosList[i].pros);
        }
        prosList.Clear();

        if (DataManager.Instance.isQuestFlag() == true)
        {
            foreach (KeyValuePair<string, QuestManager.UserQuestInfo> pair in QuestManager.Instance.userQuestInfos)
            {
                AddQuestPros(pair.Key);
            }
        }
    }

    /// <summary>
    /// Looks for an existing figure for the quest's pros ID by GameObject name. A match only raises
    /// its count; otherwise a new clone is made if the cap allows.
    /// </summary>
    public void AddQuestPros(string questID)
    {
        string _prosID = QuestManager.Instance.GetFrosID(questID);

        // Q : 이미 생성돼있는가?
        for(int i = 0; i < prosList.Count; ++i)
        {
            if (prosList[i].pros.name == _prosID)
            {
                prosList[i].questCount++;
                return;
            }
        }

        // Q : 생성할 수 있는가?
        if (prosList.Count > maxProsCount-1)
        {
            return;
        }

        // Run : 퀘스트 Pros 생성
        GameObject _prefab = GameObject.Find("SceneManager/Scene_Town/GameObjects/ProsesAction/" + _prosID);
        // The template is found by path under SceneManager/Scene_Town/GameObjects/ProsesAction,
        // and GameObject.Find returns only active objects. The clone is renamed to the bare ID
        // because every lookup in this region compares pros.name.
        GameObject _object = Instantiate(_prefab);
        _object.name = _prosID;
        _object.SetActive(true);

        QuestProsInfo info = new QuestProsInfo();
        info.pros = _object;
        info.questCount = 0;

        // Run : 생성한 Pros에게 자기 위치 알려줌
        ProsMovedCtrl _ctrl = _object.GetComponent<ProsMovedCtrl>();
        // The slot index is the list count before the Add, so figures take slots 0 to 4 in
        // creation order.
        _ctrl.SetInitPosition(prosList.Count);
        
        // Run : 생성한 퀘스트 Pros를 List에 넣음
        prosList.Add(info);
    }

    /// <summary>
    /// Undoes one AddQuestPros for this quest. Extra quests only lower questCount; for the last
    /// one, GoToOut sends the figure out. The figure stays in prosList here, and RemovePros is the
    /// method that deletes it.
    /// </summary>
    public void RemoveQuestPros(string questID)
    {
        string _prosID = QuestManager.Instance.GetFrosID(questID);

        for (int i = 0; i < prosList.Count; ++i)
        {
            if (prosList[i].pros.name == _prosID)
            {
                if (prosList[i].questCount < 1)
                {
                    ProsMovedCtrl _ctrl = prosList[i].pros.GetComponent<ProsMovedCtrl>();
                    _ctrl.GoToOut();
                }
                else
                {
                    prosList[i].questCount--;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Destroys the first figure named _prosID, then renumbers the rest so the slots stay
    /// contiguous. Example: removing index 1 of 3 moves the former index 2 to slot 1 via
    /// ReSetIndex.
    /// </summary>
    public void RemovePros(string _prosID)
    {
        // Run : 퀘스트 Pros 리스트에서 해당 퀘스트 Pros 제거
        for (int i = 0; i < prosList.Count; ++i)
        {
            if (prosList[i].pros.name == _prosID)
            {
                Destroy(prosList[i].pros);
                prosList.RemoveAt(i);
                break;
            }
        }

        // Run : 남아있는 퀘스트 Pros 재정렬
        for (int i = 0; i < prosList.Count; ++i)
        {
            ProsMovedCtrl _ctrl = prosList[i].pros.GetComponent<ProsMovedCtrl>();
            _ctrl.ReSetIndex(i);
        }
    }

    /// <summary>
    /// 몬스터 출현 리액션
    /// </summary>
    public void SetProsActionTo_MonsterStart()
    {
        print("SetProsActionTo_MonsterStart");
        // Forwards the start reaction to every spawned figure's controller, in list order.
        for (int i = 0; i < prosList.Count; ++i)
        {
            ProsMovedCtrl _ctrl = prosList[i].pros.GetComponent<ProsMovedCtrl>();
            _ctrl.SetProsActionTo_MonsterStart();
        }
    }

    /// <summary>
    /// 몬스터 처치 종료
    /// </summary>
    public void SetProsActionTo_MonsterEnd()
    {
        print("SetProsActionTo_MonsterEnd");
        // Forwards the end reaction to every spawned figure's controller.
        for (int i = 0; i < prosList.Count; ++i)
        {
            ProsMovedCtrl _ctrl = prosList[i].pros.GetComponent<ProsMovedCtrl>();
            _ctrl.SetProsActionTo_MonsterEnd();
        }
    }
    #endregion

    #region Reward Pay UI
    /// <summary>
    /// Animates the displayed coin, cash or heart balance from its current value up by AddCount,
    /// linearly over one second. onupdate writes each step into User_Info, and oncomplete calls
    /// EndUpdatePayUi to fetch the server's values. Any other type ID does nothing.
    /// </summary>
    public void SetUI_AddPay(string typeID, int AddCount)
    {
        // iTween attaches an iTween component to the target while a tween runs. So any tween still
        // running on this object makes the call return without animating, and that amount is not
        // queued.
        iTween tween = gameObject.GetComponent<iTween>();
        if (tween != null)
        {
            return;
        }

        Hashtable args = null;
        float vr = 0f;

        if (typeID == "100005950")
        {
            // Balances are strings parsed as float, and a float holds integers exactly only up to
            // 16,777,216. Larger balances can therefore show rounded intermediate values until the
            // server reply replaces them.
            vr = (float)AddCount + float.Parse(DataManager.Instance.User_Info.Coin);
            args = new Hashtable();
            args.Add("from", float.Parse(DataManager.Instance.User_Info.Coin));
            args.Add("to", vr);
            args.Add("easetype", iTween.EaseType.linear);
            args.Add("time", 1f);
            args.Add("onupdate", "UpdatePayUi_Coin");
            args.Add("oncomplete", "EndUpdatePayUi");
            iTween.ValueTo(this.gameObject, args);
        }
        else if (typeID == "100005952")
        {
            vr = (float)AddCount + float.Parse(DataManager.Instance.User_Info.Cash);
            args = new Hashtable();
            args.Add("from", float.Parse(DataManager.Instance.User_Info.Cash));
            args.Add("to", vr);
            args.Add("easetype", iTween.EaseType.linear);
            args.Add("time", 1f);
            args.Add("onupdate", "UpdatePayUi_Cash");
            args.Add("oncomplete", "EndUpdatePayUi");
            iTween.ValueTo(this.gameObject, args);
        }
        else if (typeID == "100005951")
        {
            vr = (float)AddCount + float.Parse(DataManager.Instance.User_Info.Heart);
            args = new Hashtable();
            args.Add("from", float.Parse(DataManager.Instance.User_Info.Heart));
            args.Add("to", vr);
            args.Add("easetype", iTween.EaseType.linear);
            args.Add("time", 1f);
            args.Add("onupdate", "UpdatePayUi_Heart");
            args.Add("oncomplete", "EndUpdatePayUi");
            iTween.ValueTo(this.gameObject, args);
        }
    }
    /// <summary>
    /// Called by name on each step of the tween; the value is truncated to a whole number before it
    /// is stored.
    /// </summary>
    public void UpdatePayUi_Coin(float _val)
    {
        DataManager.Instance.User_Info.Coin = ((long)_val).ToString();
    }
    public void UpdatePayUi_Cash(float _val)
    {
        DataManager.Instance.User_Info.Cash = ((long)_val).ToString();
    }
    public void UpdatePayUi_Heart(float _val)
    {
        DataManager.Instance.User_Info.Heart = ((long)_val).ToString();
    }
    /// <summary>
    /// Passes a dt_GetUserMiniInfo built from user_idx and 1 to dt.RequestServer, with
    /// OnGetUserMiniInfo as the callback.
    /// </summary>
    public void EndUpdatePayUi()
    {
        dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);
    }

    /// <summary>
    /// Acts only when the response contains GetUserMiniInfo. Each top-level value is cast to a
    /// dictionary, and entries holding Error are skipped. Coin, Cash and Heart are each overwritten
    /// only when present, replacing the values the animation left behind.
    /// </summary>
    public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
    {
        print(LitJson.JsonMapper.ToJson(jsonIn));
        if (jsonIn.ContainsKey("GetUserMiniInfo"))
        {
            foreach (KeyValuePair<string, object> pair in jsonIn)
            {
                Dictionary<string, object> work = (Dictionary<string, object>)pair.Value;

                if (work.ContainsKey("Error") == false)
                {
                    if (work.ContainsKey("Coin"))
                    {
                        DataManager.Instance.User_Info.Coin = work["Coin"].ToString();
                    }
                    if (work.ContainsKey("Cash"))
                    {
                        DataManager.Instance.User_Info.Cash = work["Cash"].ToString();
                    }
                    if (work.ContainsKey("Heart"))
                    {
                        DataManager.Instance.User_Info.Heart = work["Heart"].ToString();
                    }
                }
            }
        }
    }
    #endregion
}
