/*
 * Runs the dealer panel, where the player sells stocked items for coin and experience. The offer
 * list is held in DataManager.Instance.List_Tbl_User_SellShop_Info. Each entry is a candidate item
 * for the player's level: an entry whose SlotNo equals an ItemList index is shown in that slot,
 * and -1 means it is not on display. Init rebuilds the list when the cached one was made for
 * another level, then redraws every slot. A sale runs through SellItemIndex, OnItemSell and
 * OnGetUserWarehouseInfo and back to Init, while Update waits one second after the sale before
 * ResetItem swaps the sold slot for another candidate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.UI;


public class ui_allpanel_dealer : MonoBehaviour
{
	/// <summary>
	/// Slot widgets; the array index is the SlotNo that list entries are matched against.
	/// </summary>
	public DealerItemInfo[] ItemList;
	public Text szBubble;

	/// <summary>
	/// Server time after which Update runs the pending slot swap; it is set to one second after a
	/// successful sale.
	/// </summary>
	DateTime SellinfResetTime;
	int TempUserLevel;
	/// <summary>
	/// Slot of the last sell request, kept until the server replies so OnItemSell knows which slot
	/// to swap.
	/// </summary>
	int nSellItemIndex;

	/// <summary>
	/// Slot waiting to be swapped after a sale, or -1 when none is pending; while it is set, Init
	/// leaves the buy buttons hidden.
	/// </summary>
	int nResetIndex = -1;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update() {
		// Checked every frame. Once the delay has passed it restores all buy buttons, swaps the
		// sold slot and clears the pending index, so this runs once per sale.
		if (nResetIndex != -1) {
			if (SellinfResetTime <= ServerInfo.GetNow()) {
				for (int i = 0; i < ItemList.Length; i++) {
					ItemList[i].stItemBuyButton.SetActive(true);
					ItemList[i].stDelayImg.SetActive(false);
				}
				ResetItem(nResetIndex);

				nResetIndex = -1;
			}
		}
	}

	/// <summary>
	/// Builds a fresh candidate list from every sell-table row for the given level, then marks a
	/// random, distinct subset of it as displayed.
	/// </summary>
	void SetUseSellShop(int nUseLev) {
		DataManager.Instance.List_Tbl_User_SellShop_Info = new List<Tbl_User_SellShop_Info>();
		for (int i = 0; i < DataManager.Instance.db_Tbl_R_Sell_Shop_Info.Length; i++) {
			if (nUseLev == DataManager.Instance.db_Tbl_R_Sell_Shop_Info[i].Use_User_Lv) {
				Tbl_R_Sell_Shop_Info a = DataManager.Instance.db_Tbl_R_Sell_Shop_Info[i];
				Tbl_User_SellShop_Info b = new Tbl_User_SellShop_Info();
				b.SlotNo = -1;
				b.User_ID = string.Empty;
				b.Item_ID = a.Item_ID;
				// Unity's integer Random.Range includes the minimum and excludes the maximum, so
				// for min 2 and max 5 the count is 2, 3 or 4.
				b.Item_Sell_Count = UnityEngine.Random.Range(a.Item_Sell_Min_Count, a.Item_Sell_Max_Count);
				b.User_Lv = nUseLev;
				b.Slot_Status = 0;
				b.Refresh_Start_Date = string.Empty;
				b.Refresh_End_Date = string.Empty;
				
				
				DataManager.Instance.List_Tbl_User_SellShop_Info.Add(b);
			}
		}


		// Only as many entries as there are slots can be shown; the remaining candidates stay at
		// SlotNo -1 for later swaps.
		int nTotalCount = DataManager.Instance.List_Tbl_User_SellShop_Info.Count;
		if (nTotalCount > ItemList.Length)
		{
			nTotalCount = ItemList.Length;
		}
		int[] randCount = new int[nTotalCount];
		// Draws distinct list indexes by rejection: a repeated value decrements i, so the same
		// position is drawn again. Because nTotalCount never exceeds the list size, enough
		// distinct values exist for the loop to finish.
		for (int i = 0; i < nTotalCount; i++) {
			randCount[i] = UnityEngine.Random.Range(0, DataManager.Instance.List_Tbl_User_SellShop_Info.Count);
			for (int j = 0; j < i; j++) {
				if (randCount[i] == randCount[j]) {
					i--;
					break;
				}
			}
		}
		
		// Position i in the draw becomes slot i. For example, draws [4, 0, 2] put entry 4 in slot
		// 0, entry 0 in slot 1 and entry 2 in slot 2.
		for (int i = 0; i < randCount.Length; i++) {
			DataManager.Instance.List_Tbl_User_SellShop_Info[randCount[i]].SlotNo = i;
		}


		// Hides every lock overlay, because the new entries start unlocked.
		for (int i = 0; i < ItemList.Length; i++) {
			ItemList[i].Switch.GetComponent<ui_allpanel_dealer_item>().SetUnSelect();
		}

		// Saves the regenerated list through the network manager.
		NetworkManager.Instance().UpdateUserData();
	}
	
	
	/// <summary>
	/// Treats the cached list as valid when it is non-empty and its first entry was built for the
	/// given level; later entries are not checked.
	/// </summary>
	bool CheckUserItemList(int lev) {
		if (DataManager.Instance.List_Tbl_User_SellShop_Info.Count == 0)
		{
			return false;
		}
		
		if (DataManager.Instance.List_Tbl_User_SellShop_Info[0].User_Lv != lev)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Redraws all slots from the cached list, regenerating the list first when the player's level
	/// no longer matches. This is the common refresh after sales, swaps and warehouse reloads.
	/// </summary>
	public void Init() {
		// Clears and hides every slot first, so a slot with no matching entry stays hidden.
		for (int i = 0; i < ItemList.Length; i++) {
			if (ItemList[i].Switch.activeSelf) {
				ItemList[i].ItemBuyCoin.text = string.Empty;
				ItemList[i].ItemCount.text = string.Empty;
				ItemList[i].ItemIcon.sprite = null;
				ItemList[i].ItemName.text = string.Empty;
			}
			
			ItemList[i].Switch.SetActive(false);
		}
		
		int nUserLev = DataManager.Instance.User_Info.Level; //스테이지 말고 유저가 가진 레벨로 나와야해...
		
		if (CheckUserItemList(nUserLev) == false) {
			SetUseSellShop(nUserLev);
		}
		
		bool bRefreshButtonActive = false;
		// The refresh button appears only when there are more than nine candidates.
		if (DataManager.Instance.List_Tbl_User_SellShop_Info.Count > 9)
		{
			bRefreshButtonActive = true;
		}

		for (int i = 0; i < ItemList.Length; i++) {
			for (int j = 0; j < DataManager.Instance.List_Tbl_User_SellShop_Info.Count; j++) {
				if (i == DataManager.Instance.List_Tbl_User_SellShop_Info[j].SlotNo) {
					Tbl_User_SellShop_Info db_Tbl_User_SellShop_Info = DataManager.Instance.List_Tbl_User_SellShop_Info[j];
					ItemList[i].Switch.SetActive(true);
					// A non-zero status marks a locked slot: its countdown starts from the stored
					// end ticks and the refresh button is hidden.
					if (db_Tbl_User_SellShop_Info.Slot_Status != 0) {			
						ItemList[i].RefreshSwitch.SetActive(false);
						ItemList[i].Switch.GetComponent<ui_allpanel_dealer_item>().SetRock(i, db_Tbl_User_SellShop_Info.Refresh_End_Date);
					}
					else {
						ItemList[i].RefreshSwitch.SetActive(bRefreshButtonActive);
					}
					
					// While a post-sale delay is pending, the buttons stay hidden so nothing more
					// can be sold before the swap.
					if (nResetIndex == -1) {
						ItemList[i].stItemBuyButton.SetActive(true);
						ItemList[i].stDelayImg.SetActive(false);
					}
					
					string strItemID = db_Tbl_User_SellShop_Info.Item_ID;
					ItemList[i].ItemIcon.sprite = DataManager.Instance.GetImageSprite(strItemID);
					
					// Finds the sell-table row for the entry's level and item, which supplies the
					// unit price, unit experience and item type.
					for(int k = 0; k < DataManager.Instance.db_Tbl_R_Sell_Shop_Info.Length; k++) {
						if (db_Tbl_User_SellShop_Info.User_Lv == DataManager.Instance.db_Tbl_R_Sell_Shop_Info[k].Use_User_Lv) {
							if (db_Tbl_User_SellShop_Info.Item_ID == DataManager.Instance.db_Tbl_R_Sell_Shop_Info[k].Item_ID) {
								Tbl_R_Sell_Shop_Info db_Tbl_R_Sell_Shop_Info = DataManager.Instance.db_Tbl_R_Sell_Shop_Info[k];
								
								// Totals scale with the offered count. For example, a count of 3
								// at price "50" shows 150 coin, and at experience "4" shows 12.
								long BuyCoin = (db_Tbl_User_SellShop_Info.Item_Sell_Count *
										 long.Parse(db_Tbl_R_Sell_Shop_Info.Item_Sell_Price));
								ItemList[i].ItemBuyCoin.text = SceneManager.Instance().GetCommaString(BuyCoin.ToString());

								long ExpCount = (db_Tbl_User_SellShop_Info.Item_Sell_Count * 
											  long.Parse(db_Tbl_R_Sell_Shop_Info.Item_Sell_Exp));
								ItemList[i].ItemReqExp.text = SceneManager.Instance().GetCommaString(ExpCount.ToString());
								
								// The item type selects which base table holds the display name;
								// any other type leaves the name blank.
								switch (db_Tbl_R_Sell_Shop_Info.Item_Type) {
								case 1: //작물
									for (int l = 0; l < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; l++) {
										if (strItemID == DataManager.Instance.db_Tbl_Base_Crop_Info[l].Crop_ID) {
											ItemList[i].ItemName.text = DataManager.Instance.db_Tbl_Base_Crop_Info[l].GetLangName();
										}
									}
									break;
								case 2: //장식품
									for (int l = 0; l < DataManager.Instance.db_Tbl_Base_IP_Info.Length; l++) {
										if (strItemID == DataManager.Instance.db_Tbl_Base_IP_Info[l].IP_ID) {
											ItemList[i].ItemName.text = DataManager.Instance.db_Tbl_Base_IP_Info[l].GetLangName();
										}
									}									
									break;
								case 3:	//자원
									for (int l = 0; l < DataManager.Instance.db_Tbl_Base_Material_Info.Length; l++) {
										if (strItemID == DataManager.Instance.db_Tbl_Base_Material_Info[l].MP_ID) {
											ItemList[i].ItemName.text = DataManager.Instance.db_Tbl_Base_Material_Info[l].GetLangName();
										}
									}								
									break;
								}
							}
						}
					}
					
					// Shows owned versus requested, e.g. "5/3" when the player holds five and the
					// offer asks for three.
					int nItemCount = SceneManager.Instance().GetCountIventoryItem(strItemID);
					ItemList[i].ItemCount.text = nItemCount.ToString() + "/";
					ItemList[i].ItemCount.text += db_Tbl_User_SellShop_Info.Item_Sell_Count.ToString();
					
					// Removes any tween already running on the icon before the pulse below is set
					// up or removed.
					iTween iScript = ((Component)ItemList[i].ItemIcon).gameObject.GetComponent<iTween>();
					
					if (iScript != null) {
						Destroy(iScript);
					}
					
					// Selling needs at least the requested count. When that is met, the icon gets
					// a pulsing scale animation (1.1 to 0.9 over one second), which is created
					// once and restarted on later redraws.
					if (nItemCount >= db_Tbl_User_SellShop_Info.Item_Sell_Count)
					{
						ItemList[i].ItemBuyButton.interactable = true;
						//SellButton 진동
						updt_LogoAni comp = ((Component)ItemList[i].ItemIcon).gameObject.GetComponent<updt_LogoAni>();				
						if (comp == null) {
							comp = ((Component)ItemList[i].ItemIcon).gameObject.AddComponent<updt_LogoAni>();
							comp.fScaleUp = 1.1f;
							comp.fScaleDown = 0.9f;
							comp.fScaleTime = 1.0f;
						}
						else {
							comp.iT_ScaleTo();
						}
					}
					else
					{
						// Without enough stock the button is disabled and any pulse is removed,
						// with the icon scale set back to 1 so it does not stay mid-pulse.
						ItemList[i].ItemBuyButton.interactable = false;
						updt_LogoAni comp = ((Component)ItemList[i].ItemIcon).gameObject.GetComponent<updt_LogoAni>();
						if (comp != null)
						{
							Destroy(comp);
							((Component)ItemList[i].ItemIcon).gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sends a sell request for the entry shown in the given slot. If no entry holds that slot, the
	/// request carries an empty item ID and a count of 0.
	/// </summary>
	public void SellItemIndex(int indeX) {
		int nItemCnt = 0;
		string strItemID = string.Empty;
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_SellShop_Info.Count; i++) {
			if (indeX == DataManager.Instance.List_Tbl_User_SellShop_Info[i].SlotNo) {
				nItemCnt = DataManager.Instance.List_Tbl_User_SellShop_Info[i].Item_Sell_Count; 
				strItemID = DataManager.Instance.List_Tbl_User_SellShop_Info[i].Item_ID;
				break;
			}
		}

		nSellItemIndex = indeX;
		dt.RequestServer(new dt_Item_Sell(DataManager.Instance.user_idx, strItemID, nItemCnt, 2), OnItemSell);
	}
	
	/// <summary>
	/// Handles the sell reply: the "Item_Sell" key must be present, and each value is read as a
	/// result dictionary. On success it updates coin, hides all buy buttons for a one-second delay,
	/// deducts stock locally, notifies quests and reloads the warehouse, whose handler redraws the
	/// panel.
	/// </summary>
	public void OnItemSell(Dictionary<string, object> jsonIn) {
		print(JsonMapper.ToJson(jsonIn));

		if (jsonIn.ContainsKey("Item_Sell") == true) { 

			foreach (KeyValuePair<string, object> keyValue in jsonIn) {
				Dictionary<string, object> data = keyValue.Value as Dictionary<string, object>;					

				if (data.ContainsKey("Error") == false) { 
					string strItemID = data["Item_ID"].ToString();
					int nItemCount = int.Parse(data["Item_Count"].ToString());
					DataManager.Instance.User_Info.Coin = data["Coin"].ToString();

					// Looks the name up in the crop table, then the IP table, then the material
					// table; the first match wins, and a later table is searched only while the
					// name is still empty.
					string strTempTitle = string.Empty;
					if (strTempTitle == string.Empty) {
						for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length; i++) {
							if (strItemID == DataManager.Instance.db_Tbl_Base_Crop_Info[i].Crop_ID) {
								strTempTitle = DataManager.Instance.db_Tbl_Base_Crop_Info[i].GetLangName();
								break;
							}
						}
					}
					
					if (strTempTitle == string.Empty) {
						for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++) {
							if (strItemID == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID) {
								strTempTitle = DataManager.Instance.db_Tbl_Base_IP_Info[i].GetLangName();
								break;
							}
						}
					}
					
					if (strTempTitle == string.Empty) {
						for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++) {
							if (strItemID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID) {
								strTempTitle = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangName();
								break;
							}
						}
					}
					
					for (int i = 0; i < ItemList.Length; i++) {
						ItemList[i].stItemBuyButton.SetActive(false);
						ItemList[i].stDelayImg.SetActive(true);
					}
					
					// Starts the delay that Update waits for before swapping the sold slot.
					SellinfResetTime = ServerInfo.GetNow().AddSeconds(1);
					nResetIndex = nSellItemIndex;
					
					int nItemRemove = -1;
					// Only the first warehouse entry with this item ID is reduced. If it drops to
					// zero or below, it is removed after the loop, so the list is not changed
					// while being scanned.
					for (int j = 0; j < DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Count; j++) {
						if (strItemID == DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[j].Item_ID) {
							DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[j].Item_Count -= nItemCount; 
							if (DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info[j].Item_Count <= 0) {
								nItemRemove = j;
								break;
							}
							break;
						}
					}
					
					if (nItemRemove != -1) {
						DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.RemoveAt(nItemRemove);
					}
					
					StringBuilder tempBuilder = new StringBuilder();
					// Fills the localized message with the item name and the sold count.
					tempBuilder.AppendFormat(DataManager.Instance.GetLangString("200000420"), strTempTitle, nItemCount.ToString());
					SimpleSystemUI.ShowToastNotification(tempBuilder.ToString(), DataManager.Instance.nToastType);
					
					SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_WMgetin);
					
					QuestManager.Instance.PerformMission (QuestManager.MissionType.Sell, strItemID, nItemCount);
					// Passes the sold amount to the quest inventory count as a negative change.
					QuestManager.Instance.SetInvectoryCount (strItemID, -nItemCount);
					
					// Reloads the warehouse from the server; its handler calls Init, which redraws
					// counts and button states.
					dt.RequestServer(new dt_GetUserWarehouseInfo(DataManager.Instance.user_idx), OnGetUserWarehouseInfo);
				} else {
					Debug.Log(DataManager.Instance.GetLangString(data["Error"].ToString()));
				}
			}				
		}
	}
	
	/// <summary>
	/// Locks a slot for 600 seconds. The start field stores the current ticks and the end field
	/// stores the current ticks plus 600 seconds, which is 6,000,000,000 ticks of 100 ns. Status 1
	/// marks the slot locked, and the item overlay counts down until it calls ResetItem.
	/// </summary>
	public void RefreshItemIndex(int index) {
		// Hides the refresh button at once, even before the matching entry is found.
		ItemList[index].RefreshSwitch.SetActive(false);
		
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_SellShop_Info.Count; i++) {
			if (index == DataManager.Instance.List_Tbl_User_SellShop_Info[i].SlotNo) {
				DateTime EndDate = ServerInfo.GetNow();
				DateTime StartDate = EndDate.AddSeconds(600);
				DataManager.Instance.List_Tbl_User_SellShop_Info[i].Refresh_Start_Date = EndDate.Ticks.ToString();
				DataManager.Instance.List_Tbl_User_SellShop_Info[i].Refresh_End_Date = StartDate.Ticks.ToString();
				DataManager.Instance.List_Tbl_User_SellShop_Info[i].Slot_Status = 1;
				ItemList[index].Switch.GetComponent<ui_allpanel_dealer_item>().SetRock(index, StartDate.Ticks.ToString());
				
				// Saves the lock through the network manager.
				NetworkManager.Instance().UpdateUserData();
				SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
				break;
			}
		}
	}
	
	/// <summary>
	/// Swaps the item in a slot. The current entry is released to SlotNo -1 and a random unassigned
	/// entry takes the slot. That entry's lock fields are cleared and its sell count is re-rolled
	/// for the player's level, then Init redraws everything.
	/// </summary>
	public void ResetItem(int SlotNo) {
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_SellShop_Info.Count; i++) {
			if (SlotNo == DataManager.Instance.List_Tbl_User_SellShop_Info[i].SlotNo) {
				DataManager.Instance.List_Tbl_User_SellShop_Info[i].SlotNo = -1;
				DataManager.Instance.List_Tbl_User_SellShop_Info[i].Slot_Status = 0;
				break;
			}
		}
		
		// The released entry is among the candidates, so the same item can be drawn again.
		List<int> tempList = new List<int>();
		
		for (int i = 0; i < DataManager.Instance.List_Tbl_User_SellShop_Info.Count; i++) {
			if (DataManager.Instance.List_Tbl_User_SellShop_Info[i].SlotNo == -1) {
				tempList.Add(i);
			}
		}
		
		int nRandom = UnityEngine.Random.Range(0, tempList.Count);
		int nIndex = tempList[nRandom];
		DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].SlotNo = SlotNo;
		DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].Slot_Status = 0;
		DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].Refresh_Start_Date = string.Empty;
		DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].Refresh_End_Date = string.Empty;
		
		string strItemID = DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].Item_ID;
		ItemList[SlotNo].ItemIcon.sprite = DataManager.Instance.GetImageSprite(strItemID);
		
		int nUserLev = DataManager.Instance.User_Info.Level;
		
		// The count is re-rolled only when a sell-table row matches the current user level and the
		// item; otherwise the old count stays.
		for (int j = 0; j < DataManager.Instance.db_Tbl_R_Sell_Shop_Info.Length; j++) {
			if (nUserLev == DataManager.Instance.db_Tbl_R_Sell_Shop_Info[j].Use_User_Lv) {
				if (strItemID == DataManager.Instance.db_Tbl_R_Sell_Shop_Info[j].Item_ID) {
					Tbl_R_Sell_Shop_Info a = DataManager.Instance.db_Tbl_R_Sell_Shop_Info[j];
					DataManager.Instance.List_Tbl_User_SellShop_Info[nIndex].Item_Sell_Count = UnityEngine.Random.Range(a.Item_Sell_Min_Count, a.Item_Sell_Max_Count);
				}
			}
		}

		Init();
	}

	/// <summary>
	/// Replaces the local warehouse list with the entries under the server's "GetUserWarehouseInfo"
	/// key, then redraws the panel.
	/// </summary>
	public void OnGetUserWarehouseInfo(Dictionary<string, object> jsonIn)
	{
		print(JsonMapper.ToJson(jsonIn));

		foreach (KeyValuePair<string, object> keyValue in jsonIn)
		{
			if (keyValue.Key.CompareTo("GetUserWarehouseInfo") == 0)
			{
				// The list is cleared only when the expected key is present, so a reply without it
				// keeps the old list; Init still runs afterwards.
				DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Clear();
				Dictionary<string, object> data = keyValue.Value as Dictionary<string, object>;
				
				foreach (KeyValuePair<string, object> keyValue1 in data)
				{
					Dictionary<string, object> tempData = keyValue1.Value as Dictionary<string, object>;
					
					Tbl_User_Inven_Warehouse_Info tempGetUserWarehouseInfo = new Tbl_User_Inven_Warehouse_Info();
					tempGetUserWarehouseInfo.SlotNo = tempData["Seq"].ToString();
					tempGetUserWarehouseInfo.Item_Type = int.Parse(tempData["Item_Type"].ToString());
					tempGetUserWarehouseInfo.Item_ID = tempData["Item_ID"].ToString();
					tempGetUserWarehouseInfo.Item_Count = int.Parse(tempData["Item_Count"].ToString());
					tempGetUserWarehouseInfo.Item_State = int.Parse(tempData["Item_State"].ToString());
					tempGetUserWarehouseInfo.WareHouse_State = int.Parse(tempData["WareHouse_State"].ToString());
					
					// Entries whose item ID is "0" or empty are not added.
					if (tempGetUserWarehouseInfo.Item_ID != "0" && tempGetUserWarehouseInfo.Item_ID != string.Empty)
					{
						DataManager.Instance.List_Tbl_User_Inven_Warehouse_Info.Add(tempGetUserWarehouseInfo);
					}
				}
			}
		}
		Init();
	}
}
