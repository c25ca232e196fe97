/*
 * Converts server table data into typed table records for the DataManager; the data arrives
 * already deserialized into nested Dictionary<string, object> trees. The product, sub-product and
 * option parsers look up one wrapper key at the top level, walk its child dictionaries and add one
 * record per child to a list the caller owns. The two Init methods instead treat the whole tree as
 * the table and store the result in the db_Tbl_Base_Adv_Map_Info and db_Tbl_Base_Build_Info
 * arrays. Each method first writes m_sTableName, the state they all share, and every field is read
 * through the GetDict* helpers by its exact JSON key. GetMproductInfo and GetSproductInfo read the
 * same Mproduct_Info subtree, so their outputs line up by position only under the conditions noted
 * on GetSproductInfo.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public partial class DataManager : MonoBehaviour {

	/// <summary>
	/// Fills listInfo with one Tbl_Mproduct_Info per entry under the top-level Mproduct_Info key.
	/// Records are appended without clearing what listInfo already holds, so calling this twice
	/// with the same list doubles it. If json has no Mproduct_Info key, nothing is added. The key
	/// of each product entry is ignored and only its value dictionary is read.
	/// </summary>
	public void GetMproductInfo(object json, List<Tbl_Mproduct_Info> listInfo)
	{
		// This is set before any cast or lookup, so if a cast below throws, m_sTableName still
		// names the table that was being parsed.
		m_sTableName = "MproductInfo";
		
		// The explicit cast throws InvalidCastException if json is not a Dictionary<string,
		// object>. A null json passes the cast as null and then fails at the foreach.
		Dictionary<string, object> jsonInfo = (Dictionary<string, object>)json;
		
		// The whole top level is walked key by key until the wrapper key is found.
		foreach (KeyValuePair<string, object> item in jsonInfo)
		{
			// CompareTo returning 0 is the match test; every other top-level key is skipped
			// without its value being read.
			if(item.Key.CompareTo("Mproduct_Info") == 0)
			{		
				// The value under Mproduct_Info must itself be a dictionary whose values are
				// product dictionaries. Any other shape throws on these casts and stops the parse,
				// leaving the records added so far in listInfo.
				Dictionary<string, object> jsonMproduct = (Dictionary<string, object>)item.Value;				
				foreach (KeyValuePair<string, object> mproductInfo in jsonMproduct)
				{			
					Dictionary<string, object> jsonMproductInfo = (Dictionary<string, object>)mproductInfo.Value;
					
					Tbl_Mproduct_Info tblInfo = new Tbl_Mproduct_Info();
					
					// Fields are read strictly by their JSON key spelling, so a renamed server
					// column must also be renamed in the matching string here. The localized
					// fields repeat one suffix set for each text group: KR, EN, VN, JP, CH1, CH2,
					// ES, FR, RU, TH, DE, PT.
					tblInfo.Mproduct_Code = GetDictString(jsonMproductInfo, "Mproduct_Code");
					tblInfo.Mproduct_Att_Code = GetDictString(jsonMproductInfo, "Mproduct_Att_Code");
					tblInfo.Mproduct_List_Name_KR = GetDictString(jsonMproductInfo, "Mproduct_List_Name_KR");
					tblInfo.Mproduct_List_Name_EN = GetDictString(jsonMproductInfo, "Mproduct_List_Name_EN");
					tblInfo.Mproduct_List_Name_VN = GetDictString(jsonMproductInfo, "Mproduct_List_Name_VN");
					tblInfo.Mproduct_List_Name_JP = GetDictString(jsonMproductInfo, "Mproduct_List_Name_JP");
					tblInfo.Mproduct_List_Name_CH1 = GetDictString(jsonMproductInfo, "Mproduct_List_Name_CH1");
					tblInfo.Mproduct_List_Name_CH2 = GetDictString(jsonMproductInfo, "Mproduct_List_Name_CH2");
					tblInfo.Mproduct_List_Name_ES = GetDictString(jsonMproductInfo, "Mproduct_List_Name_ES");
					tblInfo.Mproduct_List_Name_FR = GetDictString(jsonMproductInfo, "Mproduct_List_Name_FR");
					tblInfo.Mproduct_List_Name_RU = GetDictString(jsonMproductInfo, "Mproduct_List_Name_RU");
					tblInfo.Mproduct_List_Name_TH = GetDictString(jsonMproductInfo, "Mproduct_List_Name_TH");
					tblInfo.Mproduct_List_Name_DE = GetDictString(jsonMproductInfo, "Mproduct_List_Name_DE");
					tblInfo.Mproduct_List_Name_PT = GetDictString(jsonMproductInfo, "Mproduct_List_Name_PT");
					tblInfo.Mproduct_Name_KR = GetDictString(jsonMproductInfo, "Mproduct_Name_KR");
					tblInfo.Mproduct_Name_EN = GetDictString(jsonMproductInfo, "Mproduct_Name_EN");
					tblInfo.Mproduct_Name_VN = GetDictString(jsonMproductInfo, "Mproduct_Name_VN");
					tblInfo.Mproduct_Name_JP = GetDictString(jsonMproductInfo, "Mproduct_Name_JP");
					tblInfo.Mproduct_Name_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Name_CH1");
					tblInfo.Mproduct_Name_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Name_CH2");
					tblInfo.Mproduct_Name_ES = GetDictString(jsonMproductInfo, "Mproduct_Name_ES");
					tblInfo.Mproduct_Name_FR = GetDictString(jsonMproductInfo, "Mproduct_Name_FR");
					tblInfo.Mproduct_Name_RU = GetDictString(jsonMproductInfo, "Mproduct_Name_RU");
					tblInfo.Mproduct_Name_TH = GetDictString(jsonMproductInfo, "Mproduct_Name_TH");
					tblInfo.Mproduct_Name_DE = GetDictString(jsonMproductInfo, "Mproduct_Name_DE");
					tblInfo.Mproduct_Name_PT = GetDictString(jsonMproductInfo, "Mproduct_Name_PT");
					// Category codes, status, age range, sex and movie type are read through
					// GetDictInt rather than the string reader.
					tblInfo.Mproduct_Main_Category = GetDictInt(jsonMproductInfo, "Mproduct_Main_Category");
					tblInfo.Mproduct_Sub_Category = GetDictInt(jsonMproductInfo, "Mproduct_Sub_Category");
					tblInfo.Mproduct_Simple_Text_KR = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_KR");
					tblInfo.Mproduct_Simple_Text_EN = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_EN");
					tblInfo.Mproduct_Simple_Text_VN = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_VN");
					tblInfo.Mproduct_Simple_Text_JP = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_JP");
					tblInfo.Mproduct_Simple_Text_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_CH1");
					tblInfo.Mproduct_Simple_Text_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_CH2");
					tblInfo.Mproduct_Simple_Text_ES = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_ES");
					tblInfo.Mproduct_Simple_Text_FR = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_FR");
					tblInfo.Mproduct_Simple_Text_RU = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_RU");
					tblInfo.Mproduct_Simple_Text_TH = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_TH");
					tblInfo.Mproduct_Simple_Text_DE = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_DE");
					tblInfo.Mproduct_Simple_Text_PT = GetDictString(jsonMproductInfo, "Mproduct_Simple_Text_PT");
					// Prices and delivery charges use the separate GetDictMoney reader instead of
					// GetDictInt.
					tblInfo.Mproduct_Base_Price = GetDictMoney(jsonMproductInfo, "Mproduct_Base_Price");
					tblInfo.Mproduct_Model_Name_KR = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_KR");
					tblInfo.Mproduct_Model_Name_EN = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_EN");
					tblInfo.Mproduct_Model_Name_VN = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_VN");
					tblInfo.Mproduct_Model_Name_JP = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_JP");
					tblInfo.Mproduct_Model_Name_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_CH1");
					tblInfo.Mproduct_Model_Name_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_CH2");
					tblInfo.Mproduct_Model_Name_ES = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_ES");
					tblInfo.Mproduct_Model_Name_FR = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_FR");
					tblInfo.Mproduct_Model_Name_RU = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_RU");
					tblInfo.Mproduct_Model_Name_TH = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_TH");
					tblInfo.Mproduct_Model_Name_DE = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_DE");
					tblInfo.Mproduct_Model_Name_PT = GetDictString(jsonMproductInfo, "Mproduct_Model_Name_PT");
					tblInfo.Mproduct_Country_KR = GetDictString(jsonMproductInfo, "Mproduct_Country_KR");
					tblInfo.Mproduct_Country_EN = GetDictString(jsonMproductInfo, "Mproduct_Country_EN");
					tblInfo.Mproduct_Country_VN = GetDictString(jsonMproductInfo, "Mproduct_Country_VN");
					tblInfo.Mproduct_Country_JP = GetDictString(jsonMproductInfo, "Mproduct_Country_JP");
					tblInfo.Mproduct_Country_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Country_CH1");
					tblInfo.Mproduct_Country_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Country_CH2");
					tblInfo.Mproduct_Country_ES = GetDictString(jsonMproductInfo, "Mproduct_Country_ES");
					tblInfo.Mproduct_Country_FR = GetDictString(jsonMproductInfo, "Mproduct_Country_FR");
					tblInfo.Mproduct_Country_RU = GetDictString(jsonMproductInfo, "Mproduct_Country_RU");
					tblInfo.Mproduct_Country_TH = GetDictString(jsonMproductInfo, "Mproduct_Country_TH");
					tblInfo.Mproduct_Country_DE = GetDictString(jsonMproductInfo, "Mproduct_Country_DE");
					tblInfo.Mproduct_Country_PT = GetDictString(jsonMproductInfo, "Mproduct_Country_PT");
					tblInfo.Mproduct_Maker_KR = GetDictString(jsonMproductInfo, "Mproduct_Maker_KR");
					tblInfo.Mproduct_Maker_EN = GetDictString(jsonMproductInfo, "Mproduct_Maker_EN");
					tblInfo.Mproduct_Maker_VN = GetDictString(jsonMproductInfo, "Mproduct_Maker_VN");
					tblInfo.Mproduct_Maker_JP = GetDictString(jsonMproductInfo, "Mproduct_Maker_JP");
					tblInfo.Mproduct_Maker_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Maker_CH1");
					tblInfo.Mproduct_Maker_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Maker_CH2");
					tblInfo.Mproduct_Maker_ES = GetDictString(jsonMproductInfo, "Mproduct_Maker_ES");
					tblInfo.Mproduct_Maker_FR = GetDictString(jsonMproductInfo, "Mproduct_Maker_FR");
					tblInfo.Mproduct_Maker_RU = GetDictString(jsonMproductInfo, "Mproduct_Maker_RU");
					tblInfo.Mproduct_Maker_TH = GetDictString(jsonMproductInfo, "Mproduct_Maker_TH");
					tblInfo.Mproduct_Maker_DE = GetDictString(jsonMproductInfo, "Mproduct_Maker_DE");
					tblInfo.Mproduct_Maker_PT = GetDictString(jsonMproductInfo, "Mproduct_Maker_PT");
					tblInfo.Mproduct_ContactNo_KR = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_KR");
					tblInfo.Mproduct_ContactNo_EN = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_EN");
					tblInfo.Mproduct_ContactNo_VN = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_VN");
					tblInfo.Mproduct_ContactNo_JP = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_JP");
					tblInfo.Mproduct_ContactNo_CH1 = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_CH1");
					tblInfo.Mproduct_ContactNo_CH2 = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_CH2");
					tblInfo.Mproduct_ContactNo_ES = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_ES");
					tblInfo.Mproduct_ContactNo_FR = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_FR");
					tblInfo.Mproduct_ContactNo_RU = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_RU");
					tblInfo.Mproduct_ContactNo_TH = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_TH");
					tblInfo.Mproduct_ContactNo_DE = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_DE");
					tblInfo.Mproduct_ContactNo_PT = GetDictString(jsonMproductInfo, "Mproduct_ContactNo_PT");
					tblInfo.Mproduct_Detail_Text_KR = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_KR");
					tblInfo.Mproduct_Detail_Text_EN = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_EN");
					tblInfo.Mproduct_Detail_Text_VN = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_VN");
					tblInfo.Mproduct_Detail_Text_JP = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_JP");
					tblInfo.Mproduct_Detail_Text_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_CH1");
					tblInfo.Mproduct_Detail_Text_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_CH2");
					tblInfo.Mproduct_Detail_Text_ES = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_ES");
					tblInfo.Mproduct_Detail_Text_FR = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_FR");
					tblInfo.Mproduct_Detail_Text_RU = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_RU");
					tblInfo.Mproduct_Detail_Text_TH = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_TH");
					tblInfo.Mproduct_Detail_Text_DE = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_DE");
					tblInfo.Mproduct_Detail_Text_PT = GetDictString(jsonMproductInfo, "Mproduct_Detail_Text_PT");
					tblInfo.Mproduct_Delivery_Info_KR = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_KR");
					tblInfo.Mproduct_Delivery_Info_EN = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_EN");
					tblInfo.Mproduct_Delivery_Info_VN = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_VN");
					tblInfo.Mproduct_Delivery_Info_JP = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_JP");
					tblInfo.Mproduct_Delivery_Info_CH1 = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_CH1");
					tblInfo.Mproduct_Delivery_Info_CH2 = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_CH2");
					tblInfo.Mproduct_Delivery_Info_ES = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_ES");
					tblInfo.Mproduct_Delivery_Info_FR = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_FR");
					tblInfo.Mproduct_Delivery_Info_RU = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_RU");
					tblInfo.Mproduct_Delivery_Info_TH = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_TH");
					tblInfo.Mproduct_Delivery_Info_DE = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_DE");
					tblInfo.Mproduct_Delivery_Info_PT = GetDictString(jsonMproductInfo, "Mproduct_Delivery_Info_PT");
					tblInfo.Mproduct_Status = GetDictInt(jsonMproductInfo, "Mproduct_Status");
					tblInfo.Mproduct_Option1_List = GetDictString(jsonMproductInfo, "Mproduct_Option1_List");
					tblInfo.Mproduct_Option2_List = GetDictString(jsonMproductInfo, "Mproduct_Option2_List");
					tblInfo.Mproduct_Option3_List = GetDictString(jsonMproductInfo, "Mproduct_Option3_List");
					// These image entries are read with GetDictBool, and the stored value later
					// decides whether each detail image URL is loaded.
					tblInfo.Mproduct_List_Image = GetDictBool(jsonMproductInfo, "Mproduct_List_Image");
					tblInfo.Mproduct_Thum_Image = GetDictBool(jsonMproductInfo, "Mproduct_Thum_Image");
					tblInfo.Mproduct_Image1 = GetDictBool(jsonMproductInfo, "Mproduct_Image1");
					tblInfo.Mproduct_Image2 = GetDictBool(jsonMproductInfo, "Mproduct_Image2");
					tblInfo.Mproduct_Image3 = GetDictBool(jsonMproductInfo, "Mproduct_Image3");
					tblInfo.Mproduct_Image4 = GetDictBool(jsonMproductInfo, "Mproduct_Image4");
					// For delivery settings, way, commission and condition are read as integers,
					// while the two charges go through GetDictMoney.
					tblInfo.Delivery_Way = GetDictInt(jsonMproductInfo, "Delivery_Way");
					tblInfo.Delivery_Commision = GetDictInt(jsonMproductInfo, "Delivery_Commision");
					tblInfo.Delivery_Charge = GetDictMoney(jsonMproductInfo, "Delivery_Charge");
					tblInfo.Delivery_Condition = GetDictInt(jsonMproductInfo, "Delivery_Condition");
					tblInfo.Condition_Charge = GetDictMoney(jsonMproductInfo, "Condition_Charge");
					tblInfo.Mproduct_Min_Age = GetDictInt(jsonMproductInfo, "Mproduct_Min_Age");
					tblInfo.Mproduct_Max_Age = GetDictInt(jsonMproductInfo, "Mproduct_Max_Age");
					tblInfo.Mproduct_Sex = GetDictInt(jsonMproductInfo, "Mproduct_Sex");
					tblInfo.Mproduct_Movie_Type = GetDictInt(jsonMproductInfo, "Mproduct_Movie_Type");
					// One license value is read per language suffix, using GetDictBool like the
					// image entries above.
					tblInfo.Mproduct_License_KR = GetDictBool(jsonMproductInfo, "Mproduct_License_KR");
					tblInfo.Mproduct_License_EN = GetDictBool(jsonMproductInfo, "Mproduct_License_EN");
					tblInfo.Mproduct_License_VN = GetDictBool(jsonMproductInfo, "Mproduct_License_VN");
					tblInfo.Mproduct_License_JP = GetDictBool(jsonMproductInfo, "Mproduct_License_JP");
					tblInfo.Mproduct_License_CH1 = GetDictBool(jsonMproductInfo, "Mproduct_License_CH1");
					tblInfo.Mproduct_License_CH2 = GetDictBool(jsonMproductInfo, "Mproduct_License_CH2");
					tblInfo.Mproduct_License_ES = GetDictBool(jsonMproductInfo, "Mproduct_License_ES");
					tblInfo.Mproduct_License_FR = GetDictBool(jsonMproductInfo, "Mproduct_License_FR");
					tblInfo.Mproduct_License_RU = GetDictBool(jsonMproductInfo, "Mproduct_License_RU");
					tblInfo.Mproduct_License_TH = GetDictBool(jsonMproductInfo, "Mproduct_License_TH");
					tblInfo.Mproduct_License_DE = GetDictBool(jsonMproductInfo, "Mproduct_License_DE");
					tblInfo.Mproduct_License_PT = GetDictBool(jsonMproductInfo, "Mproduct_License_PT");
					// The product, list-image and thumbnail URLs are read unconditionally, unlike
					// the four detail-image URLs below.
					tblInfo.Mproduct_URL = GetDictString(jsonMproductInfo, "Mproduct_URL");
					tblInfo.Mproduct_List_Image_url = GetDictString(jsonMproductInfo, "Mproduct_List_Image_url");
					tblInfo.Mproduct_Thum_Image_url = GetDictString(jsonMproductInfo, "Mproduct_Thum_Image_url");

					// A detail image URL is read only when its flag compares above zero. For
					// example, with Mproduct_Image1 at 1 and Mproduct_Image2 at 0, this reads
					// Mproduct_Image1_url and leaves Mproduct_Image2_url unassigned by this
					// method, whatever the JSON holds for it.
					if(tblInfo.Mproduct_Image1 > 0)
						tblInfo.Mproduct_Image1_url = GetDictString(jsonMproductInfo, "Mproduct_Image1_url");
					
					if(tblInfo.Mproduct_Image2 > 0)
						tblInfo.Mproduct_Image2_url = GetDictString(jsonMproductInfo, "Mproduct_Image2_url");

					if(tblInfo.Mproduct_Image3 > 0)
						tblInfo.Mproduct_Image3_url = GetDictString(jsonMproductInfo, "Mproduct_Image3_url");

					if(tblInfo.Mproduct_Image4 > 0)
						tblInfo.Mproduct_Image4_url = GetDictString(jsonMproductInfo, "Mproduct_Image4_url");
					
					// Records are appended in the order the Mproduct_Info dictionary enumerates
					// its entries. GetSproductInfo walks the same entries in that order when it
					// fills its array slots.
					listInfo.Add(tblInfo);
					
				}

				// Only the first Mproduct_Info match is processed; breaking here also skips any
				// top-level keys that come after it.
				break;
			}
		}
	}
	
	/// <summary>
	/// Fills arrayListInfo with the sub-product lists nested under each product in Mproduct_Info,
	/// one list per product that carries a Sproduct_Info key. The caller allocates the array and
	/// must give it at least as many slots as there are such products. Otherwise the write at
	/// arrayListInfo[idx] throws IndexOutOfRangeException after earlier slots were already
	/// replaced. Slots past the last filled one are left as they were.
	/// </summary>
	public void GetSproductInfo(object json, List<Tbl_Sproduct_Info>[] arrayListInfo)
	{
		m_sTableName = "SproductInfo";
		
		Dictionary<string, object> jsonInfo = (Dictionary<string, object>)json;
		
		// idx counts only the products that had a Sproduct_Info entry. With products A, B and C
		// where B lacks the key, A's list goes to slot 0 and C's to slot 1. Slot i therefore
		// matches listInfo[i] from GetMproductInfo only when every product has the key and
		// listInfo started empty.
		int idx = 0;
		foreach (KeyValuePair<string, object> item in jsonInfo)
		{
			if(item.Key.CompareTo("Mproduct_Info") == 0)
			{
				Dictionary<string, object> jsonMproduct = (Dictionary<string, object>)item.Value;
				
				foreach (KeyValuePair<string, object> mproductItem in jsonMproduct)
				{
					// Here the product dictionary is scanned key by key, rather than read field by
					// field, to find its nested Sproduct_Info table.
					Dictionary<string, object> jsonSproduct = (Dictionary<string, object>)mproductItem.Value;
					 
					foreach (KeyValuePair<string, object> sproductItem in jsonSproduct)
					{
						// Dictionary keys are unique, so each product contributes at most one
						// slot.
						if(sproductItem.Key.CompareTo("Sproduct_Info") == 0)
						{
							// A fresh list replaces whatever the slot held, so re-parsing into the
							// same array overwrites it, unlike the list parameters of the other
							// methods, which are appended to.
							arrayListInfo[idx] = new List<Tbl_Sproduct_Info>();
							
							Dictionary<string, object> jsonSproductInfo = (Dictionary<string, object>)sproductItem.Value;
						
							// Each entry of Sproduct_Info is one sub-product record; an empty
							// Sproduct_Info still claims a slot, which then holds an empty list.
							foreach (KeyValuePair<string, object> sproductInfo in jsonSproductInfo)
							{			
								Dictionary<string, object> jsonSproduct2 = (Dictionary<string, object>)sproductInfo.Value;
								
								// One record is built per sub-product; fields absent from the JSON
								// get whatever GetDictString, GetDictInt and GetDictMoney return
								// for a missing key.
								Tbl_Sproduct_Info tblInfo = new Tbl_Sproduct_Info();

								tblInfo.Sproduct_Code = GetDictString(jsonSproduct2, "Sproduct_Code");
								tblInfo.Sproduct_Att_Code = GetDictString(jsonSproduct2, "Sproduct_Att_Code");
								tblInfo.Sproduct_Name_KR = GetDictString(jsonSproduct2, "Sproduct_Name_KR");
								tblInfo.Sproduct_Name_EN = GetDictString(jsonSproduct2, "Sproduct_Name_EN");
								tblInfo.Sproduct_Name_VN = GetDictString(jsonSproduct2, "Sproduct_Name_VN");
								tblInfo.Sproduct_Name_JP = GetDictString(jsonSproduct2, "Sproduct_Name_JP");
								tblInfo.Sproduct_Name_CH1 = GetDictString(jsonSproduct2, "Sproduct_Name_CH1");
								tblInfo.Sproduct_Name_CH2 = GetDictString(jsonSproduct2, "Sproduct_Name_CH2");
								tblInfo.Sproduct_Name_ES = GetDictString(jsonSproduct2, "Sproduct_Name_ES");
								tblInfo.Sproduct_Name_FR = GetDictString(jsonSproduct2, "Sproduct_Name_FR");
								tblInfo.Sproduct_Name_RU = GetDictString(jsonSproduct2, "Sproduct_Name_RU");
								tblInfo.Sproduct_Name_TH = GetDictString(jsonSproduct2, "Sproduct_Name_TH");
								tblInfo.Sproduct_Name_DE = GetDictString(jsonSproduct2, "Sproduct_Name_DE");
								tblInfo.Sproduct_Name_PT = GetDictString(jsonSproduct2, "Sproduct_Name_PT");
								// Each of the three option slots pairs a group code string with an
								// integer option value.
								tblInfo.Option_Group_Code1 = GetDictString(jsonSproduct2, "Option_Group_Code1");
								tblInfo.Sproduct_Option1 = GetDictInt(jsonSproduct2, "Sproduct_Option1");
								tblInfo.Option_Group_Code2 = GetDictString(jsonSproduct2, "Option_Group_Code2");
								tblInfo.Sproduct_Option2 = GetDictInt(jsonSproduct2, "Sproduct_Option2");
								tblInfo.Option_Group_Code3 = GetDictString(jsonSproduct2, "Option_Group_Code3");
								tblInfo.Sproduct_Option3 = GetDictInt(jsonSproduct2, "Sproduct_Option3");
								// The price goes through GetDictMoney, while status and count are
								// integers.
								tblInfo.Sproduct_Price = GetDictMoney(jsonSproduct2, "Sproduct_Price");
								tblInfo.Sproduct_Status = GetDictInt(jsonSproduct2, "Sproduct_Status");
								tblInfo.Sproduct_Count = GetDictInt(jsonSproduct2, "Sproduct_Count");
                                  
								arrayListInfo[idx].Add(tblInfo);
							}
							
							// idx advances only after a Sproduct_Info table was parsed, which
							// keeps the slot numbering dense.
							idx++;
						}
					}
					
				}					
				// As in GetMproductInfo, parsing ends at the first Mproduct_Info key.
				break;
			}
		}
	}

	/// <summary>
	/// Appends one Tbl_Option_Code per entry under the top-level Option_Code key to listOption,
	/// without clearing it first. A json lacking that key leaves the list unchanged.
	/// </summary>
	public void GetOptionCode(object json, List<Tbl_Option_Code> listOption)
	{
		m_sTableName = "OptionCode";

		Dictionary<string, object> jsonInfo = (Dictionary<string, object>)json;

		foreach (KeyValuePair<string, object> item in jsonInfo)
		{
			if(item.Key.CompareTo("Option_Code") == 0)
			{
				Dictionary<string, object> jsonOpttion = (Dictionary<string, object>)item.Value;

				foreach (KeyValuePair<string, object> jsonItem in jsonOpttion)
				{
					// Every entry must be a dictionary; any other value type throws on this cast
					// after earlier options were already added.
					Dictionary<string, object> jsonInfo1 = (Dictionary<string, object>)jsonItem.Value;

					Tbl_Option_Code tblInfo = new Tbl_Option_Code();
					// The group code is stored alongside Option_Count and a localized name for
					// each of the twelve language suffixes.
					tblInfo.Option_Group_Code = GetDictString(jsonInfo1, "Option_Group_Code");
					tblInfo.Option_Count = GetDictInt(jsonInfo1, "Option_Count");
					tblInfo.Option_Name_KR = GetDictString(jsonInfo1, "Option_Name_KR");
					tblInfo.Option_Name_EN = GetDictString(jsonInfo1, "Option_Name_EN");
					tblInfo.Option_Name_VN = GetDictString(jsonInfo1, "Option_Name_VN");
					tblInfo.Option_Name_JP = GetDictString(jsonInfo1, "Option_Name_JP");
					tblInfo.Option_Name_CH1 = GetDictString(jsonInfo1, "Option_Name_CH1");
					tblInfo.Option_Name_CH2 = GetDictString(jsonInfo1, "Option_Name_CH2");
					tblInfo.Option_Name_ES = GetDictString(jsonInfo1, "Option_Name_ES");
					tblInfo.Option_Name_FR = GetDictString(jsonInfo1, "Option_Name_FR");
					tblInfo.Option_Name_RU = GetDictString(jsonInfo1, "Option_Name_RU");
					tblInfo.Option_Name_TH = GetDictString(jsonInfo1, "Option_Name_TH");
					tblInfo.Option_Name_DE = GetDictString(jsonInfo1, "Option_Name_DE");
					tblInfo.Option_Name_PT = GetDictString(jsonInfo1, "Option_Name_PT");
					
					listOption.Add(tblInfo);
				}
				// Scanning stops after the first Option_Code match.
				break;
			}
		}
	}

	/// <summary>
	/// Rebuilds db_Tbl_Base_Adv_Map_Info from json, treating every top-level entry as one map
	/// record, so there is no wrapper key to search for. The keys of the top-level entries are not
	/// stored.
	/// </summary>
	public void InitBaseAdventureMapInfo(object json)
	{
		m_sTableName = "BaseAdventureMapInfo";
		
		// Records are gathered in a temporary list first and copied into the array once the count
		// is known. As a result, the shared array is replaced only if every entry parsed without a
		// cast failure.
		List<Tbl_Base_Adv_Map_Info> list = new List<Tbl_Base_Adv_Map_Info> ();
		
		// A null or non-dictionary json fails at this cast or the foreach before anything is
		// stored.
		foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)json)
		{
			Tbl_Base_Adv_Map_Info info = new Tbl_Base_Adv_Map_Info ();

			Dictionary<string, object> jsonItem = (Dictionary<string, object>)item.Value;

			info.Map_ID = GetDictString(jsonItem, "Map_ID");
			info.Map_Name = GetDictString(jsonItem, "Map_Name");
			info.Map_Search_Time = GetDictString(jsonItem, "Map_Search_Time");
			// The JSON key is Map_RateID, without the underscore the field name has, so this is
			// the line to change if that key changes.
			info.Map_Rate_ID = GetDictString(jsonItem, "Map_RateID");
			// The completion reward is the only integer column in this table; the search time is
			// kept as a string.
			info.Map_Complete_Reward_Exp = GetDictInt(jsonItem, "Map_Complete_Reward_Exp");
			info.Map_Desc = GetDictString(jsonItem, "Map_Desc");			

			list.Add (info);
		}

		// A new array sized to the list replaces the previous one; for an empty json it becomes a
		// zero-length array rather than null.
		db_Tbl_Base_Adv_Map_Info=new Tbl_Base_Adv_Map_Info[list.Count];
		for (int i =0 ;i<list.Count;i++)
		{
			db_Tbl_Base_Adv_Map_Info[i]=list[i];
		}
		// Clearing the local list does not affect the array, whose slots were already assigned.
		list.Clear();
	}
	
	/// <summary>
	/// Rebuilds db_Tbl_Base_Build_Info with one record per top-level json entry, again with no
	/// wrapper key.
	/// </summary>
	public void InitBaseBuildInfo(object json)
	{
		m_sTableName = "BaseBuildInfo";

		Dictionary<string, object> jsonInfo = (Dictionary<string, object>)json;

		// The array is allocated and assigned before any entry is parsed. A cast failure partway
		// therefore leaves db_Tbl_Base_Build_Info replaced by an array whose later slots were
		// never filled, unlike the list-then-copy approach in InitBaseAdventureMapInfo.
		db_Tbl_Base_Build_Info = new Tbl_Base_Build_Info[jsonInfo.Count];
		int idx = 0;

		foreach (KeyValuePair<string, object> item in jsonInfo)
		{
			// Each value must be a dictionary holding the build's columns.
			Dictionary<string, object> jsonInfo1 = (Dictionary<string, object>)item.Value;

			// Each slot gets its own new record before its fields are set through the array index.
			db_Tbl_Base_Build_Info[idx] = new Tbl_Base_Build_Info();

			db_Tbl_Base_Build_Info[idx].Build_Type = GetDictInt(jsonInfo1, "Build_Type");
			db_Tbl_Base_Build_Info[idx].Build_ID = GetDictString(jsonInfo1, "Build_ID");
			db_Tbl_Base_Build_Info[idx].Build_Name_KR = GetDictString(jsonInfo1, "Build_Name_KR");
			db_Tbl_Base_Build_Info[idx].Build_Name_EN = GetDictString(jsonInfo1, "Build_Name_EN");
			db_Tbl_Base_Build_Info[idx].Build_Name_VN = GetDictString(jsonInfo1, "Build_Name_VN");
			db_Tbl_Base_Build_Info[idx].Build_Name_JP = GetDictString(jsonInfo1, "Build_Name_JP");
			db_Tbl_Base_Build_Info[idx].Build_Name_CH1 = GetDictString(jsonInfo1, "Build_Name_CH1");
			db_Tbl_Base_Build_Info[idx].Build_Name_CH2 = GetDictString(jsonInfo1, "Build_Name_CH2");
			db_Tbl_Base_Build_Info[idx].Build_Name_ES = GetDictString(jsonInfo1, "Build_Name_ES");
			db_Tbl_Base_Build_Info[idx].Build_Name_FR = GetDictString(jsonInfo1, "Build_Name_FR");
			db_Tbl_Base_Build_Info[idx].Build_Name_RU = GetDictString(jsonInfo1, "Build_Name_RU");
			db_Tbl_Base_Build_Info[idx].Build_Name_TH = GetDictString(jsonInfo1, "Build_Name_TH");
			db_Tbl_Base_Build_Info[idx].Build_Name_DE = GetDictString(jsonInfo1, "Build_Name_DE");
			db_Tbl_Base_Build_Info[idx].Build_Name_PT = GetDictString(jsonInfo1, "Build_Name_PT");
			db_Tbl_Base_Build_Info[idx].Build_Apper_Level = GetDictInt(jsonInfo1, "Build_Apper_Level");
			db_Tbl_Base_Build_Info[idx].Build_Move_Able = GetDictInt(jsonInfo1, "Build_Move_Able");
			db_Tbl_Base_Build_Info[idx].Build_X_Size = GetDictInt(jsonInfo1, "Build_X_Size");
			db_Tbl_Base_Build_Info[idx].Build_Y_Size = GetDictInt(jsonInfo1, "Build_Y_Size");
			// Buy and sell prices in coin and cash are read as strings, not through GetDictMoney
			// or GetDictInt.
			db_Tbl_Base_Build_Info[idx].Build_Buy_Coin = GetDictString(jsonInfo1, "Build_Buy_Coin");
			db_Tbl_Base_Build_Info[idx].Build_Buy_Cash = GetDictString(jsonInfo1, "Build_Buy_Cash");
			db_Tbl_Base_Build_Info[idx].Build_Sell_Coin = GetDictString(jsonInfo1, "Build_Sell_Coin");
			db_Tbl_Base_Build_Info[idx].Build_Sell_Cash = GetDictString(jsonInfo1, "Build_Sell_Cash");
			db_Tbl_Base_Build_Info[idx].Build_Max_Install_Count = GetDictInt(jsonInfo1, "Build_Max_Install_Count");

			db_Tbl_Base_Build_Info[idx].Build_Max_Produce_Count = GetDictInt(jsonInfo1, "Build_Max_Produce_Count");
			db_Tbl_Base_Build_Info[idx].Build_Req_Material_Type = GetDictInt(jsonInfo1, "Build_Req_Material_Type");
			// The JSON key is Build_Req_Material_ItemID, while the field is Build_Req_Material_ID.
			db_Tbl_Base_Build_Info[idx].Build_Req_Material_ID = GetDictString(jsonInfo1, "Build_Req_Material_ItemID");
			db_Tbl_Base_Build_Info[idx].Build_Function_Type = GetDictInt(jsonInfo1, "Build_Function_Type");
			db_Tbl_Base_Build_Info[idx].Build_Function_ID = GetDictString(jsonInfo1, "Build_Function_ID");
			// The required time is kept as a string, like Map_Search_Time in the adventure map
			// table.
			db_Tbl_Base_Build_Info[idx].Build_Req_Time = GetDictString(jsonInfo1, "Build_Req_Time");
			db_Tbl_Base_Build_Info[idx].Build_Evolution_Level = GetDictInt(jsonInfo1, "Build_Evolution_Level");
			db_Tbl_Base_Build_Info[idx].Build_Buy_Count = GetDictInt(jsonInfo1, "Build_Buy_Count");
			db_Tbl_Base_Build_Info[idx].Build_Desc_KR = GetDictString(jsonInfo1, "Build_Desc_KR");
			db_Tbl_Base_Build_Info[idx].Build_Desc_EN = GetDictString(jsonInfo1, "Build_Desc_EN");
			db_Tbl_Base_Build_Info[idx].Build_Desc_VN = GetDictString(jsonInfo1, "Build_Desc_VN");
			db_Tbl_Base_Build_Info[idx].Build_Desc_JP = GetDictString(jsonInfo1, "Build_Desc_JP");
			db_Tbl_Base_Build_Info[idx].Build_Desc_CH1 = GetDictString(jsonInfo1, "Build_Desc_CH1");
			db_Tbl_Base_Build_Info[idx].Build_Desc_CH2 = GetDictString(jsonInfo1, "Build_Desc_CH2");
			db_Tbl_Base_Build_Info[idx].Build_Desc_ES = GetDictString(jsonInfo1, "Build_Desc_ES");
			db_Tbl_Base_Build_Info[idx].Build_Desc_FR = GetDictString(jsonInfo1, "Build_Desc_FR");
			db_Tbl_Base_Build_Info[idx].Build_Desc_RU = GetDictString(jsonInfo1, "Build_Desc_RU");
			db_Tbl_Base_Build_Info[idx].Build_Desc_TH = GetDictString(jsonInfo1, "Build_Desc_TH");
			db_Tbl_Base_Build_Info[idx].Build_Desc_DE = GetDictString(jsonInfo1, "Build_Desc_DE");
			db_Tbl_Base_Build_Info[idx].Build_Desc_PT = GetDictString(jsonInfo1, "Build_Desc_PT");
			db_Tbl_Base_Build_Info[idx].Build_MiniPros_Type = GetDictInt(jsonInfo1, "Build_MiniPros_Type");
			db_Tbl_Base_Build_Info[idx].Build_MiniPros_ID = GetDictString(jsonInfo1, "Build_MiniPros_ID");
			db_Tbl_Base_Build_Info[idx].Build_Dial_ID = GetDictString(jsonInfo1, "Build_Dial_ID");
			// Use_Fatigue is the only build column without the Build_ prefix, and its key is read
			// exactly as written.
			db_Tbl_Base_Build_Info[idx].Use_Fatigue = GetDictInt(jsonInfo1, "Use_Fatigue");

			// idx tracks the current slot and ends equal to jsonInfo.Count when every entry
			// parsed, since the array was sized to that count.
			idx++;
		}
	}
}
