/*
 * Drives one dealer slot's lock overlay. SetRock stores the slot and an end time in ticks and
 * shows the overlay. While the overlay is active, LateUpdate recomputes the remaining time and the
 * cash price to skip the wait, and when time runs out the parent panel swaps the slot's item.
 * QuickResetItem pays that price through the server to end the lock early.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ui_allpanel_dealer_item : MonoBehaviour
{
	public ui_allpanel_dealer _parent;
	public GameObject RockSwitch;
	public Text szTime;
	public Text szQuickCash;
	DateTime EndTime;
	int SlotNo;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (RockSwitch.activeSelf)
		{
			SetTextTime();
		}
	}
	
	public void SetUnSelect() {
		RockSwitch.SetActive(false);
	}
	
	public void SetRock(int nSlot, string endTime) {
		SlotNo = nSlot;
		EndTime = new DateTime(long.Parse(endTime));
		RockSwitch.SetActive(true);
		SetTextTime();
	}
	
	void SetTextTime() {
		if (EndTime.Ticks > ServerInfo.GetNow().Ticks) {
			DateTime nTick = new DateTime((EndTime.Ticks) - (ServerInfo.GetNow().Ticks));
			// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, rounded down.
			int nSecond = (int) (nTick.Ticks / 10000000);
			// Row i of the time-cost table covers remaining seconds from the previous row's Time
			// (0 for the first row) up to its own Time. For example, with Times "60" and "300",
			// 120 seconds left falls in row 1 and shows that row's price. If no row covers the
			// value, the last price shown stays.
			for (int i = 0; i < DataManager.Instance.db_Tbl_R_TimeCoast_Info.Length; i++) {
				long start = 0;
				long end = 0;
				if (i == 0) {
					start = 0;
					end = long.Parse (DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Time);
				} else {
					start = long.Parse (DataManager.Instance.db_Tbl_R_TimeCoast_Info [i - 1].Time);
					end = long.Parse (DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Time);
				}
				
				if (nSecond >= start && nSecond < end) {
					szQuickCash.text = DataManager.Instance.db_Tbl_R_TimeCoast_Info [i].Price;
					break;
				}
			}
			
			szTime.text = SceneManager.Instance().GetTimeString(nSecond);
		} else {
			ResetItem();
		}
	}

	void ResetItem() {
		szTime.text = "0s";
		_parent.ResetItem(SlotNo);
		RockSwitch.SetActive(false);
		NetworkManager.Instance().UpdateUserData();
	}
	
	public void QuickResetItem() {
		// The price is read back from the displayed text with commas removed, and compared with
		// the player's cash before any request is sent.
		long cash =  long.Parse (szQuickCash.text.Replace (",",""));
		if (cash > long.Parse (DataManager.Instance.User_Info.Cash)) {
			string strMessage = DataManager.Instance.GetLangString("200000093");
			SceneManager.Instance().MessageBox(strMessage, string.Empty, this.gameObject);
		} else {
			dt.RequestServer(new dt_TimeCoast_SellShop(DataManager.Instance.user_idx, cash.ToString()), OnTimeCoast_SellShop);
		}
	}
	
	public void OnTimeCoast_SellShop(Dictionary<string, object> jsonIn) {
		print(JsonMapper.ToJson(jsonIn));

		if (jsonIn.ContainsKey("TimeCoast_SellShop") == true) { 
			
			foreach (KeyValuePair<string, object> keyValue in jsonIn) { 
				Dictionary<string, object> data = keyValue.Value as Dictionary<string, object>;
				
				if (data.ContainsKey("Error") == false) { 
					DataManager.Instance.User_Info.Cash = data["Cash"].ToString();
					szTime.text = "0s";
					_parent.ResetItem(SlotNo);
					RockSwitch.SetActive(false);
					SoundManager.Instance.PlaySound (FxSoundType.Farm_fx_gemuse);
					ResetItem();
				}
			}				
		}
	}
}
