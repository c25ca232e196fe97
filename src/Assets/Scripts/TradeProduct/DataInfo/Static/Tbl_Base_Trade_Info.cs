/*
 * Holds one trade row: a product ID and count, up to two needed IDs with their counts, and
 * per-language names and descriptions. It returns the text that matches the current language.
 * GetLangName and GetLangDesc test DataManager.Instance.LanguageType against Config.Language
 * values beginning with EN and return the first matching field. Korean is the fallback, so it
 * covers both KR and any unlisted language value.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_Trade_Info
{
	public string Trade_ID = string.Empty;
	public string Trade_Name_KR = string.Empty;
	public string Trade_Name_EN = string.Empty;
	public string Trade_Name_VN = string.Empty;
	public string Trade_Name_JP = string.Empty;
	public string Trade_Name_CH1 = string.Empty;
	public string Trade_Name_CH2 = string.Empty;
	public string Trade_Name_ES = string.Empty;
	public string Trade_Name_FR = string.Empty;
	public string Trade_Name_RU = string.Empty;
	public string Trade_Name_TH = string.Empty;
	public string Trade_Name_DE = string.Empty;
	public string Trade_Name_PT = string.Empty;
	/// <summary>
	/// Each ID pairs with the count of the same number further down: Product_ID with Product_Count,
	/// Need_ID1 with Need_Count1, and Need_ID2 with Need_Count2. These IDs default to an empty
	/// string, whereas several other tables default their IDs to "0".
	/// </summary>
	public string Product_ID = string.Empty;
	public string Need_ID1 = string.Empty;
	public string Need_ID2 = string.Empty;
	public string Trade_Desc_KR = string.Empty;
	public string Trade_Desc_EN = string.Empty;
	public string Trade_Desc_VN = string.Empty;
	public string Trade_Desc_JP = string.Empty;
	public string Trade_Desc_CH1 = string.Empty;
	public string Trade_Desc_CH2 = string.Empty;
	public string Trade_Desc_ES = string.Empty;
	public string Trade_Desc_FR = string.Empty;
	public string Trade_Desc_RU = string.Empty;
	public string Trade_Desc_TH = string.Empty;
	public string Trade_Desc_DE = string.Empty;
	public string Trade_Desc_PT = string.Empty;
	/// <summary>
	/// The counts are ints that default to 0 when a row does not set them.
	/// </summary>
	public int Product_Count;
	public int Need_Count1;
	public int Need_Count2;

	/// <summary>
	/// Left empty so the field initializers alone define the defaults. XmlSerializer needs a public
	/// parameterless constructor.
	/// </summary>
	public Tbl_Base_Trade_Info()
	{
	}

	/// <summary>
	/// Example: with LanguageType equal to Config.Language.ES, the EN through CH2 tests fail and
	/// Trade_Name_ES is returned. A value that matches none of the tests falls through to
	/// Trade_Name_KR. An empty translation is returned unchanged.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Trade_Name_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Trade_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Trade_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Trade_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Trade_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Trade_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Trade_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Trade_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Trade_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Trade_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Trade_Name_PT;

		return Trade_Name_KR;
	}

	/// <summary>
	/// Same order and Korean fallback as GetLangName, so a trade's name and description always
	/// share a language.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Trade_Desc_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Trade_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Trade_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Trade_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Trade_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Trade_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Trade_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Trade_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Trade_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Trade_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Trade_Desc_PT;

		return Trade_Desc_KR;
	}
}
