/*
 * Builds the charge shop's scrolling item list for four tabs: coin packs, cash packs, materials
 * bought with cash or hearts, and time-limited real-item recipes. Init picks the tab and calls
 * SelectItem, which destroys the previous slots, fills ContentRect from DataManager tables and
 * stores each new slot in uis. SetShopEvent, SelectItemMemo and the bonus marks all work on these
 * slots, so they only reach what the last SelectItem built. In Naver store mode the cash tab first
 * needs szNIapPublicKey: SelectItem requests it from the server, and OnGetPayKey builds it, starts
 * the Naver IAP extension and reopens the tab. After the tab opens, purchases still held by the
 * extension are confirmed with the server and consumed one at a time, then user coin, cash and
 * hearts are refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;

public class ui_allpanel_chargeShop : MonoBehaviour
{
    public Toggle Tab_Coin;
    public Toggle Tab_Cash;
    public Toggle Tab_Fatigue;
    public Toggle Tab_RealEvent;
    public GameObject PrefabUI;
    public GameObject PrefabRecipeUI;    
    public GameObject PrefabNIAP_UI;
    public RectTransform ContentRect;
    /// <summary>
    /// Lookup of icons by charge ID for the coin and cash tabs; in Naver mode, entries from index 6
    /// onward are taken in order instead.
    /// </summary>
    public ChargeItemInfo[] itemsInfo;

    /// <summary>
    /// Slot objects made by the last SelectItem call, in display order; a slot's position here is
    /// the index passed to its SetSlotItem.
    /// </summary>
    List<GameObject> uis = new List<GameObject>();
    Dictionary<string, object> dtRealItem;
    public List<Base_Real_Recipe_Info> List_RealItem = new List<Base_Real_Recipe_Info>();
    public GameObject stBuyRealRecipe;   

    private string szNIapPublicKey = string.Empty;
    [HideInInspector]
    public List<PURCHASE_DATA> niapPurchase = new List<PURCHASE_DATA>();
 
    /// <summary>
    /// Filled by SetShopEvent with charge ID to flag; a slot whose name maps to "0" shows its bonus
    /// mark.
    /// </summary>
    Dictionary<string, string> shopEventMap = new Dictionary<string, string>();
 
    // Use this for initialization
    void Start()
    {
        // An empty key makes the Naver cash tab fetch the pay key before it lists anything.
        szNIapPublicKey = string.Empty;
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Type 1 is coin, 2 cash, 3 fatigue materials, 4 real event; any other value turns on the
    /// fatigue toggle but goes to SelectItem unchanged.
    /// </summary>
    public void Init(int type)
    {
        stBuyRealRecipe.SetActive(false);
        // With no real event running, the event tab is hidden and a request for it (4) falls back
        // to the fatigue tab (3).
        if (!GameManager.Instance().isRealEvent())
        {
            Tab_RealEvent.gameObject.SetActive(false);
            if (type == 4) type = 3;
        }
        if (type == 1)
            Tab_Coin.isOn = true;
        else if (type == 2)
            Tab_Cash.isOn = true;
        else if (type == 4)
            Tab_RealEvent.isOn = true;
        else
            Tab_Fatigue.isOn = true;

        SelectItem(type);
    }

    public void SelectItem(int val)
    {
        // Destroy takes effect at the end of the frame, so the old slots are dropped from the list
        // now and new ones are added alongside them.
        if (uis.Count > 0)
        {
            for (int i = 0; i < uis.Count; i++)
            {
                Destroy(uis[i]);
            }
            uis.Clear();
        }

        uis = new List<GameObject>();
        // Scrolls back to the start so the new list is not shown at the old offset.
        ContentRect.anchoredPosition = new Vector2(0, 0);
        
        if (val == 4)
        {
            // Copies every raw recipe row into a Base_Real_Recipe_Info; all fields stay strings,
            // so the date fields are parsed later.
            dtRealItem = DataManager.Instance.Dict_Base_Real_Recipe_Info;
            List_RealItem.Clear();
            List_RealItem = new List<Base_Real_Recipe_Info>();
            foreach (KeyValuePair<string, object> item in dtRealItem)
            {
                Base_Real_Recipe_Info bRichInfo = new Base_Real_Recipe_Info();
                Dictionary<string, object> dt = (Dictionary<string, object>)item.Value;
                bRichInfo.Seq = DataManager.Instance.GetDictString(dt, "Seq");
                bRichInfo.RealRecipe_ID = DataManager.Instance.GetDictString(dt, "RealRecipe_ID");
                bRichInfo.RealRecipe_Name = DataManager.Instance.GetDictString(dt, "RealRecipe_Name");
                bRichInfo.RealRecipe_Type = DataManager.Instance.GetDictString(dt, "RealRecipe_Type");
                bRichInfo.RealRecipe_Apper_Level = DataManager.Instance.GetDictString(dt, "RealRecipe_Apper_Level");
                bRichInfo.RealRecipe_Buy_Coin = DataManager.Instance.GetDictString(dt, "RealRecipe_Buy_Coin");
                bRichInfo.RealRecipe_Buy_Cash = DataManager.Instance.GetDictString(dt, "RealRecipe_Buy_Cash");
                bRichInfo.RealRecipe_Buy_Heart = DataManager.Instance.GetDictString(dt, "RealRecipe_Buy_Heart");
                bRichInfo.RealRecipe_Start_Date = DataManager.Instance.GetDictString(dt, "RealRecipe_Start_Date");
                bRichInfo.RealRecipe_End_Date = DataManager.Instance.GetDictString(dt, "RealRecipe_End_Date");
                bRichInfo.RealRecipe_End_Timer = DataManager.Instance.GetDictString(dt, "RealRecipe_End_Timer");
                bRichInfo.RealRecipe_Desc = DataManager.Instance.GetDictString(dt, "RealRecipe_Desc");
                bRichInfo.RealRecipe_Goods_Desc = DataManager.Instance.GetDictString(dt, "RealRecipe_Goods_Desc");
                bRichInfo.RealRecipe_Goods_Price = DataManager.Instance.GetDictString(dt, "RealRecipe_Goods_Price");
                bRichInfo.RealRecipe_Goods_Image1 = DataManager.Instance.GetDictString(dt, "RealRecipe_Goods_Image1");
                bRichInfo.RealRecipe_Goods_Image2 = DataManager.Instance.GetDictString(dt, "RealRecipe_Goods_Image2");
                bRichInfo.RealRecipe_Goods_Image3 = DataManager.Instance.GetDictString(dt, "RealRecipe_Goods_Image3");
                bRichInfo.RealRecipe_Hidden_Choice = DataManager.Instance.GetDictString(dt, "RealRecipe_Hidden_Choice");
                bRichInfo.RealRecipe_Toral_Sales = DataManager.Instance.GetDictString(dt, "RealRecipe_Toral_Sales");
                List_RealItem.Add(bRichInfo);
            }

            // Dates are fixed-width yyyyMMddHHmm digit strings, so comparing them as long numbers
            // matches time order; long.Parse throws if a stored date is not all digits.
            string nowDate = ServerInfo.GetNow("yyyyMMddHHmm");
            int createUICount = 0;
            for (int i = 0; i < List_RealItem.Count; i++)
            {                            
                // The window includes the start minute and excludes the end minute; recipes
                // outside it are only logged.
                if (long.Parse(nowDate) >= long.Parse(List_RealItem[i].RealRecipe_Start_Date) && long.Parse(nowDate) < long.Parse(List_RealItem[i].RealRecipe_End_Date))
                {
                    var prefab = (GameObject)Instantiate(PrefabRecipeUI);
                    prefab.SetActive(true);
                    prefab.transform.SetParent(ContentRect);
                    prefab.name = List_RealItem[i].RealRecipe_ID;
                    prefab.transform.localScale = new Vector3(1f, 1f, 1f);
                    ui_realItem_recipe ui = prefab.gameObject.GetComponent<ui_realItem_recipe>();
                    // createUICount counts only the recipes shown, so slot indexes stay
                    // consecutive even when some are skipped.
                    ui.SetSlotItem(createUICount, this, List_RealItem[i]);
                    uis.Add(prefab);
                    createUICount++;
                }else
                {
                    print(nowDate + " / " + List_RealItem[i].RealRecipe_Start_Date + " / " + List_RealItem[i].RealRecipe_End_Date);
                }
            }
        }else if (val == 3)
        {
            for (int i = 0; i < DataManager.Instance.db_Tbl_Base_Material_Info.Length; i++)
            {
                Tbl_Base_Material_Info info = DataManager.Instance.db_Tbl_Base_Material_Info[i];
                // Only category 10 materials are sold in this tab.
                if (info.MP_Category == 10)
                {
                    string name = info.GetLangName();
                    Sprite icon = DataManager.Instance.GetImageSprite(info.MP_ID);
                    // Price type 3 means cash; a material with a cash price of "0" and a non-zero
                    // heart price is shown as type 4 with the heart price. If both are "0" it
                    // stays cash at "0".
                    int valueType = 3;
                    string value = info.MP_Buy_Cash;
                    if (info.MP_Buy_Cash == "0" && info.MP_Buy_Heart != "0")
                    {
                        valueType = 4;
                        value = info.MP_Buy_Heart;
                    }

                    var prefab = (GameObject)Instantiate(PrefabUI);
                    prefab.SetActive(true);
                    prefab.transform.SetParent(ContentRect);
                    prefab.name = name;
                    prefab.transform.localScale = new Vector3(1f, 1f, 1f);
                    ui_allpanel_chargeShop_item ui = prefab.gameObject.GetComponent<ui_allpanel_chargeShop_item>();
                    ui.SetSlotItem(info.MP_ID, icon, valueType, name, value, uis.Count,this);
                    uis.Add(prefab);
                }
            }
        }
        else if (val == 1)
        {
            // 코인
            for (int i = 0; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length; i++)
            {
                // Coin packs are the charge rows with this Get_Sum_ID; a charge ID missing from
                // itemsInfo gets a null icon.
                if (DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Get_Sum_ID == "100014000")
                {
                    string id = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID;
                    Sprite icon = null;
                    for (int j = 0; j < itemsInfo.Length; j++)
                    {
                        if (id == itemsInfo[j].id)
                        {
                            icon = itemsInfo[j].icon;
                            break;
                        }
                    }

                    string name = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangChargeName();
                    string value = "0";
                    value = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_Gem;
                    // Drops any decimal part before formatting, e.g. "1500.00" becomes "1500"
                    // before it goes to GetCommaString.
                    int index = value.IndexOf(".");
                    if (index >= 0)
                        value = value.Substring(0, index);
                    value = SceneManager.Instance().GetCommaString(value);

                    var prefab = (GameObject)Instantiate(PrefabUI);
                    prefab.SetActive(true);
                    prefab.transform.SetParent(ContentRect);
                    prefab.name = id;
                    prefab.transform.localScale = new Vector3(1f, 1f, 1f);
                    ui_allpanel_chargeShop_item ui = prefab.gameObject.GetComponent<ui_allpanel_chargeShop_item>();                 
                    // val (1) is passed as the price type, so coin slots use the same type numbers
                    // as the fatigue tab.
                    ui.SetSlotItem(id, icon, val, name, value, uis.Count, this);
                    uis.Add(prefab);
                }
            }

        }
        else if (val == 2)
        {
            // Non-Naver stores show only cash rows whose charge ID starts with "90"; the Naver
            // branch shows the rows whose ID does not start with "9".
            if (GameManager.Instance().AppStoreMode != InAppType.naver)
            {
                for (int i = 0; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length; i++)
                {
                    if (DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Get_Sum_ID == "100014300")
                    {
                        string id = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID;
                        if (id.Substring(0, 2) != "90")
                            continue;

                        Sprite icon = null;
                        for (int j = 0; j < itemsInfo.Length; j++)
                        {
                            if (id == itemsInfo[j].id)
                            {
                                icon = itemsInfo[j].icon;
                                break;
                            }
                        }

                        string name = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangChargeName();
                        string value = "0";
                        value = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangChargeMoney();
                        // Language type 2 keeps the localized price string as it is; other
                        // languages pass it through GetCommaString.
                        if (DataManager.Instance.LanguageType != 2)
                            value = SceneManager.Instance().GetCommaString(value);

                        var prefab = (GameObject)Instantiate(PrefabUI);
                        prefab.SetActive(true);
                        prefab.transform.SetParent(ContentRect);
                        prefab.name = id;
                        prefab.transform.localScale = new Vector3(1f, 1f, 1f);
                        ui_allpanel_chargeShop_item ui = prefab.gameObject.GetComponent<ui_allpanel_chargeShop_item>();
                        ui.SetSlotItem(id, icon, val, name, value, uis.Count, this);
                        uis.Add(prefab);
                    }
                }
                // The reply is expected to reach SetShopEvent, which marks bonus slots by charge
                // ID, so it is sent after the slots are named.
                NetworkManager.Instance().RequestCashShopEvent();               
            }else if (GameManager.Instance().AppStoreMode == InAppType.naver)
            {
                // With no key yet, the tab asks the server for the pay key and returns before
                // building slots, sizing the content or showing the empty message; OnGetPayKey
                // calls SelectItem(2) again once the key is set.
                if (szNIapPublicKey == string.Empty)
                {
                    Dictionary<string, object> indata = new Dictionary<string, object>();
                    indata.Add("User_ID", DataManager.Instance.user_idx);
                    indata.Add("Game_no", "1");
                    dt.RequestServer("GetPayKey", indata, OnGetPayKey);
                    return;
                }

                int iNiapIcon = 6;
                for (int i = 0; i < DataManager.Instance.db_Tbl_Charge_Shop_Info.Length; i++)
                {
                    if (DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Get_Sum_ID == "100014300")
                    {
                        string id = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].Charge_ID;
                        if (id.Substring(0, 1) == "9")
                            continue;

                        Sprite icon = null;
                        // Icons are taken in order from index 6, one per shown Naver item, so
                        // itemsInfo must hold at least 6 plus that count of entries or this
                        // throws.
                        icon = itemsInfo[iNiapIcon++].icon;

                        string name = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangChargeName();
                        string value = "0";
                        value = DataManager.Instance.db_Tbl_Charge_Shop_Info[i].GetLangChargeMoney();
                        if (DataManager.Instance.LanguageType != 2)
                            value = SceneManager.Instance().GetCommaString(value);

                        var prefab = (GameObject)Instantiate(PrefabNIAP_UI);
                        prefab.SetActive(true);
                        prefab.transform.SetParent(ContentRect);
                        prefab.name = id;
                        prefab.transform.localScale = new Vector3(1f, 1f, 1f);
                        ui_niap_item ui = prefab.gameObject.GetComponent<ui_niap_item>();
                        ui.SetSlotItem(id, icon, name, value, uis.Count, this);
                        uis.Add(prefab);
                    }
                }
                NetworkManager.Instance().RequestCashShopEvent();
                // Starts the recovery of purchases the extension still holds; OnPurchasesSuccess
                // handles the list.
                NIAPNativeExtension.Instance.getPurchases(OnPurchasesSuccess, OnPurchasesFailure);
            }
            SceneManager.Instance()._UI = SceneUI.Town_Charge_Cash;                        
        }

        float resize_per = Screen.width / 1280f;
        // Each slot takes 260 units of width and the trailing 10 are removed, e.g. 4 slots give
        // 1030; an empty list gives -10.
        int content_size = uis.Count * 260 - 10;
        ContentRect.sizeDelta = new Vector2(content_size, 80);

        // An empty tab shows a localized message instead of the button sound.
        if (uis.Count == 0)
        {
            string message = DataManager.Instance.GetLangString("200000066");
            SceneManager.Instance().MessageBox(message, string.Empty, gameObject);
        }else
        {
            SoundManager.Instance.PlaySound(FxSoundType.fx_Button);
        }
    }

    private void OnPurchasesSuccess(NIAPResult niapResult)
    {
        // Replaces the pending list with the extension's JSON result; the confirm-and-consume
        // chain starts only when it holds something.
        niapPurchase = JsonMapper.ToObject<List<PURCHASE_DATA>>(niapResult.getResult());
        if (niapPurchase.Count > 0)
        {
            ReConsumeNIap();
        }
    }

    /// <summary>
    /// Handles one purchase per pass: the server confirms the first pending entry,
    /// OnReConfirmPayLoad consumes it, OnReConsumeNIapSuccess removes it and calls back here. When
    /// the list is empty the user's currencies are reloaded.
    /// </summary>
    private void ReConsumeNIap()
    {
        if (niapPurchase.Count == 0)
        {
            // Reached only after at least one purchase was consumed, because OnPurchasesSuccess
            // never starts the chain with an empty list.
            dt.RequestServer(new dt_GetUserMiniInfo(DataManager.Instance.user_idx, 1), OnGetUserMiniInfo);
            return;
        }

        dt.RequestServer(new dt_ConfirmPayLoad(DataManager.Instance.user_idx,
            niapPurchase[0].signature, //IAP Product 결제 서명
            SystemInfo.deviceUniqueIdentifier, //Device ID
            "5", //Naver App Market ID
            niapPurchase[0].purchaseToken, //IAP Product서명
            niapPurchase[0].productCode, //구입품목 Code
            niapPurchase[0].developerPayload, //구매시 전달할의 Custom Data
            niapPurchase[0].packageName, //App Package ID
            niapPurchase[0].originalPurchaseAsJsonText), OnReConfirmPayLoad);
    }

    /// <summary>
    /// Removing the consumed entry before recursing moves the chain to the next purchase; a consume
    /// failure only logs, so the chain stops there.
    /// </summary>
    private void OnReConsumeNIapSuccess(NIAPResult niapResult)
    {
        Debug.Log("requestConsume niapResult : " + niapResult.ToString());
        if (niapPurchase.Count == 0)
            return;

        niapPurchase.RemoveAt(0);
        ReConsumeNIap();
    }

    /// <summary>
    /// The server reply is not read; the first pending purchase is consumed whatever the response
    /// holds.
    /// </summary>
    public void OnReConfirmPayLoad(Dictionary<string, object> jsonIn)
    {
        NIAPNativeExtension.Instance.requestConsume(niapPurchase[0].originalPurchaseAsJsonText,
            niapPurchase[0].signature,
            OnReConsumeNIapSuccess,
            OnReConsumeNIapFailure);

        // Clears the shared purchase-processing flag as soon as the consume request is sent, not
        // when it completes.
        DataManager.SetPurchaseProcessing(false);
    }

    private void OnReConsumeNIapFailure(NIAPResultError error)
    {
        Debug.Log("requestConsume error " + error.getCode() + " : " + error.getMessage());
    }

    private void OnPurchasesFailure(NIAPResultError error)
    {
        Debug.Log("Purchases Failure : " + error.getCode() + ", msg : " + error.getMessage());
    }

    /// <summary>
    /// Each entry of the reply is cast to a dictionary; entries holding Error are skipped, and
    /// Coin, Cash and Heart are copied as strings only when present.
    /// </summary>
    public void OnGetUserMiniInfo(Dictionary<string, object> jsonIn)
    {
        string outStr = string.Empty;
        if (jsonIn.ContainsKey("GetUserMiniInfo"))
        {
            foreach (KeyValuePair<string, object> item in jsonIn)
            {
                Dictionary<string, object> tbl_UserInfo = (Dictionary<string, object>)item.Value;
                if (tbl_UserInfo.ContainsKey("Error"))
                    continue;
                if (tbl_UserInfo.ContainsKey("Coin"))
                    DataManager.Instance.User_Info.Coin = tbl_UserInfo["Coin"].ToString();
                if (tbl_UserInfo.ContainsKey("Cash"))
                    DataManager.Instance.User_Info.Cash = tbl_UserInfo["Cash"].ToString();
                if (tbl_UserInfo.ContainsKey("Heart"))
                    DataManager.Instance.User_Info.Heart = tbl_UserInfo["Heart"].ToString();
            }
        }
    }

    /// <summary>
    /// Sends the selected item ID to every slot; each slot's own SelectItemMemo decides how to
    /// react.
    /// </summary>
    public void SelectItemMemo(string _item_id)
    {
        for (int i = 0; i < uis.Count; i++)
        {
            uis[i].SendMessage("SelectItemMemo",_item_id);
        }
    }

    /// <summary>
    /// Replaces the whole event map on each call, so flags from a previous reply do not carry over.
    /// </summary>
    public void SetShopEvent(Dictionary<string, object> result)
    {
        print(JsonMapper.ToJson(result));
        shopEventMap.Clear();
        foreach (var key in result.Keys)
        {
            shopEventMap.Add(key.ToString(), result[key.ToString()].ToString());
        }
        
        // Matches every descendant of ContentRect, including inactive ones, by object name; coin
        // and cash slots are named by charge ID, so event keys line up with them.
        Transform[] components = ContentRect.GetComponentsInChildren<Transform>(true);
        foreach (Transform component in components)
        {
            string value = null;
            shopEventMap.TryGetValue(component.name, out value);
            // A slot whose flag is "0" gets its BonusMark and BonusImg children turned on; each
            // matching slot must contain both.
            if (!string.IsNullOrEmpty(value) && value.Equals("0"))
            {
                GameObject obj = GetChildObj("BonusMark", component.gameObject);
                obj.SetActive(true);
                GameObject BonusImg = GetChildObj("BonusImg", component.gameObject);
                BonusImg.SetActive(true);
            }
        }
    }

    private Hashtable scale_hash = new Hashtable();
    /// <summary>
    /// The tween settings are stored once on the first call, so later calls reuse the first call's
    /// scale and only the target changes.
    /// </summary>
    public void ScaleEffect(Vector3 vScale, GameObject targetObj)
    {
        if (!scale_hash.ContainsKey("scale"))
        {
            scale_hash.Add("scale", vScale);
            scale_hash.Add("time", 0.75f);
            scale_hash.Add("loopType", iTween.LoopType.pingPong);
            scale_hash.Add("delay", 0.1f);
        }
        iTween.ScaleTo(targetObj, scale_hash);
    }

    /// <summary>
    /// Searches the given object, or this component's object when null, including inactive children
    /// and the root itself; returns the first name match in hierarchy order, or null.
    /// </summary>
    public GameObject GetChildObj(string strName, GameObject gameObject)
    {
        Transform[] cmps;
        if (gameObject != null)
        {
            cmps = gameObject.GetComponentsInChildren<Transform>(true);
        }
        else
        {
            cmps = base.gameObject.GetComponentsInChildren<Transform>(true);
        }
        foreach (Transform cmp in cmps)
        {
            if (cmp.name == strName)
            {
                return cmp.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Opens the real-item purchase popup and hands it the recipe's ID, name, date and heart and
    /// cash prices.
    /// </summary>
    public void SetBuyRealRecipe(string _id, string _name, string _date, string _heart, string _cash)
    {
        stBuyRealRecipe.SetActive(true);
        ui_realItem_buyPopup rPopup = stBuyRealRecipe.GetComponent<ui_realItem_buyPopup>();
        rPopup.Init(_id, _name, _date, _heart, _cash);
    }

    /// <summary>
    /// The key is joined from a part of PayKey1, a part of the locally held key and a part of
    /// PayKey3, with offsets and lengths from GetKeyIndex; PayKey2 is cut but left out of the
    /// result.
    /// </summary>
    public void OnGetPayKey(Dictionary<string, object> jsonIn)
    {
        Debug.Log("OnGetPayKey");
        string outStr = string.Empty;
        if (jsonIn.ContainsKey("GetPayKey"))
        {
            foreach (KeyValuePair<string, object> item in jsonIn)
            {
                Dictionary<string, object> tbl_UserInfo = (Dictionary<string, object>)item.Value;
                if (tbl_UserInfo.ContainsKey("Error"))
                    continue;

                string niapPublicKey = DataManager.Instance.GetKeyNiap();

                string preKey = tbl_UserInfo["PayKey1"].ToString().Substring(DataManager.Instance.GetKeyIndex(0), DataManager.Instance.GetKeyIndex(1));
                string buyKey = tbl_UserInfo["PayKey2"].ToString().Substring(DataManager.Instance.GetKeyIndex(2), DataManager.Instance.GetKeyIndex(3));
                string postKey = tbl_UserInfo["PayKey3"].ToString().Substring(DataManager.Instance.GetKeyIndex(4), DataManager.Instance.GetKeyIndex(5));
                // This part starts at GetKeyIndex(6) and has length equal to the local key's
                // length minus GetKeyIndex(7).
                string saleKey = niapPublicKey.Substring(DataManager.Instance.GetKeyIndex(6), niapPublicKey.Length - DataManager.Instance.GetKeyIndex(7));

                szNIapPublicKey = preKey + saleKey + postKey;
                // The extension is initialized with the built key, which later getPurchases and
                // requestConsume calls depend on.
                NIAPNativeExtension.Instance.initialize(szNIapPublicKey);
            }
        }

        // Only a built key reopens the cash tab; if every entry held Error, the key stays empty
        // and the tab is not rebuilt.
        if (szNIapPublicKey != string.Empty)
        {
            SelectItem(2);
        }
    }
}
