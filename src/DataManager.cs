/*
 * Turns JSON tables that have already been decoded into typed record arrays stored on DataManager,
 * one Init method per table. Each method expects a Dictionary<string, object> whose values are
 * rows. Each row is itself a dictionary from column key to value. The method reads every column
 * through GetDictInt or GetDictString and replaces the matching db_Tbl_ array. The methods share
 * no state apart from m_sTableName and can be called in any order; each call discards the table it
 * replaces. InitBaseLevelUpInfo follows its own pattern: it builds a list first and filters unlock
 * entries before it fills its array.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;


// - Database Class
public partial class DataManager : MonoBehaviour
{
    /// <summary>
    /// Builds one record per row. Each record holds the integer type, the ID, twelve localized
    /// names, the map ID and integer appear level, and the buy and sell prices, which are read as
    /// strings and stay text in the record. It also holds the integer function type, the function
    /// and script IDs, twelve localized descriptions and the speech script ID.
    /// </summary>
    public void InitBaseMiniProsInfo(object json)
    {
        // Set before any cast or lookup, so while the method runs it holds this table's name.
        // Every Init method overwrites it, so after several loads it names the last table started.
        m_sTableName = "BaseMiniProsInfo";

        // Throws InvalidCastException if json is any type other than Dictionary<string, object>.
        // If json is null, the cast yields null and the following data.Count throws
        // NullReferenceException.
        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // The array is sized to the number of rows, so an empty dictionary gives a zero-length
        // array. The field points at the new array before any slot is filled, so an exception
        // during the loop leaves the remaining slots unset.
        db_Tbl_Base_MiniPros_Info = new Tbl_Base_MiniPros_Info[data.Count];

        // A dictionary foreach gives no index, so i tracks the array slot by hand. Rows land in
        // the dictionary's enumeration order and the outer keys are dropped, so any lookup by ID
        // has to scan the array.
        int i = 0;
        foreach (KeyValuePair<string, object> item in data) {
            // Each row value must itself be a Dictionary<string, object>; a row of any other shape
            // throws here and stops the load at that row.
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            // Each slot gets a new record before its columns are assigned, so nothing from a
            // previously loaded table is carried over.
            db_Tbl_Base_MiniPros_Info[i] = new Tbl_Base_MiniPros_Info();

            // Type
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Type					= GetDictInt(obj, "MiniPros_Type");
            // ID
            db_Tbl_Base_MiniPros_Info[i].MiniPros_ID					= GetDictString(obj, "MiniPros_ID");
            // Name-KR
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_KR			    = GetDictString(obj, "MiniPros_Name_KR");
            // Name-EN
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_EN			    = GetDictString(obj, "MiniPros_Name_EN");
            // Name-VN
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_VN			    = GetDictString(obj, "MiniPros_Name_VN");
            // Name-JP
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_JP			    = GetDictString(obj, "MiniPros_Name_JP");
            // Name-CH1
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_CH1			    = GetDictString(obj, "MiniPros_Name_CH1");
            // Name-CH2
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_CH2			    = GetDictString(obj, "MiniPros_Name_CH2");
            // Name-ES
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_ES			    = GetDictString(obj, "MiniPros_Name_ES");
            // Name-FR
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_FR			    = GetDictString(obj, "MiniPros_Name_FR");
            // Name-RU
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_RU			    = GetDictString(obj, "MiniPros_Name_RU");
            // Name-TH
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_TH			    = GetDictString(obj, "MiniPros_Name_TH");
            // Name-DE
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_DE			    = GetDictString(obj, "MiniPros_Name_DE");
            // Name-PT
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_PT			    = GetDictString(obj, "MiniPros_Name_PT");
            // Position - Map
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Pos_Map_ID			= GetDictString(obj, "MainPros_Pos_MapID");
            // Appear Level
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Appear_Level		    = GetDictInt(obj, "MiniPros_Appear_Level");
            // Coin
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Buy_Coin			    = GetDictString(obj, "MiniPros_Buy_Coin");
            // Cash
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Buy_Cash			    = GetDictString(obj, "MiniPros_Buy_Cash");
            // Coin
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Sell_Coin			    = GetDictString(obj, "MiniPros_Sell_Coin");
            // Cash
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Sell_Cash			    = GetDictString(obj, "MiniPros_Sell_Cash");
            // Function Type
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Function_Type		    = GetDictInt(obj, "MiniPros_Function_Type");
            // Function ID
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Function_ID = GetDictString(obj, "MiniPros_Function_ID");
            // Script ID
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Script_ID = GetDictString(obj, "MiniPros_Script_ID");
            // Desc-KR
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_KR			    = GetDictString(obj, "MiniPros_Desc_KR");
            // Desc-EN
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_EN			    = GetDictString(obj, "MiniPros_Desc_EN");
            // Desc-VN
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_VN			    = GetDictString(obj, "MiniPros_Desc_VN");
            // Desc-JP
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_JP			    = GetDictString(obj, "MiniPros_Desc_JP");
            // Desc-CH1
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_CH1			    = GetDictString(obj, "MiniPros_Desc_CH1");
            // Desc-CH2
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_CH2			    = GetDictString(obj, "MiniPros_Desc_CH2");
            // Desc-ES
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_ES			    = GetDictString(obj, "MiniPros_Desc_ES");
            // Desc-FR
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_FR			    = GetDictString(obj, "MiniPros_Desc_FR");
            // Desc-RU
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_RU			    = GetDictString(obj, "MiniPros_Desc_RU");
            // Desc-TH
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_TH			    = GetDictString(obj, "MiniPros_Desc_TH");
            // Desc-DE
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_DE			    = GetDictString(obj, "MiniPros_Desc_DE");
            // Desc-PT
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Desc_PT			    = GetDictString(obj, "MiniPros_Desc_PT");
            // Straight Speech Script ID
            db_Tbl_Base_MiniPros_Info[i].MiniPros_Speech_Script_ID		= GetDictString(obj, "MiniPros_Speech_Script_ID");

            // Kept as the last statement of the loop body so that every column of a row is written
            // into the same slot. With 3 rows, i takes the values 0, 1 and 2 and ends at 3, which
            // equals the array length.
            ++i;
        }
    }

    /// <summary>
    /// Same row-to-record pattern as the mini table. The columns are the integer type, the ID,
    /// twelve localized names, the integer build type and integer appear level, twelve localized
    /// descriptions, and the script and dial IDs, all of which are strings except the three
    /// integers.
    /// </summary>
    public void InitBaseProsInfo(object json)
    {
        // Overwrites the shared name field before parsing starts, in the same way as every other
        // Init method.
        m_sTableName = "BaseProsInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // Replaces any earlier contents of db_Tbl_Base_Pros_Info with a fresh array of one slot
        // per row. An empty input leaves the field as a zero-length array.
        db_Tbl_Base_Pros_Info = new Tbl_Base_Pros_Info[data.Count];

        int i = 0;
        // Rows are written in the dictionary's enumeration order, and the outer string keys are
        // not stored anywhere in the records.
        foreach (KeyValuePair<string, object> item in data) {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_Base_Pros_Info[i] = new Tbl_Base_Pros_Info();

            // Type
            db_Tbl_Base_Pros_Info[i].Pros_Type			        = GetDictInt(obj, "Pros_Type");
            // ID
            db_Tbl_Base_Pros_Info[i].Pros_ID					= GetDictString(obj, "Pros_ID");
            // Name-KR
            db_Tbl_Base_Pros_Info[i].Pros_Name_KR			    = GetDictString(obj, "Pros_Name_KR");
            // Name-EN
            db_Tbl_Base_Pros_Info[i].Pros_Name_EN			    = GetDictString(obj, "Pros_Name_EN");
            // Name-VN
            db_Tbl_Base_Pros_Info[i].Pros_Name_VN			    = GetDictString(obj, "Pros_Name_VN");
            // Name-JP
            db_Tbl_Base_Pros_Info[i].Pros_Name_JP			    = GetDictString(obj, "Pros_Name_JP");
            // Name-CH1
            db_Tbl_Base_Pros_Info[i].Pros_Name_CH1			    = GetDictString(obj, "Pros_Name_CH1");
            // Name-CH2
            db_Tbl_Base_Pros_Info[i].Pros_Name_CH2			    = GetDictString(obj, "Pros_Name_CH2");
            // Name-ES
            db_Tbl_Base_Pros_Info[i].Pros_Name_ES			    = GetDictString(obj, "Pros_Name_ES");
            // Name-FR
            db_Tbl_Base_Pros_Info[i].Pros_Name_FR			    = GetDictString(obj, "Pros_Name_FR");
            // Name-RU
            db_Tbl_Base_Pros_Info[i].Pros_Name_RU			    = GetDictString(obj, "Pros_Name_RU");
            // Name-TH
            db_Tbl_Base_Pros_Info[i].Pros_Name_TH			    = GetDictString(obj, "Pros_Name_TH");
            // Name-DE
            db_Tbl_Base_Pros_Info[i].Pros_Name_DE			    = GetDictString(obj, "Pros_Name_DE");
            // Name-PT
            db_Tbl_Base_Pros_Info[i].Pros_Name_PT			    = GetDictString(obj, "Pros_Name_PT");
            // Prosprietor Build Type
            db_Tbl_Base_Pros_Info[i].Pros_Build_Type		    = GetDictInt(obj, "Pros_Build_Type");
            // Apper Level
            db_Tbl_Base_Pros_Info[i].Pros_Apper_Level		    = GetDictInt(obj, "Pros_Apper_Level");
            // Desc-KR
            db_Tbl_Base_Pros_Info[i].Pros_Desc_KR			    = GetDictString(obj, "Pros_Desc_KR");
            // Desc-EN
            db_Tbl_Base_Pros_Info[i].Pros_Desc_EN			    = GetDictString(obj, "Pros_Desc_EN");
            // Desc-VN
            db_Tbl_Base_Pros_Info[i].Pros_Desc_VN			    = GetDictString(obj, "Pros_Desc_VN");
            // Desc-JP
            db_Tbl_Base_Pros_Info[i].Pros_Desc_JP			    = GetDictString(obj, "Pros_Desc_JP");
            // Desc-CH1
            db_Tbl_Base_Pros_Info[i].Pros_Desc_CH1			    = GetDictString(obj, "Pros_Desc_CH1");
            // Desc-CH2
            db_Tbl_Base_Pros_Info[i].Pros_Desc_CH2			    = GetDictString(obj, "Pros_Desc_CH2");
            // Desc-ES
            db_Tbl_Base_Pros_Info[i].Pros_Desc_ES			    = GetDictString(obj, "Pros_Desc_ES");
            // Desc-FR
            db_Tbl_Base_Pros_Info[i].Pros_Desc_FR			    = GetDictString(obj, "Pros_Desc_FR");
            // Desc-RU
            db_Tbl_Base_Pros_Info[i].Pros_Desc_RU			    = GetDictString(obj, "Pros_Desc_RU");
            // Desc-TH
            db_Tbl_Base_Pros_Info[i].Pros_Desc_TH			    = GetDictString(obj, "Pros_Desc_TH");
            // Desc-DE
            db_Tbl_Base_Pros_Info[i].Pros_Desc_DE			    = GetDictString(obj, "Pros_Desc_DE");
            // Desc-PT
            db_Tbl_Base_Pros_Info[i].Pros_Desc_PT			    = GetDictString(obj, "Pros_Desc_PT");
            // Script ID
            db_Tbl_Base_Pros_Info[i].Pros_Script_ID			= GetDictString(obj, "Pros_Script_ID");
            // Dial ID
            db_Tbl_Base_Pros_Info[i].Pros_Dial_ID			    = GetDictString(obj, "Pros_Dial_ID");

            // Advances to the next slot only after the dial ID, the last column, has been
            // assigned.
            ++i;
        }
    }

    /// <summary>
    /// Reads eight columns per row. Type, ID, count, both store prices and the description are
    /// strings; only the Google and Apple able values are read as integers. Callers therefore have
    /// to parse the count and prices themselves if they need numbers.
    /// </summary>
    public void InitRCoastInfo(object json)
    {
        m_sTableName = "RCoastInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // One slot per row, created fresh on every call, so a reload drops the previous table.
        db_Tbl_R_Coast_Info = new Tbl_R_Coast_Info[data.Count];

        int i = 0;
        // Same loop shape as the other loaders: each row dictionary fills the slot at index i,
        // then i is advanced.
        foreach (KeyValuePair<string, object> item in data) {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_Coast_Info[i] = new Tbl_R_Coast_Info();

            // Type
            db_Tbl_R_Coast_Info[i].Coast_Type					= GetDictString(obj, "Coast_Type");
            // ID
            db_Tbl_R_Coast_Info[i].Coast_ID			        = GetDictString(obj, "Coast_ID");
            // count
            db_Tbl_R_Coast_Info[i].Coast_Count			    = GetDictString(obj, "Coast_Count");
            // google price
            db_Tbl_R_Coast_Info[i].Coast_Google_Price			    = GetDictString(obj, "Coast_Google_Price");
            // google able
            db_Tbl_R_Coast_Info[i].Coast_Google_Able			= GetDictInt(obj, "Coast_Google_Able");
            // apple price
            db_Tbl_R_Coast_Info[i].Coast_Apple_Price			    = GetDictString(obj, "Coast_Apple_Price");
            // apple able
            db_Tbl_R_Coast_Info[i].Coast_Apple_Able			= GetDictInt(obj, "Coast_Apple_Able");
            // description
            db_Tbl_R_Coast_Info[i].Coast_Desc			        = GetDictString(obj, "Coast_Desc");

            ++i;
        }
    }

    /// <summary>
    /// Builds one record per row. The columns are the ID, twelve localized names, the integer type,
    /// the target and operator as strings, the integer value, twelve localized descriptions, and
    /// two integers for buff time and buff target type.
    /// </summary>
    public void InitRFunctionInfo(object json)
    {
        m_sTableName = "RFunctionInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // Sized from the row count before the loop, so the array length always equals data.Count
        // even when a row's columns are absent from its dictionary.
        db_Tbl_R_Function_Info = new Tbl_R_Function_Info[data.Count];

        int i = 0;
        foreach (KeyValuePair<string, object> item in data) {
            // A row that is not a Dictionary<string, object> throws here; rows before it are
            // already stored in the new array.
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_Function_Info[i] = new Tbl_R_Function_Info();

            // ID
            db_Tbl_R_Function_Info[i].Function_ID					= GetDictString(obj, "Function_ID");
            // Name-KR
            db_Tbl_R_Function_Info[i].Function_Name_KR			    = GetDictString(obj, "Function_Name_KR");
            // Name-EN
            db_Tbl_R_Function_Info[i].Function_Name_EN			    = GetDictString(obj, "Function_Name_EN");
            // Name-VN
            db_Tbl_R_Function_Info[i].Function_Name_VN			    = GetDictString(obj, "Function_Name_VN");
            // Name-JP
            db_Tbl_R_Function_Info[i].Function_Name_JP			    = GetDictString(obj, "Function_Name_JP");
            // Name-CH1
            db_Tbl_R_Function_Info[i].Function_Name_CH1			    = GetDictString(obj, "Function_Name_CH1");
            // Name-CH2
            db_Tbl_R_Function_Info[i].Function_Name_CH2			    = GetDictString(obj, "Function_Name_CH2");
            // Name-ES
            db_Tbl_R_Function_Info[i].Function_Name_ES			    = GetDictString(obj, "Function_Name_ES");
            // Name-FR
            db_Tbl_R_Function_Info[i].Function_Name_FR			    = GetDictString(obj, "Function_Name_FR");
            // Name-RU
            db_Tbl_R_Function_Info[i].Function_Name_RU			    = GetDictString(obj, "Function_Name_RU");
            // Name-TH
            db_Tbl_R_Function_Info[i].Function_Name_TH			    = GetDictString(obj, "Function_Name_TH");
            // Name-DE
            db_Tbl_R_Function_Info[i].Function_Name_DE			    = GetDictString(obj, "Function_Name_DE");
            // Name-PT
            db_Tbl_R_Function_Info[i].Function_Name_PT			    = GetDictString(obj, "Function_Name_PT");
            // Type
            db_Tbl_R_Function_Info[i].Function_Type			        = GetDictInt(obj, "Function_Type");
            // Target
            db_Tbl_R_Function_Info[i].Function_Target			    = GetDictString(obj, "Function_Target");
            // Oper
            db_Tbl_R_Function_Info[i].Function_Oper			        = GetDictString(obj, "Function_Oper");
            // value
            db_Tbl_R_Function_Info[i].Function_Value		        = GetDictInt(obj, "Function_Value");
            // Desc-KR
            db_Tbl_R_Function_Info[i].Function_Desc_KR			        = GetDictString(obj, "Function_Desc_KR");
            // Desc-EN
            db_Tbl_R_Function_Info[i].Function_Desc_EN		            = GetDictString(obj, "Function_Desc_EN");
            // Desc-VN
            db_Tbl_R_Function_Info[i].Function_Desc_VN			= GetDictString(obj, "Function_Desc_VN");
            // Desc-JP
            db_Tbl_R_Function_Info[i].Function_Desc_JP		    = GetDictString(obj, "Function_Desc_JP");
            // Desc-CH1
            db_Tbl_R_Function_Info[i].Function_Desc_CH1			    = GetDictString(obj, "Function_Desc_CH1");
            // Desc-CH2
            db_Tbl_R_Function_Info[i].Function_Desc_CH2			    = GetDictString(obj, "Function_Desc_CH2");
            // Desc-ES
            db_Tbl_R_Function_Info[i].Function_Desc_ES			    = GetDictString(obj, "Function_Desc_ES");
            // Desc-FR
            db_Tbl_R_Function_Info[i].Function_Desc_FR			    = GetDictString(obj, "Function_Desc_FR");
            // Desc-RU
            db_Tbl_R_Function_Info[i].Function_Desc_RU			    = GetDictString(obj, "Function_Desc_RU");
            // Desc-TH
            db_Tbl_R_Function_Info[i].Function_Desc_TH		    = GetDictString(obj, "Function_Desc_TH");
            // Desc-DE
            db_Tbl_R_Function_Info[i].Function_Desc_DE			    = GetDictString(obj, "Function_Desc_DE");
            // Desc-PT
            db_Tbl_R_Function_Info[i].Function_Desc_PT		    = GetDictString(obj, "Function_Desc_PT");
            // time
            db_Tbl_R_Function_Info[i].Function_Buff_Time		= GetDictInt(obj, "Function_Buff_Time");
            // buff_target_type
            db_Tbl_R_Function_Info[i].Function_Buff_Target_Type		= GetDictInt(obj, "Function_Buff_Target_Type");

            // Incremented once per row, so slot i always corresponds to the i-th row enumerated.
            ++i;
        }
    }

    /// <summary>
    /// Reads an ID and three reward slots. Each slot has an item ID string and integer rate,
    /// minimum count and maximum count, giving thirteen columns per row.
    /// </summary>
    public void InitRRateInfo(object json)
    {
        m_sTableName = "RRateInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // Assigned before parsing, so the field already refers to the new array while its slots
        // are still being filled.
        db_Tbl_R_Rate_Info = new Tbl_R_Rate_Info[data.Count];

        int i = 0;
        foreach (KeyValuePair<string, object> item in data) {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            // The JSON keys are spelled differently from the field names: for slot 1, the field
            // Reward_Item_ID_No1 reads key Reward_ItemID_No1, and Reward_Item_Min_Cnt_No1 reads
            // Reward_Item_MinCnt_No1. A rename on either side must keep that mapping.
            db_Tbl_R_Rate_Info[i] = new Tbl_R_Rate_Info();
            /** Note - 
             * 아래의 Json Path는 Json값을 참조하여 작성된 코드입니다.
             * 만약 게임이 진행중에 Json Path가 변경되면 아래의 코드 또한 따라서 변경되어야 합니다.
             * 간단하게 설명하자면..
             * Class에 대한 Json Path를 참조하여 아래의 Key값을 작성하면 됩니다.
             */
            // ID
            db_Tbl_R_Rate_Info[i].Rate_ID	        = GetDictString(obj, "Rate_ID");
            // Item 1
            db_Tbl_R_Rate_Info[i].Reward_Item_ID_No1		= GetDictString(obj, "Reward_ItemID_No1");
            // Rate 1
            db_Tbl_R_Rate_Info[i].Reward_Item_Rate_No1		    = GetDictInt(obj, "Reward_ItemRate_No1");
            // Min Count 1
            db_Tbl_R_Rate_Info[i].Reward_Item_Min_Cnt_No1		    = GetDictInt(obj, "Reward_Item_MinCnt_No1");
            // Max Count 1
            db_Tbl_R_Rate_Info[i].Reward_Item_Max_Cnt_No1		    = GetDictInt(obj, "Reward_Item_MaxCnt_No1");
            // Item 2
            db_Tbl_R_Rate_Info[i].Reward_Item_ID_No2		    = GetDictString(obj, "Reward_ItemID_No2");
            // Rate 2
            db_Tbl_R_Rate_Info[i].Reward_Item_Rate_No2		    = GetDictInt(obj, "Reward_ItemRate_No2");
            // Min Count 2
            db_Tbl_R_Rate_Info[i].Reward_Item_Min_Cnt_No2		    = GetDictInt(obj, "Reward_Item_MinCnt_No2");
            // Max Count 2
            db_Tbl_R_Rate_Info[i].Reward_Item_Max_Cnt_No2		    = GetDictInt(obj, "Reward_Item_MaxCnt_No2");
            // Item 3
            db_Tbl_R_Rate_Info[i].Reward_Item_ID_No3		    = GetDictString(obj, "Reward_ItemID_No3");
            // Rate 3
            db_Tbl_R_Rate_Info[i].Reward_Item_Rate_No3		    = GetDictInt(obj, "Reward_ItemRate_No3");
            // Min Count 3
            db_Tbl_R_Rate_Info[i].Reward_Item_Min_Cnt_No3		    = GetDictInt(obj, "Reward_Item_MinCnt_No3");
            // Max Count 3
            db_Tbl_R_Rate_Info[i].Reward_Item_Max_Cnt_No3		    = GetDictInt(obj, "Reward_Item_MaxCnt_No3");

            // Moves to the next slot after the third reward's maximum count, the last column of
            // the row.
            ++i;
        }
    }

    /// <summary>
    /// Reads condition item and build IDs, the integer reward item type, the reward item ID read
    /// from key Reward_ItemID, the integer count and time, and twelve localized condition
    /// descriptions.
    /// </summary>
    public void InitRRewardInfo(object json)
    {
        m_sTableName = "RRewardInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // Any earlier reward table is replaced in full; a zero-row input leaves an empty array
        // rather than the old one.
        db_Tbl_R_Reward_Info = new Tbl_R_Reward_Info[data.Count];

        int i = 0;
        // Row order in the array follows the dictionary enumeration, not any ID or condition
        // value.
        foreach (KeyValuePair<string, object> item in data) {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_Reward_Info[i] = new Tbl_R_Reward_Info();

            // Condition - Item ID
            db_Tbl_R_Reward_Info[i].Reward_Cond_Item_ID		= GetDictString(obj, "Reward_Cond_ItemID");
            // Condition - Buld ID
            db_Tbl_R_Reward_Info[i].Reward_Cond_Build_ID		= GetDictString(obj, "Reward_Cond_Build_ID");
            // Reward Item Type
            db_Tbl_R_Reward_Info[i].Reward_Item_Type		    = GetDictInt(obj, "Reward_Item_Type");
            // Item ID
            db_Tbl_R_Reward_Info[i].Reward_Item_ID		    = GetDictString(obj, "Reward_ItemID");
            // Item Count
            db_Tbl_R_Reward_Info[i].Reward_Item_Count		    = GetDictInt(obj, "Reward_Item_Count");
            // Reward Item Time
            db_Tbl_R_Reward_Info[i].Reward_Item_Time        = GetDictInt(obj, "Reward_Item_Time");
            // Desc-KR
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_KR		= GetDictString(obj, "Reward_Cond_Desc_KR");
            // Desc-EN
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_EN		= GetDictString(obj, "Reward_Cond_Desc_EN");
            // Desc-VN
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_VN		= GetDictString(obj, "Reward_Cond_Desc_VN");
            // Desc-JP
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_JP		= GetDictString(obj, "Reward_Cond_Desc_JP");
            // Desc-CH1
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_CH1		= GetDictString(obj, "Reward_Cond_Desc_CH1");
            // Desc-CH2
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_CH2		= GetDictString(obj, "Reward_Cond_Desc_CH2");
            // Desc-ES
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_ES		= GetDictString(obj, "Reward_Cond_Desc_ES");
            // Desc-FR
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_FR		= GetDictString(obj, "Reward_Cond_Desc_FR");
            // Desc-RU
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_RU		= GetDictString(obj, "Reward_Cond_Desc_RU");
            // Desc-TH
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_TH		= GetDictString(obj, "Reward_Cond_Desc_TH");
            // Desc-DE
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_DE		= GetDictString(obj, "Reward_Cond_Desc_DE");
            // Desc-PT
            db_Tbl_R_Reward_Info[i].Reward_Cond_Desc_PT		= GetDictString(obj, "Reward_Cond_Desc_PT");


            // The slot counter advances only once per row, after all eighteen columns have been
            // read.
            ++i;
        }
    }

    /// <summary>
    /// Reads the script ID, the script number and the untagged description, plus twelve localized
    /// descriptions. All fifteen columns go through GetDictString, so the script number stays text.
    /// </summary>
    public void InitRScriptInfo(object json)
    {
        m_sTableName = "RScriptInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // The array is rebuilt from scratch on every call, one slot per row.
        db_Tbl_R_Script_Info = new Tbl_R_Script_Info[data.Count];

        int i = 0;
        // Each row dictionary fills the next slot, in enumeration order, with the outer keys
        // ignored.
        foreach (KeyValuePair<string, object> item in data) {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_Script_Info[i] = new Tbl_R_Script_Info();
            // ID
            db_Tbl_R_Script_Info[i].Script_ID			    = GetDictString(obj, "Script_ID");
            // No
            db_Tbl_R_Script_Info[i].Script_No				    = GetDictString(obj, "Script_No");
            // Desc
            db_Tbl_R_Script_Info[i].Script_Desc			    = GetDictString(obj, "Script_Desc");
            // Desc-KR
            db_Tbl_R_Script_Info[i].Script_Desc_KR			    = GetDictString(obj, "Script_Desc_KR");
            // Desc-EN
            db_Tbl_R_Script_Info[i].Script_Desc_EN			    = GetDictString(obj, "Script_Desc_EN");
            // Desc-VN
            db_Tbl_R_Script_Info[i].Script_Desc_VN			    = GetDictString(obj, "Script_Desc_VN");
            // Desc-JP
            db_Tbl_R_Script_Info[i].Script_Desc_JP			    = GetDictString(obj, "Script_Desc_JP");
            // Desc-CH1
            db_Tbl_R_Script_Info[i].Script_Desc_CH1			    = GetDictString(obj, "Script_Desc_CH1");
            // Desc-CH2
            db_Tbl_R_Script_Info[i].Script_Desc_CH2			    = GetDictString(obj, "Script_Desc_CH2");
            // Desc-ES
            db_Tbl_R_Script_Info[i].Script_Desc_ES			    = GetDictString(obj, "Script_Desc_ES");
            // Desc-FR
            db_Tbl_R_Script_Info[i].Script_Desc_FR			    = GetDictString(obj, "Script_Desc_FR");
            // Desc-RU
            db_Tbl_R_Script_Info[i].Script_Desc_RU			    = GetDictString(obj, "Script_Desc_RU");
            // Desc-TH
            db_Tbl_R_Script_Info[i].Script_Desc_TH			    = GetDictString(obj, "Script_Desc_TH");
            // Desc-DE
            db_Tbl_R_Script_Info[i].Script_Desc_DE			    = GetDictString(obj, "Script_Desc_DE");
            // Desc-PT
            db_Tbl_R_Script_Info[i].Script_Desc_PT			    = GetDictString(obj, "Script_Desc_PT");

            // The counter advances after the Portuguese description, the row's last column.
            ++i;
        }
    }

    /// <summary>
    /// Three string columns per row. The record fields are named Time, Price and Description, while
    /// the keys carry the prefix TimeCoast_, so a field rename does not change which key is read.
    /// </summary>
    public void InitRTimeCoastInfo(object json)
    {
        m_sTableName = "RTimeCoastInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // One slot per row. An empty input gives an empty array, so callers iterating it simply
        // see no entries.
        db_Tbl_R_TimeCoast_Info = new Tbl_R_TimeCoast_Info[data.Count];

        int i = 0;
        // Same loop shape as the other loaders, with braces on their own line.
        foreach (KeyValuePair<string, object> item in data)
        {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_TimeCoast_Info[i] = new Tbl_R_TimeCoast_Info();
            
            // Time
            db_Tbl_R_TimeCoast_Info[i].Time = GetDictString(obj, "TimeCoast_Time");
            // Price
            db_Tbl_R_TimeCoast_Info[i].Price = GetDictString(obj, "TimeCoast_Price");
            // Description
            db_Tbl_R_TimeCoast_Info[i].Description = GetDictString(obj, "TimeCoast_Desc");

            // The counter is advanced last, so each row's three columns go into the same record.
            ++i;
        }
    }

    /// <summary>
    /// Reads user level, item type, minimum and maximum sell counts, and sell count as integers.
    /// Item ID, sell price and sell experience are read as strings.
    /// </summary>
    public void InitSellShopInfo(object json)
    {
        m_sTableName = "SellShopInfo";

        Dictionary<string, object> data = (Dictionary<string, object>)json;

        // The field name carries the R_ prefix used by the other R tables, although m_sTableName
        // is set to SellShopInfo.
        db_Tbl_R_Sell_Shop_Info = new Tbl_R_Sell_Shop_Info[data.Count];

        int i = 0;
        // Rows are written in dictionary enumeration order, with their outer keys dropped.
        foreach (KeyValuePair<string, object> item in data)
        {
            Dictionary<string, object> obj = (Dictionary<string, object>)item.Value;
            db_Tbl_R_Sell_Shop_Info[i] = new Tbl_R_Sell_Shop_Info();
            
            // User Level
            db_Tbl_R_Sell_Shop_Info[i].Use_User_Lv = GetDictInt(obj, "Use_User_Lv");
            // ID
            db_Tbl_R_Sell_Shop_Info[i].Item_ID = GetDictString(obj, "Item_ID");
            // Type
            db_Tbl_R_Sell_Shop_Info[i].Item_Type = GetDictInt(obj, "Item_Type");
            // Min Count
            db_Tbl_R_Sell_Shop_Info[i].Item_Sell_Min_Count = GetDictInt(obj, "Item_Sell_Min_Count");
            // Max Count
            db_Tbl_R_Sell_Shop_Info[i].Item_Sell_Max_Count = GetDictInt(obj, "Item_Sell_Max_Count");
            // Price
            db_Tbl_R_Sell_Shop_Info[i].Item_Sell_Price = GetDictString(obj, "Item_Sell_Price");
            // Exp
            db_Tbl_R_Sell_Shop_Info[i].Item_Sell_Exp = GetDictString(obj, "Item_Sell_Exp");
            // Count
            db_Tbl_R_Sell_Shop_Info[i].Item_Sell_Count = GetDictInt(obj, "Item_Sell_Count");

            // The slot index advances only after the sell count, the last column read.
            ++i;
        }
    }

    /// <summary>
    /// Unlike the other loaders, this one builds records in a list and only assigns
    /// db_Tbl_Base_LevelUp_Info after every row has parsed. A bad row therefore leaves the
    /// previously loaded table in the field.
    /// </summary>
    public void InitBaseLevelUpInfo(object json)
    {
        m_sTableName = "BaseLevelUpInfo";
        // The list grows by one record per row; nothing here bounds its size beyond the row count.
        var tables = new List<Tbl_Base_LevelUp_Info>();
        var data = (Dictionary<string, object>)json;
        foreach(var item in data)
        {
            // Each row gets a fresh record before its columns and unlocks are read into it.
            Tbl_Base_LevelUp_Info tbl = new Tbl_Base_LevelUp_Info();
            var obj = (Dictionary<string, object>)item.Value;
            // Level Count
            tbl.Level_Count = GetDictInt(obj, "Level_Count");
            // Exp Count
            tbl.Exp_Count = GetDictInt(obj, "Exp_Count");
            // Max Fatigue
            tbl.Max_Fatigue = GetDictInt(obj, "MAX_Fatigue");

            // Collects nine candidate unlocks in a fixed order: seven from Unlock_ID1 to
            // Unlock_ID7, then two item unlocks.
            var unlockList = new List<LevelUpUnlocks>();
            // The seven ID unlocks always get a count of 1, whatever the data holds.
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID1"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID2"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID3"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID4"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID5"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID6"), 1));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_ID7"), 1));
            // The item counts are narrowed from int to ushort. In the default unchecked context,
            // out-of-range values wrap: 70000 becomes 4464 and -1 becomes 65535.
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_Item1"), (ushort)GetDictInt(obj, "Unlock_Count1")));
            unlockList.Add(new LevelUpUnlocks(GetDictString(obj, "Unlock_Item2"), (ushort)GetDictInt(obj, "Unlock_Count2")));

            // Copies only the filled candidates into tbl.Unlocks, keeping their original order.
            for(int i=0; i<unlockList.Count; ++i)
            {
                // An id that is null, empty or exactly "0" marks an unused slot. For example, with
                // Unlock_ID1 "B01", Unlock_ID2 "0", the remaining IDs empty, Unlock_Item1 "I05"
                // with Unlock_Count1 3, and Unlock_Item2 empty, the record gets two unlocks: (B01,
                // 1) and (I05, 3).
                if(string.IsNullOrEmpty(unlockList[i].id) || unlockList[i].id == "0")
                {
                    continue;
                }

                // Adds to the Unlocks collection as the record provides it; this method never
                // creates or clears that collection itself.
                tbl.Unlocks.Add(unlockList[i]);
            }

            // Every row is added, even one whose unlocks were all filtered out, so the table
            // length always matches the row count.
            tables.Add(tbl);
        }
        
        // The field is replaced only at this point, after all rows have parsed, so readers never
        // see a partly filled level-up array.
        db_Tbl_Base_LevelUp_Info = new Tbl_Base_LevelUp_Info[tables.Count];
        for (int i = 0; i < tables.Count; ++i)
        {
            // Copies references, so the array and the list share the same record objects until the
            // list is cleared.
            db_Tbl_Base_LevelUp_Info[i] = tables[i];
        }
        // Clear empties only the local list; the array still holds every record, so their data is
        // unaffected.
        tables.Clear();
    }
}
