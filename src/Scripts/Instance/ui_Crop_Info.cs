/*
 * Counts down a producing slot and lets the player finish it instantly for cash. Update parses
 * crop_time (yyyyMMddHHmmss) every frame and shows the hours, minutes and seconds left against
 * server time. ButtonCash deducts cash locally, stamps every building row for the slot as finished
 * and sends WorkCrop4 to objects tagged with its building id.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LitJson;

public class ui_Crop_Info : MonoBehaviour {

	int slotNo = 0;
	public Text DisCountSec;
	public Text Cash;
	public Text CropName;
	string crop_name = string.Empty;
	string crop_time = string.Empty;
	string crop_cash = string.Empty;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Only a 14-character string is parsed. Clearing crop_time when time runs out stops the
		// countdown, and zero hour, minute or second parts are left out of the text.
		if (crop_time.Length == 14) {
			string crop_tt = crop_time;
			int year = int.Parse (crop_tt.Substring (0, 4));
			int month = int.Parse (crop_tt.Substring (4, 2));
			int day = int.Parse (crop_tt.Substring (6, 2));
			int hour = int.Parse (crop_tt.Substring (8, 2));
			int minute = int.Parse (crop_tt.Substring (10, 2));
			int second = int.Parse (crop_tt.Substring (12, 2));
			DateTime crop_EndTime = new DateTime (year, month, day, hour, minute, second);
			DateTime now = ServerInfo.GetNow();
			// 생산중인것이라면..
			if (crop_EndTime > now)
			{

				TimeSpan tspwr = crop_EndTime - now;
				DisCountSec.text = string.Empty;

				if(tspwr.Hours > 0){
					DisCountSec.text += tspwr.Hours.ToString() + "h ";
				}

				if(tspwr.Minutes > 0){
					DisCountSec.text += tspwr.Minutes.ToString() + "m ";
				}

				if(tspwr.Seconds > 0){
					DisCountSec.text += tspwr.Seconds.ToString() + "s";
				}
			} else {
				DisCountSec.text = "0m 0s";
				crop_time = string.Empty;
			}
		}
	}

	public void Init()
	{
		slotNo = GameManager.Instance().crop_no;
		Cash.text = crop_cash;
		CropName.text = crop_name;
	}
	
	/// <summary>
	/// Returns early when the price exceeds the user's cash or no countdown is running. The loop
	/// has no break, so every row with this slot number is updated.
	/// </summary>
	public void ButtonCash() {

		// 캐쉬체크
		if (long.Parse (crop_cash) > long.Parse (DataManager.Instance.User_Info.Cash))
		{
			return;
		}

		if(crop_time == string.Empty)
		{
			return;
		}

		long userCash = long.Parse (DataManager.Instance.User_Info.Cash);
		long needCash = long.Parse (crop_cash);

		userCash = userCash - needCash;
		DataManager.Instance.User_Info.Cash = userCash.ToString ();

		for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) 
		{
			if(slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo)
			{
				Tbl_User_Inven_Build_Info Tib = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];

				GameObject[] obj = GameObject.FindGameObjectsWithTag(Tib.Build_ID);

				DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_End_Date = ServerInfo.GetNow().ToString("yyyyMMddHHmmss");

				DisCountSec.text = "0m 0s";
				crop_time = string.Empty;

				for (int j = 0; j < obj.Length; j++)
				{
					obj[j].SendMessage("WorkCrop4", slotNo);	
				}

				Tib.Build_Produce_State = 0;

				DataManager.Instance.List_Tbl_User_Inven_Build_Info[i] = Tib;
			}
		}
	}

	public void ButtonClose() {
		// The chained assignment resets both the local slot and GameManager's crop_no to 0.
		slotNo = GameManager.Instance().crop_no = 0;
		Cash.text = crop_cash;
		CropName.text = crop_name;
		// 창닫기
		SceneManager.Instance ().SetCloseUI ();
	}
	
}
