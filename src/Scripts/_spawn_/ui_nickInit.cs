/*
 * Lets the player choose a new nickname in two steps: a server duplicate check, then a change
 * request accepted only for the exact text that passed the check. While a request is pending,
 * isWaitCallback and the disabled buttons block new ones, and each reply schedules
 * ClearWaitCallBack 0.5 s later to enable them again. A successful change asks DeviceChecker to
 * continue with RequestCheckClause and hides this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_nickInit : MonoBehaviour 
{
	public Text txtInputNick;
	public Text txtNotice;
	public Button btnCheckDuplicate;
	public Button btnChangeNick;

	bool isVaildate;
	bool isWaitCallback;
	/// <summary>
	/// The text sent with the latest duplicate check; confirm compares the current input against
	/// it.
	/// </summary>
	string checkedNick;

	// Use this for initialization
	void Awake () 
	{
		isVaildate = false;
		isWaitCallback = false;
	}

	
	/// <summary>
	/// Example: "abc" passes the check and the input is then edited to "abd"; confirm now returns
	/// without a request until "abd" is checked too.
	/// </summary>
	public void OnClickConfirm()
	{
		if (isVaildate == false || isWaitCallback == true || txtInputNick.text != checkedNick)
			return;

		CtrlFx.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
		isWaitCallback = true;
		btnCheckDuplicate.interactable = false;
		btnChangeNick.interactable = false;

		int GAME_NO = 1;
		dt.RequestServer(new dt_Change_NicName(DataManager.Instance.user_idx, txtInputNick.text, GAME_NO.ToString()), ResultChangeNick);
	}
	
	public void OnClickDuplicate()
	{
		if (isWaitCallback == true)
			return;

		CtrlFx.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
		isWaitCallback = true;
		btnCheckDuplicate.interactable = false;
		btnChangeNick.interactable = false;
		// Clears the previous result and validity before asking, so an old pass cannot be
		// confirmed while the new check is pending.
		txtNotice.text = string.Empty;
		isVaildate = false;
		checkedNick = txtInputNick.text;

		// Here the game number 1 is passed as an int.
		dt.RequestServer(new dt_Check_NickName(txtInputNick.text, 1), ResultCheckNick);
	}

	private void ResultCheckNick(Dictionary<string, object> jsonIn)
	{
		Invoke("ClearWaitCallBack", 0.5f);

		if (jsonIn.ContainsKey("Check_NickName") == true)
		{
			Dictionary<string, object> ret = (Dictionary<string, object>) jsonIn["Check_NickName"];

			if (ret.ContainsKey("Return") == true)
			{
				txtNotice.text = DataManager.Instance.GetLangString("200000502");
				Color setColor;
				Color.TryParseHexString("3C8A20FF", out setColor);
				txtNotice.color = setColor;
				isVaildate = true;
			}
			else if( ret.ContainsKey("Error") == true ) 
			{
				txtNotice.text = DataManager.Instance.GetLangString("200000503");
				Color setColor;
				Color.TryParseHexString("9E0B0FFF", out setColor);
				txtNotice.color = setColor;
				isVaildate = false;
			}
			else
				Debug.LogError("ResultCheckNick -  Return and Error is none.");
		}
		else
			Debug.LogError("ResultCheckNick -  Check_NickName is none.");
	}

	/// <summary>
	/// Only a "Return" entry finishes the flow. An error is only logged, and since isVaildate stays
	/// true, confirm can be pressed again once the buttons return after 0.5 s.
	/// </summary>
	private void ResultChangeNick(Dictionary<string, object> jsonIn)
	{
		Invoke("ClearWaitCallBack", 0.5f);

		if (jsonIn.ContainsKey("Change_NicName") == true)
		{
			Dictionary<string, object> ret = (Dictionary<string, object>) jsonIn["Change_NicName"];
			if (ret.ContainsKey("Return") == true)
			{
				DeviceChecker.Instance.RequestCheckClause();
				this.gameObject.SetActive(false);
			}
			else if( ret.ContainsKey("Error") == true ) 
				Debug.LogError("ResultChangeNick -  Error!!");
			else
				Debug.LogError("ResultChangeNick -  Return and Error is none.");
		}
		else
			Debug.LogError("ResultChangeNick -  Change_NicName is none.");

	}
	
	private void ClearWaitCallBack()
	{
		isWaitCallback = false;
		btnCheckDuplicate.interactable = true;
		btnChangeNick.interactable = true;
	}
}
