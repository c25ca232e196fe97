/*
 * Turns already-parsed JSON tables into typed record arrays held by the DataManager, one Init
 * method per table. Each method expects its argument to be a Dictionary<string, object> whose
 * values are themselves dictionaries mapping column names to values. It first records the table
 * name in m_sTableName, then replaces its target array with a new one sized to the row count. It
 * then walks the rows, building one record per row and reading each column through GetDictString
 * or GetDictInt. Most columns are read unconditionally; a few, such as icons, IP_Category and
 * IP_Hidden_Choice, are assigned only when the row actually has that key.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class DataManager : MonoBehaviour
{
    /// <summary>
    /// Fills db_Tbl_Base_Crop_Info from the crop table; json must be a dictionary of rows, each row
    /// a dictionary of column name to value.
    /// </summary>
    public void InitBaseCropsInfo(object json)
    {
        // The table name is set before any parsing, so if a cast below throws, m_sTableName
        // already names the table that was being loaded.
        m_sTableName = "BaseCropsInfo";

        // A direct cast: any other object type throws InvalidCastException. A null argument passes
        // the cast but then throws NullReferenceException on .Count in the next line.
        Dictionary<string, object> dicBaseCropsInfo = (Dictionary<string, object>)json;
        // Sizing the array to the dictionary's Count gives exactly one slot per row. The previous
        // array is dropped here, before any row is read, so a failure partway leaves this new
        // array with the unreached slots still null.
        db_Tbl_Base_Crop_Info = new Tbl_Base_Crop_Info[dicBaseCropsInfo.Count]; // 메모리 할당

        // Write position in the array, advanced once per row so it ends equal to Count.
        int idx = 0;

            // The outer keys are never stored. The array order is the dictionary's enumeration
            // order, and the record's identity comes from the Crop_ID column inside each row.
            foreach (KeyValuePair<string, object> kv in dicBaseCropsInfo)
            {
                // Each row must itself be a Dictionary<string, object>; a row of any other type
                // stops the whole load with InvalidCastException.
                Dictionary<string, object> dicTempCropInfo = (Dictionary<string, object>)kv.Value;

                // A fresh record per slot; the fields not assigned below keep whatever values a
                // new Tbl_Base_Crop_Info starts with.
                db_Tbl_Base_Crop_Info[idx] = new Tbl_Base_Crop_Info();

                // The localized name block reads twelve Crop_Name_ columns with the same reader
                // and the same key pattern. Adding a suffix means adding both the record field and
                // a line here.
                db_Tbl_Base_Crop_Info[idx].Crop_ID = GetDictString(dicTempCropInfo, "Crop_ID");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_KR = GetDictString(dicTempCropInfo, "Crop_Name_KR");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_EN = GetDictString(dicTempCropInfo, "Crop_Name_EN");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_VN = GetDictString(dicTempCropInfo, "Crop_Name_VN");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_JP = GetDictString(dicTempCropInfo, "Crop_Name_JP");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_CH1 = GetDictString(dicTempCropInfo, "Crop_Name_CH1");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_CH2 = GetDictString(dicTempCropInfo, "Crop_Name_CH2");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_ES = GetDictString(dicTempCropInfo, "Crop_Name_ES");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_FR = GetDictString(dicTempCropInfo, "Crop_Name_FR");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_RU = GetDictString(dicTempCropInfo, "Crop_Name_RU");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_TH = GetDictString(dicTempCropInfo, "Crop_Name_TH");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_DE = GetDictString(dicTempCropInfo, "Crop_Name_DE");
                db_Tbl_Base_Crop_Info[idx].Crop_Name_PT = GetDictString(dicTempCropInfo, "Crop_Name_PT");

                // Buy prices and Crop_Buy_Able are read with GetDictInt, but the sell group just
                // below uses GetDictString. Changing the reader for a column means changing the
                // matching field's type as well.
                db_Tbl_Base_Crop_Info[idx].Crop_Apper_Level = GetDictInt(dicTempCropInfo, "Crop_Apper_Level");
                db_Tbl_Base_Crop_Info[idx].Crop_Overlapp_Count = GetDictInt(dicTempCropInfo, "Crop_Overlapp_Count");
                db_Tbl_Base_Crop_Info[idx].Crop_Buy_Coin = GetDictInt(dicTempCropInfo, "Crop_Buy_Coin");
                db_Tbl_Base_Crop_Info[idx].Crop_Buy_Cash = GetDictInt(dicTempCropInfo, "Crop_Buy_Cash");
                db_Tbl_Base_Crop_Info[idx].Crop_Buy_Able = GetDictInt(dicTempCropInfo, "Crop_Buy_Able");

                // These three sell columns go through GetDictString, while Crop_Sell_AddExp in the
                // same group is read as an int.
                db_Tbl_Base_Crop_Info[idx].Crop_Sell_Coin = GetDictString(dicTempCropInfo, "Crop_Sell_Coin");
                db_Tbl_Base_Crop_Info[idx].Crop_Sell_Cash = GetDictString(dicTempCropInfo, "Crop_Sell_Cash");
                db_Tbl_Base_Crop_Info[idx].Crop_Sell_Able = GetDictString(dicTempCropInfo, "Crop_Sell_Able");
                db_Tbl_Base_Crop_Info[idx].Crop_Sell_AddExp = GetDictInt(dicTempCropInfo, "Crop_Sell_AddExp");

                // The requirement group pairs a type number with an ID string and a count. The
                // build requirement follows the same type-plus-ID shape, and Crop_Req_Time is kept
                // as a string.
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Material_Type = GetDictInt(dicTempCropInfo, "Crop_Req_Material_Type");
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Material_ID = GetDictString(dicTempCropInfo, "Crop_Req_Material_ID");
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Material_Count = GetDictInt(dicTempCropInfo, "Crop_Req_Material_Count");
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Build_Type = GetDictInt(dicTempCropInfo, "Crop_Req_Build_Type");
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Build_ID = GetDictString(dicTempCropInfo, "Crop_Req_Build_ID");
                db_Tbl_Base_Crop_Info[idx].Crop_Req_Time = GetDictString(dicTempCropInfo, "Crop_Req_Time");
                db_Tbl_Base_Crop_Info[idx].Crop_Evolution_Level = GetDictInt(dicTempCropInfo, "Crop_Evolution_Level");
                db_Tbl_Base_Crop_Info[idx].Crop_Reward_Exp = GetDictInt(dicTempCropInfo, "Crop_Reward_Exp");

                // The twelve description columns use the same suffixes as the name block above.
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_KR = GetDictString(dicTempCropInfo, "Crop_Desc_KR");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_EN = GetDictString(dicTempCropInfo, "Crop_Desc_EN");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_VN = GetDictString(dicTempCropInfo, "Crop_Desc_VN");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_JP = GetDictString(dicTempCropInfo, "Crop_Desc_JP");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_CH1 = GetDictString(dicTempCropInfo, "Crop_Desc_CH1");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_CH2 = GetDictString(dicTempCropInfo, "Crop_Desc_CH2");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_ES = GetDictString(dicTempCropInfo, "Crop_Desc_ES");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_FR = GetDictString(dicTempCropInfo, "Crop_Desc_FR");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_RU = GetDictString(dicTempCropInfo, "Crop_Desc_RU");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_TH = GetDictString(dicTempCropInfo, "Crop_Desc_TH");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_DE = GetDictString(dicTempCropInfo, "Crop_Desc_DE");
                db_Tbl_Base_Crop_Info[idx].Crop_Desc_PT = GetDictString(dicTempCropInfo, "Crop_Desc_PT");

                // Crop_MiniPros_Type and Crop_MiniPros_ID, and Use_Fatigue below, are read
                // unconditionally like the columns above, so every crop row is looked up for these
                // keys.
                db_Tbl_Base_Crop_Info[idx].Crop_MiniPros_Type = GetDictInt(dicTempCropInfo, "Crop_MiniPros_Type");
                db_Tbl_Base_Crop_Info[idx].Crop_MiniPros_ID = GetDictString(dicTempCropInfo, "Crop_MiniPros_ID");
                db_Tbl_Base_Crop_Info[idx].Use_Fatigue = GetDictInt(dicTempCropInfo, "Use_Fatigue");

                // Crop_Icon is optional. When a row lacks the key the field is left at its initial
                // value instead of being passed to GetDictString.
                if (dicTempCropInfo.ContainsKey("Crop_Icon"))
                {
                    db_Tbl_Base_Crop_Info[idx].Crop_Icon = GetDictString(dicTempCropInfo, "Crop_Icon");
                }

                // idx moves only after the record is complete, so slot idx never holds a
                // half-filled record from an earlier row.
                idx++;
            }

    }

    /// <summary>
    /// Fills db_Tbl_Base_Deco_Info from the decoration table, using the same row-walk as the crop
    /// loader. Every column here is read unconditionally; this table has no optional key checks.
    /// </summary>
    public void InitBaseDecoInfo(object json)
    {
        m_sTableName = "BaseDecoInfo";

        Dictionary<string, object> dicBaseDecoInfo = (Dictionary<string, object>)json;
        // The old decoration array is replaced here, before the first row is parsed.
        db_Tbl_Base_Deco_Info = new Tbl_Base_Deco_Info[dicBaseDecoInfo.Count]; // 메모리 할당

        int idx = 0;

        // Array order follows the dictionary's enumeration; Deco_ID inside each row identifies the
        // record.
        foreach (KeyValuePair<string, object> kv in dicBaseDecoInfo)
        {
            Dictionary<string, object> dicTempDecoInfo = (Dictionary<string, object>)kv.Value;

            db_Tbl_Base_Deco_Info[idx] = new Tbl_Base_Deco_Info();

                // Deco_ID comes first, then the twelve localized name columns in the same suffix
                // order used by every loader in this class.
                db_Tbl_Base_Deco_Info[idx].Deco_ID = GetDictString(dicTempDecoInfo, "Deco_ID");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_KR = GetDictString(dicTempDecoInfo, "Deco_Name_KR");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_EN = GetDictString(dicTempDecoInfo, "Deco_Name_EN");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_VN = GetDictString(dicTempDecoInfo, "Deco_Name_VN");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_JP = GetDictString(dicTempDecoInfo, "Deco_Name_JP");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_CH1 = GetDictString(dicTempDecoInfo, "Deco_Name_CH1");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_CH2 = GetDictString(dicTempDecoInfo, "Deco_Name_CH2");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_ES = GetDictString(dicTempDecoInfo, "Deco_Name_ES");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_FR = GetDictString(dicTempDecoInfo, "Deco_Name_FR");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_RU = GetDictString(dicTempDecoInfo, "Deco_Name_RU");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_TH = GetDictString(dicTempDecoInfo, "Deco_Name_TH");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_DE = GetDictString(dicTempDecoInfo, "Deco_Name_DE");
                db_Tbl_Base_Deco_Info[idx].Deco_Name_PT = GetDictString(dicTempDecoInfo, "Deco_Name_PT");

                // Category, appearance level, move flag and the X/Y sizes are all integers read
                // with GetDictInt.
                db_Tbl_Base_Deco_Info[idx].Deco_Category = GetDictInt(dicTempDecoInfo, "Deco_Category");
                db_Tbl_Base_Deco_Info[idx].Deco_Apper_Level = GetDictInt(dicTempDecoInfo, "Deco_Apper_Level");
                db_Tbl_Base_Deco_Info[idx].Deco_Move_Able = GetDictInt(dicTempDecoInfo, "Deco_Move_Able");
                db_Tbl_Base_Deco_Info[idx].Deco_X_Size = GetDictInt(dicTempDecoInfo, "Deco_X_Size");
                db_Tbl_Base_Deco_Info[idx].Deco_Y_Size = GetDictInt(dicTempDecoInfo, "Deco_Y_Size");
                // All three buy prices, Deco_Buy_Coin, Deco_Buy_Cash and Deco_Buy_Heart, are read
                // as strings. This differs from the crop table, where the buy prices are ints.
                db_Tbl_Base_Deco_Info[idx].Deco_Buy_Coin = GetDictString(dicTempDecoInfo, "Deco_Buy_Coin");
                db_Tbl_Base_Deco_Info[idx].Deco_Buy_Cash = GetDictString(dicTempDecoInfo, "Deco_Buy_Cash");
                db_Tbl_Base_Deco_Info[idx].Deco_Buy_Heart = GetDictString(dicTempDecoInfo, "Deco_Buy_Heart");
                db_Tbl_Base_Deco_Info[idx].Deco_Buy_Able = GetDictInt(dicTempDecoInfo, "Deco_Buy_Able");

                db_Tbl_Base_Deco_Info[idx].Deco_Desc_KR = GetDictString(dicTempDecoInfo, "Deco_Desc_KR");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_EN = GetDictString(dicTempDecoInfo, "Deco_Desc_EN");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_VN = GetDictString(dicTempDecoInfo, "Deco_Desc_VN");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_JP = GetDictString(dicTempDecoInfo, "Deco_Desc_JP");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_CH1 = GetDictString(dicTempDecoInfo, "Deco_Desc_CH1");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_CH2 = GetDictString(dicTempDecoInfo, "Deco_Desc_CH2");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_ES = GetDictString(dicTempDecoInfo, "Deco_Desc_ES");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_FR = GetDictString(dicTempDecoInfo, "Deco_Desc_FR");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_RU = GetDictString(dicTempDecoInfo, "Deco_Desc_RU");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_TH = GetDictString(dicTempDecoInfo, "Deco_Desc_TH");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_DE = GetDictString(dicTempDecoInfo, "Deco_Desc_DE");
                db_Tbl_Base_Deco_Info[idx].Deco_Desc_PT = GetDictString(dicTempDecoInfo, "Deco_Desc_PT");

                // Unlike the crop and IP loaders, this one reads no Use_Fatigue or icon column.
                db_Tbl_Base_Deco_Info[idx].Deco_MiniPros_Type = GetDictInt(dicTempDecoInfo, "Deco_MiniPros_Type");
                db_Tbl_Base_Deco_Info[idx].Deco_MiniPros_ID = GetDictString(dicTempDecoInfo, "Deco_MiniPros_ID");
        
            // One increment per row keeps idx in step with the slot just filled; after the loop it
            // equals the array length.
            idx++;
        }
    }

    /// <summary>
    /// Fills db_Tbl_Base_Field_Map_Info from the field map table, one record per row, with no
    /// optional columns.
    /// </summary>
    public void InitBaseFieldMapInfo(object json)
    {
        m_sTableName = "BaseFieldMapInfo";

        Dictionary<string, object> dicBaseFieldInfo = (Dictionary<string, object>)json;
        // One slot per map row; the previous map array is discarded before parsing starts.
        db_Tbl_Base_Field_Map_Info = new Tbl_Base_Field_Map_Info[dicBaseFieldInfo.Count]; // 메모리 할당

        int idx = 0;

        foreach (KeyValuePair<string, object> kv in dicBaseFieldInfo)
        {
            // Each map row must be a Dictionary<string, object> or the cast throws and the load
            // stops at this row.
            Dictionary<string, object> dicTempFieldInfo = (Dictionary<string, object>)kv.Value;

                db_Tbl_Base_Field_Map_Info[idx] = new Tbl_Base_Field_Map_Info();

                // Map_ID identifies the record; the outer dictionary key is ignored.
                db_Tbl_Base_Field_Map_Info[idx].Map_ID = GetDictString(dicTempFieldInfo, "Map_ID");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_KR = GetDictString(dicTempFieldInfo, "Map_Name_KR");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_EN = GetDictString(dicTempFieldInfo, "Map_Name_EN");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_VN = GetDictString(dicTempFieldInfo, "Map_Name_VN");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_JP = GetDictString(dicTempFieldInfo, "Map_Name_JP");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_CH1 = GetDictString(dicTempFieldInfo, "Map_Name_CH1");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_CH2 = GetDictString(dicTempFieldInfo, "Map_Name_CH2");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_ES = GetDictString(dicTempFieldInfo, "Map_Name_ES");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_FR = GetDictString(dicTempFieldInfo, "Map_Name_FR");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_RU = GetDictString(dicTempFieldInfo, "Map_Name_RU");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_TH = GetDictString(dicTempFieldInfo, "Map_Name_TH");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_DE = GetDictString(dicTempFieldInfo, "Map_Name_DE");
                db_Tbl_Base_Field_Map_Info[idx].Map_Name_PT = GetDictString(dicTempFieldInfo, "Map_Name_PT");

                // The appearance level and the X/Y sizes are integers. The unlock prices that
                // follow are strings.
                db_Tbl_Base_Field_Map_Info[idx].Map_Appear_Level = GetDictInt(dicTempFieldInfo, "Map_Appear_Level");
                db_Tbl_Base_Field_Map_Info[idx].Map_X_Size = GetDictInt(dicTempFieldInfo, "Map_X_Size");
                db_Tbl_Base_Field_Map_Info[idx].Map_Y_Size = GetDictInt(dicTempFieldInfo, "Map_Y_Size");
                // Here the record field names differ from the JSON keys: Map_Buy_Field_Unlock_Coin
                // is filled from "Map_Buy_Per_Unlock_Coin", and the Cash field is filled the same
                // way. Search by the key string when tracing where a value comes from.
                db_Tbl_Base_Field_Map_Info[idx].Map_Buy_Field_Unlock_Coin = GetDictString(dicTempFieldInfo, "Map_Buy_Per_Unlock_Coin");
                db_Tbl_Base_Field_Map_Info[idx].Map_Buy_Field_Unlock_Cash = GetDictString(dicTempFieldInfo, "Map_Buy_Per_Unlock_Cash");
                // Map_Buy_Blcok_Unlock_Coin and Map_Buy_Blcok_Unlock_Cash are filled from the keys
                // "Map_Buy_Per_Block_Coin" and "Map_Buy_Per_Block_Cash"; these keys spell Block,
                // while the field names keep Blcok.
                db_Tbl_Base_Field_Map_Info[idx].Map_Buy_Blcok_Unlock_Coin = GetDictString(dicTempFieldInfo, "Map_Buy_Per_Block_Coin");
                db_Tbl_Base_Field_Map_Info[idx].Map_Buy_Blcok_Unlock_Cash = GetDictString(dicTempFieldInfo, "Map_Buy_Per_Block_Cash");

                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_KR = GetDictString(dicTempFieldInfo, "Map_Desc_KR");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_EN = GetDictString(dicTempFieldInfo, "Map_Desc_EN");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_VN = GetDictString(dicTempFieldInfo, "Map_Desc_VN");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_JP = GetDictString(dicTempFieldInfo, "Map_Desc_JP");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_CH1 = GetDictString(dicTempFieldInfo, "Map_Desc_CH1");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_CH2 = GetDictString(dicTempFieldInfo, "Map_Desc_CH2");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_ES = GetDictString(dicTempFieldInfo, "Map_Desc_ES");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_FR = GetDictString(dicTempFieldInfo, "Map_Desc_FR");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_RU = GetDictString(dicTempFieldInfo, "Map_Desc_RU");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_TH = GetDictString(dicTempFieldInfo, "Map_Desc_TH");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_DE = GetDictString(dicTempFieldInfo, "Map_Desc_DE");
                db_Tbl_Base_Field_Map_Info[idx].Map_Desc_PT = GetDictString(dicTempFieldInfo, "Map_Desc_PT");

                // There are three unlock item slots, each an ID string plus an integer count. Here
                // the JSON keys and the field names match exactly, Blcok spelling included.
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item1_ID = GetDictString(dicTempFieldInfo, "Map_Blcok_Unlock_Item1_ID");
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item1_Count = GetDictInt(dicTempFieldInfo, "Map_Blcok_Unlock_Item1_Count");
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item2_ID = GetDictString(dicTempFieldInfo, "Map_Blcok_Unlock_Item2_ID");
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item2_Count = GetDictInt(dicTempFieldInfo, "Map_Blcok_Unlock_Item2_Count");
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item3_ID = GetDictString(dicTempFieldInfo, "Map_Blcok_Unlock_Item3_ID");
                db_Tbl_Base_Field_Map_Info[idx].Map_Blcok_Unlock_Item3_Count = GetDictInt(dicTempFieldInfo, "Map_Blcok_Unlock_Item3_Count");

            // Advances to the next slot once all map columns for this row are set.
            idx++;
        }
    }

    /// <summary>
    /// Fills db_Tbl_Base_IP_Info from the IP table. It is the largest loader and the only one with
    /// three optional columns and a boolean conversion.
    /// </summary>
    public void InitBaseIPInfo(object json)
    {
        m_sTableName = "BaseIPInfo";

        Dictionary<string, object> dicBaseIPInfo = (Dictionary<string, object>)json;
        // Sized to the row count; the earlier IP array is replaced at this point, whether or not
        // the rows that follow parse.
        db_Tbl_Base_IP_Info = new Tbl_Base_IP_Info[dicBaseIPInfo.Count]; // 메모리 할당

        int idx = 0;

        foreach (KeyValuePair<string, object> kv in dicBaseIPInfo)
        {
            Dictionary<string, object> dicTempIPInfo = (Dictionary<string, object>)kv.Value;

                // A fresh record per row, so the optional fields below start from the type's
                // initial values whenever their key is missing.
                db_Tbl_Base_IP_Info[idx] = new Tbl_Base_IP_Info();

                db_Tbl_Base_IP_Info[idx].IP_ID = GetDictString(dicTempIPInfo, "IP_ID");
                db_Tbl_Base_IP_Info[idx].IP_Name_KR = GetDictString(dicTempIPInfo, "IP_Name_KR");
                db_Tbl_Base_IP_Info[idx].IP_Name_EN = GetDictString(dicTempIPInfo, "IP_Name_EN");
                db_Tbl_Base_IP_Info[idx].IP_Name_VN = GetDictString(dicTempIPInfo, "IP_Name_VN");
                db_Tbl_Base_IP_Info[idx].IP_Name_JP = GetDictString(dicTempIPInfo, "IP_Name_JP");
                db_Tbl_Base_IP_Info[idx].IP_Name_CH1 = GetDictString(dicTempIPInfo, "IP_Name_CH1");
                db_Tbl_Base_IP_Info[idx].IP_Name_CH2 = GetDictString(dicTempIPInfo, "IP_Name_CH2");
                db_Tbl_Base_IP_Info[idx].IP_Name_ES = GetDictString(dicTempIPInfo, "IP_Name_ES");
                db_Tbl_Base_IP_Info[idx].IP_Name_FR = GetDictString(dicTempIPInfo, "IP_Name_FR");
                db_Tbl_Base_IP_Info[idx].IP_Name_RU = GetDictString(dicTempIPInfo, "IP_Name_RU");
                db_Tbl_Base_IP_Info[idx].IP_Name_TH = GetDictString(dicTempIPInfo, "IP_Name_TH");
                db_Tbl_Base_IP_Info[idx].IP_Name_DE = GetDictString(dicTempIPInfo, "IP_Name_DE");
                db_Tbl_Base_IP_Info[idx].IP_Name_PT = GetDictString(dicTempIPInfo, "IP_Name_PT");

                // Only IP_Apper_Level and IP_Overlapp_Count are ints in this group. All buy values
                // and the two sell prices are strings, while IP_Sell_Able is an int.
                db_Tbl_Base_IP_Info[idx].IP_Apper_Level = GetDictInt(dicTempIPInfo, "IP_Apper_Level");
                db_Tbl_Base_IP_Info[idx].IP_Overlapp_Count = GetDictInt(dicTempIPInfo, "IP_Overlapp_Count");
                // IP_Buy_Able is read as a string here, whereas the crop, decoration and material
                // tables read their Buy_Able column as an int.
                db_Tbl_Base_IP_Info[idx].IP_Buy_Coin = GetDictString(dicTempIPInfo, "IP_Buy_Coin");
                db_Tbl_Base_IP_Info[idx].IP_Buy_Cash = GetDictString(dicTempIPInfo, "IP_Buy_Cash");
                db_Tbl_Base_IP_Info[idx].IP_Buy_Able = GetDictString(dicTempIPInfo, "IP_Buy_Able");
                // IP_Sell_Coin and IP_Sell_Cash are strings, followed by the int columns
                // IP_Sell_Able and IP_Sell_AddExp.
                db_Tbl_Base_IP_Info[idx].IP_Sell_Coin = GetDictString(dicTempIPInfo, "IP_Sell_Coin");
                db_Tbl_Base_IP_Info[idx].IP_Sell_Cash = GetDictString(dicTempIPInfo, "IP_Sell_Cash");
                db_Tbl_Base_IP_Info[idx].IP_Sell_Able = GetDictInt(dicTempIPInfo, "IP_Sell_Able");
                db_Tbl_Base_IP_Info[idx].IP_Sell_AddExp = GetDictInt(dicTempIPInfo, "IP_Sell_AddExp");

                db_Tbl_Base_IP_Info[idx].IP_Req_Build_Type = GetDictInt(dicTempIPInfo, "IP_Req_Build_Type");
                db_Tbl_Base_IP_Info[idx].IP_Req_Build_ID = GetDictString(dicTempIPInfo, "IP_Req_Build_ID");
                // There are three numbered material requirement slots, No1 to No3, each a type
                // int, an ID string and a count int, read in that order.
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Type_No1 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Type_No1");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_ID_No1 = GetDictString(dicTempIPInfo, "IP_Req_Material_ID_No1");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Count_No1 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Count_No1");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Type_No2 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Type_No2");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_ID_No2 = GetDictString(dicTempIPInfo, "IP_Req_Material_ID_No2");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Count_No2 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Count_No2");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Type_No3 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Type_No3");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_ID_No3 = GetDictString(dicTempIPInfo, "IP_Req_Material_ID_No3");
                db_Tbl_Base_IP_Info[idx].IP_Req_Material_Count_No3 = GetDictInt(dicTempIPInfo, "IP_Req_Material_Count_No3");
                db_Tbl_Base_IP_Info[idx].IP_Req_Time = GetDictString(dicTempIPInfo, "IP_Req_Time");
                db_Tbl_Base_IP_Info[idx].IP_Evolution_Level = GetDictInt(dicTempIPInfo, "IP_Evolution_Level");
                db_Tbl_Base_IP_Info[idx].IP_Reward_Exp = GetDictInt(dicTempIPInfo, "IP_Reward_Exp");

                db_Tbl_Base_IP_Info[idx].IP_Desc_KR = GetDictString(dicTempIPInfo, "IP_Desc_KR");
                db_Tbl_Base_IP_Info[idx].IP_Desc_EN = GetDictString(dicTempIPInfo, "IP_Desc_EN");
                db_Tbl_Base_IP_Info[idx].IP_Desc_VN = GetDictString(dicTempIPInfo, "IP_Desc_VN");
                db_Tbl_Base_IP_Info[idx].IP_Desc_JP = GetDictString(dicTempIPInfo, "IP_Desc_JP");
                db_Tbl_Base_IP_Info[idx].IP_Desc_CH1 = GetDictString(dicTempIPInfo, "IP_Desc_CH1");
                db_Tbl_Base_IP_Info[idx].IP_Desc_CH2 = GetDictString(dicTempIPInfo, "IP_Desc_CH2");
                db_Tbl_Base_IP_Info[idx].IP_Desc_ES = GetDictString(dicTempIPInfo, "IP_Desc_ES");
                db_Tbl_Base_IP_Info[idx].IP_Desc_FR = GetDictString(dicTempIPInfo, "IP_Desc_FR");
                db_Tbl_Base_IP_Info[idx].IP_Desc_RU = GetDictString(dicTempIPInfo, "IP_Desc_RU");
                db_Tbl_Base_IP_Info[idx].IP_Desc_TH = GetDictString(dicTempIPInfo, "IP_Desc_TH");
                db_Tbl_Base_IP_Info[idx].IP_Desc_DE = GetDictString(dicTempIPInfo, "IP_Desc_DE");
                db_Tbl_Base_IP_Info[idx].IP_Desc_PT = GetDictString(dicTempIPInfo, "IP_Desc_PT");

                // Besides the MiniPros pair, IP rows also carry IP_MainProcess_ID as a string.
                db_Tbl_Base_IP_Info[idx].IP_MiniPros_Type = GetDictInt(dicTempIPInfo, "IP_MiniPros_Type");
                db_Tbl_Base_IP_Info[idx].IP_MiniPros_ID = GetDictString(dicTempIPInfo, "IP_MiniPros_ID");
                db_Tbl_Base_IP_Info[idx].IP_MainProcess_ID = GetDictString(dicTempIPInfo, "IP_MainProcess_ID");

                // Use_Fatigue is read unconditionally, as in the crop loader, with the same
                // unprefixed key.
                db_Tbl_Base_IP_Info[idx].Use_Fatigue = GetDictInt(dicTempIPInfo, "Use_Fatigue");


                // IP_Category is optional. Without the key the field keeps the initial value of a
                // new Tbl_Base_IP_Info.
                if(dicTempIPInfo.ContainsKey("IP_Category"))
                {
                    db_Tbl_Base_IP_Info[idx].IP_Category = GetDictInt(dicTempIPInfo, "IP_Category");
                }

                // IP_Icon is optional in the same way as Crop_Icon and MP_Icon.
                if (dicTempIPInfo.ContainsKey("IP_Icon"))
                {
                    db_Tbl_Base_IP_Info[idx].IP_Icon = GetDictString(dicTempIPInfo, "IP_Icon");
                }

                // The boolean is assigned only when the key exists; a row without IP_Hidden_Choice
                // leaves the field at its initial value instead of forcing false.
                if (dicTempIPInfo.ContainsKey("IP_Hidden_Choice"))
                {
                    // The string comparison is exact and case-sensitive, so only "True" or "1"
                    // gives true. For example, "true", "TRUE", "0" or "yes" all fall through to
                    // false. GetDictString is called twice for the same key.
                    if (GetDictString(dicTempIPInfo, "IP_Hidden_Choice") == "True" || GetDictString(dicTempIPInfo, "IP_Hidden_Choice") == "1")
                    {
                        db_Tbl_Base_IP_Info[idx].IP_Hidden_Choice = true;
                    }
                    else
                    {
                        // Any present value other than the two accepted strings is treated as
                        // false.
                        db_Tbl_Base_IP_Info[idx].IP_Hidden_Choice = false;
                    }
                }
            // Runs once per row, after the optional fields, so the next row writes into the next
            // slot.
            idx++;
        }
    }

    /// <summary>
    /// Fills db_Tbl_Base_Material_Info from the material table; MP_Icon is its only optional
    /// column.
    /// </summary>
    public void InitBaseMaterialInfo(object json)
    {
        m_sTableName = "BaseMaterialInfo";

        Dictionary<string, object> dicBaseItemInfo = (Dictionary<string, object>)json;
        // The material array is rebuilt from scratch with one slot per row, replacing any earlier
        // contents.
        db_Tbl_Base_Material_Info = new Tbl_Base_Material_Info[dicBaseItemInfo.Count]; // 메모리 할당

        int idx = 0;

        foreach (KeyValuePair<string, object> kv in dicBaseItemInfo)
        {
            // Rows are named dicTempItemInfo here but hold material columns with the MP_ prefix.
            Dictionary<string, object> dicTempItemInfo = (Dictionary<string, object>)kv.Value;

                db_Tbl_Base_Material_Info[idx] = new Tbl_Base_Material_Info();

                // MP_Type is read before MP_ID. Each assignment is independent, so the order of
                // these lines does not affect the result.
                db_Tbl_Base_Material_Info[idx].MP_Type = GetDictInt(dicTempItemInfo, "MP_Type");
                db_Tbl_Base_Material_Info[idx].MP_ID = GetDictString(dicTempItemInfo, "MP_ID");
                db_Tbl_Base_Material_Info[idx].MP_Name_KR = GetDictString(dicTempItemInfo, "MP_Name_KR");
                db_Tbl_Base_Material_Info[idx].MP_Name_EN = GetDictString(dicTempItemInfo, "MP_Name_EN");
                db_Tbl_Base_Material_Info[idx].MP_Name_VN = GetDictString(dicTempItemInfo, "MP_Name_VN");
                db_Tbl_Base_Material_Info[idx].MP_Name_JP = GetDictString(dicTempItemInfo, "MP_Name_JP");
                db_Tbl_Base_Material_Info[idx].MP_Name_CH1 = GetDictString(dicTempItemInfo, "MP_Name_CH1");
                db_Tbl_Base_Material_Info[idx].MP_Name_CH2 = GetDictString(dicTempItemInfo, "MP_Name_CH2");
                db_Tbl_Base_Material_Info[idx].MP_Name_ES = GetDictString(dicTempItemInfo, "MP_Name_ES");
                db_Tbl_Base_Material_Info[idx].MP_Name_FR = GetDictString(dicTempItemInfo, "MP_Name_FR");
                db_Tbl_Base_Material_Info[idx].MP_Name_RU = GetDictString(dicTempItemInfo, "MP_Name_RU");
                db_Tbl_Base_Material_Info[idx].MP_Name_TH = GetDictString(dicTempItemInfo, "MP_Name_TH");
                db_Tbl_Base_Material_Info[idx].MP_Name_DE = GetDictString(dicTempItemInfo, "MP_Name_DE");
                db_Tbl_Base_Material_Info[idx].MP_Name_PT = GetDictString(dicTempItemInfo, "MP_Name_PT");
                // MP_Category sits right after the name block here, whereas the decoration loader
                // reads its category after the names as well but before the level column.
                db_Tbl_Base_Material_Info[idx].MP_Category = GetDictInt(dicTempItemInfo, "MP_Category");

                db_Tbl_Base_Material_Info[idx].MP_Apper_Level = GetDictInt(dicTempItemInfo, "MP_Apper_Level");
                db_Tbl_Base_Material_Info[idx].MP_Overlapp_Count = GetDictInt(dicTempItemInfo, "MP_Overlapp_Count");
                // MP_Use_Type is an int, but MP_Use_Time, like the buy prices that follow, is a
                // string.
                db_Tbl_Base_Material_Info[idx].MP_Use_Type = GetDictInt(dicTempItemInfo, "MP_Use_Type");
                db_Tbl_Base_Material_Info[idx].MP_Use_Time = GetDictString(dicTempItemInfo, "MP_Use_Time");
                db_Tbl_Base_Material_Info[idx].MP_Buy_Coin = GetDictString(dicTempItemInfo, "MP_Buy_Coin");
                db_Tbl_Base_Material_Info[idx].MP_Buy_Cash = GetDictString(dicTempItemInfo, "MP_Buy_Cash");
                db_Tbl_Base_Material_Info[idx].MP_Buy_Heart = GetDictString(dicTempItemInfo, "MP_Buy_Heart");
                db_Tbl_Base_Material_Info[idx].MP_Buy_Able = GetDictInt(dicTempItemInfo, "MP_Buy_Able");
                // The sell prices are strings, while MP_Sell_Able, MP_Sell_AddExp and the build
                // and function type columns are ints paired with string IDs.
                db_Tbl_Base_Material_Info[idx].MP_Sell_Coin = GetDictString(dicTempItemInfo, "MP_Sell_Coin");
                db_Tbl_Base_Material_Info[idx].MP_Sell_Cash = GetDictString(dicTempItemInfo, "MP_Sell_Cash");
                db_Tbl_Base_Material_Info[idx].MP_Sell_Able = GetDictInt(dicTempItemInfo, "MP_Sell_Able");
                db_Tbl_Base_Material_Info[idx].MP_Sell_AddExp = GetDictInt(dicTempItemInfo, "MP_Sell_AddExp");
                db_Tbl_Base_Material_Info[idx].MP_Req_Build_Type = GetDictInt(dicTempItemInfo, "MP_Req_Build_Type");
                db_Tbl_Base_Material_Info[idx].MP_Req_Build_ID = GetDictString(dicTempItemInfo, "MP_Req_Build_ID");
                db_Tbl_Base_Material_Info[idx].MP_Function_Type = GetDictInt(dicTempItemInfo, "MP_Function_Type");
                db_Tbl_Base_Material_Info[idx].MP_Function_ID = GetDictString(dicTempItemInfo, "MP_Function_ID");

                db_Tbl_Base_Material_Info[idx].MP_Desc_KR = GetDictString(dicTempItemInfo, "MP_Desc_KR");
                db_Tbl_Base_Material_Info[idx].MP_Desc_EN = GetDictString(dicTempItemInfo, "MP_Desc_EN");
                db_Tbl_Base_Material_Info[idx].MP_Desc_VN = GetDictString(dicTempItemInfo, "MP_Desc_VN");
                db_Tbl_Base_Material_Info[idx].MP_Desc_JP = GetDictString(dicTempItemInfo, "MP_Desc_JP");
                db_Tbl_Base_Material_Info[idx].MP_Desc_CH1 = GetDictString(dicTempItemInfo, "MP_Desc_CH1");
                db_Tbl_Base_Material_Info[idx].MP_Desc_CH2 = GetDictString(dicTempItemInfo, "MP_Desc_CH2");
                db_Tbl_Base_Material_Info[idx].MP_Desc_ES = GetDictString(dicTempItemInfo, "MP_Desc_ES");
                db_Tbl_Base_Material_Info[idx].MP_Desc_FR = GetDictString(dicTempItemInfo, "MP_Desc_FR");
                db_Tbl_Base_Material_Info[idx].MP_Desc_RU = GetDictString(dicTempItemInfo, "MP_Desc_RU");
                db_Tbl_Base_Material_Info[idx].MP_Desc_TH = GetDictString(dicTempItemInfo, "MP_Desc_TH");
                db_Tbl_Base_Material_Info[idx].MP_Desc_DE = GetDictString(dicTempItemInfo, "MP_Desc_DE");
                db_Tbl_Base_Material_Info[idx].MP_Desc_PT = GetDictString(dicTempItemInfo, "MP_Desc_PT");
                db_Tbl_Base_Material_Info[idx].MP_MiniPros_Type = GetDictInt(dicTempItemInfo, "MP_MiniPros_Type");
                db_Tbl_Base_Material_Info[idx].MP_MiniPros_ID = GetDictString(dicTempItemInfo, "MP_MiniPros_ID");

                // MP_Icon is assigned only when present; other material rows keep the record's
                // initial icon value.
                if (dicTempItemInfo.ContainsKey("MP_Icon"))
                {
                    db_Tbl_Base_Material_Info[idx].MP_Icon = GetDictString(dicTempItemInfo, "MP_Icon");
                }

            // After the last row, idx equals the row count and every slot of
            // db_Tbl_Base_Material_Info holds a record.
            idx++;
        }
    }
}
