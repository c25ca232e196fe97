/*
 * Drives the adventure status icon through four values of curState: 0 hidden/idle, 1 ready light,
 * 2 in progress (clock), 3 finished (box). Awake loads the three sprites and resets the daily
 * adventure count when the login day differs from the last logout day. OnEnable restores the state
 * from DataManager. Each frame, Update checks whether a running adventure has ended and then calls
 * ProcessAdvEvents. When no light is scheduled, ProcessAdvEvents starts a coroutine that switches
 * on the ready light after a delay. OnCompleteReward returns the icon to idle and re-arms
 * scheduling until three adventures have been done.
 */
using UnityEngine;
using System;
using System.Collections;

public class ui_bottom_adventurer : MonoBehaviour {

	private UnityEngine.UI.Image imgState;
	private Sprite _light;
	private Sprite watch;
	private Sprite box;

	public Transform targetClose;

	/// <summary>
	/// Sets the length of possibleAdv and remainDelayAdv.
	/// </summary>
	private int maxAdv = 2;
	private int curState;
	private bool[] possibleAdv;
	private float[] remainDelayAdv;
	/// <summary>
	/// seq 0 schedules a light after a random delay, 1 after a fixed 3 seconds, and 2 schedules
	/// nothing; seqFlag true means no new coroutine should be started.
	/// </summary>
	private int seq;
	private bool seqFlag;

	private float minDelay;

	void Awake() {
		imgState = transform.FindChild("Image_state").GetComponent<UnityEngine.UI.Image>();
		
		_light = Resources.Load<Sprite>("Textures/GUIs/Default/ICAdStartRight");
		watch = Resources.Load<Sprite>("Textures/GUIs/Default/ICAdIngClock");
		box = Resources.Load<Sprite>("Textures/GUIs/Default/ICAdEndBox");
		
		if (targetClose == null) {
			// When no target is assigned in the Inspector, walks three parents up to find the pay
			// popup.
			targetClose = transform.parent.parent.parent.Find("Popup_Adventure_Pay");
		}
		
		imgState.enabled = false;
		curState = 0;
		
		possibleAdv = new bool[maxAdv];
		remainDelayAdv = new float[maxAdv];
		for (int i=0;i<maxAdv;i++) {
			possibleAdv [i] = false;
			remainDelayAdv [i] = 0.0f;
		}

	if(DataManager.Instance.User_Info.NickName != "")
	{
			string LoginDate = DataManager.Instance.User_Info.Last_LoginDate;
			string LogoutDate = DataManager.Instance.User_Info.Last_LogoutDate;
			
			// The first eight characters of each date form a day key; a login on a different day
			// from the last logout resets Adv_Count to zero.
			int loginTempDay = int.Parse(LoginDate.Substring(0, 8));	
			int logoutTempDay = int.Parse(LogoutDate.Substring(0, 8));	
			
			if(loginTempDay !=logoutTempDay)
			{

				DataManager.Instance._User_Etc_Info.Adv_Count = 0;
			}
		}
		else
		{
			DataManager.Instance._User_Etc_Info.Adv_Count = 0;
		}
		
		// 지연 시간
		minDelay = DataManager.Instance.LoadingDelay;
	}
	
	
	void OnEnable() {
		// 쏘고자 하는 대기 시간 이벤트에 대한...
		if (DataManager.Instance._User_Etc_Info.Adv_Ready == 1) {
	
			imgState.sprite = _light;
			curState = 1;
			imgState.enabled = true;
			seq = 2;
			seqFlag = true;
		} else {
			if( DataManager.Instance.List_Tbl_User_Adv_Info.Count > 0)
			{
				// The first adventure record decides the icon: Adv_State 0 shows the clock,
				// anything else shows the box.
				if( DataManager.Instance.List_Tbl_User_Adv_Info[0].Adv_State == 0)
				{
					imgState.sprite = watch;
					curState = 2;
				}
				else
				{
					imgState.sprite = box;
					curState = 3;
				}
				imgState.enabled = true;
				
				seq = 2;
				seqFlag = true;
			}
			else
			{
				// Fewer than three adventures today schedules a light: the first of the day uses
				// the random delay and later ones use 3 seconds, so Adv_Count 2 gives seq 1.
				if (DataManager.Instance._User_Etc_Info.Adv_Count < 3) {
					if (DataManager.Instance._User_Etc_Info.Adv_Count >= 1) {
						seq = 1;
					} else {
						seq = 0;
					}

					seqFlag = false;
					curState = 0;
				} else {
					seq = 2;
					seqFlag = true;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// Build_End_Date is read as fixed-width fields (year 4, then month, day, hour, minute,
		// second at 2 each), so it needs at least 14 digits.
		if (curState == 2 && DataManager.Instance.List_Tbl_User_Adv_Info.Count > 0) {
			string endDateTemp = DataManager.Instance.List_Tbl_User_Adv_Info[0].Build_End_Date;
			int year = int.Parse(endDateTemp.Substring(0, 4));	
			int month = int.Parse(endDateTemp.Substring(4, 2));	
			int day = int.Parse(endDateTemp.Substring(6, 2));	
			int hour = int.Parse(endDateTemp.Substring(8, 2));	
			int min = int.Parse(endDateTemp.Substring(10, 2));	
			int sec = int.Parse(endDateTemp.Substring(12, 2));	
			
			DateTime endDateTime = new DateTime(year, month, day, hour, min, sec);
			
			DateTime nowDateTime = ServerInfo.GetNow ();

			// Once the end time passes, the record and the icon move to the finished state, and an
			// open pay popup is told to close.
			if( endDateTime <=  nowDateTime)
			{
				DataManager.Instance.List_Tbl_User_Adv_Info[0].Adv_State = 1;

				curState = 3;
				imgState.sprite = box;
				if (targetClose.gameObject.activeSelf) {
					targetClose.SendMessage("OnClosePopup");
				}
			}
		}

		ProcessAdvEvents();
	}
	
	public void OnCompleteAdv() {
		curState = 3;
		imgState.sprite = box;
	}
	
	public void OnCompleteReward() {
		curState = 0;
		imgState.enabled = false;
		DataManager.Instance._User_Etc_Info.Adv_Count++;
		// For example, Adv_Count rising to 3 gives seq 2, so no further light is scheduled.
		seq = DataManager.Instance._User_Etc_Info.Adv_Count < 3 ? 1 : 2;
		seqFlag = false;
	}
	
	public void OnClickProsUI() {
		
		switch(curState) {
			//대기중
		case 0:
			string toastMsg = DataManager.Instance.GetLangString ("200000413");
			SimpleSystemUI.ShowToastNotification(toastMsg, DataManager.Instance.nToastType);
			break;
			//보상가능
		case 1:
			if(SceneManager.Instance().GetNowGUI () != SceneUI.Town_Popup_Adventure)
				SceneManager.Instance().DrawGUI(SceneUI.Town_Popup_Adventure);
			break;
			//진행중
		case 2:
			if(SceneManager.Instance().GetNowGUI () != SceneUI.Town_Popup_Adventure_Pay)
				SceneManager.Instance().DrawGUI(SceneUI.Town_Popup_Adventure_Pay);
			break;
			//진행완료 보상대기중
		case 3:
			if(SceneManager.Instance().GetNowGUI () != SceneUI.Town_Popup_Adventure_Reward)
				SceneManager.Instance().DrawGUI(SceneUI.Town_Popup_Adventure_Reward);
			break;
		}
	}
   
	public void OnActiveLight() {
		imgState.enabled = true;
		imgState.sprite = _light;
		curState = 1;
		DataManager.Instance._User_Etc_Info.Adv_Ready = 1;
	}
	
	private void ProcessAdvEvents()
	{
		//예약되지 않은 이벤트가 있으면
		if(!seqFlag) {
			//보상가능 / 진행중
			switch(seq) {
				//보상가능
			case 0:
				// seq is set to 2 before the coroutine starts; when the coroutine later clears
				// seqFlag, this switch does nothing, so at most one light is pending.
				seqFlag=true;
				seq = 2;
				StartCoroutine("WaitingLight");
				break;
			case 1:
				seqFlag=true;
				seq = 2;
				StartCoroutine("WaitingLightContinue");
				break;
				//진행중
			case 2:
				break;
			}
		}
	}
	
	private IEnumerator WaitingLight()
	{
		// The float Random.Range returns a delay from minDelay up to minDelay + 5 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, minDelay + 5.0f));
		OnActiveLight();
		seqFlag = false;
	}
	private IEnumerator WaitingLightContinue()
	{
		yield return new WaitForSeconds(3);
		OnActiveLight();
		seqFlag = false;
	}
}
