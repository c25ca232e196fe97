/*
 * Holds one charge-shop row with every field stored as text: a target, per-language names, prices
 * and descriptions, received and bonus amounts with their IDs, gem and gold values, a bonus
 * percent and a money rate. It formats this data for the current language. Three getters share one
 * pattern: each compares DataManager.Instance.LanguageType against Config.Language values starting
 * with EN and returns the matching field. The _KR field is the fallback for KR and for any
 * unlisted value. GetLangChargeMoney also parses the chosen price and reformats it, so its fields
 * must hold numbers.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Charge_Shop_Info
{
	public string Charge_ID = "0";
	public string Charge_Target = "0";
	public string Charge_Name_KR = string.Empty;
	public string Charge_Name_EN = string.Empty;
	public string Charge_Name_VN = string.Empty;
	public string Charge_Name_JP = string.Empty;
	public string Charge_Name_CH1 = string.Empty;
	public string Charge_Name_CH2 = string.Empty;
	public string Charge_Name_ES = string.Empty;
	public string Charge_Name_FR = string.Empty;
	public string Charge_Name_RU = string.Empty;
	public string Charge_Name_TH = string.Empty;
	public string Charge_Name_DE = string.Empty;
	public string Charge_Name_PT = string.Empty;
	/// <summary>
	/// GetLangChargeMoney passes these price strings to float.Parse. Each entry read must therefore
	/// be numeric text in the current culture's format, or the parse throws a FormatException.
	/// </summary>
	public string Charge_Money_KR = string.Empty;
	public string Charge_Money_EN = string.Empty;
	public string Charge_Money_VN = string.Empty;
	public string Charge_Money_JP = string.Empty;
	public string Charge_Money_CH1 = string.Empty;
	public string Charge_Money_CH2 = string.Empty;
	public string Charge_Money_ES = string.Empty;
	public string Charge_Money_FR = string.Empty;
	public string Charge_Money_RU = string.Empty;
	public string Charge_Money_TH = string.Empty;
	public string Charge_Money_DE = string.Empty;
	public string Charge_Money_PT = string.Empty;
	/// <summary>
	/// The received amounts, bonus amounts, gem, gold, percent and rate values are strings
	/// defaulting to "0", so callers parse them before doing arithmetic.
	/// </summary>
	public string Get_Sum_ID = "0";
	public string Get_Sum = "0";
	public string Bonus_Get_Sum_ID = "0";
	public string Bonus_Get_Sum = "0";
	public string Charge_Desc_KR = string.Empty;
	public string Charge_Desc_EN = string.Empty;
	public string Charge_Desc_VN = string.Empty;
	public string Charge_Desc_JP = string.Empty;
	public string Charge_Desc_CH1 = string.Empty;
	public string Charge_Desc_CH2 = string.Empty;
	public string Charge_Desc_ES = string.Empty;
	public string Charge_Desc_FR = string.Empty;
	public string Charge_Desc_RU = string.Empty;
	public string Charge_Desc_TH = string.Empty;
	public string Charge_Desc_DE = string.Empty;
	public string Charge_Desc_PT = string.Empty;
	public string Charge_Gem = "0";
	public string Charge_Gold = "0";
	public string Charge_Bonus_Percent = "0";
	public string Charge_Money_Rate = "0";


	/// <summary>
	/// Left empty so the field initializers set every default. XmlSerializer requires a public
	/// parameterless constructor.
	/// </summary>
	public Tbl_Charge_Shop_Info()
	{
	}

	/// <summary>
	/// Example: with LanguageType equal to Config.Language.DE, nine tests fail and Charge_Name_DE
	/// is returned. With KR or an unlisted value, Charge_Name_KR is returned. The field is returned
	/// as stored, even when empty.
	/// </summary>
	public string GetLangChargeName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Charge_Name_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Charge_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Charge_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Charge_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Charge_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Charge_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Charge_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Charge_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Charge_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Charge_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Charge_Name_PT;
		
		return Charge_Name_KR;
	}
	
	/// <summary>
	/// English prices keep two decimals: "4.5" parses to 4.5 and formats as "4.50", and "4.999"
	/// rounds to "5.00". Every other language casts the parsed float to long, which drops the
	/// fraction toward zero, so "1200.9" becomes "1200". float.Parse follows the current culture,
	/// so a decimal separator may be read differently under cultures that use a comma. A float
	/// holds about seven significant digits, so 16777217 parses to 16777216.
	/// </summary>
	public string GetLangChargeMoney ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return float.Parse(Charge_Money_EN).ToString("0.00");
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return ((long)float.Parse(Charge_Money_VN)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return ((long)float.Parse(Charge_Money_JP)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return ((long)float.Parse(Charge_Money_CH1)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return ((long)float.Parse(Charge_Money_CH2)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return ((long)float.Parse(Charge_Money_ES)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return ((long)float.Parse(Charge_Money_FR)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return ((long)float.Parse(Charge_Money_RU)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return ((long)float.Parse(Charge_Money_TH)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return ((long)float.Parse(Charge_Money_DE)).ToString();
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return ((long)float.Parse(Charge_Money_PT)).ToString();
		
		// Korean and any unlisted language value reach this line and also get the truncated whole
		// number.
		return ((long)float.Parse(Charge_Money_KR)).ToString();
	}
	
	/// <summary>
	/// Uses the same English-first order and Korean fallback as GetLangChargeName. A name, price
	/// and description fetched for one row therefore use the same language suffix.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.EN)			return Charge_Desc_EN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return Charge_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return Charge_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return Charge_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return Charge_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return Charge_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return Charge_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return Charge_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return Charge_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return Charge_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return Charge_Desc_PT;
		
		return Charge_Desc_KR;
	}
}
