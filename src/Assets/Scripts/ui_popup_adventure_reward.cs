/*
 * Shows the reward popup for a finished adventure and pays out the reward. Awake loads every
 * AdventureInfo asset under GameData/Adventure. OnEnable matches the first user adventure record's
 * Adv_ID against those assets and fills in the coin, experience and three item images. Confirming
 * adds the coin and experience, gives one of each item, clears the user's adventure list and sends
 * OnCompleteReward to the adventure button before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ui_popup_adventure_reward : MonoBehaviour
{
    Animator anim;
    public Transform targetAdv;

    /// <summary>
    /// Adventure definitions loaded once in Awake. advId indexes this array; OnEnable sets it and
    /// OnClickConfirm reuses it.
    /// </summary>
    AdventureInfo[] advInfo;
    int advId;

    Image imgItem00;
    Image imgItem01;
    Image imgItem02;
    Text txtTitle;
    Text txtDesc;
    Text txtConfirm;
    Text txtCancel;

    Text txtCoin;
    Text txtExp;
    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
        anim.Play("DefaultGroupUI");

        if (targetAdv == null) {
            targetAdv = GameObject.Find("Bottom/BtnAdven").transform;
        }

        advInfo = Resources.LoadAll<AdventureInfo>("GameData/Adventure");

        imgItem00 = transform.FindChild("Image_bg/Panel_items/Image_item00").GetComponent<Image>();
        imgItem01 = transform.FindChild("Image_bg/Panel_items/Image_item01").GetComponent<Image>();
        imgItem02 = transform.FindChild("Image_bg/Panel_items/Image_item02").GetComponent<Image>();

        txtTitle = transform.FindChild("Image_bg/Image_title/Text").GetComponent<Text>();
        txtDesc = transform.FindChild("Image_bg/Image_description/Text").GetComponent<Text>();
        txtConfirm = transform.FindChild("Image_bg/Button_confirm/Text").GetComponent<Text>();
        txtCancel = transform.FindChild("Image_bg/Button_cancel/Text").GetComponent<Text>();

        // Called only after the title, description and button texts are found, since it writes to
        // them.
        SetTextLanguage();
        //돈 ,경험치 
        txtCoin = transform.FindChild("Image_bg/Text_coin").GetComponent<Text>();
        txtExp = transform.FindChild("Image_bg/Text_exp").GetComponent<Text>();
    }
    void OnEnable()
    {
        // With no adventure record, the popup is neither animated in nor filled.
        if (DataManager.Instance.List_Tbl_User_Adv_Info.Count > 0) {
            OnPopup();//일단 보이고 

            // The match is done on strings, so each asset's ID is converted with ToString before
            // it is compared with Adv_ID.
            advId = System.Array.FindIndex(advInfo, a => a.ID.ToString() == DataManager.Instance.List_Tbl_User_Adv_Info[0].Adv_ID);
            //경험치 ,돈
            txtCoin.text = advInfo[advId].RewardMoney.ToString();
            txtExp.text = advInfo[advId].RewardExp.ToString();

            //리스트내의 이미지들 
            imgItem00.sprite = DataManager.Instance.GetImageSprite(advInfo[advId].Item00);
            imgItem01.sprite = DataManager.Instance.GetImageSprite(advInfo[advId].Item01);
            imgItem02.sprite = DataManager.Instance.GetImageSprite(advInfo[advId].Item02);
        }
    }
    void SetTextLanguage()
    {
        txtTitle.text = DataManager.Instance.GetLangString("200000182");// 모험 완료
        txtDesc.text = DataManager.Instance.GetLangString("200000101");//보상 획득
        txtConfirm.text = DataManager.Instance.GetLangString("200000006");//확인
        txtCancel.text = DataManager.Instance.GetLangString("200000007");//취소
    }

    public void OnPopup()
    {
        anim.Play("Popup");
    }
    public void OnClosePopup()
    {
        anim.Play("PopupBack");
        StartCoroutine("ClosePopup");
    }
    IEnumerator ClosePopup()
    {
        yield return new WaitForSeconds(0.7f);
        SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
    }

    public void OnClickConfirm()
    {
        // An emptied list makes this return at once, so one record's reward is paid only once.
        if (DataManager.Instance.List_Tbl_User_Adv_Info.Count == 0) return;
        // Coin is kept as a string. For example, "500" plus a RewardMoney of 120 is written back
        // as "620".
        long userCoin = long.Parse(DataManager.Instance.User_Info.Coin);
        DataManager.Instance.User_Info.Coin = (userCoin + advInfo[advId].RewardMoney).ToString();//모험 보상코인 추가

        DataManager.Instance.AddUserExpAndGetLevel(advInfo[advId].RewardExp);//경험치 얻기
        //아이템 3종 지급
        SceneManager.Instance().AddInventoryItem(advInfo[advId].Item00, InventoryItemType.mp, 1);
        SceneManager.Instance().AddInventoryItem(advInfo[advId].Item01, InventoryItemType.mp, 1);
        SceneManager.Instance().AddInventoryItem(advInfo[advId].Item02, InventoryItemType.mp, 1);

        //모험 진행리스트 초기화 
        DataManager.Instance.List_Tbl_User_Adv_Info.Clear();

        // The adventure button is told before the close animation starts.
        targetAdv.SendMessage("OnCompleteReward");
        OnClosePopup();
    }
}
