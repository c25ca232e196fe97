/*
 * Holds one row of material data: type and category codes, level and stack settings, buy and sell
 * flags and amounts, build and function requirements, an icon name, and per-language names and
 * descriptions. It returns the text that matches the player's language. Because the class is
 * marked Serializable, Unity serializes its public fields. GetLangName and GetLangDesc compare
 * DataManager.Instance.LanguageType against each Config.Language value from KR through PT and
 * return the first match, falling back to the _EN field for English and any unlisted value.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_Material_Info
{
	public int MP_Type;
	public int MP_Category;
	public int MP_Apper_Level;
	public int MP_Overlapp_Count;
	public int MP_Use_Type;
	public int MP_Buy_Able;
	public int MP_Sell_Able;
	public int MP_Sell_AddExp;
	public int MP_Req_Build_Type;
	public int MP_Function_Type;
	public int MP_MiniPros_Type;
	/// <summary>
	/// MP_Use_Time and the buy, sell, build, function and MiniPros ID fields are stored as text
	/// defaulting to "0". Arithmetic on them needs parsing by the caller.
	/// </summary>
	public string MP_ID = "0";
	public string MP_Name_KR = string.Empty;
	public string MP_Name_EN = string.Empty;
	public string MP_Name_VN = string.Empty;
	public string MP_Name_JP = string.Empty;
	public string MP_Name_CH1 = string.Empty;
	public string MP_Name_CH2 = string.Empty;
	public string MP_Name_ES = string.Empty;
	public string MP_Name_FR = string.Empty;
	public string MP_Name_RU = string.Empty;
	public string MP_Name_TH = string.Empty;
	public string MP_Name_DE = string.Empty;
	public string MP_Name_PT = string.Empty;
	public string MP_Use_Time = "0";
	public string MP_Buy_Coin = "0";
	public string MP_Buy_Cash = "0";
	public string MP_Buy_Heart = "0";
	public string MP_Sell_Coin = "0";
	public string MP_Sell_Cash = "0";
	public string MP_Req_Build_ID = "0";
	public string MP_Function_ID = "0";
	public string MP_Desc_KR = string.Empty;
	public string MP_Desc_EN = string.Empty;
	public string MP_Desc_VN = string.Empty;
	public string MP_Desc_JP = string.Empty;
	public string MP_Desc_CH1 = string.Empty;
	public string MP_Desc_CH2 = string.Empty;
	public string MP_Desc_ES = string.Empty;
	public string MP_Desc_FR = string.Empty;
	public string MP_Desc_RU = string.Empty;
	public string MP_Desc_TH = string.Empty;
	public string MP_Desc_DE = string.Empty;
	public string MP_Desc_PT = string.Empty;
	public string MP_MiniPros_ID = "0";
	public string MP_Icon = string.Empty;

	/// <summary>
	/// Left empty so the field initializers alone set the defaults. XmlSerializer needs this public
	/// parameterless constructor to deserialize the type.
	/// </summary>
	public Tbl_Base_Material_Info()
	{
	}
	
	/// <summary>
	/// Example: a LanguageType equal to Config.Language.JP fails the KR and VN tests and returns
	/// MP_Name_JP. The result is the raw field, so an empty translation is returned as is rather
	/// than replaced by English.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return MP_Name_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return MP_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return MP_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return MP_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return MP_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return MP_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return MP_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return MP_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return MP_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return MP_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return MP_Name_PT;
		
		return MP_Name_EN;
	}
	
	/// <summary>
	/// Mirrors the order and English fallback of GetLangName, so a name and description fetched
	/// together use the same language. Changing one method's order without the other would let them
	/// disagree.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return MP_Desc_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return MP_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return MP_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return MP_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return MP_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return MP_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return MP_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return MP_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return MP_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return MP_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return MP_Desc_PT;
		
		return MP_Desc_EN;
	}
}
