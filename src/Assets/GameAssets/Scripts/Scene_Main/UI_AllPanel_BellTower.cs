using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// UI_AllPanel_BellTower : Bell Tower를 컨트롤하는 스크립트
/// </summary>
public class UI_AllPanel_BellTower : MonoBehaviour
{
    Transform panel_effect;                 // 효과 적용 패널
    Animator anim;                          // Popup 효과 제어 애니메이션
    GameObject containerBellList;           // 리스트를 담는 용기

    Text txtStage;                          // 종 타임(Bell Time) 단계 텍스트
    Text txtStageDesc;                      // 종 타임 설명 텍스트
    Button btnConfirm;                      // 확인 버튼

    Slider sldGauge;                        // 하단 게이지 슬라이더
    Text txtBottomStage1;                   // 1단계 종 타임(Bell Time) 텍스트
    Text txtBottomStage2;                   // 2단계 종 타임(Bell Time) 텍스트
    Text txtBottomStage3;                   // 3단계 종 타임(Bell Time) 텍스트

    Button btnBottomStage1;                 // 1단계 종 타임(Bell Time) 버튼
    Button btnBottomStage2;                 // 2단계 종 타임(Bell Time) 버튼
    Button btnBottomStage3;                 // 3단계 종 타임(Bell Time) 버튼

    private int stage;                      // 종 타임(Bell Time) 단계
    private int tmpBuff;                    // 저장할 종 타임(Bell Time) 단계 버프 소요 시간(초)

    /// <summary>
    /// 게임 오브젝트가 로드되면 한번 호출 됩니다.
    /// 판넬의 객체들을 찾아 필드에 넣습니다.
    /// </summary>
    void Awake()
    {
        // An absolute scene path is used here. If the object is absent, Find returns null and
        // .transform throws.
        panel_effect = GameObject.Find("SceneManager/UI/Panel_Effect").transform; // 효과 적용 판넬
        anim = this.transform.GetComponent<Animator>();                           // Popup 효과 제어 애니메이션

        // 리스트를 담는 용기
        containerBellList = this.transform.FindChild("Container_BellList").gameObject;

        // 좌측(left) 판넬의 UI Element 참조
        txtStage        = this.transform.FindChild("Left/Group_buffDesc/Text_stage").GetComponent<Text>();
        txtStageDesc    = this.transform.FindChild("Left/Group_buffDesc/Text_desc").GetComponent<Text>();
        btnConfirm      = this.transform.FindChild("Left/Button_confirm").GetComponent<Button>();

        // 하단(Bottom) 판넬의 UI Element 참조
        sldGauge        = this.transform.FindChild("Container_Gauge/Slider").GetComponent<Slider>();
        txtBottomStage1 = this.transform.FindChild("Container_Gauge/Image_stage1/Text").GetComponent<Text>();
        txtBottomStage2 = this.transform.FindChild("Container_Gauge/Image_stage2/Text").GetComponent<Text>();
        txtBottomStage3 = this.transform.FindChild("Container_Gauge/Image_stage3/Text").GetComponent<Text>();

        btnBottomStage1 = this.transform.FindChild("Container_Gauge/Image_stage1").GetComponent<Button>();
        btnBottomStage2 = this.transform.FindChild("Container_Gauge/Image_stage2").GetComponent<Button>();
        btnBottomStage3 = this.transform.FindChild("Container_Gauge/Image_stage3").GetComponent<Button>();
    }

    /// <summary>
    /// 외부에서 init이 호출되면 게이지를 설정합니다.
    /// </summary>
    public void Init()
    {
        anim.Play("Popup"); // 화면에 보여진다. (Popup 효과 재생)

        txtBottomStage1.text = string.Format(DataManager.Instance.GetLangString("200000541"), 1);
        txtBottomStage2.text = string.Format(DataManager.Instance.GetLangString("200000541"), 2);
        txtBottomStage3.text = string.Format(DataManager.Instance.GetLangString("200000541"), 3);

        // 종 타임(Bell Time) 단계 설정
        RequestGaugeInfo();
    }

    /// <summary>
    /// 종 타임(Bell Time) 단계 설정
    /// </summary>
    private void SetValue()
    {
        // Throws if the "Heartgauge" key is missing or its text is not an integer.
        int heartGauge = int.Parse(DataManager.Instance.Dict_Gauge_Info["Heartgauge"].ToString());
        // Integer division turns the gauge into a stage: 0–99 gives 0, 250 gives 2, 300–399 gives
        // 3 and 400 gives 4, which falls to default. Values from -99 to -1 also give 0, since C#
        // division truncates toward zero.
        stage = (heartGauge / 100);

        // The slider fills over three stages, so 150 gives 0.5. Values past the slider's range are
        // clamped by the Slider.
        sldGauge.value = (heartGauge / 300f);

        switch (stage)
        {
            case 0:
                txtStage.text = string.Format(DataManager.Instance.GetLangString("200000541"), 0);
                txtStageDesc.text = DataManager.Instance.GetLangString("200000585");
                // Confirm stays disabled at stage 0, so OnClickConfirmReward cannot be reached
                // from this button without at least one stage.
                btnConfirm.interactable = false;
                btnBottomStage1.interactable = false;
                btnBottomStage2.interactable = false;
                btnBottomStage3.interactable = false;
                break;

            case 1:
                txtStage.text = string.Format(DataManager.Instance.GetLangString("200000541"), 1);
                // The 10, 30 and 60 passed here are display text only. The buff actually applied
                // comes from the server's Buff_Time in ResultUseGauge.
                txtStageDesc.text = string.Format(DataManager.Instance.GetLangString("200000542"), 10);
                btnConfirm.interactable = true;
                btnBottomStage1.interactable = true;
                btnBottomStage2.interactable = false;
                btnBottomStage3.interactable = false;
                break;

            case 2:
                txtStage.text = string.Format(DataManager.Instance.GetLangString("200000541"), 2);
                txtStageDesc.text = string.Format(DataManager.Instance.GetLangString("200000542"), 30);
                btnConfirm.interactable = true;
                btnBottomStage1.interactable = true;
                btnBottomStage2.interactable = true;
                btnBottomStage3.interactable = false;
                break;

            case 3:
                txtStage.text = string.Format(DataManager.Instance.GetLangString("200000541"), 3);
                txtStageDesc.text = string.Format(DataManager.Instance.GetLangString("200000542"), 60);
                btnConfirm.interactable = true;
                btnBottomStage1.interactable = true;
                btnBottomStage2.interactable = true;
                btnBottomStage3.interactable = true;
                break;

            // Stages above 3 and below 0 are shown like stage 0, with every button disabled.
            default:
                txtStage.text = string.Format(DataManager.Instance.GetLangString("200000541"), 0);
                txtStageDesc.text = DataManager.Instance.GetLangString("200000585");
                btnConfirm.interactable = false;
                btnBottomStage1.interactable = false;
                btnBottomStage2.interactable = false;
                btnBottomStage3.interactable = false;
                break;
        }
    }

    /// <summary>
    /// 닫기 버튼을 누르면 종 타워 패널을 끕니다.
    /// </summary>
    public void OnClickCloseButton()
    {
        // 팝업 판넬을 닫는다. (PopupBack 효과 재생)
        anim.Play("PopupBack");

        // SceneManager를 이용해 종 타워를 끈다.
        SceneManager.Instance().SetCloseUI();
    }

    /// <summary>
    /// 경고 판넬을 보여주고 Yes를 누르면 친구 농장으로 연결, No을 누르면 경고 판넬을 종료합니다.
    /// </summary>
    /// <param name="element">마을 정보</param>
    public void OnClickMovingFriendFarm(Dictionary<string, object> element)
    {
        string warning = DataManager.Instance.GetLangString("200000557");
        // "OnMB_MoveOk" is a method name called back on this gameObject, so it must match that
        // method.
        SceneManager.Instance().MessageBox(warning, "OnMB_MoveOk", string.Empty, gameObject);
        // The friend ID is stored as soon as the box opens, whatever the user answers.
        DataManager.Instance.callFriendID = element["User_ID"].ToString();
    }

    /// <summary>
    /// 친구 농장 로딩 씬으로 이동한다.
    /// </summary>
    public void OnMB_MoveOk()
    {
        // Load_FriendFarm 스테이지 로드
        Application.LoadLevel("load_FriendFarm");
    }

    /// <summary>
    /// 경고 판넬을 보여줍니다.
    /// </summary>
    public void OnClickConfirmReward()
    {
        string warning = string.Format(DataManager.Instance.GetLangString("200000526"), stage);
        // stage is the value from the last SetValue, not a fresh server read.
        SceneManager.Instance().MessageBox(warning, "OnMB_RewardOk", string.Empty, gameObject);
    }

    /// <summary>
    /// Network 보상 통신을 시도합니다.
    /// </summary>
    public void OnMB_RewardOk()
    {
        RequestUseGauge();
    }

    /// <summary>
    /// 종타임 적용을 위해 버프 소요시간(초) 도출 후, UI_Primary에 종타임을 세팅합니다.
    /// </summary>
    private void DelaySetValue()
    {
        // The panel closes before the buff effect starts.
        OnClickCloseButton();

        EffectManager.Instance.ReadyToBuffEffect();
        // tmpBuff is in seconds and is shown in whole minutes, truncated: 1800 gives 30 and 90
        // gives 1.
        panel_effect.SendMessage("ReadyToBuffTime", string.Format(DataManager.Instance.GetLangString("200000542"), (tmpBuff / 60)));
        GameManager.Instance().AllProduceTimeDecrease(tmpBuff);
    }

    #region Network
    /// <summary>
    /// 종 단계에 필요한 포인트를 요청합니다.
    /// </summary>
    public void RequestGaugeInfo()
    {
        Dictionary<string, object> tmp1 = new Dictionary<string, object>();
        tmp1.Add("User_ID", DataManager.Instance.user_idx);

        Dictionary<string, object> jsonIn = new Dictionary<string, object>();
        jsonIn.Add("Get_Heart_Gauge", tmp1);

        // The reply arrives later in ResultGaugeInfo. Until then the labels and buttons keep their
        // previous state.
        Network.Instance.requestServer(jsonIn, ResultGaugeInfo);
    }

    /// <summary>
    /// 종 단계에 필요한 포인트를 Network를 통해 얻어와 종단계에 맞는 정보를 Setting 합니다.
    /// </summary>
    /// <param name="jsonIn">Network 결과</param>
    public void ResultGaugeInfo(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("Get_Heart_Gauge"))
        {
            // This empties the previous dictionary in place before it is replaced, so any other
            // holder of that instance sees it empty.
            if (DataManager.Instance.Dict_Gauge_Info != null) DataManager.Instance.Dict_Gauge_Info.Clear();

            // The reference must be replaced before SetValue, which reads Dict_Gauge_Info. If the
            // value is not a Dictionary<string, object>, the cast throws.
            DataManager.Instance.Dict_Gauge_Info = (Dictionary<string, object>)jsonIn["Get_Heart_Gauge"];

            SetValue();

            // Broadcast only after the new gauge data and buttons are set.
            containerBellList.BroadcastMessage("OnReset");
        }
        else
        {
            Debug.LogError("ResultGaugeInfo - Get_Heart_Gauge is none");
        }
    }

    /// <summary>
    /// 종 타임을 얻기 위해서 Network 통신으로 보상을 요청합니다.
    /// </summary>
    public void RequestUseGauge()
    {
        Dictionary<string, object> tmp1 = new Dictionary<string, object>();
        tmp1.Add("User_ID", DataManager.Instance.user_idx);

        Dictionary<string, object> jsonIn = new Dictionary<string, object>();
        jsonIn.Add("Use_Friend_Gauge", tmp1);

        Network.Instance.requestServer(jsonIn, ResultUseGauge);
    }

    /// <summary>
    /// Network로 종 단계 보상에 맞는 버프 시간을 얻어와 0.35초 후에 종 버프를 세팅합니다.
    /// </summary>
    /// <param name="jsonIn">Network 결과</param>
    public void ResultUseGauge(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("Use_Friend_Gauge"))
        {
            Dictionary<string, object> jsonOut = (Dictionary<string, object>)jsonIn["Use_Friend_Gauge"];

            // Kept in a field because Invoke cannot pass arguments to DelaySetValue.
            tmpBuff = int.Parse(jsonOut["Buff_Time"].ToString());

            // 0.35초 후 종 버프 세팅
            Invoke("DelaySetValue", 0.35F);
        }
        else
        {
            Debug.LogError("ResultUseGauge - Get_Heart_Gauge is none");
        }
    }
    #endregion
}
