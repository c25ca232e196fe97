/*
 * Runs one slot in the charge shop list. SetSlotItem fills the slot's icon, name, price text and
 * price sprite, places it in a row and joins it to its parent's toggle group. A press goes through
 * BtnItemMemo or AddButton, which branch on the value type. Type 1 confirms and then requests a
 * gold charge, type 2 fetches a payload and starts a store purchase, and types 3 and 4 check
 * fatigue and balance, confirm, and request an item buy paid with cash or hearts. The server
 * replies arrive in the On... callbacks, which copy the returned balances into the user info and
 * show result messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_allpanel_chargeShop_item : MonoBehaviour
{
	// "$", "₩", "￥" 등 
	public	Sprite		pay_won;
	public	Sprite		pay_daler;
	public Sprite	pay_dong;
	public Sprite	pay_rub;
	public Sprite	pay_baht;
	public Sprite	pay_euro;
	public Sprite	pay_yen;
	public Sprite	pay_yuan;
	public Sprite	pay_hkdollar;

	public	Sprite		pay_bosuk;

	public	Sprite		pay_heart;

	public Image ItemIcon;				// 아이콘
	public Text ItemName;				// 이름
	public Text ItemMoney_sz;			// 구매비용
	public Image ItemMoney_icon;		// 구매비용 아이콘
	public GameObject stItemMemo;		// 메모 Root
	public Text szItemMemo;		// 메모 설명
	public GameObject BounsImg;
	public GameObject BonusMark;

	public Button btnConfirm;
	public Button btnConfirm2;

	/// <summary>
	/// Chooses both the price sprite and the purchase path. Types 1 and 3 show pay_bosuk, type 4
	/// shows pay_heart, and any other value shows a currency sprite chosen by LanguageType.
	/// </summary>
	private int nValType = 0;

	/// <summary>
	/// Matched against Charge_ID in the charge shop table and MP_ID in the base material table, and
	/// sent with every server request. SelectItemMemo uses it to tell whether a memo press belongs
	/// to this slot.
	/// </summary>
	string szCharge_ID = string.Empty;
	string szCharge_PayLoad = string.Empty;
	private ui_allpanel_chargeShop parent;

	/// <summary>
	/// AddButton fills these before the confirmation box opens, and OnChargeGold reads them again
	/// to format its success message, so they carry values across the server round trip.
	/// </summary>
	long tempCoin = 0;
	long tempCash = 0;
	long tempHeart = 0;

	// Use this for initialization
	void Start()
	{
		// OnWaitInputDelay turns both buttons off for two seconds, and ClearWaitInputDelay turns
		// them back on.
		btnConfirm.interactable = true;
		btnConfirm2.interactable = true;
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// The press handlers rely on the id, value type and parent set here, so this must run before
	/// them. _mnyValue is shown as given and later parsed with its commas removed, so for types 1,
	/// 3 and 4 it must be digits with optional commas.
	/// </summary>
	public void SetSlotItem(string _charge_id, Sprite _icon, int valType, string _name, string _mnyValue, int _index, ui_allpanel_chargeShop _parent)
	{
		nValType = valType;

		if(nValType == 1 || nValType == 3)
		{
			ItemMoney_icon.sprite = pay_bosuk;
		}
		else if (nValType == 4)
		{
			ItemMoney_icon.sprite = pay_heart;
		}
		else
		{

			//결제이미지 변경
			if (DataManager.Instance.LanguageType == 1)	//한국
			{
				ItemMoney_icon.sprite = pay_won;
			}
			else if(DataManager.Instance.LanguageType == 3)	//베트남
			{
				ItemMoney_icon.sprite = pay_dong;
			}
			else if (DataManager.Instance.LanguageType == 4)  //일본
			{
				ItemMoney_icon.sprite = pay_yen;
			}
			else if(DataManager.Instance.LanguageType == 5)   //중국
		    {
				ItemMoney_icon.sprite = pay_yuan;
				// Only language 5 moves the price icon, to local x 60; the other branches leave
				// its position as it is.
				RectTransform icon_position = ItemMoney_icon.gameObject.GetComponent<RectTransform>();
				icon_position.localPosition = new Vector3(60, 0, 0);
			}
			else if(DataManager.Instance.LanguageType == 6)  //홍콩
			{
				ItemMoney_icon.sprite = pay_hkdollar;
			}
			else if(DataManager.Instance.LanguageType == 7)   //프랑스
			{
				ItemMoney_icon.sprite = pay_euro;
			}
			else if(DataManager.Instance.LanguageType == 8)   //독일
			{
				ItemMoney_icon.sprite = pay_euro;
			}
			else if(DataManager.Instance.LanguageType == 9)   //러시아
			{
				ItemMoney_icon.sprite = pay_rub;
			}
			else if(DataManager.Instance.LanguageType == 10)  //태국
			{
				ItemMoney_icon.sprite = pay_baht;
			}
			else if(DataManager.Instance.LanguageType == 11)  //포르투갈
			{
				ItemMoney_icon.sprite = pay_euro;
			}
			else if(DataManager.Instance.LanguageType == 12)   //스팬인
			{
				ItemMoney_icon.sprite = pay_euro;
			}
			else    //달러
			{
				// Any LanguageType without its own branch, such as 0 or 2, gets pay_daler.
				ItemMoney_icon.sprite = pay_daler;
			}
		}

		szCharge_ID = _charge_id;
		ItemIcon.sprite = _icon;
		ItemName.text = _name;
		ItemMoney_sz.text = _mnyValue;
		parent = _parent;
		stItemMemo.SetActive(false);

		// 아이템 위치
		float cell_x = Screen.width / 1280f;
		// These are scale factors against a 1280x720 layout. For index 2 on a 1920x1080 screen,
		// cell_x and cell_y are both 1.5, so x = 2*390 + 30 = 810 and y = 735.
		float cell_y = Screen.height / 720f;
		transform.position = new Vector3((_index * (260 * cell_x)) + (20 * cell_x), 490 * cell_y, 0f);

		// Y 축은 무조건 0으로 땡긴다.
		Vector3 tempPos = transform.localPosition;
		// Only x from the world placement is kept; local y and z are forced to 0 so the slot sits
		// on its parent's row.
		transform.localPosition = new Vector3(tempPos.x, 0, 0);

		// 토글 Group 붙이기
		Toggle tgSlot = gameObject.GetComponent<Toggle>();
		// Grouping is optional: if the slot has no Toggle or the parent has no ToggleGroup, the
		// slot stays ungrouped.
		if (tgSlot != null)
		{
			// 부모의 토글 그룹 컴포넌트
			ToggleGroup tg = gameObject.transform.parent.gameObject.GetComponent<ToggleGroup>();
			if (tg != null)
			{
				tgSlot.group = tg;
			}
		}
	}

	public void AddButton()
	{
		//중복으로 되니까 delay 넣어 줍니당.
		transform.parent.BroadcastMessage("OnWaitInputDelay");

		//골드 == 1
		if (nValType == 1)
		{
                // Gold path: the coin amount is the Get_Sum of the first table row whose Charge_ID
                // matches. If no row matches, tempCoin stays 0. Int64.Parse throws if the text is
                // not a number.
                System.Text.StringBuilder sbDesc = new System.Text.StringBuilder();

                tempCoin = 0;
                for (int i = 0; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length; i++)
                {
                    if (szCharge_ID == DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID)
                    {
                        tempCoin = Int64.Parse(DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Get_Sum);
                        break;
                    }
                }

                // Price text such as "1,200" becomes 1200 here.
                tempCash = Int64.Parse(ItemMoney_sz.text.Replace(",", string.Empty));

                // 구매 확인 메세지 박스 
                string tmps2 = DataManager.Instance.GetLangString("200000505").Replace("{1}", string.Empty);
                // "{1}" is stripped from the template, so only {0} receives the coin amount.
                // tempCash goes to MessageBox as its own argument, with "OnGoldYes" and this
                // gameObject as the confirm handler.
                sbDesc.AppendFormat(tmps2, tempCoin.ToString());
                SceneManager.Instance().MessageBox(sbDesc.ToString(), "OnGoldYes", string.Empty, tempCash, gameObject);
		}
		//캐쉬
		else if (nValType == 2)
		{
            // In chinapay mode the method shows a fixed message and stops before the purchase flag
            // is set.
            if(GameManager.Instance().AppStoreMode == InAppType.chinapay)
            {
				SceneManager.Instance().MessageBox("准备中");
				return;
            }

			// The shared purchase flag blocks a second payload request. It is cleared by
			// ClearWaitInputDelay two seconds after a press, not by the payload reply.
			if (DataManager.IsPurchaseProcessing() == true)
				return;
			DataManager.SetPurchaseProcessing(true);
			dt.RequestServer(new dt_GetPayLoad(DataManager.Instance.user_idx, szCharge_ID), OnGetPayLoad);

		}
		else
		{
			// Every value other than 1 and 2 passes this fatigue check first. Only 3 and 4 do
			// anything after it.
			if (DataManager.Instance.GetCurrentFatigue() >= DataManager.Instance.GetMaxFatigue())
			{
				//피로도가 가득 찼어요.
				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000477"), string.Empty, null);
				return;
			}

			// 바쿠스
			if (nValType == 3)
			{
				tempCash = Int64.Parse(ItemMoney_sz.text.Replace(",", string.Empty));
				// User_Info.Cash is stored as a string and parsed for this comparison. A price
				// equal to the balance passes.
				if (tempCash > Int64.Parse(DataManager.Instance.User_Info.Cash))
				{
					//"캐쉬가 부족합니다.",
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000093"), string.Empty, null);
					return;
				}

				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000620"), "OnBakas_Cash_Yes", string.Empty, gameObject);
			}//하트구매 
			else if (nValType == 4)
			{
				tempHeart = Int64.Parse(ItemMoney_sz.text.Replace(",", string.Empty));
				if (tempHeart > Int64.Parse(DataManager.Instance.User_Info.Heart))
				{
					//"하트이 부족합니다.",
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000588"), string.Empty, null);
					return;
				}
				SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000620"), "OnBakas_Heart_Yes", string.Empty, gameObject);
			}
		}
	}

	/// <summary>
	/// Called through BroadcastMessage on the parent, so every slot under that parent locks its
	/// buttons and schedules its own reset after 2 seconds.
	/// </summary>
	public void OnWaitInputDelay()
	{
		btnConfirm.interactable = false;
		btnConfirm2.interactable = false;
		Invoke("ClearWaitInputDelay", 2f);
	}
	private void ClearWaitInputDelay()
	{
		btnConfirm.interactable = true;
		btnConfirm2.interactable = true;
		// Each slot's reset clears the shared purchase flag, so the flag is cleared once per slot.
		DataManager.SetPurchaseProcessing(false);
	}

	public void OnGoldYes()
	{
		// The gold request is sent 0.65 seconds after the confirm.
		Invoke("OnGoldYesMsgBox", 0.65f);
	}

    public void OnGoldYesMsgBox()
    {
        dt.RequestServer(new dt_Charge_Gold(DataManager.Instance.user_idx, szCharge_ID), OnChargeGold);
    }

	public void OnBakas_Cash_Yes()
	{
		print("OnBakas_Cash_Yes");
        // The last argument tells the server which confirm path was taken: 2 for cash, 3 for
        // hearts in OnBakas_Heart_Yes.
        dt.RequestServer(new dt_Item_Buy_Bacchus(DataManager.Instance.user_idx, szCharge_ID, 2), OnChargeBacchus);
	}
	public void OnBakas_Heart_Yes()
	{
		print("OnBakas_Heart_Yes");
		dt.RequestServer(new dt_Item_Buy_Bacchus(DataManager.Instance.user_idx, szCharge_ID, 3), OnChargeBacchus);
	}

	public void OnChargeGold(Dictionary<string, object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson(jsonIn));

		string szError = string.Empty;

		// A reply is handled only if it has a top-level "Charge_Gold" key. Every top-level value
		// is then cast to a dictionary, so a value of any other type throws InvalidCastException.
		if (jsonIn.ContainsKey("Charge_Gold") == true)
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> node = (Dictionary<string, object>)pair.Value;

				if (node.ContainsKey("Error") == false)
				{
					if (node.ContainsKey("Coin") == true)
					{
						DataManager.Instance.User_Info.Coin = node["Coin"].ToString();
					}
					if (node.ContainsKey("Cash") == true)
					{
						DataManager.Instance.User_Info.Cash = node["Cash"].ToString();
					}

                            /// 구매 성공 메세지
                            System.Text.StringBuilder sbBody = new System.Text.StringBuilder();
                            // tempCash fills {0} and tempCoin fills {1}. Both were saved in
                            // AddButton before the confirmation.
                            sbBody.AppendFormat(DataManager.Instance.GetLangString("200000506"), tempCash, tempCoin);
                            SceneManager.Instance().MessageBox(sbBody.ToString(), string.Empty, null, FxSoundType.Farm_fx_gemuse);
				}
				else
				{
					// The error value itself is used as the lang string key for the message.
					szError = node["Error"].ToString();
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(szError), string.Empty, null);
				}
			}
		}
	}

	public void OnGetPayLoad(Dictionary<string, object> jsonIn)
	{
		string szError = string.Empty;

		if (jsonIn.ContainsKey("GetPayLoad") == true)
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> node = (Dictionary<string, object>)pair.Value;

				if (node.ContainsKey("Error") == false)
				{
            		// Replies that contain Error are skipped with no message, and the purchase
            		// flag waits for the two second reset.
            		szCharge_PayLoad = node["Payload"].ToString();
            		GPaymnetManagerExample.purchase(szCharge_ID, szCharge_PayLoad);
				}
			}
		}
	}

	/// <summary>
	/// Every slot's SelectItemMemo runs through the parent, so the memos open and close before the
	/// purchase flow starts.
	/// </summary>
	public void BtnItemMemo()
	{
		// 부모(ItemView)의 SelectItemMemo 를 호출한다. ( 아이템ID )
		parent.SelectItemMemo(szCharge_ID);
		AddButton();
	}

	public void SelectItemMemo(string _item_id)
	{
		// 내 아이템이 맞으면 (Yes : Close, No : Open)
		if (szCharge_ID == _item_id)
		{
			// A second press on the same slot closes its memo, and a press on any other slot
			// closes this one.
			bool bShow = (stItemMemo.activeSelf == false);
			stItemMemo.SetActive(bShow);

			// 사운드
			SoundManager.Instance.PlaySound(FxSoundType.Farm_fx_MTSelec);
		}
		// 다를 경우
		else
		{
			stItemMemo.SetActive(false);
		}

		// LangString 을 찾아서 넣자.
		if (stItemMemo.activeSelf)
		{
			// Types 1 and 2 take their description from the charge shop table, and types 3 and 4
			// from the base material table. If no row matches, the memo keeps its earlier text.
			if (nValType == 1 || nValType == 2)
			{
				for (int i = 0; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length; i++)
				{
					if (szCharge_ID == DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID)
					{
						szItemMemo.text = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangDesc();
						break;
					}
				}
			}
			else if (nValType == 3 || nValType == 4)
			{
				for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
				{
					if (szCharge_ID == DataManager.Instance.db_Tbl_Base_Material_Info[i].MP_ID)
					{
						szItemMemo.text = DataManager.Instance.db_Tbl_Base_Material_Info[i].GetLangDesc();
						break;
					}
				}
			}
		}
	}

	public void OnChargeBacchus(Dictionary<string, object> jsonIn)
	{
		print(LitJson.JsonMapper.ToJson(jsonIn));

		string szError = string.Empty;

		if (jsonIn.ContainsKey("Item_Buy_Bacchus") == true)
		{
			foreach (KeyValuePair<string, object> pair in jsonIn)
			{
				Dictionary<string, object> node = (Dictionary<string, object>)pair.Value;

				if (node.ContainsKey("Error") == false)
				{

					if (node.ContainsKey("Coin") == true)
					{
						DataManager.Instance.User_Info.Coin = node["Coin"].ToString();
					}
					if (node.ContainsKey("Cash") == true)
					{
						DataManager.Instance.User_Info.Cash = node["Cash"].ToString();
					}
					if (node.ContainsKey("Heart") == true)
					{
						DataManager.Instance.User_Info.Heart = node["Heart"].ToString();
					}
					//fatigue
					if (node.ContainsKey("Fatigue") == true)
					{
						// Fatigue arrives as an object, goes through its string form and
						// int.Parse, then is stored with SetFatigue.
						int nFtg = int.Parse(node["Fatigue"].ToString());
						DataManager.Instance.SetFatigue(nFtg);
					}

					// The success message appears 0.5 seconds later through OnGarsalioFull, after
					// the balances above are updated.
					Invoke("OnGarsalioFull", 0.5f);
				}
				else
				{
					szError = node["Error"].ToString();
					SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString(szError), string.Empty, null);
				}
			}
		}
	}

	public void OnGarsalioFull()
	{
		SceneManager.Instance().MessageBox(DataManager.Instance.GetLangString("200000621"), string.Empty, null);
	}


}
//==================================



[System.Serializable]
public class DealerItemInfo
{
	/// <summary>
	/// DealerItemInfo is a serializable group of UI references set in the inspector and has no
	/// behavior of its own.
	/// </summary>
	public GameObject Switch;
	public Image ItemIcon;
	public Text ItemName;
	public Text ItemBuyCoin;
	public Text ItemReqExp;
	public Text ItemCount;
	public Button ItemBuyButton;

	public GameObject stItemBuyButton;
	public GameObject stDelayImg;

	public GameObject RefreshSwitch;

}
