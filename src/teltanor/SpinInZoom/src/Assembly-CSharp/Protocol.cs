/*
 * Serializable data classes hold a player's account and save data, and rows of static game tables
 * for achievements, adventures, maps, buildings, crops, decorations and disasters. Many numeric
 * and ID columns are stored as strings. Text that varies by language is kept as one field per
 * language suffix, and the GetLang methods pick one of these fields by comparing
 * DataManager.Instance.LanguageType against fixed codes, returning the English field for any code
 * they do not list. UserData can also turn itself into a name-to-value dictionary by reflection.
 * The classes share no state with each other; their only outside dependency is the DataManager
 * singleton, which each GetLang call reads and which must be non-null by then, or the first
 * comparison throws.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// [Serializable] opts the class into the runtime binary formatter, which writes every instance
/// field, public or not. XmlSerializer ignores this attribute and works from public fields and a
/// public parameterless constructor, which this class has by default.
/// </summary>
[Serializable()]
public class UserData
{
    /// <summary>
    /// Builds a new dictionary on every call, keyed by field name, from the public instance fields
    /// of the object's runtime type. Properties, static fields and non-public fields are left out.
    /// Neither GetFields nor Dictionary promises an order, so callers should look values up by name
    /// rather than by position.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> ToDictionary()
    {
        System.Collections.Generic.Dictionary<string, object> dicResult = new System.Collections.Generic.Dictionary<string, object>();

        // GetType() is used rather than typeof(UserData), so the field set follows the actual
        // object; a subclass's public fields would be included as well.
        System.Type thisType = this.GetType();
        System.Reflection.FieldInfo[] fields = thisType.GetFields(System.Reflection.BindingFlags.Public |
                                                                    System.Reflection.BindingFlags.Instance);
        // Value-type fields come out boxed and strings come out as they are. On a fresh instance,
        // "Type" maps to boxed 0 and "ID" maps to an empty string.
        foreach (System.Reflection.FieldInfo field in fields)
        {
            // Add throws ArgumentException on a repeated key, where the indexer would overwrite
            // it, so any duplicate field name ends the loop with an exception.
            dicResult.Add(field.Name, field.GetValue(this));
        }

        return dicResult;
    }

    /// <summary>
    /// Every string field here starts as an empty string and every number as zero, so a fresh
    /// instance passed to ToDictionary or a serializer contains no nulls.
    /// </summary>
    public string _id = string.Empty;
    public string ID = string.Empty;
    public string PW = string.Empty;
    public string NickName = string.Empty;
    public string Referee = string.Empty;
    public string Name = string.Empty;
    public string Email = string.Empty;
    public string Phone = string.Empty;
    public string Address = string.Empty;
    public string Address2 = string.Empty;
    public string ID_Google = string.Empty;
    public string ID_FaceBook = string.Empty;
    /// <summary>
    /// The Json_ fields carry serialized text for per-user tables as plain strings. This class
    /// neither parses nor checks them, so their format is fixed wherever they are written and read.
    /// </summary>
    public string Json_Tbl_User_Produce_Info = string.Empty;
    public string Json_Tbl_User_Inven_Build_Info = string.Empty;
    public string Json_Tbl_User_Inven_Deco_Info = string.Empty;
    public string Json_Tbl_User_Inven_Map_Info = string.Empty;
    public string Json_Tbl_User_Inven_MiniPros_Info = string.Empty;
    public string Json_Tbl_User_Inven_Warehouse_Info = string.Empty;
    public string Json_Tbl_User_Adv_Info = string.Empty;
    public string Json_Tbl_User_Etc_Info = string.Empty;
    public string Json_TblUser_Info = string.Empty;
    public string Json_Tbl_User_SellShop_Info = string.Empty;
    public string Json_Tbl_User_Trade_Market_Info = string.Empty;
    public string Json_Tbl_User_Basket_Info = string.Empty;
    public string Json_Tbl_User_Address_Info = string.Empty;
    public string Json_Tbl_User_Advertisement_Info = string.Empty;
    public string Json_Tbl_User_Oder_Info = string.Empty;
    public string Json_Tbl_User_Delivery_Info = string.Empty;

    /// <summary>
    /// These three strings are opaque to the class and are copied out by ToDictionary like any
    /// other public field.
    /// </summary>
    public string registrationId = string.Empty;
    public string Session = string.Empty;
    public string ProcessDisplay = string.Empty;

    /// <summary>
    /// Plain ints with no range checks: any value, including negatives, can be stored and will be
    /// serialized unchanged. The zip codes are ints here but strings in Tbl_Account_Info, so moving
    /// values between the two classes needs a conversion.
    /// </summary>
    public int Type = 0;
    public int State = 0;
    public int ZipCode1 = 0;
    public int ZipCode2 = 0;

    /// <summary>
    /// Ten int switches in five _m/_w pairs, each starting at 0.
    /// </summary>
    public int nSwitch_miniPros_farmer_m = 0;
    public int nSwitch_miniPros_farmer_w = 0;
    public int nSwitch_miniPros_enginer_m = 0;
    public int nSwitch_miniPros_enginer_w = 0;
    public int nSwitch_miniPros_dealer_m = 0;
    public int nSwitch_miniPros_dealer_w = 0;
    public int nSwitch_miniPros_citizen_m = 0;
    public int nSwitch_miniPros_citizen_w = 0;
    public int nSwitch_miniPros_quester_m = 0;
    public int nSwitch_miniPros_quester_w = 0;

    public int nSwitch_tutorial = 0;
    /// <summary>
    /// The two buff switches are long rather than int, so they can hold values outside the int
    /// range; cast with care when comparing them with the int switches.
    /// </summary>
    public long nSwitch_BuffA = 0;
    public long nSwitch_BuffB = 0;
}


/// <summary>
/// Unlike the other classes, these fields have no initializers. A new instance therefore has name
/// set to null and each int set to 0, and code that reads name must allow for null.
/// </summary>
[Serializable()]
public class UserInfo
{
    public string name;
    public int lev;
    public int exp;
    public int meet;
    public int money;
    public int mushroom;
}


/// <summary>
/// Account record whose balances Exp, Coin, Cash and Heart are strings, while Level,
/// Tutorial_State, Fatigue and the Garsalio counters are ints. Callers must parse the string
/// balances before doing arithmetic on them and format them back to text afterwards.
/// </summary>
[Serializable()]
public class Tbl_Account_Info
{
    /// <summary>
    /// Buff entry holding an id plus start and duration as longs. The class computes nothing
    /// itself, so the unit of both numbers and any end-time arithmetic, such as start + duration,
    /// are left to the code that uses it.
    /// </summary>
    public class BuffInfo
    {
        public string id;
        public long start;
        public long duration;
    }

    public string _id = string.Empty;
    public string ID = string.Empty;
    public string PW = string.Empty;
    public string User_ID = string.Empty;
    public string NickName = string.Empty;
    public string Referee = string.Empty;
    /// <summary>
    /// The balances default to the text "0" rather than empty, so a fresh record parses to zero
    /// instead of failing; int.Parse of an empty string throws FormatException.
    /// </summary>
    public string Exp = "0";
    public string Coin = "0";
    public string Cash = "0";
    public string Heart = "0";
    public string Char_ID = string.Empty;
    public string Last_LoginDate = string.Empty;
    public string Last_LogoutDate = string.Empty;
    public string Name = string.Empty;
    public string Email = string.Empty;
    public string Phone = string.Empty;
    /// <summary>
    /// The zip codes default to empty strings, not "0", so parsing them on a fresh record needs
    /// TryParse or an emptiness check.
    /// </summary>
    public string ZipCode1 = string.Empty;
    public string ZipCode2 = string.Empty;
    public string Address = string.Empty;
    public string Address2 = string.Empty;
    public string Session = string.Empty;

    public string registrationId = string.Empty;
    public string ProcessDisplay = string.Empty;

    public int Level = 0;
    public int Tutorial_State = 0;
    public int Fatigue = 0;
    /// <summary>
    /// FatigueRegenTime is a long, while the Fatigue count beside it is an int.
    /// </summary>
    public long FatigueRegenTime = 0;
    public int GarsalioFree = 0;
    public int GarsalioBox = 0;
    public int GarsalioDisaster = 0;
    /// <summary>
    /// BellTowerPosition, GarsalioDate and Map_Open_Index are free-form strings; the class attaches
    /// no structure to them.
    /// </summary>
    public string BellTowerPosition = string.Empty;
    public string GarsalioDate = string.Empty;
    public int Map_Level_Open = 0;
    public string Map_Open_Index = string.Empty;
    public int WareHouse_Ext_Count = 0;

    /// <summary>
    /// BuffInfos starts as an empty list, so Add and foreach work on a fresh instance without a
    /// null check. A deserializer may still replace it with whatever the source data holds.
    /// </summary>
    public List<BuffInfo> BuffInfos = new List<BuffInfo>();
}


/// <summary>
/// Static achievement row with twelve name fields and twelve description fields, one for each
/// language suffix. Only GetLangName and GetLangDesc choose among them.
/// </summary>
[Serializable()]
public class Tbl_Base_Achieve_Info
{
    public int Achieve_Type = 0;
    public string Achieve_ID = string.Empty;
    public string Achieve_Name_KR = string.Empty;  //KR
    public string Achieve_Name_EN = string.Empty;  //EN
    public string Achieve_Name_VN = string.Empty;  //VN
    public string Achieve_Name_JP = string.Empty;  //JP
    public string Achieve_Name_CH1 = string.Empty;  //CH
    public string Achieve_Name_CH2 = string.Empty;  //CH
    public string Achieve_Name_ES = string.Empty;  //ES
    public string Achieve_Name_FR = string.Empty;  //FR
    public string Achieve_Name_RU = string.Empty;  //RU
    public string Achieve_Name_TH = string.Empty;  //TH
    public string Achieve_Name_DE = string.Empty;  //DE
    public string Achieve_Name_PT = string.Empty;  //PT
    public string Trigger_ID = string.Empty;
    public string Produce_ID = string.Empty;
    public string Achieve_Desc_KR = string.Empty;  //KR
    public string Achieve_Desc_EN = string.Empty;  //EN
    public string Achieve_Desc_VN = string.Empty;  //VN
    public string Achieve_Desc_JP = string.Empty;  //JP
    public string Achieve_Desc_CH1 = string.Empty;  //CH
    public string Achieve_Desc_CH2 = string.Empty;  //CH
    public string Achieve_Desc_ES = string.Empty;  //ES
    public string Achieve_Desc_FR = string.Empty;  //FR
    public string Achieve_Desc_RU = string.Empty;  //RU
    public string Achieve_Desc_TH = string.Empty;  //TH
    public string Achieve_Desc_DE = string.Empty;  //DE
    public string Achieve_Desc_PT = string.Empty;  //PT

    // 현재 언어에 대한 이름을 반환한다.
    public string GetLangName()
    {
        // Compares LanguageType with 1, then 3 through 12 in turn, and returns the first match: 1
        // gives _KR, 3 _VN, 4 _JP, 5 _CH1, 6 _CH2, 7 _ES, 8 _FR, 9 _RU, 10 _TH, 11 _DE and 12 _PT.
        // Code 2 is never tested, so it, like 0, any negative value or anything above 12, reaches
        // the English return at the end.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Achieve_Name_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Achieve_Name_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Achieve_Name_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Achieve_Name_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Achieve_Name_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Achieve_Name_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Achieve_Name_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Achieve_Name_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Achieve_Name_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Achieve_Name_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Achieve_Name_PT;
        }

        // Reached for code 2 and for every value not listed above. No branch checks whether the
        // chosen field has text, so an untranslated row returns an empty string rather than
        // falling back to English.
        return Achieve_Name_EN;
    }

    // 현재 언어에 대한 설명을 반환한다.
    public string GetLangDesc()
    {
        // Uses the same code table as GetLangName, so for a given LanguageType the name and the
        // description are in the same language. For example, 8 fails the checks for 1 and for 3
        // through 7, then returns Achieve_Desc_FR.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Achieve_Desc_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Achieve_Desc_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Achieve_Desc_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Achieve_Desc_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Achieve_Desc_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Achieve_Desc_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Achieve_Desc_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Achieve_Desc_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Achieve_Desc_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Achieve_Desc_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Achieve_Desc_PT;
        }

        // English default for code 2 and all unlisted codes. As with the name, an empty string is
        // returned as it is.
        return Achieve_Desc_EN;
    }
}


/// <summary>
/// Adventure row: per-language title and dialogue fields, int time and cost columns, and string
/// IDs. Adv_Before_ID and Adv_Next_ID default to "0" rather than empty, so a parse on a fresh row
/// yields zero.
/// </summary>
[Serializable()]
public class Tbl_Base_Adv_Info
{
    public string Adv_ID = "long";
    public string Adv_Title_KR = string.Empty;  //KR
    public string Adv_Title_EN = string.Empty;  //EN
    public string Adv_Title_VN = string.Empty;  //VN
    public string Adv_Title_JP = string.Empty;  //JP
    public string Adv_Title_CH1 = string.Empty;  //CH
    public string Adv_Title_CH2 = string.Empty;  //CH
    public string Adv_Title_ES = string.Empty;  //ES
    public string Adv_Title_FR = string.Empty;  //FR
    public string Adv_Title_RU = string.Empty;  //RU
    public string Adv_Title_TH = string.Empty;  //TH
    public string Adv_Title_DE = string.Empty;  //DE
    public string Adv_Title_PT = string.Empty;  //PT
    /// <summary>
    /// These five columns are ints, so they can be used without parsing, unlike the string IDs
    /// around them.
    /// </summary>
    public int Adv_Req_Time = 0;
    public int Adv_Nec_Coin = 0;
    public int Adv_Nec_Exp = 0;
    public int Adv_Repeat = 0;
    public int Adv_Cooltime = 0;
    public string Adv_TriggerID = "long";
    public string Adv_Produce_ID = "long";
    public string Adv_Dial_KR = string.Empty;  //KR
    public string Adv_Dial_EN = string.Empty;  //EN
    public string Adv_Dial_VN = string.Empty;  //VN
    public string Adv_Dial_JP = string.Empty;  //JP
    public string Adv_Dial_CH1 = string.Empty;  //CH
    public string Adv_Dial_CH2 = string.Empty;  //CH
    public string Adv_Dial_ES = string.Empty;  //ES
    public string Adv_Dial_FR = string.Empty;  //FR
    public string Adv_Dial_RU = string.Empty;  //RU
    public string Adv_Dial_TH = string.Empty;  //TH
    public string Adv_Dial_DE = string.Empty;  //DE
    public string Adv_Dial_PT = string.Empty;  //PT
    public string Adv_Before_ID = "0";
    public string Adv_Next_ID = "0";

    // 현재 언어에 대한 타이틀을 반환한다.
    public string GetLangTitle()
    {
        // Same code table as the achievement getters, giving _KR for 1 and the _VN through _PT
        // fields for 3 through 12. For example, 10 passes over the checks for 1 and for 3 through
        // 9 and returns Adv_Title_TH.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Adv_Title_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Adv_Title_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Adv_Title_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Adv_Title_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Adv_Title_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Adv_Title_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Adv_Title_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Adv_Title_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Adv_Title_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Adv_Title_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Adv_Title_PT;
        }

        // Any code other than 1 or 3 through 12 gets the English title, even when that field is
        // empty.
        return Adv_Title_EN;
    }

    // 현재 언어에 대한 대사를 반환한다.
    public string GetLangDial()
    {
        // Dialogue is picked with the same table as the title, so for one LanguageType value the
        // title and the dialogue are in the same language. For example, 6 returns Adv_Dial_CH2,
        // while 5 returns Adv_Dial_CH1.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Adv_Dial_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Adv_Dial_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Adv_Dial_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Adv_Dial_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Adv_Dial_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Adv_Dial_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Adv_Dial_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Adv_Dial_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Adv_Dial_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Adv_Dial_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Adv_Dial_PT;
        }

        // English dialogue is the fallback for code 2 and for every unlisted value.
        return Adv_Dial_EN;
    }
}


/// <summary>
/// Adventure map row with no per-language fields. Map_Name and Map_Desc are single strings that
/// read the same whatever LanguageType is, and the class has no getter methods.
/// </summary>
[Serializable()]
public class Tbl_Base_Adv_Map_Info
{
    public string Map_ID = "long";
    public string Map_Name = string.Empty;
    /// <summary>
    /// Map_Search_Time and Map_Rate_ID are strings, so time or rate arithmetic needs parsing first.
    /// Map_Complete_Reward_Exp is already an int.
    /// </summary>
    public string Map_Search_Time = "long";
    public string Map_Rate_ID = "long";
    public int Map_Complete_Reward_Exp = 0;
    public string Map_Desc = string.Empty;
}


/// <summary>
/// Building row with twelve name and twelve description fields plus prices, sizes, limits and IDs.
/// Prices, IDs and Build_Req_Time are strings, while the type, level, size and count columns are
/// ints.
/// </summary>
[Serializable()]
public class Tbl_Base_Build_Info
{
    public string Build_ID = "long";
    public string Build_Name_KR = string.Empty;  //KR
    public string Build_Name_EN = string.Empty;  //EN
    public string Build_Name_VN = string.Empty;  //VN
    public string Build_Name_JP = string.Empty;  //JP
    public string Build_Name_CH1 = string.Empty;  //CH
    public string Build_Name_CH2 = string.Empty;  //CH
    public string Build_Name_ES = string.Empty;  //ES
    public string Build_Name_FR = string.Empty;  //FR
    public string Build_Name_RU = string.Empty;  //RU
    public string Build_Name_TH = string.Empty;  //TH
    public string Build_Name_DE = string.Empty;  //DE
    public string Build_Name_PT = string.Empty;  //PT
    public int Build_Type = 0;
    public int Build_Apper_Level = 0;
    public string Build_Buy_Coin = "long";
    public string Build_Buy_Cash = "long";
    public string Build_Sell_Coin = "long";
    public string Build_Sell_Cash = "long";
    public int Build_Move_Able = 0;
    /// <summary>
    /// The two size ints and the two max counts carry no checks, so zero or negative values from
    /// the data are kept as they are.
    /// </summary>
    public int Build_X_Size = 0;
    public int Build_Y_Size = 0;
    public int Build_Max_Install_Count = 0;
    public int Build_Max_Produce_Count = 0;
    public string Build_Req_Material_ID = "long";
    public int Build_Req_Material_Type = 0;
    public string Build_Function_ID = "long";
    public int Build_Function_Type = 0;
    public string Build_Req_Time = "long";
    public int Build_Evolution_Level = 0;
    public string Build_Desc_KR = string.Empty;  //KR
    public string Build_Desc_EN = string.Empty;  //EN
    public string Build_Desc_VN = string.Empty;  //VN
    public string Build_Desc_JP = string.Empty;  //JP
    public string Build_Desc_CH1 = string.Empty;  //CH
    public string Build_Desc_CH2 = string.Empty;  //CH
    public string Build_Desc_ES = string.Empty;  //ES
    public string Build_Desc_FR = string.Empty;  //FR
    public string Build_Desc_RU = string.Empty;  //RU
    public string Build_Desc_TH = string.Empty;  //TH
    public string Build_Desc_DE = string.Empty;  //DE
    public string Build_Desc_PT = string.Empty;  //PT
    public int Build_Buy_Count = 0;
    public string Build_MiniPros_ID = "long";
    public int Build_MiniPros_Type = 0;
    public string Build_Dial_ID = "long";
    public int Use_Fatigue = 0;

    // 현재 언어에 대한 이름을 반환한다.
    public string GetLangName()
    {
        // Picks the building name with the shared code table. For example, 5 returns
        // Build_Name_CH1, 6 returns Build_Name_CH2, and 2 or 13 returns Build_Name_EN.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Build_Name_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Build_Name_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Build_Name_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Build_Name_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Build_Name_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Build_Name_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Build_Name_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Build_Name_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Build_Name_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Build_Name_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Build_Name_PT;
        }

        // Fallback for all codes the checks above do not match.
        return Build_Name_EN;
    }

    // 현재 언어에 대한 설명을 반환한다.
    public string GetLangDesc()
    {
        // Mirrors GetLangName for descriptions, so a name and a description fetched under the same
        // LanguageType always come from the same suffix.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Build_Desc_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Build_Desc_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Build_Desc_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Build_Desc_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Build_Desc_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Build_Desc_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Build_Desc_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Build_Desc_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Build_Desc_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Build_Desc_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Build_Desc_PT;
        }

        // English description for code 2 and all unlisted codes; an empty field is returned as it
        // is.
        return Build_Desc_EN;
    }
}


/// <summary>
/// Crop row in which the buy prices are ints but the sell prices and Crop_Sell_Able are strings.
/// Code that compares buying with selling values must parse one side first.
/// </summary>
[Serializable()]
public class Tbl_Base_Crop_Info
{
    public string Crop_ID = "long";
    public string Crop_Name_KR = string.Empty;  //KR
    public string Crop_Name_EN = string.Empty;  //EN
    public string Crop_Name_VN = string.Empty;  //VN
    public string Crop_Name_JP = string.Empty;  //JP
    public string Crop_Name_CH1 = string.Empty;  //CH
    public string Crop_Name_CH2 = string.Empty;  //CH
    public string Crop_Name_ES = string.Empty;  //ES
    public string Crop_Name_FR = string.Empty;  //FR
    public string Crop_Name_RU = string.Empty;  //RU
    public string Crop_Name_TH = string.Empty;  //TH
    public string Crop_Name_DE = string.Empty;  //DE
    public string Crop_Name_PT = string.Empty;  //PT
    public int Crop_Apper_Level = 0;
    public int Crop_Overlapp_Count = 0;
    public int Crop_Buy_Coin = 0;
    public int Crop_Buy_Cash = 0;
    public int Crop_Buy_Able = 0;
    public string Crop_Sell_Coin = "long";
    public string Crop_Sell_Cash = "long";
    public string Crop_Sell_Able = "long";
    public int Crop_Sell_AddExp = 0;
    public string Crop_Req_Material_ID = "long";
    public int Crop_Req_Material_Type = 0;
    public int Crop_Req_Material_Count = 0;
    public string Crop_Req_Build_ID = "long";
    public int Crop_Req_Build_Type = 0;
    /// <summary>
    /// Crop_Req_Time is text, like Build_Req_Time, while Crop_Reward_Exp and Crop_Sell_AddExp are
    /// ints.
    /// </summary>
    public string Crop_Req_Time = "long";
    public int Crop_Evolution_Level = 0;
    public int Crop_Reward_Exp = 0;
    public string Crop_Desc_KR = string.Empty;  //KR
    public string Crop_Desc_EN = string.Empty;  //EN
    public string Crop_Desc_VN = string.Empty;  //VN
    public string Crop_Desc_JP = string.Empty;  //JP
    public string Crop_Desc_CH1 = string.Empty;  //CH
    public string Crop_Desc_CH2 = string.Empty;  //CH
    public string Crop_Desc_ES = string.Empty;  //ES
    public string Crop_Desc_FR = string.Empty;  //FR
    public string Crop_Desc_RU = string.Empty;  //RU
    public string Crop_Desc_TH = string.Empty;  //TH
    public string Crop_Desc_DE = string.Empty;  //DE
    public string Crop_Desc_PT = string.Empty;  //PT
    public string Crop_MiniPros_ID = "long";
    public int Crop_MiniPros_Type = 0;
    public int Use_Fatigue = 0;
    /// <summary>
    /// Crop_Icon is the only icon field among these table rows and is a single string, not one per
    /// language.
    /// </summary>
    public string Crop_Icon = string.Empty;

    // 현재 언어에 대한 이름을 반환한다.
    public string GetLangName()
    {
        // Shared code table: 1 selects Crop_Name_KR and 3 through 12 select VN, JP, CH1, CH2, ES,
        // FR, RU, TH, DE and PT in that order. For example, 11 returns Crop_Name_DE.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Crop_Name_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Crop_Name_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Crop_Name_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Crop_Name_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Crop_Name_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Crop_Name_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Crop_Name_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Crop_Name_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Crop_Name_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Crop_Name_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Crop_Name_PT;
        }

        // Any other code, 2 included, returns the English name.
        return Crop_Name_EN;
    }

    // 현재 언어에 대한 설명을 반환한다.
    public string GetLangDesc()
    {
        // Same selection as the crop name, so the name and description use matching suffixes for
        // one LanguageType value.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Crop_Desc_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Crop_Desc_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Crop_Desc_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Crop_Desc_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Crop_Desc_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Crop_Desc_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Crop_Desc_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Crop_Desc_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Crop_Desc_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Crop_Desc_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Crop_Desc_PT;
        }

        // English description is the fallback for every code not matched above.
        return Crop_Desc_EN;
    }
}


/// <summary>
/// Decoration row whose ID, three buy prices and Deco_MiniPros_ID default to "0" instead of empty
/// strings, so numeric parsing of a fresh row succeeds. The size, category and flag columns are
/// ints.
/// </summary>
[Serializable()]
public class Tbl_Base_Deco_Info
{
    public string Deco_ID = "0";
    public string Deco_Name_KR = string.Empty;  //KR
    public string Deco_Name_EN = string.Empty;  //EN
    public string Deco_Name_VN = string.Empty;  //VN
    public string Deco_Name_JP = string.Empty;  //JP
    public string Deco_Name_CH1 = string.Empty;  //CH
    public string Deco_Name_CH2 = string.Empty;  //CH
    public string Deco_Name_ES = string.Empty;  //ES
    public string Deco_Name_FR = string.Empty;  //FR
    public string Deco_Name_RU = string.Empty;  //RU
    public string Deco_Name_TH = string.Empty;  //TH
    public string Deco_Name_DE = string.Empty;  //DE
    public string Deco_Name_PT = string.Empty;  //PT
    public int Deco_Category = 0;
    public int Deco_Apper_Level = 0;
    public string Deco_Buy_Coin = "0";
    public string Deco_Buy_Cash = "0";
    public string Deco_Buy_Heart = "0";
    public int Deco_Move_Able = 0;
    public int Deco_X_Size = 0;
    public int Deco_Y_Size = 0;
    public int Deco_Buy_Able = 0;
    public string Deco_Desc_KR = string.Empty;  //KR
    public string Deco_Desc_EN = string.Empty;  //EN
    public string Deco_Desc_VN = string.Empty;  //VN
    public string Deco_Desc_JP = string.Empty;  //JP
    public string Deco_Desc_CH1 = string.Empty;  //CH
    public string Deco_Desc_CH2 = string.Empty;  //CH
    public string Deco_Desc_ES = string.Empty;  //ES
    public string Deco_Desc_FR = string.Empty;  //FR
    public string Deco_Desc_RU = string.Empty;  //RU
    public string Deco_Desc_TH = string.Empty;  //TH
    public string Deco_Desc_DE = string.Empty;  //DE
    public string Deco_Desc_PT = string.Empty;  //PT
    public string Deco_MiniPros_ID = "0";
    public int Deco_MiniPros_Type = 0;

    // 현재 언어에 대한 이름을 반환한다.
    public string GetLangName()
    {
        // Shared code table; for example, 12 runs through every check down to the last and returns
        // Deco_Name_PT, while 1 returns Deco_Name_KR at the first check.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Deco_Name_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Deco_Name_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Deco_Name_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Deco_Name_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Deco_Name_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Deco_Name_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Deco_Name_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Deco_Name_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Deco_Name_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Deco_Name_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Deco_Name_PT;
        }

        // Fallback for code 2 and for any value outside 1 and 3 through 12.
        return Deco_Name_EN;
    }

    // 현재 언어에 대한 설명을 반환한다.
    public string GetLangDesc()
    {
        // Picks the decoration description with the same table as the name, returning the field as
        // stored.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Deco_Desc_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Deco_Desc_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Deco_Desc_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Deco_Desc_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Deco_Desc_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Deco_Desc_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Deco_Desc_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Deco_Desc_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Deco_Desc_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Deco_Desc_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Deco_Desc_PT;
        }

        // English description default, returned even if the field is empty.
        return Deco_Desc_EN;
    }
}


/// <summary>
/// Disaster row where only the name varies by language: there are no description fields, and
/// GetLangName is the only getter. Disaster_ID defaults to empty here but to "0" in
/// Tbl_Base_Disaster_Mon_Info.
/// </summary>
[Serializable()]
public class Tbl_Base_Disaster_Info
{
    public string Disaster_ID = string.Empty;
    public string Disaster_Name_KR = string.Empty;  //KR
    public string Disaster_Name_EN = string.Empty;  //EN
    public string Disaster_Name_VN = string.Empty;  //VN
    public string Disaster_Name_JP = string.Empty;  //JP
    public string Disaster_Name_CH1 = string.Empty;  //CH
    public string Disaster_Name_CH2 = string.Empty;  //CH
    public string Disaster_Name_ES = string.Empty;  //ES
    public string Disaster_Name_FR = string.Empty;  //FR
    public string Disaster_Name_RU = string.Empty;  //RU
    public string Disaster_Name_TH = string.Empty;  //TH
    public string Disaster_Name_DE = string.Empty;  //DE
    public string Disaster_Name_PT = string.Empty;  //PT
    public int Disaster_Apper_Level = 0;
    public int Disaster_Build_Stat = 0;
    /// <summary>
    /// Six solution slots are separate string fields rather than a list, so reading them all means
    /// naming each one. The slot count is fixed at six by the class shape.
    /// </summary>
    public string Disaster_Solution1 = string.Empty;
    public string Disaster_Solution2 = string.Empty;
    public string Disaster_Solution3 = string.Empty;
    public string Disaster_Solution4 = string.Empty;
    public string Disaster_Solution5 = string.Empty;
    public string Disaster_Solution6 = string.Empty;
    public int Disaster_Type = 0;
    public int Disaster_Build_Type = 0;

    // 현재 언어에 대한 이름을 반환한다.
    public string GetLangName()
    {
        // Shared code table; for example, 4 returns Disaster_Name_JP after the checks for 1 and 3
        // fail.
        if (DataManager.Instance.LanguageType == 1)
        {
            return Disaster_Name_KR;
        }

        if (DataManager.Instance.LanguageType == 3)
        {
            return Disaster_Name_VN;
        }

        if (DataManager.Instance.LanguageType == 4)
        {
            return Disaster_Name_JP;
        }

        if (DataManager.Instance.LanguageType == 5)
        {
            return Disaster_Name_CH1;
        }

        if (DataManager.Instance.LanguageType == 6)
        {
            return Disaster_Name_CH2;
        }

        if (DataManager.Instance.LanguageType == 7)
        {
            return Disaster_Name_ES;
        }

        if (DataManager.Instance.LanguageType == 8)
        {
            return Disaster_Name_FR;
        }

        if (DataManager.Instance.LanguageType == 9)
        {
            return Disaster_Name_RU;
        }

        if (DataManager.Instance.LanguageType == 10)
        {
            return Disaster_Name_TH;
        }

        if (DataManager.Instance.LanguageType == 11)
        {
            return Disaster_Name_DE;
        }

        if (DataManager.Instance.LanguageType == 12)
        {
            return Disaster_Name_PT;
        }

        // Fallback English name for code 2 and every unlisted code.
        return Disaster_Name_EN;
    }
}


/// <summary>
/// Disaster row without per-language fields or getters: Disaster_Name reads the same in every
/// language. The level, HP, speed, entry time and item count are ints with no range checks, and
/// Disaster_Reward_Item is a string defaulting to "0".
/// </summary>
[Serializable()]
public class Tbl_Base_Disaster_Mon_Info
{
    public string Disaster_ID = "0";
    public string Disaster_Name = string.Empty;
    public int Disaster_Level = 0;
    public int Disaster_HP = 0;
    public int Disaster_Speed = 0;
    public string Disaster_Reward_Item = "0";
    public int Disaster_Entry_Time = 0;
    public int Disaster_Item_Count = 0;
}
