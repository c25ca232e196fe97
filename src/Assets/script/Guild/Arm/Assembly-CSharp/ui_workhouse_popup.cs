/*
 * Runs a production popup in which the player scrolls through producible items, picks a quantity
 * with toggles, checks the coin, time and material cost, and starts production. Init tags each
 * item view with its index and shows the first item at quantity 1. SetVal steps the selection on a
 * drag, with a half-second lockout. Update refreshes the panel from whichever quantity toggle is
 * on. SetIpInfo computes totals into LabelRight and LabelLeft, and SetWorkAction reads those
 * stored values, so it relies on SetIpInfo having run for the current item and quantity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One producible item: its preview image, a view object that receives SetIndex and SetTransIndex
/// messages, and the ID matched against the IP table.
/// </summary>
[System.Serializable]
public class fty_ip
{
	public Image imgIp;
	public GameObject uiIp;

	/// <summary>
	/// Compared with IP_ID in SetIpInfo; if no table row matches, SetIpInfo leaves the panel
	/// unchanged.
	/// </summary>
	public string Ip_ID = string.Empty;
}

[System.Serializable]
public class fty_LabelRight_Info
{
	public Image		ImgBuildInfo;	// 이미지 정보
	public Text			TextBuildInfo;	// 제작품 설명

	/// <summary>
	/// Toggle i stands for quantity i + 1, and SetIpInfo indexes count[has - 1], so a quantity must
	/// lie between 1 and count.Length.
	/// </summary>
	public Toggle[]		count;
	public Text			SetTime;		// 시간 설정
	public Text			SetCoin;		// 코인 설정

	/// <summary>
	/// Total coin cost for the current quantity, written by SetIpInfo and charged by SetWorkAction.
	/// </summary>
	[HideInInspector]
	public int			defaultCoin;	
	/// <summary>
	/// Total production seconds for the current quantity, used by SetWorkAction to compute the end
	/// date.
	/// </summary>
	[HideInInspector]
	public int			defaultSec;		
}

[System.Serializable]
public class fty_LabelLeft_Info
{
	public GameObject	OnUi;
	public Text			Name;	// 이름 정보
	public Text			Count;	// 수량 정보
	public Image		Icon;	// 이미지

	/// <summary>
	/// Material ID of this row, used by SetWorkAction to find the warehouse entry to deduct from.
	/// </summary>
	[HideInInspector]
	public string		mp_id;
	/// <summary>
	/// Warehouse count of this material, or 0 when the warehouse has no entry for it.
	/// </summary>
	[HideInInspector]
	public int			hasCount;
	/// <summary>
	/// Amount needed, that is the per-unit count times the chosen quantity.
	/// </summary>
	[HideInInspector]
	public int			buyCount;
}

#pragma warning disable 618, 649
public class ui_fty_snack : MonoBehaviour
{
	/// <summary>
	/// UI Icon
	/// </summary>
	public fty_ip[]		ip;
	public fty_LabelRight_Info LabelRight;	// 제작품 정보
	/// <summary>
	/// SetIpInfo and SetWorkAction index entries 0 to 2, so at least three rows are needed.
	/// </summary>
	public fty_LabelLeft_Info[] LabelLeft;	// 재료 정보
	public GameObject	OnButtonWork;

	/// <summary>
	/// 드래그
	/// </summary>
	private bool		isDrag;
	/// <summary>
	/// Index into ip of the item currently shown.
	/// </summary>
	private int 		nIndex;

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Each toggle that is on triggers SetIpInfo with quantity i + 1, so the panel follows the
	/// toggle the player picks; if several are on, the highest index is applied last.
	/// </summary>
	void Update()
	{
		for (int i = 0; i < LabelRight.count.Length; i++) 
		{
			if (LabelRight.count [i].isOn) 
			{
				SetIpInfo (nIndex, i + 1);
			}
		}
	}
	/// <summary>
	/// Needs ip to be non-empty, since SetIpInfo reads ip[0].
	/// </summary>
	public void Init()
	{
		nIndex = 0;

		for (int i = 0; i < ip.Length; i++) 
		{
			ip [i].uiIp.SendMessage ("SetIndex", i);
		}

		SetIpInfo (nIndex, 1);
	}

	void DragFlagInit()
	{
		isDrag = false;
	}

	/// <summary>
	/// val.y is truncated to an int: 0 moves forward, 1 moves back, and any other value keeps the
	/// index. The index is clamped to 0..ip.Length-1; for example, with 3 items at index 2, a
	/// forward drag stays at 2.
	/// </summary>
	public void SetVal(Vector2 val)
	{
		if (isDrag == false) 
		{
			int nPamIndex = nIndex;
			int nSwitch = (int)val.y;

			if (nSwitch == 0) 
			{
				if (nIndex < ip.Length - 1) {
					nIndex++;
				}
			} else if (nSwitch == 1) 
			{
				if (nIndex > 0) {
					nIndex--;
				}
			}

			// The lockout starts even when the index did not move.
			isDrag = true;
			Invoke ("DragFlagInit", 0.5f);

			// Only a real move resets the quantity to 1 and tells every view the new index.
			if (nPamIndex != nIndex) 
			{
				SetIpInfo (nIndex, 1);

				for (int i = 0; i < ip.Length; i++) 
				{
					ip [i].uiIp.SendMessage ("SetTransIndex", nIndex);
				}
			}
		}
	}

	/// <summary>
	/// Scans the IP table for the selected item and scales its costs by has; for example,
	/// IP_Req_Time "60" and IP_Buy_Coin "100" with has 3 give 180 s and 300 coins.
	/// </summary>
	private void SetIpInfo(int idx, int has)
	{
		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++) 
		{
			if (ip [idx].Ip_ID == DataManager.Instance.db_Tbl_Base_IP_Info [i].IP_ID) 
			{
				Tbl_Base_IP_Info IP_Info = DataManager.Instance.db_Tbl_Base_IP_Info [i];

				LabelRight.ImgBuildInfo.sprite = DataManager.Instance.GetImageSprite (ip [idx].Ip_ID);
				LabelRight.TextBuildInfo.text = IP_Info.GetLangName ();

				// 개수 설정
				LabelRight.count[has - 1].isOn = true;

				// 시간 설정
				LabelRight.defaultSec = int.Parse (IP_Info.IP_Req_Time) * has;
				LabelRight.SetTime.text = SceneManager.Instance ().GetTimeString (LabelRight.defaultSec);

				// 가격 설정
				LabelRight.defaultCoin = int.Parse (IP_Info.IP_Buy_Coin) * has;
				LabelRight.SetCoin.text = SceneManager.Instance ().GetCommaString (LabelRight.defaultCoin.ToString ());

				// Turns the cost red when it exceeds the user's coins; count[has - 1] was just
				// switched on, so the check runs at least once.
				for (int j = 0; j < LabelRight.count.Length; j++) 
				{
					if (LabelRight.count [j].isOn) 
					{
						long lPamCoin1 = LabelRight.defaultCoin;
						long lPamCoin2 = long.Parse (DataManager.Instance.User_Info.Coin);

						if (lPamCoin1 > lPamCoin2) 
						{
							LabelRight.SetCoin.color = Color.red;
						} 
						else 
						{
							LabelRight.SetCoin.color = Color.white;
						}
					}
				}

				// 재료 설정
				string[] arrMatID = { IP_Info.IP_Req_Material_ID_No1, IP_Info.IP_Req_Material_ID_No2, IP_Info.IP_Req_Material_ID_No3 };
				int[] arrMatCount = { IP_Info.IP_Req_Material_Count_No1, IP_Info.IP_Req_Material_Count_No2, IP_Info.IP_Req_Material_Count_No3 };

				// A material slot is shown only when its ID parses to a number above 0; hidden
				// rows are skipped by SetWorkAction.
				for (int m = 0; m < arrMatID.Length; m++) 
				{
					if (long.Parse (arrMatID [m]) > 0) 
					{
						LabelLeft[m].OnUi.SetActive (true);
						LabelLeft[m].buyCount = arrMatCount [m] * has;
						LabelLeft[m].hasCount = 0;

						// If several warehouse entries match, the last one wins; hasCount stays 0
						// when none do.
						for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; j++) 
						{
							if (arrMatID [m] == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info [j].Item_ID) 
							{
								LabelLeft[m].hasCount = DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info [j].Item_Count;
							}
						}

						LabelLeft[m].mp_id = arrMatID [m];
						// Shown as owned/needed, e.g. 4 owned and 6 needed gives "4/6".
						LabelLeft[m].Count.text = LabelLeft[m].hasCount.ToString () + "/" + LabelLeft[m].buyCount.ToString ();

						// Name and icon are looked up in the material, IP and crop tables in turn;
						// a later match overwrites an earlier one, and with no match the previous
						// text stays.
						for (int j = 0; j < DataManager.Instance.db_Tbl_Base_Material_Info.Length; j++) 
						{
							if (arrMatID [m] == DataManager.Instance.db_Tbl_Base_Material_Info [j].MP_ID) 
							{
								LabelLeft[m].Name.text = DataManager.Instance.db_Tbl_Base_Material_Info[j].GetLangName();
								LabelLeft[m].Icon.sprite = DataManager.Instance.GetImageSprite (arrMatID [m]);
							}
						}

						for (int j = 0; j < DataManager.Instance.db_Tbl_Base_IP_Info.Length; j++) 
						{
							if (arrMatID [m] == DataManager.Instance.db_Tbl_Base_IP_Info [j].IP_ID) 
							{
								LabelLeft[m].Name.text = DataManager.Instance.db_Tbl_Base_IP_Info[j].GetLangName();
								LabelLeft[m].Icon.sprite = DataManager.Instance.GetImageSprite (arrMatID [m]);
							}
						}

						for (int j = 0; j < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; j++) 
						{
							if (arrMatID [m] == DataManager.Instance.db_Tbl_Base_Crop_Info [j].Crop_ID) 
							{
								LabelLeft[m].Name.text = DataManager.Instance.db_Tbl_Base_Crop_Info[j].GetLangName();
								LabelLeft[m].Icon.sprite = DataManager.Instance.GetImageSprite (arrMatID [m]);
							}
						}
					} 
					else 
					{
						LabelLeft[m].OnUi.SetActive (false);
					}
				}
			}
		}
	}

	// 소지금 차감
	public void SetWorkAction()
	{
		// Checks coins first and then every visible material row, using the totals stored by the
		// last SetIpInfo call.
		long lBuyCoin = LabelRight.defaultCoin;
		long lHasCoin = long.Parse (DataManager.Instance.User_Info.Coin);
		if (lHasCoin >= lBuyCoin) 
		{
			bool isMaterialOk = true;
			for (int m = 0; m < 3; m++) 
			{
				if (LabelLeft[m].OnUi.activeSelf && LabelLeft[m].hasCount < LabelLeft[m].buyCount) 
				{
					isMaterialOk = false;
				}
			}

			if (isMaterialOk) 
			{
				// Quantity of the highest toggle that is on, or 0 if none is on.
				int int_min = 0;
				for (int i = 0; i < LabelRight.count.Length; i++) 
				{
					if (LabelRight.count [i].isOn) 
					{
						int_min = i + 1;
					}
				}

				// The build slot matching the factory number and ID in GameManager is marked as
				// producing, with start and end times in yyyyMMddHHmmss, where the end time is now
				// plus defaultSec.
				for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++) 
				{
					if (GameManager.Instance ().fty_no == DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].SlotNo && 
						GameManager.Instance ().fty_id == DataManager.Instance.List_Tbl_User_Inven_Build_Info [i].Build_ID) 
					{
						Tbl_User_Inven_Build_Info _Info = DataManager.Instance.List_Tbl_User_Inven_Build_Info [i];
						_Info.Build_Produce_State = 1;
						_Info.Build_Produce_Count = int_min;

						_Info.Build_Start_Date = (ServerInfo.GetNow ()).ToString ("yyyyMMddHHmmss");

						System.DateTime stStartDate = ServerInfo.GetNow ();
						System.DateTime stEndDate = stStartDate.AddSeconds (LabelRight.defaultSec);

						_Info.Build_Start_Date = stStartDate.ToString ("yyyyMMddHHmmss");
						_Info.Build_End_Date = stEndDate.ToString ("yyyyMMddHHmmss");

						DataManager.Instance.List_Tbl_User_Inven_Build_Info [i] = _Info;
					}
				}

				// 가격 차감
				DataManager.Instance.User_Info.Coin = (lHasCoin - lBuyCoin).ToString ();

				// 재료 차감
				for (int m = 0; m < 3; m++) 
				{
					// Deducts each visible material from its warehouse entry; an entry that falls
					// to 0 or below is removed, and the scan for that material stops there.
					if (LabelLeft[m].OnUi.activeSelf) 
					{
						for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; i++) 
						{
							if (LabelLeft[m].mp_id == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info [i].Item_ID) 
							{
								DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info [i].Item_Count -= LabelLeft[m].buyCount;
								if (DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info [i].Item_Count <= 0) 
								{
									DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.RemoveAt (i);
									break;
								}
							}
						}
					}
				}

				// Redraws the default GUI so that the new coin and inventory values show.
				SceneManager.Instance ().DrawDefaultGUI ();
			}
			else 
			{
				// Shown when any visible material has fewer owned than needed.
				SceneManager.Instance ().MessageBox ("재료가 부족 합니다.", string.Empty, string.Empty, this.gameObject);
			}
		} 
		else 
		{
			// Shown when the coin cost exceeds the user's coins; nothing is changed.
			SceneManager.Instance ().MessageBox ("소지금이 부족 합니다.", string.Empty, string.Empty, this.gameObject);
		}
	}
}
