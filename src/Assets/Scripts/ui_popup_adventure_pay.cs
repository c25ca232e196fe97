/*
 * Drives a three-page popup for finishing an in-progress adventure early with cash: a pay page
 * with the remaining time and cost, a confirm page, and a not-enough-cash page. curState selects
 * which page OnPopup animates in and which page OnClosePopup animates out, and the click handlers
 * set curState before calling OnPopup. OnEnable turns the first adventure record's end date into a
 * countdown, which Update lowers each frame. Confirming deducts cash, marks the adventure record,
 * saves user data and messages the adventure button before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ui_popup_adventure_pay : MonoBehaviour
{
    /// <summary>
    /// There is one Animator per page. "Popup" shows a page, "PopupBack" hides it, and
    /// "DefaultGroupUI" is the resting state.
    /// </summary>
    Animator animPagePay;
    Animator animPageConfirm;
    Animator animPageNocash;
    /// <summary>
    /// Receives the OnCompleteAdv message after payment. When it is left unassigned in the
    /// inspector, Awake looks it up by its scene path.
    /// </summary>
    public Transform targetAdv;

    /// <summary>
    /// The current page: 0 is pay, 1 is confirm, 2 is not enough cash.
    /// </summary>
    int curState;

    Text txtTitle;
    Text txtConfirmImmediate;
    Text txtCheckImmediate;
    Text txtConfirm;
    Text txtCancel;
    Text txtNocash;
    Text txtConfirmNocash;
    Text txtTime;
    Text txtCost;
    Text txtCostConfirm;

    /// <summary>
    /// Shown as the price on the pay and confirm pages.
    /// </summary>
    public int costValue = 100;
    string endTime;
    /// <summary>
    /// Countdown to the adventure's end. Update only lowers it while it is above zero.
    /// </summary>
    System.TimeSpan remainTime;
    float startTime;
    float curTime;

    // Use this for initialization
    void Awake()
    {
        animPagePay = transform.FindChild("Page_Pay").GetComponent<Animator>();
        animPageConfirm = transform.FindChild("Page_Confirm").GetComponent<Animator>();
        animPageNocash = transform.FindChild("Page_NoCash").GetComponent<Animator>();

        if (targetAdv == null) {
            targetAdv = GameObject.Find("Bottom/BtnAdven").transform; // targetAdv : ui_mainscene_bottom_control's Adven Button : new Event Check, Display Time Update
        }

        // All three pages start in the resting state, so OnEnable can pop up just one.
        animPagePay.Play("DefaultGroupUI");
        animPageConfirm.Play("DefaultGroupUI");
        animPageNocash.Play("DefaultGroupUI");

        curState = 0;
        //각 텍스트 찾기
        txtTitle = transform.FindChild("Page_Pay/Image_bg/Image_title/Text").GetComponent<Text>();
        txtConfirmImmediate = transform.FindChild("Page_Pay/Image_bg/Button_confirm/Text").GetComponent<Text>();
        txtCheckImmediate = transform.FindChild("Page_Confirm/Image_bg/Image_title/Text").GetComponent<Text>();
        txtConfirm = transform.FindChild("Page_Confirm/Image_bg/Button_confirm/Text").GetComponent<Text>();
        txtCancel = transform.FindChild("Page_Confirm/Image_bg/Button_cancel/Text").GetComponent<Text>();
        txtNocash = transform.FindChild("Page_NoCash/Image_bg/Image_title/Text").GetComponent<Text>();
        txtConfirmNocash = transform.FindChild("Page_NoCash/Image_bg/Button_confirm/Text").GetComponent<Text>();
        txtTime = transform.FindChild("Page_Pay/Image_bg/Panel_time/Image_bg/Text").GetComponent<Text>();
        txtCost = transform.FindChild("Page_Pay/Image_bg/Panel_cost/Image_bg/Text").GetComponent<Text>();
        txtCostConfirm = transform.FindChild("Page_Confirm/Image_bg/Panel_cost/Image_bg/Text").GetComponent<Text>();

        // Cleared so that no placeholder shows when OnEnable finds no adventure record and leaves
        // these texts untouched.
        txtTime.text = string.Empty;
        txtCost.text = string.Empty;
        txtCostConfirm.text = string.Empty;

        //언어셋팅 
        SetTextLanguage();

        //남은 시간셋팅
        remainTime = new System.TimeSpan();
        startTime = Time.time;
    }

    /// <summary>
    /// Runs on every activation, so the popup reopens on the pay page with a freshly computed
    /// countdown.
    /// </summary>
    void OnEnable()
    {
        curState = 0;
        OnPopup();

        // With no adventure record, the time and cost texts stay empty.
        if (DataManager.Instance.List_Tbl_User_Adv_Info.Count > 0) {
            //남은 시간 설정
            endTime = DataManager.Instance.List_Tbl_User_Adv_Info[0].Build_End_Date;//20121121164206 year 4, month 2, day 2, hour 2, min 2, sec 2
            // Build_End_Date is read as fixed-width digits yyyyMMddHHmmss. For example,
            // "20121121164206" gives 2012-11-21 16:42:06. A shorter string or non-digit characters
            // make Substring or int.Parse throw.
            int year = int.Parse(endTime.Substring(0, 4));
            int month = int.Parse(endTime.Substring(4, 2));
            int day = int.Parse(endTime.Substring(6, 2));
            int hour = int.Parse(endTime.Substring(8, 2));
            int min = int.Parse(endTime.Substring(10, 2));
            int sec = int.Parse(endTime.Substring(12, 2));
            //date time endTime
            System.DateTime Second = new System.DateTime(year, month, day, hour, min, sec);
            //date time now
            System.DateTime Now = ServerInfo.GetNow();

            // The end date is compared with the server clock. An end that has already passed shows
            // "0s" and leaves nothing for Update to count down.
            if (Second > Now) {
                remainTime = Second - Now;
                DisplayTimeText();
            } else {
                remainTime = System.TimeSpan.FromSeconds(0);
                txtTime.text = "0s";
            }

            //금액 설정
            txtCost.text = costValue.ToString();
            txtCostConfirm.text = costValue.ToString();
        }
    }

    //언어셋팅
    void SetTextLanguage()
    {
        txtTitle.text = DataManager.Instance.GetLangString("200000182");// 모험 완료
        txtConfirmImmediate.text = DataManager.Instance.GetLangString("200000133");//즉시 완료
        txtCheckImmediate.text = DataManager.Instance.GetLangString("200000107");// 즉시완료 하시겠습니까?
        txtConfirm.text = DataManager.Instance.GetLangString("200000006");//확인
        txtCancel.text = DataManager.Instance.GetLangString("200000007");//취소
        txtNocash.text = DataManager.Instance.GetLangString("200000093");//캐쉬 부족
        txtConfirmNocash.text = DataManager.Instance.GetLangString("200000006");//확인
    }

    //남은 시간 보여주기
    void DisplayTimeText()
    {
        // Builds the text from hours down to seconds and leaves out zero hours or minutes. For
        // example, 1 hour, 0 minutes and 5 seconds shows "1h 5s". Only the Hours, Minutes and
        // Seconds components are read.
        txtTime.text = string.Empty;

        if (remainTime.Hours > 0) {
            txtTime.text += remainTime.Hours.ToString() + "h ";
        }
        if (remainTime.Minutes > 0) {
            txtTime.text += remainTime.Minutes.ToString() + "m ";
        }		
        if (remainTime.Seconds >= 0) {
            txtTime.text += remainTime.Seconds.ToString() + "s";			
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Subtracts each frame's elapsed time, so the display follows local time without asking
        // the server again. The last subtraction can step past zero, and after that this check
        // stops further updates.
        if (remainTime > System.TimeSpan.FromSeconds(0)) {
            System.TimeSpan DecreasedTime = System.TimeSpan.FromSeconds(Time.deltaTime);
            remainTime -= DecreasedTime;
            DisplayTimeText();
        }
    }

    //팝업창상태에서의 인터페이스 기능들 (실행 ,취소 ,확인 ,즉시완료 ) 
    public void OnPopup()
    {    
        // Only the chosen page plays "Popup" while the other two go to the resting state, so
        // switching state leaves one page shown.
        if (curState == 0) {//팝업상태 0
            animPagePay.Play("Popup");
            animPageConfirm.Play("DefaultGroupUI");
            animPageNocash.Play("DefaultGroupUI");
        }
        else if (curState == 1) {//팝업상태 1 
            animPageConfirm.Play("Popup");
            animPagePay.Play("DefaultGroupUI");
            animPageNocash.Play("DefaultGroupUI");
        }
        else if (curState == 2) {//팝업상태 2 
            animPageNocash.Play("Popup");
            animPageConfirm.Play("DefaultGroupUI");
            animPagePay.Play("DefaultGroupUI");
        }
    }
    public void OnClosePopup()
    {
        // Only the page for the current state plays PopupBack. Every state then starts the same
        // delayed close.
        if (curState == 0) {//팝업상태 0 상태에서 빠져나가기
            animPagePay.Play("PopupBack");
            StartCoroutine("ClosePopup");
        }
        else if (curState == 1) {//팝업상태 1 상태에서 빠져나가기
            animPageConfirm.Play("PopupBack");
            StartCoroutine("ClosePopup");
        }
        else if (curState == 2) {//팝업상태 2 상태에서 빠져나가기
            animPageNocash.Play("PopupBack");
            StartCoroutine("ClosePopup");
        }
    }
    /// <summary>
    /// Waits 0.7 seconds so PopupBack can play, then DrawGUI switches to the town's default UI.
    /// </summary>
    IEnumerator ClosePopup()
    {
        yield return new WaitForSeconds(0.7f);
        SceneManager.Instance().DrawGUI(SceneUI.Town_Default);
    }

    //젬 갯수체크 
    public void OnClickPayOk()
    {
        // Cash is kept as a string and parsed on each click. At 100 or more the confirm page
        // opens; otherwise the not-enough-cash page opens.
        long cashCount = long.Parse(DataManager.Instance.User_Info.Cash);
        if (cashCount >= 100) {
            curState = 1;
            OnPopup();
        } else {
            curState = 2;
            OnPopup();
        }
    }

    public void OnClickConfirm()//확인 버튼으로 젬을 차감하고 모험을 즉시 완료
    {
        // The balance is checked again here, so the deduction only happens with enough cash. For
        // example, "250" is written back as "150".
        long cashCount = long.Parse(DataManager.Instance.User_Info.Cash);
        if (cashCount >= 100) {
            cashCount -= 100;
            DataManager.Instance.User_Info.Cash = cashCount.ToString();

            // Only the first adventure record is given Adv_State 1, and this happens before user
            // data is sent.
            if (DataManager.Instance.List_Tbl_User_Adv_Info.Count > 0) {
                DataManager.Instance.List_Tbl_User_Adv_Info[0].Adv_State = 1;
            }

            // User data is saved before targetAdv is notified. The close that follows runs with
            // curState 1, so the confirm page animates out.
            NetworkManager.Instance().UpdateUserData();
            targetAdv.SendMessage("OnCompleteAdv");
            OnClosePopup();
        } else {
            curState = 2;
            OnPopup();
        }
    }
}
