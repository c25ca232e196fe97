/*
 * Describes table rows as plain classes whose public fields hold one column per supported
 * language, next to shared numeric and text settings. Getters pick a column from
 * DataManager.Instance.LanguageType: 1 through 12 select the KR, EN, VN, JP, CH1, CH2, ES, FR, RU,
 * TH, DE and PT columns in that order, and any other value, including 0 or a negative number,
 * falls back to KR. Some getters use a switch that lists case 1 outright, while others use an
 * if/else chain that reaches KR only through the final return; both give the same column for every
 * input. Nothing caches the choice, so a language change shows up on the next getter call.
 */
using System;
using UnityEngine;

/// <summary>
/// One product row. For each descriptive text there are twelve language columns, plus shared
/// numeric settings. No field has an initializer, so on an instance built with new every string is
/// null and every int is 0 until filled; the getters below pass a null straight to the caller.
/// </summary>
[Serializable]
public class Tbl_Mproduct_Info
{
	/// <summary>
	/// Both codes are text, so a code such as "007" and one such as "7" are different values.
	/// </summary>
	public string Mproduct_Code;
	public string Mproduct_Att_Code;
	/// <summary>
	/// Of the per-language groups, the getters below cover name, short text, model name, country,
	/// maker, contact number and detail text; list name and delivery info have no getter, so
	/// callers pick those columns themselves.
	/// </summary>
	public string Mproduct_List_Name_KR;
	public string Mproduct_List_Name_EN;
	public string Mproduct_List_Name_VN;
	public string Mproduct_List_Name_JP;
	public string Mproduct_List_Name_CH1;
	public string Mproduct_List_Name_CH2;
	public string Mproduct_List_Name_ES;
	public string Mproduct_List_Name_FR;
	public string Mproduct_List_Name_RU;
	public string Mproduct_List_Name_TH;
	public string Mproduct_List_Name_DE;
	public string Mproduct_List_Name_PT;
	public string Mproduct_Name_KR;
	public string Mproduct_Name_EN;
	public string Mproduct_Name_VN;
	public string Mproduct_Name_JP;
	public string Mproduct_Name_CH1;
	public string Mproduct_Name_CH2;
	public string Mproduct_Name_ES;
	public string Mproduct_Name_FR;
	public string Mproduct_Name_RU;
	public string Mproduct_Name_TH;
	public string Mproduct_Name_DE;
	public string Mproduct_Name_PT;
	/// <summary>
	/// Category numbers are kept as ints; this class attaches no meaning or range check to them.
	/// </summary>
	public int Mproduct_Main_Category;
	public int Mproduct_Sub_Category;
	public string Mproduct_Simple_Text_KR;
	public string Mproduct_Simple_Text_EN;
	public string Mproduct_Simple_Text_VN;
	public string Mproduct_Simple_Text_JP;
	public string Mproduct_Simple_Text_CH1;
	public string Mproduct_Simple_Text_CH2;
	public string Mproduct_Simple_Text_ES;
	public string Mproduct_Simple_Text_FR;
	public string Mproduct_Simple_Text_RU;
	public string Mproduct_Simple_Text_TH;
	public string Mproduct_Simple_Text_DE;
	public string Mproduct_Simple_Text_PT;
	/// <summary>
	/// One base price shared by all languages; no currency or scaling is applied here.
	/// </summary>
	public int Mproduct_Base_Price;
	public string Mproduct_Model_Name_KR;
	public string Mproduct_Model_Name_EN;
	public string Mproduct_Model_Name_VN;
	public string Mproduct_Model_Name_JP;
	public string Mproduct_Model_Name_CH1;
	public string Mproduct_Model_Name_CH2;
	public string Mproduct_Model_Name_ES;
	public string Mproduct_Model_Name_FR;
	public string Mproduct_Model_Name_RU;
	public string Mproduct_Model_Name_TH;
	public string Mproduct_Model_Name_DE;
	public string Mproduct_Model_Name_PT;
	public string Mproduct_Country_KR;
	public string Mproduct_Country_EN;
	public string Mproduct_Country_VN;
	public string Mproduct_Country_JP;
	public string Mproduct_Country_CH1;
	public string Mproduct_Country_CH2;
	public string Mproduct_Country_ES;
	public string Mproduct_Country_FR;
	public string Mproduct_Country_RU;
	public string Mproduct_Country_TH;
	public string Mproduct_Country_DE;
	public string Mproduct_Country_PT;
	public string Mproduct_Maker_KR;
	public string Mproduct_Maker_EN;
	public string Mproduct_Maker_VN;
	public string Mproduct_Maker_JP;
	public string Mproduct_Maker_CH1;
	public string Mproduct_Maker_CH2;
	public string Mproduct_Maker_ES;
	public string Mproduct_Maker_FR;
	public string Mproduct_Maker_RU;
	public string Mproduct_Maker_TH;
	public string Mproduct_Maker_DE;
	public string Mproduct_Maker_PT;
	public string Mproduct_ContactNo_KR;
	public string Mproduct_ContactNo_EN;
	public string Mproduct_ContactNo_VN;
	public string Mproduct_ContactNo_JP;
	public string Mproduct_ContactNo_CH1;
	public string Mproduct_ContactNo_CH2;
	public string Mproduct_ContactNo_ES;
	public string Mproduct_ContactNo_FR;
	public string Mproduct_ContactNo_RU;
	public string Mproduct_ContactNo_TH;
	public string Mproduct_ContactNo_DE;
	public string Mproduct_ContactNo_PT;
	public string Mproduct_Detail_Text_KR;
	public string Mproduct_Detail_Text_EN;
	public string Mproduct_Detail_Text_VN;
	public string Mproduct_Detail_Text_JP;
	public string Mproduct_Detail_Text_CH1;
	public string Mproduct_Detail_Text_CH2;
	public string Mproduct_Detail_Text_ES;
	public string Mproduct_Detail_Text_FR;
	public string Mproduct_Detail_Text_RU;
	public string Mproduct_Detail_Text_TH;
	public string Mproduct_Detail_Text_DE;
	public string Mproduct_Detail_Text_PT;
	public string Mproduct_Delivery_Info_KR;
	public string Mproduct_Delivery_Info_EN;
	public string Mproduct_Delivery_Info_VN;
	public string Mproduct_Delivery_Info_JP;
	public string Mproduct_Delivery_Info_CH1;
	public string Mproduct_Delivery_Info_CH2;
	public string Mproduct_Delivery_Info_ES;
	public string Mproduct_Delivery_Info_FR;
	public string Mproduct_Delivery_Info_RU;
	public string Mproduct_Delivery_Info_TH;
	public string Mproduct_Delivery_Info_DE;
	public string Mproduct_Delivery_Info_PT;
	public int Mproduct_Status;
	/// <summary>
	/// Option list columns are raw strings; no splitting or parsing happens in this class.
	/// </summary>
	public string Mproduct_Option1_List;
	public string Mproduct_Option2_List;
	public string Mproduct_Option3_List;
	/// <summary>
	/// Each image slot has an int column here and a matching string column further down, such as
	/// Mproduct_List_Image_url; the class does not keep the two in step.
	/// </summary>
	public int Mproduct_List_Image;
	public int Mproduct_Thum_Image;
	public int Mproduct_Image1;
	public int Mproduct_Image2;
	public int Mproduct_Image3;
	public int Mproduct_Image4;
	/// <summary>
	/// Delivery, age and sex settings are plain ints that the class does not check against each
	/// other or against any range.
	/// </summary>
	public int Delivery_Way;
	public int Delivery_Commision;
	public int Delivery_Charge;
	public int Delivery_Condition;
	public int Condition_Charge;
	public int Mproduct_Min_Age;
	public int Mproduct_Max_Age;
	public int Mproduct_Sex;
	public int Mproduct_Movie_Type;
	/// <summary>
	/// Per-language license ints follow the same KR to PT order as the text columns, but no method
	/// in this class reads them.
	/// </summary>
	public int Mproduct_License_KR;
	public int Mproduct_License_EN;
	public int Mproduct_License_VN;
	public int Mproduct_License_JP;
	public int Mproduct_License_CH1;
	public int Mproduct_License_CH2;
	public int Mproduct_License_ES;
	public int Mproduct_License_FR;
	public int Mproduct_License_RU;
	public int Mproduct_License_TH;
	public int Mproduct_License_DE;
	public int Mproduct_License_PT;
	/// <summary>
	/// Mproduct_URL and the *_url fields are plain strings; nothing here checks or builds them.
	/// </summary>
	public string Mproduct_URL;
	public string Mproduct_List_Image_url;
	public string Mproduct_Thum_Image_url;
	public string Mproduct_Image1_url;
	public string Mproduct_Image2_url;
	public string Mproduct_Image3_url;
	public string Mproduct_Image4_url;

	/// <summary>
	/// Returns the product name in the current language. Example: with LanguageType 5 the CH1
	/// column is returned; with LanguageType 13 or 0 no case matches and the KR column is returned.
	/// </summary>
	public string GetName()
	{
		// DataManager.Instance is dereferenced with no null check here, so the singleton must be
		// available before any getter in this file runs.
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Name_KR;
		case 2:			return Mproduct_Name_EN;
		case 3:			return Mproduct_Name_VN;
		case 4:			return Mproduct_Name_JP;
		case 5:			return Mproduct_Name_CH1;
		case 6:			return Mproduct_Name_CH2;
		case 7:			return Mproduct_Name_ES;
		case 8:			return Mproduct_Name_FR;
		case 9:			return Mproduct_Name_RU;
		case 10:			return Mproduct_Name_TH;
		case 11:			return Mproduct_Name_DE;
		case 12:			return Mproduct_Name_PT;
		}
		// Reached for any value outside 1..12, so Korean text is the default; case 1 above returns
		// the same column.
		return Mproduct_Name_KR;
	}
	/// <summary>
	/// Same language selection as GetName, applied to the short text columns; for example,
	/// LanguageType 8 returns Mproduct_Simple_Text_FR.
	/// </summary>
	public string GetSimpleText()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Simple_Text_KR;
		case 2:			return Mproduct_Simple_Text_EN;
		case 3:			return Mproduct_Simple_Text_VN;
		case 4:			return Mproduct_Simple_Text_JP;
		case 5:			return Mproduct_Simple_Text_CH1;
		case 6:			return Mproduct_Simple_Text_CH2;
		case 7:			return Mproduct_Simple_Text_ES;
		case 8:			return Mproduct_Simple_Text_FR;
		case 9:			return Mproduct_Simple_Text_RU;
		case 10:			return Mproduct_Simple_Text_TH;
		case 11:			return Mproduct_Simple_Text_DE;
		case 12:			return Mproduct_Simple_Text_PT;
		}
		return Mproduct_Simple_Text_KR;
	}
	/// <summary>
	/// Same selection for the model name columns, with the KR column as the fallback.
	/// </summary>
	public string GetModelName()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Model_Name_KR;
		case 2:			return Mproduct_Model_Name_EN;
		case 3:			return Mproduct_Model_Name_VN;
		case 4:			return Mproduct_Model_Name_JP;
		case 5:			return Mproduct_Model_Name_CH1;
		case 6:			return Mproduct_Model_Name_CH2;
		case 7:			return Mproduct_Model_Name_ES;
		case 8:			return Mproduct_Model_Name_FR;
		case 9:			return Mproduct_Model_Name_RU;
		case 10:			return Mproduct_Model_Name_TH;
		case 11:			return Mproduct_Model_Name_DE;
		case 12:			return Mproduct_Model_Name_PT;
		}
		return Mproduct_Model_Name_KR;
	}
	/// <summary>
	/// Same selection for the country columns; the result is the stored text for that language, not
	/// a code.
	/// </summary>
	public string GetCountry()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Country_KR;
		case 2:			return Mproduct_Country_EN;
		case 3:			return Mproduct_Country_VN;
		case 4:			return Mproduct_Country_JP;
		case 5:			return Mproduct_Country_CH1;
		case 6:			return Mproduct_Country_CH2;
		case 7:			return Mproduct_Country_ES;
		case 8:			return Mproduct_Country_FR;
		case 9:			return Mproduct_Country_RU;
		case 10:			return Mproduct_Country_TH;
		case 11:			return Mproduct_Country_DE;
		case 12:			return Mproduct_Country_PT;
		}
		return Mproduct_Country_KR;
	}
	/// <summary>
	/// Same selection for the maker columns; a null column comes back as null.
	/// </summary>
	public string GetMaker()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Maker_KR;
		case 2:			return Mproduct_Maker_EN;
		case 3:			return Mproduct_Maker_VN;
		case 4:			return Mproduct_Maker_JP;
		case 5:			return Mproduct_Maker_CH1;
		case 6:			return Mproduct_Maker_CH2;
		case 7:			return Mproduct_Maker_ES;
		case 8:			return Mproduct_Maker_FR;
		case 9:			return Mproduct_Maker_RU;
		case 10:			return Mproduct_Maker_TH;
		case 11:			return Mproduct_Maker_DE;
		case 12:			return Mproduct_Maker_PT;
		}
		return Mproduct_Maker_KR;
	}

	/// <summary>
	/// Returns whatever string the ContactNo column for the current language holds; no phone
	/// formatting or validation is applied.
	/// </summary>
	public string GetContactPhone()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_ContactNo_KR;
		case 2:			return Mproduct_ContactNo_EN;
		case 3:			return Mproduct_ContactNo_VN;
		case 4:			return Mproduct_ContactNo_JP;
		case 5:			return Mproduct_ContactNo_CH1;
		case 6:			return Mproduct_ContactNo_CH2;
		case 7:			return Mproduct_ContactNo_ES;
		case 8:			return Mproduct_ContactNo_FR;
		case 9:			return Mproduct_ContactNo_RU;
		case 10:			return Mproduct_ContactNo_TH;
		case 11:			return Mproduct_ContactNo_DE;
		case 12:			return Mproduct_ContactNo_PT;
		}
		return Mproduct_ContactNo_KR;
	}
	/// <summary>
	/// Same selection for the detail text columns; example: LanguageType 2 returns
	/// Mproduct_Detail_Text_EN.
	/// </summary>
	public string GetDetailText()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Mproduct_Detail_Text_KR;
		case 2:			return Mproduct_Detail_Text_EN;
		case 3:			return Mproduct_Detail_Text_VN;
		case 4:			return Mproduct_Detail_Text_JP;
		case 5:			return Mproduct_Detail_Text_CH1;
		case 6:			return Mproduct_Detail_Text_CH2;
		case 7:			return Mproduct_Detail_Text_ES;
		case 8:			return Mproduct_Detail_Text_FR;
		case 9:			return Mproduct_Detail_Text_RU;
		case 10:			return Mproduct_Detail_Text_TH;
		case 11:			return Mproduct_Detail_Text_DE;
		case 12:			return Mproduct_Detail_Text_PT;
		}
		return Mproduct_Detail_Text_KR;
	}
}

/// <summary>
/// One option group row: a group code, a count, and twelve language columns for the option name.
/// </summary>
[Serializable]
public class Tbl_Option_Code
{
	public string Option_Group_Code;
	/// <summary>
	/// Option_Count is stored alongside the name, but GetOption does not use it to limit or split
	/// the returned text.
	/// </summary>
	public int Option_Count;
	public string Option_Name_KR;
	public string Option_Name_EN;
	public string Option_Name_VN;
	public string Option_Name_JP;
	public string Option_Name_CH1;
	public string Option_Name_CH2;
	public string Option_Name_ES;
	public string Option_Name_FR;
	public string Option_Name_RU;
	public string Option_Name_TH;
	public string Option_Name_DE;
	public string Option_Name_PT;

	/// <summary>
	/// Returns the option name for the current language, with the same 1..12 mapping and KR
	/// fallback as the product getters.
	/// </summary>
	public string GetOption()
	{
		switch( DataManager.Instance. LanguageType)
		{
		case 1:			return Option_Name_KR;
		case 2:			return Option_Name_EN;
		case 3:			return Option_Name_VN;
		case 4:			return Option_Name_JP;
		case 5:			return Option_Name_CH1;
		case 6:			return Option_Name_CH2;
		case 7:			return Option_Name_ES;
		case 8:			return Option_Name_FR;
		case 9:			return Option_Name_RU;
		case 10:			return Option_Name_TH;
		case 11:			return Option_Name_DE;
		case 12:			return Option_Name_PT;
		}
		return Option_Name_KR;
	}
}

/// <summary>
/// Row with Google and Apple price columns and matching availability flags; every field except the
/// two flags is text, so prices are not parsed into numbers here.
/// </summary>
[Serializable]
public class Tbl_R_Coast_Info
{
	/// <summary>
	/// Initializers put the literal text "long" in these string fields and empty text in the count
	/// and description, so an instance built with new never holds null in them. A consumer that
	/// parses them as numbers must handle text that is not numeric.
	/// </summary>
	public string Coast_Type = "long";
	public string Coast_ID = "long";
	public string Coast_Count = string.Empty;
	public string Coast_Google_Price = "long";
	public string Coast_Apple_Price = "long";
	/// <summary>
	/// The flags start at 0; the class does not define which nonzero values count as available.
	/// </summary>
	public int Coast_Google_Able = 0;
	public int Coast_Apple_Able = 0;
	public string Coast_Desc = string.Empty;
}
/// <summary>
/// Dialogue script row with an id, two type ints and one dialogue column per language.
/// </summary>
[Serializable]
public class Tbl_R_Dial_Info
{
	/// <summary>
	/// Script_ID defaults to the text "long" like the other id columns; the two type ints default
	/// to 0.
	/// </summary>
	public string Script_ID = "long";
	public int Script_Att_Type = 0;
	public int Script_Type = 0;
	/// <summary>
	/// Dialogue columns default to empty text, so on an instance built with new a language with no
	/// entry yields "" rather than null from GetLangDial.
	/// </summary>
	public string Script_Dial_KR = string.Empty;
	public string Script_Dial_EN = string.Empty;
	public string Script_Dial_VN = string.Empty;
	public string Script_Dial_JP = string.Empty;
	public string Script_Dial_CH1 = string.Empty;
	public string Script_Dial_CH2 = string.Empty;
	public string Script_Dial_ES = string.Empty;
	public string Script_Dial_FR = string.Empty;
	public string Script_Dial_RU = string.Empty;
	public string Script_Dial_TH = string.Empty;
	public string Script_Dial_DE = string.Empty;
	public string Script_Dial_PT = string.Empty;

	/// <summary>
	/// Picks the dialogue line with an if/else chain in which each branch rereads
	/// DataManager.Instance.LanguageType, and values 2..12 select EN through PT. Example:
	/// LanguageType 9 returns Script_Dial_RU after eight failed comparisons.
	/// </summary>
	public string GetLangDial()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Script_Dial_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Script_Dial_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Script_Dial_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Script_Dial_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Script_Dial_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Script_Dial_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Script_Dial_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Script_Dial_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Script_Dial_TH;
		else if(DataManager.Instance.LanguageType == 11)
			return Script_Dial_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Script_Dial_PT;
		// Reached for 1 and for any value outside 2..12, so Korean serves as both language 1 and
		// the fallback.
		return Script_Dial_KR;
	}
}
/// <summary>
/// Per-level numeric ranges held as separate min and max ints, plus a limit count. No method here
/// picks a value from a range or checks that Min does not exceed Max.
/// </summary>
[Serializable]
public class Tbl_R_Disaster_Info
{
	public int Level;
	public int Disaster_Min_Time;
	public int Disaster_Max_Time;
	public int Disaster_Min_Count;
	public int Disaster_Max_Count;
	public int Disaster_Max_Limit_Count;
}
/// <summary>
/// Event row with per-language name and comment columns, start and end date text, a reward item
/// reference and a Function_ID.
/// </summary>
[Serializable]
public class Tbl_R_Event_Info
{
	/// <summary>
	/// Id fields default to the text "long" and the rest to empty text or 0, like the other Tbl_R
	/// rows.
	/// </summary>
	public string Event_ID = "long";
	public string Event_Name_KR = string.Empty;
	public string Event_Name_EN = string.Empty;
	public string Event_Name_VN = string.Empty;
	public string Event_Name_JP = string.Empty;
	public string Event_Name_CH1 = string.Empty;
	public string Event_Name_CH2 = string.Empty;
	public string Event_Name_ES = string.Empty;
	public string Event_Name_FR = string.Empty;
	public string Event_Name_RU = string.Empty;
	public string Event_Name_TH = string.Empty;
	public string Event_Name_DE = string.Empty;
	public string Event_Name_PT = string.Empty;
	/// <summary>
	/// Start and end dates are kept as strings; nothing in this class parses or compares them, so
	/// their format and order depend entirely on the data.
	/// </summary>
	public string Event_Start_Date = string.Empty;
	public string Event_End_Date = string.Empty;
	/// <summary>
	/// Give_Item_Count and Item_Keep_Time default to 0; the class gives the keep time no unit.
	/// </summary>
	public string Give_Item_ID = "long";
	public int Give_Item_Count = 0;
	public int Item_Keep_Time = 0;

	/// <summary>
	/// Shares its name with Tbl_R_Function_Info.Function_ID; no lookup between the two rows happens
	/// in this class.
	/// </summary>
	public string Function_ID = "long";
	public string Event_Comment_KR = string.Empty;
	public string Event_Comment_EN = string.Empty;
	public string Event_Comment_VN = string.Empty;
	public string Event_Comment_JP = string.Empty;
	public string Event_Comment_CH1 = string.Empty;
	public string Event_Comment_CH2 = string.Empty;
	public string Event_Comment_ES = string.Empty;
	public string Event_Comment_FR = string.Empty;
	public string Event_Comment_RU = string.Empty;
	public string Event_Comment_TH = string.Empty;
	public string Event_Comment_DE = string.Empty;
	public string Event_Comment_PT = string.Empty;
	/// <summary>
	/// Returns the event name for the current language via the same if/else chain as GetLangDial:
	/// 2..12 select EN through PT, and every other value, including 1, returns Event_Name_KR.
	/// </summary>
	public string GetLangDName()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Event_Name_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Event_Name_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Event_Name_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Event_Name_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Event_Name_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Event_Name_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Event_Name_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Event_Name_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Event_Name_TH;
		else if(DataManager.Instance.LanguageType == 11)	
			return Event_Name_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Event_Name_PT;	
		return Event_Name_KR;
	}
	/// <summary>
	/// Same selection for the comment columns; example: LanguageType 11 returns Event_Comment_DE,
	/// and LanguageType 20 returns Event_Comment_KR.
	/// </summary>
	public string GetLangComment()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Event_Comment_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Event_Comment_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Event_Comment_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Event_Comment_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Event_Comment_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Event_Comment_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Event_Comment_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Event_Comment_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Event_Comment_TH;
		else if(DataManager.Instance.LanguageType == 11)	
			return Event_Comment_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Event_Comment_PT;	
		return Event_Comment_KR;
	}
}
/// <summary>
/// Row of function settings: per-language name and description columns, a type, a value, target and
/// operator text, and buff timing. It has no language getter, so callers read the language columns
/// directly.
/// </summary>
[Serializable]
public class Tbl_R_Function_Info
{
	/// <summary>
	/// Unlike the id columns of the other Tbl_R rows, Function_ID defaults to empty text rather
	/// than "long".
	/// </summary>
	public string Function_ID = string.Empty;
	public string Function_Name_KR = string.Empty;
	public string Function_Name_EN = string.Empty;
	public string Function_Name_VN = string.Empty;
	public string Function_Name_JP = string.Empty;
	public string Function_Name_CH1 = string.Empty;
	public string Function_Name_CH2 = string.Empty;
	public string Function_Name_ES = string.Empty;
	public string Function_Name_FR = string.Empty;
	public string Function_Name_RU = string.Empty;
	public string Function_Name_TH = string.Empty;
	public string Function_Name_DE = string.Empty;
	public string Function_Name_PT = string.Empty;
	/// <summary>
	/// Type, value, buff time and buff target type default to 0. Function_Target and Function_Oper
	/// are free text that this class does not parse.
	/// </summary>
	public int Function_Type = 0;
	public int Function_Value = 0;
	public string Function_Target = string.Empty;
	public string Function_Oper = string.Empty;
	public int Function_Buff_Time = 0;
	public int Function_Buff_Target_Type = 0;
	public string Function_Desc_KR = string.Empty;
	public string Function_Desc_EN = string.Empty;
	public string Function_Desc_VN = string.Empty;
	public string Function_Desc_JP = string.Empty;
	public string Function_Desc_CH1 = string.Empty;
	public string Function_Desc_CH2 = string.Empty;
	public string Function_Desc_ES = string.Empty;
	public string Function_Desc_FR = string.Empty;
	public string Function_Desc_RU = string.Empty;
	public string Function_Desc_TH = string.Empty;
	public string Function_Desc_DE = string.Empty;
	public string Function_Desc_PT = string.Empty;
}
public class Tbl_R_Itemdrop_Info
{
}

/// <summary>
/// Notice row. Per-language license flags decide through GetLicense whether the notice applies to
/// the current language, and per-language title, text and date columns supply its content.
/// Notice_Print is stored but not read by any method here.
/// </summary>
[Serializable]
public class Tbl_R_Notice_Info
{
	/// <summary>
	/// Every int defaults to 0, which GetLicense treats as not licensed, so a row built with new
	/// and never filled reports false for every language.
	/// </summary>
	public int Notice_Seq = 0;
	public int Notice_License_KR = 0;
	public int Notice_License_EN = 0;
	public int Notice_License_VN = 0;
	public int Notice_License_JP = 0;
	public int Notice_License_CH1 = 0;
	public int Notice_License_CH2 = 0;
	public int Notice_License_ES = 0;
	public int Notice_License_FR = 0;
	public int Notice_License_RU = 0;
	public int Notice_License_TH = 0;
	public int Notice_License_DE = 0;
	public int Notice_License_PT = 0;
	public int Notice_Print = 0;
	public string Notice_Title_KR = string.Empty;
	public string Notice_Title_EN = string.Empty;
	public string Notice_Title_VN = string.Empty;
	public string Notice_Title_JP = string.Empty;
	public string Notice_Title_CH1 = string.Empty;
	public string Notice_Title_CH2 = string.Empty;
	public string Notice_Title_ES = string.Empty;
	public string Notice_Title_FR = string.Empty;
	public string Notice_Title_RU = string.Empty;
	public string Notice_Title_TH = string.Empty;
	public string Notice_Title_DE = string.Empty;
	public string Notice_Title_PT = string.Empty;
	public string Notice_Text_KR = string.Empty;
	public string Notice_Text_EN = string.Empty;
	public string Notice_Text_VN = string.Empty;
	public string Notice_Text_JP = string.Empty;
	public string Notice_Text_CH1 = string.Empty;
	public string Notice_Text_CH2 = string.Empty;
	public string Notice_Text_ES = string.Empty;
	public string Notice_Text_FR = string.Empty;
	public string Notice_Text_RU = string.Empty;
	public string Notice_Text_TH = string.Empty;
	public string Notice_Text_DE = string.Empty;
	public string Notice_Text_PT = string.Empty;
	/// <summary>
	/// Each language has its own date text and can keep its own format; GetLangDate returns the
	/// text unchanged.
	/// </summary>
	public string Notice_Date_KR = string.Empty;
	public string Notice_Date_EN = string.Empty;
	public string Notice_Date_VN = string.Empty;
	public string Notice_Date_JP = string.Empty;
	public string Notice_Date_CH1 = string.Empty;
	public string Notice_Date_CH2 = string.Empty;
	public string Notice_Date_ES = string.Empty;
	public string Notice_Date_FR = string.Empty;
	public string Notice_Date_RU = string.Empty;
	public string Notice_Date_TH = string.Empty;
	public string Notice_Date_DE = string.Empty;
	public string Notice_Date_PT = string.Empty;
	/// <summary>
	/// Returns false only when the license flag for the current language equals 0; any other value,
	/// including a negative one, falls through to true. Example: LanguageType 3 with
	/// Notice_License_VN = 1 returns true, and with it 0 returns false.
	/// </summary>
	public bool GetLicense()
	{
		if(DataManager.Instance.LanguageType == 2)
		{
			if(Notice_License_EN == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 3)
		{
			if(Notice_License_VN == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 4)
		{
			if(Notice_License_JP == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 5)
		{
			if(Notice_License_CH1 == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 6)
		{
			if(Notice_License_CH2 == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 7)
		{
			if(Notice_License_ES == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 8)
		{
			if(Notice_License_FR == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 9)
		{
			if(Notice_License_RU == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 10)
		{
			if(Notice_License_TH == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 11)	
		{
			if(Notice_License_DE == 0)
				return false;			
		}
		else if(DataManager.Instance.LanguageType == 12)
		{
			if(Notice_License_PT == 0)
				return false;			
		}
		else 
		{
			// This branch covers language 1 and every value outside 2..12, so an unknown language
			// is judged by the KR flag.
			if(Notice_License_KR == 0)
				return false;			
		}
		
		// Reached after the flag chosen above passed its check, or after a branch whose flag was
		// nonzero.
		return true;	
	}
	/// <summary>
	/// Title for the current language, with the same mapping and KR fallback as GetLicense, so a
	/// title read after a GetLicense check comes from the same language column.
	/// </summary>
	public string GetLangTitle()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Notice_Title_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Notice_Title_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Notice_Title_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Notice_Title_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Notice_Title_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Notice_Title_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Notice_Title_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Notice_Title_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Notice_Title_TH;
		else if(DataManager.Instance.LanguageType == 11)	
			return Notice_Title_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Notice_Title_PT;	
		return Notice_Title_KR;
	}
	/// <summary>
	/// Returns the Notice_Text column for the current language; there is no separate memo field.
	/// </summary>
	public string GetLangMemo()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Notice_Text_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Notice_Text_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Notice_Text_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Notice_Text_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Notice_Text_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Notice_Text_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Notice_Text_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Notice_Text_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Notice_Text_TH;
		else if(DataManager.Instance.LanguageType == 11)	
			return Notice_Text_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Notice_Text_PT;	
		return Notice_Text_KR;
	}
	/// <summary>
	/// Returns the per-language date text; example: LanguageType 12 gives Notice_Date_PT and
	/// LanguageType 0 gives Notice_Date_KR.
	/// </summary>
	public string GetLangDate()
	{
		if(DataManager.Instance.LanguageType == 2)
			return Notice_Date_EN;
		else if(DataManager.Instance.LanguageType == 3)
			return Notice_Date_VN;
		else if(DataManager.Instance.LanguageType == 4)
			return Notice_Date_JP;
		else if(DataManager.Instance.LanguageType == 5)
			return Notice_Date_CH1;
		else if(DataManager.Instance.LanguageType == 6)
			return Notice_Date_CH2;
		else if(DataManager.Instance.LanguageType == 7)
			return Notice_Date_ES;
		else if(DataManager.Instance.LanguageType == 8)
			return Notice_Date_FR;
		else if(DataManager.Instance.LanguageType == 9)
			return Notice_Date_RU;
		else if(DataManager.Instance.LanguageType == 10)
			return Notice_Date_TH;
		else if(DataManager.Instance.LanguageType == 11)	
			return Notice_Date_DE;
		else if(DataManager.Instance.LanguageType == 12)
			return Notice_Date_PT;	
		return Notice_Date_KR;
	}
}
