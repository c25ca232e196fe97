/*
 * Holds one row of IP data: level, stack, selling and experience values, the required build, up to
 * three required materials, a required time, a fatigue cost, evolution and MiniPros links, icon
 * and path names, and per-language names and descriptions. Each required material is stored as a
 * type, count and ID triple. GetLangName and GetLangDesc compare DataManager.Instance.LanguageType
 * against Config.Language values from KR to PT and return the first matching field. They fall back
 * to _EN for English and for any value not listed. Because the class is Serializable, Unity
 * serializes these public fields.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Tbl_Base_IP_Info
{
	public int IP_Apper_Level;
	public int IP_Overlapp_Count;
	public int IP_Sell_Able;
	public int IP_Sell_AddExp;
	public int IP_Req_Build_Type;
	/// <summary>
	/// The required-material slots are kept as parallel fields. Slot N uses
	/// IP_Req_Material_Type_NoN, IP_Req_Material_Count_NoN and IP_Req_Material_ID_NoN, so adding or
	/// reading a slot touches all three.
	/// </summary>
	public int IP_Req_Material_Type_No1;
	public int IP_Req_Material_Count_No1;
	public int IP_Req_Material_Type_No2;
	public int IP_Req_Material_Count_No2;
	public int IP_Req_Material_Type_No3;
	public int IP_Req_Material_Count_No3;
	public int IP_Evolution_Level;
	public int IP_Reward_Exp;
	public int IP_MiniPros_Type;
	public int Use_Fatigue;
	public int IP_Category;
	public string IP_ID = "long";
	public string IP_Name_KR = string.Empty;
	public string IP_Name_EN = string.Empty;
	public string IP_Name_VN = string.Empty;
	public string IP_Name_JP = string.Empty;
	public string IP_Name_CH1 = string.Empty;
	public string IP_Name_CH2 = string.Empty;
	public string IP_Name_ES = string.Empty;
	public string IP_Name_FR = string.Empty;
	public string IP_Name_RU = string.Empty;
	public string IP_Name_TH = string.Empty;
	public string IP_Name_DE = string.Empty;
	public string IP_Name_PT = string.Empty;
	/// <summary>
	/// The buy and sell amounts, IP_Buy_Able, the requirement IDs and IP_Req_Time are text.
	/// IP_Sell_Able, by contrast, is an int, so callers must parse only the string fields.
	/// </summary>
	public string IP_Buy_Coin = "long";
	public string IP_Buy_Cash = "long";
	public string IP_Buy_Able = "long";
	public string IP_Sell_Coin = "long";
	public string IP_Sell_Cash = "long";
	public string IP_Req_Build_ID = "long";
	public string IP_Req_Material_ID_No1 = "long";
	public string IP_Req_Material_ID_No2 = "long";
	public string IP_Req_Material_ID_No3 = "long";
	public string IP_Req_Time = "long";
	public string IP_Desc_KR = string.Empty;
	public string IP_Desc_EN = string.Empty;
	public string IP_Desc_VN = string.Empty;
	public string IP_Desc_JP = string.Empty;
	public string IP_Desc_CH1 = string.Empty;
	public string IP_Desc_CH2 = string.Empty;
	public string IP_Desc_ES = string.Empty;
	public string IP_Desc_FR = string.Empty;
	public string IP_Desc_RU = string.Empty;
	public string IP_Desc_TH = string.Empty;
	public string IP_Desc_DE = string.Empty;
	public string IP_Desc_PT = string.Empty;
	public string IP_MiniPros_ID = "long";
	public string IP_MainProcess_ID = string.Empty;
	/// <summary>
	/// Starts true, unlike int flags such as IP_Sell_Able, which default to 0.
	/// </summary>
	public bool IP_Hidden_Choice = true;
	public string pathName = string.Empty;
	public string IP_Icon = string.Empty;


	/// <summary>
	/// Left empty so the field initializers set all defaults. XmlSerializer needs a public
	/// parameterless constructor to create instances.
	/// </summary>
	public Tbl_Base_IP_Info()
	{
	}

	/// <summary>
	/// Example: a LanguageType equal to Config.Language.FR fails the KR through ES tests and
	/// returns IP_Name_FR. A value matching none of the eleven tests, including EN, returns
	/// IP_Name_EN. An empty field is returned as is.
	/// </summary>
	public string GetLangName ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return IP_Name_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return IP_Name_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return IP_Name_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return IP_Name_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return IP_Name_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return IP_Name_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return IP_Name_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return IP_Name_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return IP_Name_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return IP_Name_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return IP_Name_PT;

		return IP_Name_EN;
	}

	/// <summary>
	/// Keeps the same test order and English fallback as GetLangName, so a name and description
	/// shown together come from the same language.
	/// </summary>
	public string GetLangDesc ()
	{
		if(DataManager.Instance.LanguageType == (int)Config.Language.KR)			return IP_Desc_KR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.VN)			return IP_Desc_VN;
		if(DataManager.Instance.LanguageType == (int)Config.Language.JP)			return IP_Desc_JP;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH1)			return IP_Desc_CH1;
		if(DataManager.Instance.LanguageType == (int)Config.Language.CH2)			return IP_Desc_CH2;
		if(DataManager.Instance.LanguageType == (int)Config.Language.ES)			return IP_Desc_ES;
		if(DataManager.Instance.LanguageType == (int)Config.Language.FR)			return IP_Desc_FR;
		if(DataManager.Instance.LanguageType == (int)Config.Language.RU)			return IP_Desc_RU;
		if(DataManager.Instance.LanguageType == (int)Config.Language.TH)			return IP_Desc_TH;
		if(DataManager.Instance.LanguageType == (int)Config.Language.DE)			return IP_Desc_DE;
		if(DataManager.Instance.LanguageType == (int)Config.Language.PT)			return IP_Desc_PT;
		
		return IP_Desc_EN;
	}

}
