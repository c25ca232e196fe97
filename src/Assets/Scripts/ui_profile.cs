/*
 * Displays the player's profile: nickname, character portrait, level digits, experience percent,
 * an expandable experience label and a row of buff icons. Instance returns a shared ui_profile,
 * finding one in the scene or creating one on a new GameObject. OnEnable fills the profile from
 * User_Info and rebuilds the buff icons. Update keeps the experience label sized while exp_bar is
 * open, closes the label on a mouse-button release, and removes expired buffs. ButtonDown opens
 * the label and ButtonClick closes it, and isExpBarResize keeps more than one CoUpdateExpBar from
 * running at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Inspector group for the level display. SetLevel writes digit sprites into LevNum[0] and
/// LevNum[1].
/// </summary>
[System.Serializable]
public class ui_LevInfo
{
    public Image LevMark;
    public Image[] LevNum;
}

/// <summary>
/// Inspector group pairing a slider with its percent text. SetLevelEXP fills the one held in
/// ExpSlider.
/// </summary>
[System.Serializable]
public class ui_ExpInfo
{
    public Slider progress;
    public Text szPersent;
}

public class ui_profile : MonoBehaviour {

    public Text UserName;
    public Image UserFace;

    public ui_LevInfo Level;
    public ui_ExpInfo Exp;
    public ui_ExpInfo ExpSlider;
    /// <summary>
    /// Digit sprites indexed by digit value, used by SetLevel.
    /// </summary>
    public Sprite[] Num;

    public GameObject exp_bar;
    public Text szExp;
    public RectTransform _ExpRect;

    public GameObject BuffsParent;
    public GameObject buffItem;
    /// <summary>
    /// While this is true, Update may start CoUpdateExpBar. The coroutine sets it false at once, so
    /// frames during its 0.1 second wait start no second copy.
    /// </summary>
    private bool isExpBarResize = true;

    List<GameObject> buffs = new List<GameObject>();

    /// <summary>
    /// Cached instance for Instance(). isNull checks it without searching the scene or creating
    /// anything.
    /// </summary>
    static ui_profile s_data = null;

    public static bool isNull()
    {
        if(s_data == null)
            return true;
        return false;
    }

    public static ui_profile Instance()
    {

        if( s_data == null ) {
            s_data = FindObjectOfType(typeof(ui_profile)) as ui_profile;
        }

        // If no ui_profile is in the scene, a new GameObject gets one, so callers get a non-null
        // instance whose inspector fields are unset.
        if (s_data == null) {
            GameObject obj = new GameObject("ui_profile");
            s_data = obj.AddComponent(typeof(ui_profile)) as ui_profile;
        }

        return s_data;
    }

    void OnEnable()
    {
        SetProfileInfo( DataManager.Instance.User_Info );
        SetUpBuffs();
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (exp_bar != null && exp_bar.activeSelf) {
            if(isExpBarResize) StartCoroutine(CoUpdateExpBar());
            // A mouse-button release while the bar is open closes it and skips the buff check for
            // this frame.
            if (Input.GetMouseButtonUp(0)) {
                ButtonClick();
                return;
            }
        }

        // Buff start plus duration is compared in ticks with the server's current time. Only the
        // first expired buff found is removed before the icons are rebuilt, so several expired
        // buffs are removed over several frames.
        List<Tbl_Account_Info.BuffInfo> buffInfos = DataManager.Instance.User_Info.BuffInfos;
        for(int i=0;i<buffInfos.Count;++i) {
            if (buffInfos [i].start + buffInfos [i].duration < ServerInfo.GetNow ().Ticks) {
                buffInfos.Remove (buffInfos [i]);
                SetUpBuffs ();
                break;
            }
        }
    }

    /// <summary>
    /// Nickname and experience come from usedata, but the portrait comes from User_Info.Char_ID.
    /// Returns the level that DataManager computes from usedata's experience.
    /// </summary>
    public int SetProfileInfo(Tbl_Account_Info usedata)
    {
        if(UserName != null)
            UserName.text = usedata.NickName;

        SetLevelEXP( int.Parse( usedata.Exp ) );

        Dictionary<string, object> dict = DataManager.Instance.Dict_Base_Character_Info[DataManager.Instance.User_Info.Char_ID] as Dictionary<string, object>;
        // The portrait sprite is loaded by the character's Char_Name from Textures/GUIs/pros.
        UserFace.sprite = Resources.Load<Sprite>("Textures/GUIs/pros/" + dict["Char_Name"]);

        return DataManager.Instance.GetLevel( int.Parse( usedata.Exp ) );
    }

    public int SetProfileInfo()
    {
        if(UserName != null)
            UserName.text = DataManager.Instance.User_Info.NickName;

        SetLevelEXP( int.Parse( DataManager.Instance.User_Info.Exp ) );

        Dictionary<string, object> dict = (Dictionary<string, object>)DataManager.Instance.Dict_Base_Character_Info[DataManager.Instance.User_Info.Char_ID];
        UserFace.sprite = Resources.Load<Sprite>("Textures/GUIs/pros/" + dict["Char_Name"]);

        return DataManager.Instance.GetLevel( int.Parse( DataManager.Instance.User_Info.Exp ) );
    }

    /// <summary>
    /// Splits the level into tens and ones: level 27 uses Num[2] and Num[7]. Also stores the level
    /// in User_Info.Level.
    /// </summary>
    public void SetLevel(int lev)
    {
        int _n1 = lev / 10;
        int _n2 = lev % 10;

        if(Level != null) Level.LevNum[0].sprite = Num[_n1];
        if(Level != null) Level.LevNum[1].sprite = Num[_n2];

        DataManager.Instance.User_Info.Level = lev;
    }

    /// <summary>
    /// The slider is filled from DataManager.GetExpSize rather than from exp. The int cast
    /// truncates, so a value of 0.456 shows "45%".
    /// </summary>
    public void SetLevelEXP(int exp)
    {
        if (ExpSlider != null) {
            ExpSlider.progress.value = DataManager.Instance.GetExpSize();
            ExpSlider.szPersent.text = ( (int)(ExpSlider.progress.value * 100f) ).ToString() +"%";
        }
    }

    public void ButtonDown()
    {
        exp_bar.SetActive(true);
        if (!isExpBarResize) isExpBarResize = true;

        // At or beyond the length of Tbl_Exp, a toast shows the string with ID 200000411. The text
        // stays empty if no string entry matches.
        if (DataManager.Instance.User_Info.Level >= DataManager.Instance.Tbl_Exp.Length) {
            //(000411	Level up 완료!)
            string text = string.Empty;
            for (int i = 0; i < DataManager.Instance.db_Tbl_R_String_Info.Length; ++i)
            {
                if ("200000411" == DataManager.Instance.db_Tbl_R_String_Info[i].String_ID)
                {
                    text = DataManager.Instance.db_Tbl_R_String_Info[i].GetLangString();
                    break;
                }
            }
            SimpleSystemUI.ShowToastNotification(text, DataManager.Instance.nToastType);
        }
    }

    /// <summary>
    /// Clears the label and shrinks it to zero width. Setting isExpBarResize false means no resize
    /// starts until ButtonDown sets it again.
    /// </summary>
    public void ButtonClick()
    {
        if (exp_bar.activeSelf)
        {
            isExpBarResize = false;
            szExp.text = string.Empty;
            if(_ExpRect != null) _ExpRect.sizeDelta = new Vector2(0f, _ExpRect.sizeDelta.y);
        }
        exp_bar.SetActive(false);
    }

    /// <summary>
    /// Waits 0.1 seconds. If the bar is still open and the text has changed, it refreshes the text
    /// and widens the label to the text's preferred width plus 30.
    /// </summary>
    IEnumerator CoUpdateExpBar()
    {
        isExpBarResize = false;
        yield return new WaitForSeconds(0.1f);
        isExpBarResize = true;
        if (exp_bar.activeSelf) 
        {
            if (szExp.text != DataManager.Instance.GetExpString()) {
                szExp.text = DataManager.Instance.GetExpString();
                if(_ExpRect != null) _ExpRect.sizeDelta = new Vector2(szExp.preferredWidth + 30f, _ExpRect.sizeDelta.y);
            }
        }
    }

    /// <summary>
    /// Destroys the previous icons and makes one 40 by 40 icon per buff, placed left to right 50
    /// apart: the third buff sits at x = 100.
    /// </summary>
    public void SetUpBuffs() {
        if (buffs.Count > 0) {
            for (int i = 0; i < buffs.Count; ++i) {
                Destroy(buffs[i]);
            }
            buffs.Clear();
        }

        List<Tbl_Account_Info.BuffInfo> buffInfos = DataManager.Instance.User_Info.BuffInfos;

        int iSizeX= 40;
        int iSizeY= 40;
        int iGap = 50;
        for (int i = 0; i < buffInfos.Count; ++i) {
            GameObject obj = Instantiate(buffItem);
            Image image = obj.GetComponent<Image>();
            image.sprite = DataManager.Instance.GetImageSprite (buffInfos [i].id);
            obj.transform.SetParent (BuffsParent.transform);
            obj.transform.localScale = Vector3.one;

            RectTransform _rect = obj.GetComponent<RectTransform>();
            _rect.sizeDelta = new Vector2(iSizeX, iSizeY);

            _rect.anchoredPosition = new Vector2(iGap * i, 0);
            obj.SetActive (true);

            buffs.Add(obj);
        }
    }
}
