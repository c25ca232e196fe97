/*
 * Holds one row of field map data as public fields: map sizes, unlock item IDs and counts, coin
 * and cash prices kept as text, and one name and one description per supported language. It also
 * picks the text that matches the player's current language. GetLangName and GetLangDesc compare
 * DataManager.Instance.LanguageType against the Config.Language values in turn and return the
 * first field that matches. Korean is tested first and English is the fallback, so English itself
 * and any language value not listed both return the _EN field.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_Field_Map_Info
{
	public int Map_Appear_Level;
	public int Map_X_Size;
	public int Map_Y_Size;
	public int Map_Blcok_Unlock_Item1_Count;
	public int Map_Blcok_Unlock_Item2_Count;
	public int Map_Blcok_Unlock_Item3_Count;
	/// <summary>
	/// Map_ID and the four Buy fields are strings that default to "0", so a caller that needs a
	/// number must parse them. An entry that never assigns them still yields "0".
	/// </summary>
	public string Map_ID = "0";
	public string Map_Name_KR = string.Empty;
	public string Map_Name_EN = string.Empty;
	public string Map_Name_VN = string.Empty;
	public string Map_Name_JP = string.Empty;
	public string Map_Name_CH1 = string.Empty;
	public string Map_Name_CH2 = string.Empty;
	public string Map_Name_ES = string.Empty;
	public string Map_Name_FR = string.Empty;
	public string Map_Name_RU = string.Empty;
	public string Map_Name_TH = string.Empty;
	public string Map_Name_DE = string.Empty;
	public string Map_Name_PT = string.Empty;
	public string Map_Buy_Field_Unlock_Coin = "0";
	public string Map_Buy_Field_Unlock_Cash = "0";
	public string Map_Buy_Blcok_Unlock_Coin = "0";
	public string Map_Buy_Blcok_Unlock_Cash = "0";
	public string Map_Desc_KR = string.Empty;
	public string Map_Desc_EN = string.Empty;
	public string Map_Desc_VN = string.Empty;
	public string Map_Desc_JP = string.Empty;
	public string Map_Desc_CH1 = string.Empty;
	public string Map_Desc_CH2 = string.Empty;
	public string Map_Desc_ES = string.Empty;
	public string Map_Desc_FR = string.Empty;
	public string Map_Desc_RU = string.Empty;
	public string Map_Desc_TH = string.Empty;
	public string Map_Desc_DE = string.Empty;
	public string Map_Desc_PT = string.Empty;
	public string Map_Blcok_Unlock_Item1_ID = "0";
	public string Map_Blcok_Unlock_Item2_ID = "0";
	public string Map_Blcok_Unlock_Item3_ID = "0";


	/// <summary>
	/// Left empty so the field initializers alone set the defaults. XmlSerializer requires a public
	/// parameterless constructor for any type it deserializes.
	/// </summary>
	public Tbl_Base_Field_Map_Info()
	{
	}

	/// <summary>
	/// The language value is read again for each comparison. For example, if LanguageType matches
	/// Config.Language.DE, the first nine tests fail and Map_Name_DE is returned. No fallback
	/// applies when the selected field is empty, so a missing translation comes back as an empty
	/// string.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return Map_Name_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Map_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Map_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Map_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Map_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Map_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Map_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Map_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Map_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Map_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Map_Name_PT;
		
		return Map_Name_EN;
	}
	
	/// <summary>
	/// Uses the same branch order and English fallback as GetLangName, so a name and description
	/// fetched for one row come from the same language suffix.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return Map_Desc_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Map_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Map_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Map_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Map_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Map_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Map_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Map_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Map_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Map_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Map_Desc_PT;
		
		return Map_Desc_EN;
	}
}
