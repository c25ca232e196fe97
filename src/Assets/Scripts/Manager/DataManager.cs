/*
 * Turns dictionaries of table rows, already parsed from JSON, into typed row objects and stores
 * them in DataManager's db_Tbl_* array fields, plus one user warehouse list. Each Init method
 * takes an object that must be a Dictionary<string, object> whose values are themselves per-row
 * dictionaries of column name to value. Outer keys are ignored, and row order follows the
 * dictionary's enumeration order. Columns are read through GetDictString, GetDictInt and
 * GetDictDateTime, and m_sTableName is set to a table name at the start of each Init method.
 * SetUserRealWarehouseInfo instead indexes columns directly, rebuilds
 * Instance.List_User_Real_Warehouse_Info and keeps only some rows.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;

public partial class DataManager : MonoBehaviour {
    /// <summary>
    /// Builds db_Tbl_Charge_Shop_Info with one Tbl_Charge_Shop_Info per row. Every column is copied
    /// as a string, including the per-language prices, the gem and gold amounts, the bonus percent
    /// and the money rate.
    /// </summary>
    public void InitBaseChargeShopInfo(object json)
    {
        // Set before parsing so that m_sTableName names this table while its rows are read.
        m_sTableName = "BaseChargeShopInfo";
        // Rows collect in a list first and replace the stored array only after every row has been
        // read, so a cast failure partway leaves the previous db_Tbl_Charge_Shop_Info in place.
        List<Tbl_Charge_Shop_Info> tempList = new List<Tbl_Charge_Shop_Info>();
        

        // A json that is not a Dictionary<string, object> throws InvalidCastException here. A null
        // json casts to null, and the foreach then throws NullReferenceException. An empty
        // dictionary yields a zero-length array.
        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json)
        {
            // A fresh row object is made per entry, so no two rows share an instance.
            Tbl_Charge_Shop_Info tempData = new Tbl_Charge_Shop_Info();

            // Each row value must itself be a column dictionary or the cast throws. The outer key
            // is discarded, so a row is identified only by its columns, such as Charge_ID.
            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            tempData.Charge_ID = GetDictString(dataElement, "Charge_ID");
            tempData.Charge_Target = GetDictString(dataElement, "Charge_Target");
            // Localized text arrives as one column per language suffix, and each of the twelve
            // suffixes is stored in its own field.
            tempData.Charge_Name_KR = GetDictString(dataElement, "Charge_Name_KR");
            tempData.Charge_Name_EN = GetDictString(dataElement, "Charge_Name_EN");
            tempData.Charge_Name_VN = GetDictString(dataElement, "Charge_Name_VN");
            tempData.Charge_Name_JP = GetDictString(dataElement, "Charge_Name_JP");
            tempData.Charge_Name_CH1 = GetDictString(dataElement, "Charge_Name_CH1");
            tempData.Charge_Name_CH2 = GetDictString(dataElement, "Charge_Name_CH2");
            tempData.Charge_Name_ES = GetDictString(dataElement, "Charge_Name_ES");
            tempData.Charge_Name_FR = GetDictString(dataElement, "Charge_Name_FR");
            tempData.Charge_Name_RU = GetDictString(dataElement, "Charge_Name_RU");
            tempData.Charge_Name_TH = GetDictString(dataElement, "Charge_Name_TH");
            tempData.Charge_Name_DE = GetDictString(dataElement, "Charge_Name_DE");
            tempData.Charge_Name_PT = GetDictString(dataElement, "Charge_Name_PT");
            // Prices are also per language suffix and are kept as strings, not numbers.
            tempData.Charge_Money_KR = GetDictString(dataElement, "Charge_Money_KR");
            tempData.Charge_Money_EN = GetDictString(dataElement, "Charge_Money_EN");
            tempData.Charge_Money_VN = GetDictString(dataElement, "Charge_Money_VN");
            tempData.Charge_Money_JP = GetDictString(dataElement, "Charge_Money_JP");
            tempData.Charge_Money_CH1 = GetDictString(dataElement, "Charge_Money_CH1");
            tempData.Charge_Money_CH2 = GetDictString(dataElement, "Charge_Money_CH2");
            tempData.Charge_Money_ES = GetDictString(dataElement, "Charge_Money_ES");
            tempData.Charge_Money_FR = GetDictString(dataElement, "Charge_Money_FR");
            tempData.Charge_Money_RU = GetDictString(dataElement, "Charge_Money_RU");
            tempData.Charge_Money_TH = GetDictString(dataElement, "Charge_Money_TH");
            tempData.Charge_Money_DE = GetDictString(dataElement, "Charge_Money_DE");
            tempData.Charge_Money_PT = GetDictString(dataElement, "Charge_Money_PT");
            tempData.Get_Sum_ID = GetDictString(dataElement, "Get_Sum_ID");
            tempData.Get_Sum = GetDictString(dataElement, "Get_Sum");
            tempData.Bonus_Get_Sum_ID = GetDictString(dataElement, "Bonus_Get_Sum_ID");
            tempData.Bonus_Get_Sum = GetDictString(dataElement, "Bonus_Get_Sum");
            tempData.Charge_Desc_KR = GetDictString(dataElement, "Charge_Desc_KR");
            tempData.Charge_Desc_EN = GetDictString(dataElement, "Charge_Desc_EN");
            tempData.Charge_Desc_VN = GetDictString(dataElement, "Charge_Desc_VN");
            tempData.Charge_Desc_JP = GetDictString(dataElement, "Charge_Desc_JP");
            tempData.Charge_Desc_CH1 = GetDictString(dataElement, "Charge_Desc_CH1");
            tempData.Charge_Desc_CH2 = GetDictString(dataElement, "Charge_Desc_CH2");
            tempData.Charge_Desc_ES = GetDictString(dataElement, "Charge_Desc_ES");
            tempData.Charge_Desc_FR = GetDictString(dataElement, "Charge_Desc_FR");
            tempData.Charge_Desc_RU = GetDictString(dataElement, "Charge_Desc_RU");
            tempData.Charge_Desc_TH = GetDictString(dataElement, "Charge_Desc_TH");
            tempData.Charge_Desc_DE = GetDictString(dataElement, "Charge_Desc_DE");
            tempData.Charge_Desc_PT = GetDictString(dataElement, "Charge_Desc_PT");
            tempData.Charge_Gem = GetDictString(dataElement, "Charge_Gem");
            tempData.Charge_Gold = GetDictString(dataElement, "Charge_Gold");
            tempData.Charge_Bonus_Percent = GetDictString(dataElement, "Charge_Bonus_Percent");
            tempData.Charge_Money_Rate = GetDictString(dataElement, "Charge_Money_Rate");
            tempData.Charge_Desc_CH2 = GetDictString(dataElement, "Charge_Desc_CH2");
            
            tempList.Add(tempData);
        }

        // Array length equals the number of rows read. For example, 5 entries in json give indices
        // 0 to 4, filled in enumeration order.
        db_Tbl_Charge_Shop_Info = new Tbl_Charge_Shop_Info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++)
        {
            db_Tbl_Charge_Shop_Info[i] = tempList[i];
        }

        // The list is local, so clearing it only drops its references to the rows now held by the
        // array.
        tempList.Clear();
    }


    /// <summary>
    /// Builds db_Tbl_R_Disaster_Info from six integer columns per row. Level and the min/max time
    /// and count pairs are copied as given, with no check here that a minimum is at most its
    /// maximum.
    /// </summary>
    public void InitRDisasterInfo(object json)
    {
        m_sTableName = "RDisasterInfo";
        List<Tbl_R_Disaster_Info> tempList = new List<Tbl_R_Disaster_Info>();

        // Same input shape as the other Init methods: a dictionary of row dictionaries, with the
        // outer keys ignored.
        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json)
        {
            Tbl_R_Disaster_Info tempData = new Tbl_R_Disaster_Info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            tempData.Level = GetDictInt(dataElement, "Level");
            tempData.Disaster_Min_Time = GetDictInt(dataElement, "Disaster_Min_Time");
            tempData.Disaster_Max_Time = GetDictInt(dataElement, "Disaster_Max_Time");
            tempData.Disaster_Min_Count = GetDictInt(dataElement, "Disaster_Min_Count");
            tempData.Disaster_Max_Count = GetDictInt(dataElement, "Disaster_Max_Count");
            tempData.Disaster_Max_Limit_Count = GetDictInt(dataElement, "Disaster_Max_Limit_Count");

            tempList.Add(tempData);

        }

        // Replaced only after the loop ends, so a row that fails to cast leaves the earlier array
        // untouched.
        db_Tbl_R_Disaster_Info = new Tbl_R_Disaster_Info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++)
        {
            db_Tbl_R_Disaster_Info[i] = tempList[i];
        }

        tempList.Clear();
    }

    /// <summary>
    /// Builds db_Tbl_Base_Disaster_Info, mixing string columns (ID, localized names, six solution
    /// slots) with the integer columns Disaster_Apper_Level, Disaster_Build_Stat, Disaster_Type and
    /// Disaster_Build_Type.
    /// </summary>
    public void InitBaseDisasterInfo(object json)
    {
        m_sTableName = "BaseDisasterInfo";
        List<Tbl_Base_Disaster_Info> tempList = new List<Tbl_Base_Disaster_Info>();

        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json)
        {
            Tbl_Base_Disaster_Info tempData = new Tbl_Base_Disaster_Info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            tempData.Disaster_ID = GetDictString(dataElement, "Disaster_ID");
            // Only six name suffixes are read here, fewer than the twelve read by the charge shop,
            // notice and adv tables.
            tempData.Disaster_Name_KR = GetDictString(dataElement, "Disaster_Name_KR");
            tempData.Disaster_Name_EN = GetDictString(dataElement, "Disaster_Name_EN");
            tempData.Disaster_Name_VN = GetDictString(dataElement, "Disaster_Name_VN");
            tempData.Disaster_Name_JP = GetDictString(dataElement, "Disaster_Name_JP");
            tempData.Disaster_Name_CH1 = GetDictString(dataElement, "Disaster_Name_CH1");
            tempData.Disaster_Name_CH2 = GetDictString(dataElement, "Disaster_Name_CH2");
            // These four columns are read as integers, unlike the string ID and name columns
            // around them.
            tempData.Disaster_Apper_Level = GetDictInt(dataElement, "Disaster_Apper_Level");
            tempData.Disaster_Build_Stat = GetDictInt(dataElement, "Disaster_Build_Stat");
            tempData.Disaster_Type = GetDictInt(dataElement, "Disaster_Type");
            tempData.Disaster_Build_Type = GetDictInt(dataElement, "Disaster_Build_Type");
            // Six numbered solution columns are copied as strings, one field each, in slot order 1
            // to 6.
            tempData.Disaster_Solution1 = GetDictString(dataElement, "Disaster_Solution1");
            tempData.Disaster_Solution2 = GetDictString(dataElement, "Disaster_Solution2");
            tempData.Disaster_Solution3 = GetDictString(dataElement, "Disaster_Solution3");
            tempData.Disaster_Solution4 = GetDictString(dataElement, "Disaster_Solution4");
            tempData.Disaster_Solution5 = GetDictString(dataElement, "Disaster_Solution5");
            tempData.Disaster_Solution6 = GetDictString(dataElement, "Disaster_Solution6");

            tempList.Add(tempData);

        }

        // An empty json gives a zero-length array. Otherwise there is one slot per row, in
        // enumeration order.
        db_Tbl_Base_Disaster_Info = new Tbl_Base_Disaster_Info[tempList.Count];

        for(int i=0; i< tempList.Count; i++)
        {
            db_Tbl_Base_Disaster_Info[i] = tempList[i];
        }

        tempList.Clear();
    }


    /// <summary>
    /// Replaces the user's real-warehouse item list from a response dictionary. It keeps only rows
    /// whose Item_Hidden_Choice reads as true. Unlike the Init methods, it indexes columns directly
    /// and writes a list on Instance rather than an array field.
    /// </summary>
    public void SetUserRealWarehouseInfo(Dictionary<string, object> jsonIn) {
        // Logs the whole input as JSON through LitJson before any parsing, so the raw payload is
        // printed even when a later cast throws.
        print(JsonMapper.ToJson(jsonIn));

        foreach (KeyValuePair<string, object> item in jsonIn) {
            // Only the entry keyed GetUserRealWarehouseInfo is processed, and other top-level keys
            // are skipped. CompareTo is culture-sensitive. Because dictionary keys are unique,
            // this block runs at most once per call, and if the key is absent the list is left as
            // it was.
            if(item.Key.CompareTo("GetUserRealWarehouseInfo") == 0) { 
                // The list is cleared before any row is parsed, so an exception on a later row
                // leaves it holding only the rows accepted so far.
                Instance.List_User_Real_Warehouse_Info.Clear();
                // The value under that key must be a dictionary of row dictionaries; its own keys
                // are ignored.
                Dictionary<string, object> temp = (Dictionary<string, object>)item.Value;

                foreach (KeyValuePair<string, object> temp2 in temp) {
                    Dictionary<string, object> dataElement = (Dictionary<string, object>)temp2.Value;

                    User_Real_Warehouse_Info tempData = new User_Real_Warehouse_Info();
                    // Indexing throws KeyNotFoundException if a column is missing, and ToString
                    // throws NullReferenceException on a null value. Every field is stored as its
                    // string form.
                    tempData.Seq = dataElement["Seq"].ToString();
                    tempData.SlotNo = dataElement["SlotNo"].ToString();
                    tempData.User_ID = dataElement["User_ID"].ToString();
                    tempData.Item_ID = dataElement["Item_ID"].ToString();
                    tempData.Item_Type = dataElement["Item_Type"].ToString();
                    tempData.Item_Count = dataElement["Item_Count"].ToString();
                    tempData.Item_Hidden_Choice = dataElement["Item_Hidden_Choice"].ToString();
                    tempData.Item_Address = dataElement["Item_Address"].ToString();
                    tempData.Item_HP = dataElement["Item_HP"].ToString();
                    tempData.Item_User_Name = dataElement["Item_User_Name"].ToString();
                    tempData.Item_Delivery = dataElement["Item_Delivery"].ToString();

                    // A row passes only when the string form is exactly "True" or "1". A boolean
                    // true becomes "True" and an integer 1 becomes "1", while "true", "0" or
                    // "False" drop the row.
                    if (tempData.Item_Hidden_Choice == "True" || tempData.Item_Hidden_Choice == "1") {
                        Instance.List_User_Real_Warehouse_Info.Add(tempData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds db_Tbl_R_WH_Open_Price_Info with four integer columns per row: level, slot count,
    /// coin price and cash price.
    /// </summary>
    public void InitRWHOpenInfo(object json) {
        m_sTableName = "RWHOpenInfo";
        List<Tbl_R_WH_Open_Price_Info> tempList = new List<Tbl_R_WH_Open_Price_Info>();

        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json) {
            Tbl_R_WH_Open_Price_Info tempData = new Tbl_R_WH_Open_Price_Info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            tempData.WH_Open_Level = GetDictInt(dataElement, "WH_Open_Level");
            // The field WH_Open_Slot_Count is filled from the column WH_Open_Slot_TotalCount. The
            // two names differ, so renaming either side must keep this mapping.
            tempData.WH_Open_Slot_Count = GetDictInt(dataElement, "WH_Open_Slot_TotalCount");
            tempData.WH_Open_Coin_Price = GetDictInt(dataElement, "WH_Open_Coin_Price");
            tempData.WH_Open_Cash_Price = GetDictInt(dataElement, "WH_Open_Cash_Price");

            tempList.Add(tempData);
        }

        // Replaced only after all rows parse, and an empty input gives a zero-length array.
        db_Tbl_R_WH_Open_Price_Info = new Tbl_R_WH_Open_Price_Info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++) {
            db_Tbl_R_WH_Open_Price_Info[i] = tempList[i];
        }

        tempList.Clear();
    }


    /// <summary>
    /// Builds db_Tbl_Base_Disaster_Mon_Info. ID, name and reward item are read as strings; level,
    /// HP, speed, entry time and item count are read as integers.
    /// </summary>
    public void InitBaseDisasterMonInfo(object json) {
        // Logs the whole input as JSON before parsing, so it is printed even if a row cast later
        // throws.
        print(JsonMapper.ToJson(json));
        m_sTableName = "RWHOpenInfo";
        List<Tbl_Base_Disaster_Mon_Info> tempList = new List<Tbl_Base_Disaster_Mon_Info>();

        // A non-dictionary json or a non-dictionary row value throws here, before the stored array
        // is touched.
        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json) {
            Tbl_Base_Disaster_Mon_Info tempData = new Tbl_Base_Disaster_Mon_Info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            tempData.Disaster_ID = GetDictString(dataElement, "Disaster_ID");
            tempData.Disaster_Name = GetDictString(dataElement, "Disaster_Name");
            tempData.Disaster_Level = GetDictInt(dataElement, "Disaster_Level");
            tempData.Disaster_HP = GetDictInt(dataElement, "Disaster_HP");
            tempData.Disaster_Speed = GetDictInt(dataElement, "Disaster_Speed");
            tempData.Disaster_Entry_Time = GetDictInt(dataElement, "Disaster_Entry_Time");
            // One reward item ID per row, with its amount read separately from
            // Disaster_Item_Count.
            tempData.Disaster_Reward_Item = GetDictString(dataElement, "Disaster_Reward_Item");
            tempData.Disaster_Item_Count = GetDictInt(dataElement, "Disaster_Item_Count");
            tempList.Add(tempData);
        }

        // One slot per parsed row, filled in the same order the rows were read.
        db_Tbl_Base_Disaster_Mon_Info = new Tbl_Base_Disaster_Mon_Info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++) {
            db_Tbl_Base_Disaster_Mon_Info[i] = tempList[i];
        }

        tempList.Clear();
    }


    /// <summary>
    /// Builds db_Tbl_Realimage_info from three string columns per row, Seq, Item_Indx and Image,
    /// after logging the input as JSON.
    /// </summary>
    public void InitRealimageinfo(object json) {
        print(JsonMapper.ToJson(json));
        m_sTableName = "Realimageinfo";
        List<Tbl_Realimage_info> tempList = new List<Tbl_Realimage_info>();

        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json) {
            Tbl_Realimage_info tempData = new Tbl_Realimage_info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            // Seq is kept as a string here, while the notice table reads its sequence column as an
            // integer.
            tempData.Seq = GetDictString(dataElement, "Seq");
            tempData.Item_Indx = GetDictString(dataElement, "Item_Indx");
            tempData.Image = GetDictString(dataElement, "Image");


            tempList.Add(tempData);
        }

        // Replaced only once every row has been read, so a failure partway keeps the previous
        // array.
        db_Tbl_Realimage_info = new Tbl_Realimage_info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++) {
            db_Tbl_Realimage_info[i] = tempList[i];
        }

        tempList.Clear();
    }
    /// <summary>
    /// Builds db_Tbl_R_Notice_Info. Each row has an integer sequence number and, for each of twelve
    /// language suffixes, an integer license column plus string title, text and date columns.
    /// </summary>
    public void InitNoticeInfo(object json)
    {
        m_sTableName = "NoticeInfo";
        List<Tbl_R_Notice_Info> tempList = new List<Tbl_R_Notice_Info>();

        foreach (KeyValuePair<string, object> temp in (Dictionary<string, object>)json)
        {
            Tbl_R_Notice_Info tempData = new Tbl_R_Notice_Info();

            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            // Notice_Seq is read as an integer.
            tempData.Notice_Seq = GetDictInt(dataElement, "Notice_Seq");
            // License columns are read as integers, one per language suffix, matching the title,
            // text and date strings below.
            tempData.Notice_License_KR = GetDictInt(dataElement, "Notice_License_KR");
            tempData.Notice_License_EN = GetDictInt(dataElement, "Notice_License_EN");
            tempData.Notice_License_VN = GetDictInt(dataElement, "Notice_License_VN");
            tempData.Notice_License_JP = GetDictInt(dataElement, "Notice_License_JP");
            tempData.Notice_License_CH1 = GetDictInt(dataElement, "Notice_License_CH1");
            tempData.Notice_License_CH2 = GetDictInt(dataElement, "Notice_License_CH2");
            tempData.Notice_License_ES = GetDictInt(dataElement, "Notice_License_ES");
            tempData.Notice_License_FR = GetDictInt(dataElement, "Notice_License_FR");
            tempData.Notice_License_RU = GetDictInt(dataElement, "Notice_License_RU");
            tempData.Notice_License_TH = GetDictInt(dataElement, "Notice_License_TH");
            tempData.Notice_License_DE = GetDictInt(dataElement, "Notice_License_DE");
            tempData.Notice_License_PT = GetDictInt(dataElement, "Notice_License_PT");

            tempData.Notice_Title_KR = GetDictString(dataElement, "Notice_Title_KR");
            tempData.Notice_Title_EN = GetDictString(dataElement, "Notice_Title_EN");
            tempData.Notice_Title_VN = GetDictString(dataElement, "Notice_Title_VN");
            tempData.Notice_Title_JP = GetDictString(dataElement, "Notice_Title_JP");
            tempData.Notice_Title_CH1 = GetDictString(dataElement, "Notice_Title_CH1");
            tempData.Notice_Title_CH2 = GetDictString(dataElement, "Notice_Title_CH2");
            tempData.Notice_Title_ES = GetDictString(dataElement, "Notice_Title_ES");
            tempData.Notice_Title_FR = GetDictString(dataElement, "Notice_Title_FR");
            tempData.Notice_Title_RU = GetDictString(dataElement, "Notice_Title_RU");
            tempData.Notice_Title_TH = GetDictString(dataElement, "Notice_Title_TH");
            tempData.Notice_Title_DE = GetDictString(dataElement, "Notice_Title_DE");
            tempData.Notice_Title_PT = GetDictString(dataElement, "Notice_Title_PT");

            tempData.Notice_Text_KR = GetDictString(dataElement, "Notice_Text_KR");
            tempData.Notice_Text_EN = GetDictString(dataElement, "Notice_Text_EN");
            tempData.Notice_Text_VN = GetDictString(dataElement, "Notice_Text_VN");
            tempData.Notice_Text_JP = GetDictString(dataElement, "Notice_Text_JP");
            tempData.Notice_Text_CH1 = GetDictString(dataElement, "Notice_Text_CH1");
            tempData.Notice_Text_CH2 = GetDictString(dataElement, "Notice_Text_CH2");
            tempData.Notice_Text_ES = GetDictString(dataElement, "Notice_Text_ES");
            tempData.Notice_Text_FR = GetDictString(dataElement, "Notice_Text_FR");
            tempData.Notice_Text_RU = GetDictString(dataElement, "Notice_Text_RU");
            tempData.Notice_Text_TH = GetDictString(dataElement, "Notice_Text_TH");
            tempData.Notice_Text_DE = GetDictString(dataElement, "Notice_Text_DE");
            tempData.Notice_Text_PT = GetDictString(dataElement, "Notice_Text_PT");

            // Dates are kept as raw strings per language and not parsed, unlike the event table,
            // which reads its dates through GetDictDateTime.
            tempData.Notice_Date_KR = GetDictString(dataElement, "Notice_Date_KR");
            tempData.Notice_Date_EN = GetDictString(dataElement, "Notice_Date_EN");
            tempData.Notice_Date_VN = GetDictString(dataElement, "Notice_Date_VN");
            tempData.Notice_Date_JP = GetDictString(dataElement, "Notice_Date_JP");
            tempData.Notice_Date_CH1 = GetDictString(dataElement, "Notice_Date_CH1");
            tempData.Notice_Date_CH2 = GetDictString(dataElement, "Notice_Date_CH2");
            tempData.Notice_Date_ES = GetDictString(dataElement, "Notice_Date_ES");
            tempData.Notice_Date_FR = GetDictString(dataElement, "Notice_Date_FR");
            tempData.Notice_Date_RU = GetDictString(dataElement, "Notice_Date_RU");
            tempData.Notice_Date_TH = GetDictString(dataElement, "Notice_Date_TH");
            tempData.Notice_Date_DE = GetDictString(dataElement, "Notice_Date_DE");
            tempData.Notice_Date_PT = GetDictString(dataElement, "Notice_Date_PT");

            // Notice_Print is optional. When the column is present it is read as an integer. When
            // it is absent, the field keeps whatever value the new Tbl_R_Notice_Info held, and
            // "Not Col" is logged once for each such row.
            if(dataElement.ContainsKey("Notice_Print")) {
                tempData.Notice_Print = GetDictInt(dataElement, "Notice_Print");
            } else {
                print("Not Col");
            }


            tempList.Add(tempData);

        }

        // Assigned after the loop, so a bad row leaves the earlier notice array in place.
        db_Tbl_R_Notice_Info = new Tbl_R_Notice_Info[tempList.Count];

        for (int i = 0; i < tempList.Count; i++)
        {
            db_Tbl_R_Notice_Info[i] = tempList[i];
        }

        tempList.Clear();
    }

    /// <summary>
    /// Builds db_Tbl_Base_Adv_Info by writing straight into an array sized to the row count, rather
    /// than collecting rows in a list first.
    /// </summary>
    public void InitBaseAdvInfo(object json)
    {
        m_sTableName = "BaseAdvInfo";
        Dictionary<string, object> jsonDict = (Dictionary<string, object>)json;
        // The field is replaced before any row is read. A failing cast partway therefore leaves it
        // holding a partly filled array whose later slots are null.
        db_Tbl_Base_Adv_Info = new Tbl_Base_Adv_Info[jsonDict.Count];

        // i is the next empty slot and rises once per entry, so n entries fill slots 0 to n-1; for
        // example, 3 rows fill 0, 1 and 2.
        int i = 0;

        foreach (KeyValuePair<string, object> temp in jsonDict)
        {
            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            // Each slot gets its own new object before its fields are set; writing a field of an
            // empty slot would throw.
            db_Tbl_Base_Adv_Info[i] = new Tbl_Base_Adv_Info();

            db_Tbl_Base_Adv_Info[i].Adv_ID = GetDictString(dataElement, "Adv_ID");
            db_Tbl_Base_Adv_Info[i].Adv_Title_KR = GetDictString(dataElement, "Adv_Title_KR");
            db_Tbl_Base_Adv_Info[i].Adv_Title_EN = GetDictString(dataElement, "Adv_Title_EN");
            db_Tbl_Base_Adv_Info[i].Adv_Title_VN = GetDictString(dataElement, "Adv_Title_VN");
            db_Tbl_Base_Adv_Info[i].Adv_Title_JP = GetDictString(dataElement, "Adv_Title_JP");
            db_Tbl_Base_Adv_Info[i].Adv_Title_CH1 = GetDictString(dataElement, "Adv_Title_CH1");
            db_Tbl_Base_Adv_Info[i].Adv_Title_CH2 = GetDictString(dataElement, "Adv_Title_CH2");
            db_Tbl_Base_Adv_Info[i].Adv_Title_ES = GetDictString(dataElement, "Adv_Title_ES");
            db_Tbl_Base_Adv_Info[i].Adv_Title_FR = GetDictString(dataElement, "Adv_Title_FR");
            db_Tbl_Base_Adv_Info[i].Adv_Title_RU = GetDictString(dataElement, "Adv_Title_RU");
            db_Tbl_Base_Adv_Info[i].Adv_Title_TH = GetDictString(dataElement, "Adv_Title_TH");
            db_Tbl_Base_Adv_Info[i].Adv_Title_DE = GetDictString(dataElement, "Adv_Title_DE");
            db_Tbl_Base_Adv_Info[i].Adv_Title_PT = GetDictString(dataElement, "Adv_Title_PT");
            // Adv_TriggerID, Adv_Produce_ID, Adv_Before_ID and Adv_Next_ID are kept as string IDs.
            // Nothing here checks that they name existing rows.
            db_Tbl_Base_Adv_Info[i].Adv_TriggerID = GetDictString(dataElement, "Adv_TriggerID");
            // Time, coin and experience requirements are integers, as are the repeat and cool-time
            // columns below.
            db_Tbl_Base_Adv_Info[i].Adv_Req_Time = GetDictInt(dataElement, "Adv_Req_Time");
            db_Tbl_Base_Adv_Info[i].Adv_Nec_Coin = GetDictInt(dataElement, "Adv_Nec_Coin");
            db_Tbl_Base_Adv_Info[i].Adv_Nec_Exp = GetDictInt(dataElement, "Adv_Nec_Exp");
            db_Tbl_Base_Adv_Info[i].Adv_Produce_ID = GetDictString(dataElement, "Adv_Produce_ID");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_KR = GetDictString(dataElement, "Adv_Dial_KR");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_EN = GetDictString(dataElement, "Adv_Dial_EN");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_VN = GetDictString(dataElement, "Adv_Dial_VN");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_JP = GetDictString(dataElement, "Adv_Dial_JP");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_CH1 = GetDictString(dataElement, "Adv_Dial_CH1");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_CH2 = GetDictString(dataElement, "Adv_Dial_CH2");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_ES = GetDictString(dataElement, "Adv_Dial_ES");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_FR = GetDictString(dataElement, "Adv_Dial_FR");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_RU = GetDictString(dataElement, "Adv_Dial_RU");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_TH = GetDictString(dataElement, "Adv_Dial_TH");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_DE = GetDictString(dataElement, "Adv_Dial_DE");
            db_Tbl_Base_Adv_Info[i].Adv_Dial_PT = GetDictString(dataElement, "Adv_Dial_PT");
            db_Tbl_Base_Adv_Info[i].Adv_Before_ID = GetDictString(dataElement, "Adv_Before_ID");
            db_Tbl_Base_Adv_Info[i].Adv_Next_ID = GetDictString(dataElement, "Adv_Next_ID");
            db_Tbl_Base_Adv_Info[i].Adv_Repeat = GetDictInt(dataElement, "Adv_Repeat");
            db_Tbl_Base_Adv_Info[i].Adv_Cooltime = GetDictInt(dataElement, "Adv_Cooltime");

            ++i;
        }
    }


    /// <summary>
    /// Builds db_Tbl_R_Event_Info in the same pre-sized way. Localized names and comments are read
    /// as strings, start and end dates through GetDictDateTime, and item and function IDs as
    /// strings with an integer count and keep time.
    /// </summary>
    public void InitREventInfo(object json)
    {
        m_sTableName = "REventInfo";
        Dictionary<string, object> jsonDict = (Dictionary<string, object>)json;
        // Sized to the row count and assigned before parsing, so an exception partway leaves the
        // later slots null.
        db_Tbl_R_Event_Info = new Tbl_R_Event_Info[jsonDict.Count];

        int i = 0;

        // Enumeration order decides which slot each row lands in, and the outer key is not stored.
        foreach (KeyValuePair<string, object> temp in jsonDict)
        {
            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;

            db_Tbl_R_Event_Info[i] = new Tbl_R_Event_Info();

            db_Tbl_R_Event_Info[i].Event_ID = GetDictString(dataElement, "Event_ID");
            db_Tbl_R_Event_Info[i].Event_Name_KR = GetDictString(dataElement, "Event_Name_KR");
            db_Tbl_R_Event_Info[i].Event_Name_EN = GetDictString(dataElement, "Event_Name_EN");
            db_Tbl_R_Event_Info[i].Event_Name_VN = GetDictString(dataElement, "Event_Name_VN");
            db_Tbl_R_Event_Info[i].Event_Name_JP = GetDictString(dataElement, "Event_Name_JP");
            db_Tbl_R_Event_Info[i].Event_Name_CH1 = GetDictString(dataElement, "Event_Name_CH1");
            db_Tbl_R_Event_Info[i].Event_Name_CH2 = GetDictString(dataElement, "Event_Name_CH2");
            db_Tbl_R_Event_Info[i].Event_Name_ES = GetDictString(dataElement, "Event_Name_ES");
            db_Tbl_R_Event_Info[i].Event_Name_FR = GetDictString(dataElement, "Event_Name_FR");
            db_Tbl_R_Event_Info[i].Event_Name_RU = GetDictString(dataElement, "Event_Name_RU");
            db_Tbl_R_Event_Info[i].Event_Name_TH = GetDictString(dataElement, "Event_Name_TH");
            db_Tbl_R_Event_Info[i].Event_Name_DE = GetDictString(dataElement, "Event_Name_DE");
            db_Tbl_R_Event_Info[i].Event_Name_PT = GetDictString(dataElement, "Event_Name_PT");            

            // These are the only DateTime columns read in this file, and nothing here checks that
            // the start precedes the end.
            db_Tbl_R_Event_Info[i].Event_Start_Date = GetDictDateTime(dataElement, "Event_Start_Date");
            db_Tbl_R_Event_Info[i].Event_End_Date = GetDictDateTime(dataElement, "Event_End_Date");
            db_Tbl_R_Event_Info[i].Give_Item_ID = GetDictString(dataElement, "Give_Item_ID");
            // Give_Item_Count and Item_Keep_Time are integers that go with the Give_Item_ID above.
            db_Tbl_R_Event_Info[i].Give_Item_Count = GetDictInt(dataElement, "Give_Item_Count");
            db_Tbl_R_Event_Info[i].Item_Keep_Time = GetDictInt(dataElement, "Item_Keep_Time");
            db_Tbl_R_Event_Info[i].Function_ID = GetDictString(dataElement, "Function_ID");
            db_Tbl_R_Event_Info[i].Event_Comment_KR = GetDictString(dataElement, "Event_Comment_KR");
            db_Tbl_R_Event_Info[i].Event_Comment_EN = GetDictString(dataElement, "Event_Comment_EN");
            db_Tbl_R_Event_Info[i].Event_Comment_VN = GetDictString(dataElement, "Event_Comment_VN");
            db_Tbl_R_Event_Info[i].Event_Comment_JP = GetDictString(dataElement, "Event_Comment_JP");
            db_Tbl_R_Event_Info[i].Event_Comment_CH1 = GetDictString(dataElement, "Event_Comment_CH1");
            db_Tbl_R_Event_Info[i].Event_Comment_CH2 = GetDictString(dataElement, "Event_Comment_CH2");
            db_Tbl_R_Event_Info[i].Event_Comment_ES = GetDictString(dataElement, "Event_Comment_ES");
            db_Tbl_R_Event_Info[i].Event_Comment_FR = GetDictString(dataElement, "Event_Comment_FR");
            db_Tbl_R_Event_Info[i].Event_Comment_RU = GetDictString(dataElement, "Event_Comment_RU");
            db_Tbl_R_Event_Info[i].Event_Comment_TH = GetDictString(dataElement, "Event_Comment_TH");
            db_Tbl_R_Event_Info[i].Event_Comment_DE = GetDictString(dataElement, "Event_Comment_DE");
            db_Tbl_R_Event_Info[i].Event_Comment_PT = GetDictString(dataElement, "Event_Comment_PT");


            ++i;
        }
    }

    /// <summary>
    /// Builds db_Tbl_R_Produce_Info in the same pre-sized way. Each row holds three numbered item
    /// slots, each an item ID string with an integer count and rate, plus localized descriptions.
    /// </summary>
    public void InitRProduceInfo(object json)
    {
        m_sTableName = "RProduceInfo";
        Dictionary<string, object> jsonDict = (Dictionary<string, object>)json;
        // Assigned before the loop, so the array length always equals the number of top-level
        // entries, even if a row later throws.
        db_Tbl_R_Produce_Info = new Tbl_R_Produce_Info[jsonDict.Count];

        int i = 0;

        foreach (KeyValuePair<string, object> temp in jsonDict)
        {
            Dictionary<string, object> dataElement = (Dictionary<string, object>)temp.Value;


            db_Tbl_R_Produce_Info[i] = new Tbl_R_Produce_Info();

            db_Tbl_R_Produce_Info[i].Produce_ID = GetDictString(dataElement, "Produce_ID");
            // Slots are numbered 1 to 3 and read as ID, count and rate in turn. The rates are
            // stored as given, with no check here on their sum.
            db_Tbl_R_Produce_Info[i].Produce_Item_ID1 = GetDictString(dataElement, "Produce_Item_ID1");

            db_Tbl_R_Produce_Info[i].Produce_Count1 = GetDictInt(dataElement, "Produce_Count1");
            db_Tbl_R_Produce_Info[i].Produce_Rate1 = GetDictInt(dataElement, "Produce_Rate1");

            db_Tbl_R_Produce_Info[i].Produce_Item_ID2 = GetDictString(dataElement, "Produce_Item_ID2");

            db_Tbl_R_Produce_Info[i].Produce_Count2 = GetDictInt(dataElement, "Produce_Count2");
            db_Tbl_R_Produce_Info[i].Produce_Rate2 = GetDictInt(dataElement, "Produce_Rate2");

            db_Tbl_R_Produce_Info[i].Produce_Item_ID3 = GetDictString(dataElement, "Produce_Item_ID3");

            db_Tbl_R_Produce_Info[i].Produce_Count3 = GetDictInt(dataElement, "Produce_Count3");
            db_Tbl_R_Produce_Info[i].Produce_Rate3 = GetDictInt(dataElement, "Produce_Rate3");


            // Descriptions use the same twelve language suffixes as the charge shop, notice, adv
            // and event tables.
            db_Tbl_R_Produce_Info[i].Produce_Desc_KR = GetDictString(dataElement, "Produce_Desc_KR");
            db_Tbl_R_Produce_Info[i].Produce_Desc_EN = GetDictString(dataElement, "Produce_Desc_EN");
            db_Tbl_R_Produce_Info[i].Produce_Desc_VN = GetDictString(dataElement, "Produce_Desc_VN");
            db_Tbl_R_Produce_Info[i].Produce_Desc_JP = GetDictString(dataElement, "Produce_Desc_JP");
            db_Tbl_R_Produce_Info[i].Produce_Desc_CH1 = GetDictString(dataElement, "Produce_Desc_CH1");
            db_Tbl_R_Produce_Info[i].Produce_Desc_CH2 = GetDictString(dataElement, "Produce_Desc_CH2");
            db_Tbl_R_Produce_Info[i].Produce_Desc_ES = GetDictString(dataElement, "Produce_Desc_ES");
            db_Tbl_R_Produce_Info[i].Produce_Desc_FR = GetDictString(dataElement, "Produce_Desc_FR");
            db_Tbl_R_Produce_Info[i].Produce_Desc_RU = GetDictString(dataElement, "Produce_Desc_RU");
            db_Tbl_R_Produce_Info[i].Produce_Desc_TH = GetDictString(dataElement, "Produce_Desc_TH");
            db_Tbl_R_Produce_Info[i].Produce_Desc_DE = GetDictString(dataElement, "Produce_Desc_DE");
            db_Tbl_R_Produce_Info[i].Produce_Desc_PT = GetDictString(dataElement, "Produce_Desc_PT");

            // Advances to the next slot only after the current row is filled, so i always equals
            // the number of completed rows.
            ++i;
        }
    }
}
