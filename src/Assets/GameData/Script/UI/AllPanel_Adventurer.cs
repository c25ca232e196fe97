/*
 * Awake loads every AdventureInfo asset, caches the panel's text, image and sprite references, and
 * builds one RewardItem per child of Top/ItemGroup. Init then picks a random adventure, writes its
 * three reward ids and chances into the slots, shows money, exp and time, and fills names and
 * icons from the material table. OnSelectPros and OnDeselectPros add or subtract a skill level on
 * a slot's displayed value and mark it up, down or normal against the base chance. OnClickConfirm
 * turns the current adventure into a user record and closes the panel. Awake must run before Init,
 * and Init before the handlers, because they rely on curAdv and each slot's chance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_allpanel_adventurer : MonoBehaviour {

	Animator anim;

    AdventureInfo[] advInfo;

    Text txtMoney, txtExp, txtTime, txtReward, txtConfirm;
    RewardItem[] rewardItem;

    Sprite imgBgNormal, imgBgUp, imgBgDown;
    Sprite imgArrowUp, imgArrowDown;

    /// <summary>
    /// Index into advInfo, chosen in Init and read again by OnClickConfirm.
    /// </summary>
    int curAdv;

	private void Awake()
	{
		anim = GetComponent<Animator>();

        advInfo = Resources.LoadAll<AdventureInfo>("GameData/Adventure");

        txtMoney = transform.FindChild("Middle/Info/money/Text").GetComponent<Text>();
        txtExp = transform.FindChild("Middle/Info/exp/Text").GetComponent<Text>();
        txtTime = transform.FindChild("Middle/Info/time/Text").GetComponent<Text>();
        txtReward = transform.FindChild("Middle/Info/Image_reward/Text").GetComponent<Text>();
        txtConfirm = transform.FindChild("Middle/Info/Button_confirm/Text").GetComponent<Text>();

        SetTextLanguage();

        // The slot count comes from the child count, but Init writes slots 0 to 2 directly, so
        // ItemGroup needs at least three children.
        rewardItem = new RewardItem[transform.FindChild("Top/ItemGroup").childCount];

        for (int i = 0; i < rewardItem.Length; i++)
        {
            rewardItem[i] = new RewardItem();

            Transform tr = transform.FindChild("Top/ItemGroup").GetChild(i);

            rewardItem[i].TxtItemName = tr.transform.FindChild("Text").GetComponent<Text>();
            rewardItem[i].imgItem = tr.transform.FindChild("Image").GetComponent<Image>();
            rewardItem[i].stateBg = tr.transform.FindChild("panel_state/Image_bg").GetComponent<Image>();
            rewardItem[i].stateIcon = tr.transform.FindChild("panel_state/Image_icon").GetComponent<Image>();
            rewardItem[i].stateValue = tr.transform.FindChild("panel_state/Text_value").GetComponent<Text>();
        }

        imgBgNormal = Resources.Load<Sprite>("Textures/GUIs/AllPanel/BgAdIPDefault");
        imgBgUp = Resources.Load<Sprite>("Textures/GUIs/AllPanel/BgAdIPUp");
        imgBgDown = Resources.Load<Sprite>("Textures/GUIs/AllPanel/BgAdIPDown");

        imgArrowUp = Resources.Load<Sprite>("Textures/GUIs/AllPanel/ICAdArrUp");
        imgArrowDown = Resources.Load<Sprite>("Textures/GUIs/AllPanel/ICAdArrDown");

    }

    void SetTextLanguage()
    {
        txtReward.text = DataManager.Instance.GetLangString("200000204"); //수령 보상
        txtConfirm.text = DataManager.Instance.GetLangString("200000006"); //수주
    }

	public void Init()
    {
        anim.Play("Popup");

        // The int overload of Random.Range excludes its upper bound, so curAdv lands in 0 to
        // Length-1. At least one AdventureInfo asset is required.
        curAdv = Random.Range(0, advInfo.Length);

        rewardItem[0].id = advInfo[curAdv].Item00;
        rewardItem[1].id = advInfo[curAdv].Item01;
        rewardItem[2].id = advInfo[curAdv].Item02;
        rewardItem[0].chance = advInfo[curAdv].Chance00;
        rewardItem[1].chance = advInfo[curAdv].Chance01;
        rewardItem[2].chance = advInfo[curAdv].Chance02;
        for (int i = 0; i < rewardItem.Length; i++)
        {
            rewardItem[i].stateBg.sprite = imgBgNormal;
            rewardItem[i].stateIcon.enabled = false;
            // The slot text starts as the base chance, and the select handlers parse and rewrite
            // this text, so it also holds the running total.
            rewardItem[i].stateValue.text = rewardItem[i].chance.ToString();
        }

        txtMoney.text = advInfo[curAdv].RewardMoney.ToString();
        txtExp.text = advInfo[curAdv].RewardExp.ToString();
        txtTime.text = advInfo[curAdv].RequestTime.ToString() + "s";

        // Counts the slots still waiting for a name and icon, so the table scan can stop early
        // once every slot has matched. If two slots share an id, the inner break fills only the
        // first one, the count never reaches zero, and the whole table is scanned.
        int startInit = rewardItem.Length;
        for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
        {
            for(int k = 0; k < rewardItem.Length; k++)
            {
                if(rewardItem[k].id == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
                {
                    rewardItem[k].TxtItemName.text = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangName();
                    rewardItem[k].imgItem.sprite = DataManager.Instance.GetImageSprite(rewardItem[k].id);
                    startInit--;
                    break;
                }
            }

            if (startInit == 0)
                break;
        }
    }

    public void OnCloseAllPanel()
    {
        SceneManager.Instance().SetCloseUI();
    }

    /// <summary>
    /// Finds the slot whose shown item name equals SkillTarget and changes only the first match.
    /// For example, with a chance of 30 and SkillLevel 5, the text goes from 30 to 35, and the up
    /// background and arrow appear.
    /// </summary>
    public void OnSelectPros(ProsInfo info)
    {
        for(int i = 0; i < rewardItem.Length; i++)
        {
            if(rewardItem[i].TxtItemName.text == info.SkillTarget)
            {
                // Convert.ToInt32 parses the slot's current text, so that text must stay numeric.
                int val = System.Convert.ToInt32(rewardItem[i].stateValue.text) + info.SkillLevel;
                rewardItem[i].stateValue.text = val.ToString();

                if (val > rewardItem[i].chance)
                {
                    rewardItem[i].stateBg.sprite = imgBgUp;
                    rewardItem[i].stateIcon.sprite = imgArrowUp;
                    rewardItem[i].stateIcon.enabled = true;
                }
                else if(val < rewardItem[i].chance)
                {
                    rewardItem[i].stateBg.sprite = imgBgDown;
                    rewardItem[i].stateIcon.sprite = imgArrowDown;
                    rewardItem[i].stateIcon.enabled = true;
                }
                else
                {
                    rewardItem[i].stateBg.sprite = imgBgNormal;
                    rewardItem[i].stateIcon.enabled = false;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Undoes OnSelectPros for the matching slot. In the earlier example, 35 minus 5 gives 30,
    /// which equals the chance, so the normal background returns and the arrow is hidden.
    /// </summary>
    public void OnDeselectPros(ProsInfo info)
    {
        for (int i = 0; i < rewardItem.Length; i++)
        {
            if (rewardItem[i].TxtItemName.text == info.SkillTarget)
            {
                int val = System.Convert.ToInt32(rewardItem[i].stateValue.text) - info.SkillLevel;
                rewardItem[i].stateValue.text = val.ToString();

                if (val > rewardItem[i].chance)
                {
                    rewardItem[i].stateBg.sprite = imgBgUp;
                    rewardItem[i].stateIcon.sprite = imgArrowUp;
                    rewardItem[i].stateIcon.enabled = true;
                }
                else if (val < rewardItem[i].chance)
                {
                    rewardItem[i].stateBg.sprite = imgBgDown;
                    rewardItem[i].stateIcon.sprite = imgArrowDown;
                    rewardItem[i].stateIcon.enabled = true;
                }
                else
                {
                    rewardItem[i].stateBg.sprite = imgBgNormal;
                    rewardItem[i].stateIcon.enabled = false;
                }
                break;
            }
        }

        // The bubble text changes only when messages exist; because the upper bound is exclusive,
        // randomIndex always stays within the list.
        if (tempBubbleMsg.Count > 0)
        {
            int randomIndex = Random.Range(0, tempBubbleMsg.Count);
            szBubble.text = tempBubbleMsg[randomIndex];
        }
    }

    /// <summary>
    /// Reads infos[0] and infos[1], so the array needs at least two elements. A null entry leaves
    /// that MiniPros field at its default.
    /// </summary>
    public void OnClickConfirm(ProsInfo[] infos)
    {
        Tbl_User_Adv_Info adv = new Tbl_User_Adv_Info();
        adv.Adv_ID = advInfo[curAdv].ID.ToString();
        adv.Adv_State = 0;

        if(null != infos[0])
        {
            adv.MiniPros1 = infos[0].ID;
        }
        if(null != infos[1])
        {
            adv.MiniPros2 = infos[1].ID;
        }

        System.DateTime dt = ServerInfo.GetNow();
        // The end time is the current server time plus RequestTime seconds. For example, 14:00:00
        // plus 90 gives 14:01:30.
        System.DateTime end = dt.AddSeconds(advInfo[curAdv].RequestTime);

        // Both times are stored as 14-digit yyyyMMddHHmmss strings.
        adv.Build_Start_Date = dt.ToString("yyyyMMddHHmmss");
        adv.Build_End_Date = end.ToString("yyyyMMddHHmmss");

        DataManager.Instance.List_Tbl_User_Adv_Info.Add(adv);

        DataManager.Instance._User_Etc_Info.Adv_Ready = 0;
        OnCloseAllPanel();
    }

    public Text szBubble;
    List<string> tempBubbleMsg = new List<string>();

    /// <summary>
    /// One reward slot: the UI references set in Awake, the item id matched against MP_ID in Init,
    /// and the base chance the select handlers compare against.
    /// </summary>
    public class RewardItem
    {
        public Text TxtItemName;
        public Image imgItem;
        public Image stateBg;
        public Image stateIcon;
        public Text stateValue;

        public string id;
        public int chance;

    }
}
