/*
 * Holds one row of Pros data: type, build type and appear level codes, script and dial IDs, and
 * per-language names and descriptions. It selects the text for the player's current language.
 * GetLangName and GetLangDesc compare DataManager.Instance.LanguageType against Config.Language
 * values starting with EN and return the first matching field. They fall back to _KR, so both
 * Korean and any unlisted language value get the Korean text.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_Pros_Info
{
	public int Pros_Type;
	public int Pros_Build_Type;
	public int Pros_Apper_Level;
	/// <summary>
	/// Pros_ID, Pros_Script_ID and Pros_Dial_ID are strings, so callers comparing or computing with
	/// them must convert them.
	/// </summary>
	public string Pros_ID = "long";
	public string Pros_Name_KR = string.Empty;
	public string Pros_Name_EN = string.Empty;
	public string Pros_Name_VN = string.Empty;
	public string Pros_Name_JP = string.Empty;
	public string Pros_Name_CH1 = string.Empty;
	public string Pros_Name_CH2 = string.Empty;
	public string Pros_Name_ES = string.Empty;
	public string Pros_Name_FR = string.Empty;
	public string Pros_Name_RU = string.Empty;
	public string Pros_Name_TH = string.Empty;
	public string Pros_Name_DE = string.Empty;
	public string Pros_Name_PT = string.Empty;
	public string Pros_Desc_KR = string.Empty;
	public string Pros_Desc_EN = string.Empty;
	public string Pros_Desc_VN = string.Empty;
	public string Pros_Desc_JP = string.Empty;
	public string Pros_Desc_CH1 = string.Empty;
	public string Pros_Desc_CH2 = string.Empty;
	public string Pros_Desc_ES = string.Empty;
	public string Pros_Desc_FR = string.Empty;
	public string Pros_Desc_RU = string.Empty;
	public string Pros_Desc_TH = string.Empty;
	public string Pros_Desc_DE = string.Empty;
	public string Pros_Desc_PT = string.Empty;
	public string Pros_Script_ID = "long";
	public string Pros_Dial_ID = "long";

	/// <summary>
	/// Left empty so the field initializers set the defaults. XmlSerializer requires a public
	/// parameterless constructor.
	/// </summary>
	public Tbl_Base_Pros_Info()
	{
	}

	/// <summary>
	/// Example: with LanguageType equal to Config.Language.TH, eight tests fail and Pros_Name_TH is
	/// returned. With Config.Language.KR, no test matches and Pros_Name_KR comes from the fallback.
	/// An untranslated field is returned empty rather than replaced.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Pros_Name_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Pros_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Pros_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Pros_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Pros_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Pros_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Pros_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Pros_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Pros_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Pros_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Pros_Name_PT;

		return Pros_Name_KR;
	}

	/// <summary>
	/// Shares the English-first order and Korean fallback of GetLangName. Both methods must change
	/// together to keep names and descriptions in one language.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Pros_Desc_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Pros_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Pros_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Pros_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Pros_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Pros_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Pros_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Pros_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Pros_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Pros_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Pros_Desc_PT;

		return Pros_Desc_KR;
	}
}
