/*
 * Shows the time left on the building named by GameManager's fest_id and fest_slotNo and lets the
 * user finish it at once for cash. Init loads the name and parses the end time. LateUpdate then
 * recomputes the remaining seconds and the matching price tier every frame, and closes the panel
 * once time runs out. BtnBuy asks for confirmation, OnQuickBuilding_Yes deducts cash locally and
 * sends the request, and OnTimeCoastBuild marks the building finished and closes the panel after
 * half a second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class ui_FestBuild_info : MonoBehaviour
{
	public Text szName;
	public Text szTime;
	public Text szCoin;
	public GameObject Switch;

	/// <summary>
	/// Stays at default ticks 0 until Init finds the matching inventory row, and SetTextTime treats
	/// that as already expired.
	/// </summary>
	DateTime EndTime;

	// Use this for initialization
	void Start ()
	{
		ServerInfo.GetNow();
	}

	void LateUpdate()
	{
		SetTextTime();
	}

	public void Init ()
	{
		for(int i = 0; i < DataManager.Instance.db_Tbl_Base_Build_Info.Length; i ++)
		{
			if( GameManager.Instance().fest_id == DataManager.Instance.db_Tbl_Base_Build_Info[i].Build_ID )
			{
				szName.text = DataManager.Instance.db_Tbl_Base_Build_Info[i].GetLangName();
				break;
			}
		}

		// Both id and slot must match, since the user can own several copies of one building.
		for(int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i ++)
		{
			if( GameManager.Instance().fest_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].Build_ID )
			{
				if( GameManager.Instance().fest_slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[i].SlotNo )
				{
					Tbl_User_Inven_Build_Info data = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
					// Build_End_Date is read as fixed-width fields: four digits of year followed
					// by two each of month, day, hour, minute and second.
					int Year = int.Parse(data.Build_End_Date.Substring(0, 4));
					int Month = int.Parse(data.Build_End_Date.Substring(4, 2));
					int Day = int.Parse(data.Build_End_Date.Substring(6, 2));
					int Hour = int.Parse(data.Build_End_Date.Substring(8, 2));
					int Min = int.Parse(data.Build_End_Date.Substring(10, 2));
					int Sec = int.Parse(data.Build_End_Date.Substring(12, 2));
					EndTime = new DateTime(Year, Month, Day, Hour, Min, Sec);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Parameterless overload so Invoke and SetTextTime can close the panel; it passes 1 to
	/// SetCloseUI.
	/// </summary>
	public void ButtonClose()
	{
		ButtonClose(1);
	}

	public void ButtonClose(int nFx)
	{
		szName.text = string.Empty;
		szTime.text = string.Empty;
		szCoin.text = string.Empty;
		SceneManager.Instance().SetCloseUI(nFx);
	}
	
	public void BtnBuy()
	{
		// The price is read back from the displayed text with commas stripped, so it is the tier
		// SetTextTime chose on the last frame.
		long realPrice = long.Parse(szCoin.text.Replace(",",string.Empty));
		long curPrice = long.Parse( DataManager.Instance.User_Info.Cash);
 		if(curPrice >= realPrice)
		{
			SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000107"), "OnQuickBuilding_Yes", string.Empty, realPrice , gameObject);
		}else{
			Invoke("ErrorCashLack", 0.6f);
		}
	}
	//--------------------------
	public void OnQuickBuilding_Yes()
	{
		// Checks the balance again at confirm time and subtracts it locally before the server
		// request is sent.
		long realPrice = long.Parse(szCoin.text.Replace(",", string.Empty));
		long curPrice = long.Parse(DataManager.Instance.User_Info.Cash);
		if (curPrice >= realPrice)
		{
			curPrice -= realPrice;
			DataManager.Instance.User_Info.Cash = curPrice.ToString();
			dt.RequestServer(new dt_TimeCoast_Build(DataManager.Instance.user_idx, GameManager.Instance().fest_slotNo)
				, OnTimeCoastBuild);
		}
		else
		{
			Invoke("ErrorCashLack", 0.6f);
		}
	}

	public void OnTimeCoastBuild(Dictionary<string, object> jsonIn)
	{
		Debug.Log( LitJson.JsonMapper.ToJson(jsonIn) );
		var id = string.Empty;
		// Each top-level value is cast to a dictionary. Entries without an "Error" key set the
		// matching row's end date to the server's current time, and SetTextTime then sees the
		// building as finished. The sound and delayed close happen either way.
		if (jsonIn.ContainsKey("TimeCoast_Build"))
		{
            foreach (KeyValuePair<string, object> pair in jsonIn)
            {
                Dictionary<string, object> sub = (Dictionary<string, object>)pair.Value;
                if (sub.ContainsKey("Error") == false)
                {

                    for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; j++)
                    {
                        if (GameManager.Instance().fest_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_ID)
                        {
                            if (GameManager.Instance().fest_slotNo == DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].SlotNo)
                            {
                                string sTime = ServerInfo.GetNow().ToString("yyyyMMddHHmmss");
                                DataManager.Instance.List_Tbl_User_Inven_Build_Info[j].Build_End_Date = sTime;
                                break;
                            }
                        }
                    }
                }
            }

        }
		SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_gemuse);
		
		Invoke("ButtonClose", 0.5f);
	}
	
	void SetTextTime()
	{
		if (EndTime.Ticks > ServerInfo.GetNow().Ticks)
		{
			DateTime a = new DateTime(EndTime.Ticks - ServerInfo.GetNow().Ticks);
			// Remaining ticks divided by 10,000,000 give whole seconds, so 90.5 seconds left gives
			// t3 = 90.
			int t3 = (int)(a.Ticks / 10000000);

			// "1" stays shown when no tier covers t3.
			szCoin.text = "1";
 			// Row i covers [Time of row i-1, Time of row i), and the first row starts at 0. With
 			// Times 60 and 300, t3 = 90 falls in row 1 and shows its Price.
 			for(int i =0;i<DataManager.Instance.db_Tbl_R_TimeCoast_Info.Length;i++)
 			{
				long n1 = 0;
				long n2 = 0;
 				if( i == 0 )
				{
					n1 = 0;
					n2 = long.Parse( DataManager.Instance.db_Tbl_R_TimeCoast_Info[i].Time );
				}
				else
				{
					n1 = long.Parse( DataManager.Instance.db_Tbl_R_TimeCoast_Info[i-1].Time );
					n2 = long.Parse( DataManager.Instance.db_Tbl_R_TimeCoast_Info[i].Time );
				}
				
 				if( t3 >= n1 && t3 < n2 )
 				{
					szCoin.text = DataManager.Instance.db_Tbl_R_TimeCoast_Info[i].Price;
					break;
				}
			}

			szTime.text = SceneManager.Instance().GetTimeString(t3);
		}
		else if (Switch.activeSelf)
		{
			ButtonClose();
		}
	}

	public void ErrorCashLack()
	{
		string sz = DataManager.Instance.GetLangString("200000093");
		SceneManager.Instance().MessageBox(sz,string.Empty,this.gameObject);
	}
}
