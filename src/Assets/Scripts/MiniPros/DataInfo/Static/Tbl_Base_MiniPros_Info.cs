/*
 * Holds one row of MiniPros data: type, appear level and function codes, map, function, script and
 * speech-script IDs, buy and sell amounts, and per-language names and descriptions. It picks the
 * text for the current language. Unlike the map, material and IP tables, GetLangName and
 * GetLangDesc test English first and fall back to the _KR field. As a result, KR and any
 * LanguageType not among the listed values both return Korean text. Each test rereads
 * DataManager.Instance.LanguageType rather than caching it.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_MiniPros_Info
{
	public int MiniPros_Type;
	public int MiniPros_Appear_Level;
	public int MiniPros_Function_Type;
	/// <summary>
	/// The IDs and buy or sell amounts are stored as strings, so callers convert them wherever
	/// numbers are needed.
	/// </summary>
	public string MiniPros_ID = "long";
	public string MiniPros_Name_KR = string.Empty;
	public string MiniPros_Name_EN = string.Empty;
	public string MiniPros_Name_VN = string.Empty;
	public string MiniPros_Name_JP = string.Empty;
	public string MiniPros_Name_CH1 = string.Empty;
	public string MiniPros_Name_CH2 = string.Empty;
	public string MiniPros_Name_ES = string.Empty;
	public string MiniPros_Name_FR = string.Empty;
	public string MiniPros_Name_RU = string.Empty;
	public string MiniPros_Name_TH = string.Empty;
	public string MiniPros_Name_DE = string.Empty;
	public string MiniPros_Name_PT = string.Empty;
	public string MiniPros_Pos_Map_ID = "long";
	public string MiniPros_Buy_Coin = "long";
	public string MiniPros_Buy_Cash = "long";
	public string MiniPros_Sell_Coin = "long";
	public string MiniPros_Sell_Cash = "long";
	public string MiniPros_Function_ID = "long";
	public string MiniPros_Script_ID = "long";
	public string MiniPros_Desc_KR = string.Empty;
	public string MiniPros_Desc_EN = string.Empty;
	public string MiniPros_Desc_VN = string.Empty;
	public string MiniPros_Desc_JP = string.Empty;
	public string MiniPros_Desc_CH1 = string.Empty;
	public string MiniPros_Desc_CH2 = string.Empty;
	public string MiniPros_Desc_ES = string.Empty;
	public string MiniPros_Desc_FR = string.Empty;
	public string MiniPros_Desc_RU = string.Empty;
	public string MiniPros_Desc_TH = string.Empty;
	public string MiniPros_Desc_DE = string.Empty;
	public string MiniPros_Desc_PT = string.Empty;
	/// <summary>
	/// Of the ID fields, only MiniPros_Speech_Script_ID starts as an empty string.
	/// </summary>
	public string MiniPros_Speech_Script_ID = string.Empty;

	/// <summary>
	/// Left empty so the field initializers set every default. XmlSerializer requires a public
	/// parameterless constructor for deserialization.
	/// </summary>
	public Tbl_Base_MiniPros_Info()
	{
	}

	/// <summary>
	/// Example: with LanguageType equal to Config.Language.RU, seven comparisons fail before
	/// MiniPros_Name_RU is returned. With Config.Language.KR, none match and the method falls
	/// through to MiniPros_Name_KR. An empty translation is returned unchanged.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return MiniPros_Name_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return MiniPros_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return MiniPros_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return MiniPros_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return MiniPros_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return MiniPros_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return MiniPros_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return MiniPros_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return MiniPros_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return MiniPros_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return MiniPros_Name_PT;
		
		return MiniPros_Name_KR;
	}
	
	/// <summary>
	/// Uses the same English-first order and Korean fallback as GetLangName. Changing the order in
	/// one method without the other would let a name and its description disagree in language.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return MiniPros_Desc_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return MiniPros_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return MiniPros_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return MiniPros_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return MiniPros_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return MiniPros_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return MiniPros_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return MiniPros_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return MiniPros_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return MiniPros_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return MiniPros_Desc_PT;
		
		return MiniPros_Desc_KR;
	}
}
