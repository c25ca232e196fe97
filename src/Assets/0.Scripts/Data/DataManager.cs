/*
 * Part of DataManager that builds the sprite-key table, sends SMS and session callbacks through
 * shared singletons, and pulls typed values out of parsed JSON dictionaries. InitData either reads
 * a JSON sprite-key resource and loads each sprite (when not playing) or builds the table from the
 * loaded base tables and writes it to a JSON file (when playing). The GetDict helpers return a
 * default and log a missing key. The log names whatever table is in m_sTableName, so the store
 * parser sets that field before calling them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public partial class DataManager : MonoBehaviour
{
	/// <summary>
	/// Its signature matches the callback given to requestServer. It ignores the response and only
	/// starts the DeviceChecker network database fetch.
	/// </summary>
	void FinishUserSessionUpdate( Dictionary<string, object> jsonIn )
	{	
		DeviceChecker.Instance.GetNetworkDataBase();
	}

	/// <summary>
	/// Sends a body shaped {"SMS": {Sender, Phone, Message}} through the Network singleton, with a
	/// fixed sender value. Completion goes to SmsFinish.
	/// </summary>
	public void SendMessage_ToMMS( string _phone, string _msg )
	{
		Dictionary<string, object> body = new Dictionary<string, object>();
		Dictionary<string, object> sms = new Dictionary<string, object>();
		sms.Add( "Sender", "1500-0000" );
		sms.Add( "Phone", _phone );
		sms.Add( "Message", _msg );
		body.Add( "SMS", sms );
		Network.Instance.requestServer( body, SmsFinish );
	}

	/// <summary>
	/// Response is discarded; a failed send is not reported here.
	/// </summary>
	void SmsFinish( Dictionary<string, object> jsonIn )
	{
	}

	/// <summary>
	/// Outside play mode, this loads JsonSpriteKey and resolves sprites. In play mode, it
	/// regenerates the key list from the base tables and writes it to disk.
	/// </summary>
	public void InitData()
	{
		#region Read Mode
		TextAsset jsonFile = null;
		try
		{
			jsonFile = (TextAsset)Resources.Load( "SpriteKey/JsonSpriteKey" );
		}
		finally
		{
			// Both branches sit inside the finally block, so the mode check runs even if the load
			// or cast throws; any such exception still propagates afterwards.
			if ( Application.isPlaying == false )
			{
				if ( jsonFile != null )
				{
					// Replaces db_SpriteKey completely with the deserialized array.
					db_SpriteKey = JsonMapper.ToObject<SpriteKey[]>( jsonFile.ToString() );
					print( "Set db_SpriteKey Data to Json File : " + db_SpriteKey.Length.ToString("0 ea") );
					if ( db_SpriteKey.Length > 0 ) {
						// Sprite lookup is skipped for an empty array.
						SetSpriteToResourcesPath();
					}
				}
				else
				{
					print( "Not Found, Json File : textAsset" );
				}
			}
		#endregion

		#region Save Mode
			else
			{
				// Total slots are the sum of all six base tables plus one.
				int iCount = 0;
				iCount += db_Tbl_Base_Build_Info.Length;
				iCount += db_Tbl_Base_Crop_Info.Length;
				iCount += db_Tbl_Base_Deco_Info.Length;
				iCount += db_Tbl_Base_IP_Info.Length;
				iCount += db_Tbl_Base_Material_Info.Length;
				iCount += db_Tbl_Base_MiniPros_Info.Length;			
				// The extra slot is for the fixed coupon entry, so iCount is at least 1 and the
				// check below is always true.
				iCount += 1;//쿠폰
				if ( iCount > 0 )
				{
					db_SpriteKey = new SpriteKey[iCount];
					// Reused as the write index; loop order fixes array order. For example, with 3
					// builds and 2 crops and the other tables empty, there are 6 slots, builds
					// fill 0–2, crops fill 3–4 and the coupon is at 5.
					iCount = 0;
					for ( int i = 0; i < db_Tbl_Base_Build_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_Build_Info[i].Build_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_Build_Info[i].Build_ID;
						// The type becomes the Textures subfolder in SetSpriteToResourcesPath.
						// Build_Type 1 goes under "Crops" and everything else under "Builds".
						if ( db_Tbl_Base_Build_Info[i].Build_Type == 1 )
						{
							db_SpriteKey[iCount].type = "Crops";
						}
						else
						{
							db_SpriteKey[iCount].type = "Builds";
						}
						iCount++;
					}

					for ( int i = 0; i < db_Tbl_Base_Crop_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_Crop_Info[i].Crop_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_Crop_Info[i].Crop_ID;
						db_SpriteKey[iCount].type = "Icons";
						iCount++;
					}

					for ( int i = 0; i < db_Tbl_Base_Deco_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_Deco_Info[i].Deco_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_Deco_Info[i].Deco_ID;
						db_SpriteKey[iCount].type = "Builds";
						iCount++;
					}

					for ( int i = 0; i < db_Tbl_Base_IP_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_IP_Info[i].IP_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_IP_Info[i].IP_ID;
						db_SpriteKey[iCount].type = "Icons";
						iCount++;
					}

					for ( int i = 0; i < db_Tbl_Base_Material_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_Material_Info[i].MP_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_Material_Info[i].MP_ID;
						db_SpriteKey[iCount].type = "Icons";
						iCount++;
					}

					for ( int i = 0; i < db_Tbl_Base_MiniPros_Info.Length; i++ )
					{
						db_SpriteKey[iCount] = new SpriteKey();
						db_SpriteKey[iCount].name = db_Tbl_Base_MiniPros_Info[i].MiniPros_Name_KR;
						db_SpriteKey[iCount].key = db_Tbl_Base_MiniPros_Info[i].MiniPros_ID;
						db_SpriteKey[iCount].type = "Icons";
						iCount++;
					}
					// The key "COUPON" is mapped to the file "ICTicket" in
					// SetSpriteToResourcesPath.
					db_SpriteKey[iCount] = new SpriteKey();
					db_SpriteKey[iCount].name = "쿠폰";
					db_SpriteKey[iCount].key = "COUPON";
					db_SpriteKey[iCount].type = "Icons";
					iCount++;

					string jsonStr = JsonMapper.ToJson( db_SpriteKey );
					// Written as new_JsonSpriteKey.txt, not the JsonSpriteKey resource read above,
					// so the loaded file is not overwritten.
					System.IO.File.WriteAllText( Application.dataPath + "/Resources/SpriteKey/new_JsonSpriteKey.txt", jsonStr );
					// Opens the output folder so the file can be inspected.
					Application.OpenURL( ( Application.dataPath + "/Resources/SpriteKey/" ) );
				}
			}
		#endregion
		}
	}

	/// <summary>
	/// For each entry, picks a file name from the key, then loads "Textures/{type}/{file}" as a
	/// Sprite. For example, key "100002001" with type "Builds" loads "Textures/Builds/100002001_3".
	/// An unlisted key "100001000" with type "Icons" loads "Textures/Icons/100001000".
	/// </summary>
	void SetSpriteToResourcesPath()
	{
		for ( int i = 0; i < db_SpriteKey.Length; i++ )
		{
			string tempPath = string.Empty;
			if ( db_SpriteKey[i].key == "100002000" ) { tempPath = "castleS1"; }
			else if ( db_SpriteKey[i].key == "100002001" ) { tempPath = "100002001_3"; }
			else if ( db_SpriteKey[i].key == "100002002" ) { tempPath = "100002002_3"; }
			else if ( db_SpriteKey[i].key == "100002003" ) { tempPath = "100002003_3"; }
			else if ( db_SpriteKey[i].key == "100002004" ) { tempPath = "100002004_3"; }
			else if ( db_SpriteKey[i].key == "100002005" ) { tempPath = "100002005_3"; }
			else if ( db_SpriteKey[i].key == "100002006" ) { tempPath = "100002006_3"; }
			else if ( db_SpriteKey[i].key == "100002007" ) { tempPath = "100002007_3"; }
			else if ( db_SpriteKey[i].key == "100002008" ) { tempPath = "100002008_3"; }
			else if ( db_SpriteKey[i].key == "100002009" ) { tempPath = "100002009_3"; }
			else if ( db_SpriteKey[i].key == "100002010" ) { tempPath = "100002010_3"; }
			else if ( db_SpriteKey[i].key == "100002011" ) { tempPath = "100002011_3"; }
			else if ( db_SpriteKey[i].key == "100002012" ) { tempPath = "100002012_3"; }
			else if ( db_SpriteKey[i].key == "100002013" ) { tempPath = "100002013_3"; }
			else if ( db_SpriteKey[i].key == "100002014" ) { tempPath = "100002014_3"; }
			else if ( db_SpriteKey[i].key == "100002015" ) { tempPath = "100002015_3"; }
			else if ( db_SpriteKey[i].key == "100002016" ) { tempPath = "100002016_3"; }
			else if ( db_SpriteKey[i].key == "100002017" ) { tempPath = "100002017_3"; }
			else if ( db_SpriteKey[i].key == "100002018" ) { tempPath = "100002018_3"; }
			else if ( db_SpriteKey[i].key == "100002019" ) { tempPath = "100002019_3"; }
			else if ( db_SpriteKey[i].key == "100002020" ) { tempPath = "100002020_3"; }
			else if ( db_SpriteKey[i].key == "100002021" ) { tempPath = "100002021_3"; }
			else if ( db_SpriteKey[i].key == "100002022" ) { tempPath = "100002022_3"; }
			else if ( db_SpriteKey[i].key == "100002023" ) { tempPath = "100002023_3"; }
			else if ( db_SpriteKey[i].key == "100002025" ) { tempPath = "icon_100002025"; }
			else if ( db_SpriteKey[i].key == "100002401" ) { tempPath = "fac_snack"; }
			else if ( db_SpriteKey[i].key == "100002402" ) { tempPath = "fac_mulberry"; }
			else if ( db_SpriteKey[i].key == "100002403" ) { tempPath = "fac_balloon"; }
			else if ( db_SpriteKey[i].key == "100002404" ) { tempPath = "fac_candy"; }
			else if ( db_SpriteKey[i].key == "100002405" ) { tempPath = "fac_tteok"; }
			else if ( db_SpriteKey[i].key == "100002406" ) { tempPath = "fac_blueberry"; }
			else if ( db_SpriteKey[i].key == "100002407" ) { tempPath = "fac_coffee"; }
			else if ( db_SpriteKey[i].key == "100002408" ) { tempPath = "fac_choco"; }
			else if ( db_SpriteKey[i].key == "100002409" ) { tempPath = "fac_ginseng"; }
			else if ( db_SpriteKey[i].key == "100002410" ) { tempPath = "vegetable_factory"; }
			else if ( db_SpriteKey[i].key == "100002411" ) { tempPath = "bread"; }
			else if ( db_SpriteKey[i].key == "100002412" ) { tempPath = "100002412"; }
			else if ( db_SpriteKey[i].key == "100002413" ) { tempPath = "100002413"; }
			else if ( db_SpriteKey[i].key == "100002901" ) { tempPath = "shopwold"; }
			else if ( db_SpriteKey[i].key == "100002902" ) { tempPath = "shopdeco"; }
			else if ( db_SpriteKey[i].key == "100006000" ) { tempPath = "treeA"; }
			else if ( db_SpriteKey[i].key == "100006001" ) { tempPath = "treeB"; }
			else if ( db_SpriteKey[i].key == "100006002" ) { tempPath = "fence1"; }
			else if ( db_SpriteKey[i].key == "100006003" ) { tempPath = "fence2"; }
			else if ( db_SpriteKey[i].key == "100006004" ) { tempPath = "fence3"; }
			else if ( db_SpriteKey[i].key == "100006005" ) { tempPath = "fence4"; }
			else if ( db_SpriteKey[i].key == "100006006" ) { tempPath = "fence5"; }
			else if ( db_SpriteKey[i].key == "100006007" ) { tempPath = "fence6"; }
			else if ( db_SpriteKey[i].key == "100006008" ) { tempPath = "rt_01s"; }
			else if ( db_SpriteKey[i].key == "100006009" ) { tempPath = "rt_02s"; }
			else if ( db_SpriteKey[i].key == "100006010" ) { tempPath = "f_01s"; }
			else if ( db_SpriteKey[i].key == "100006011" ) { tempPath = "f_02s"; }
			else if ( db_SpriteKey[i].key == "100006012" ) { tempPath = "puppyA_1"; }
			else if ( db_SpriteKey[i].key == "100006013" ) { tempPath = "puppyB_1"; }
			else if ( db_SpriteKey[i].key == "COUPON" ) { tempPath = "ICTicket"; }
			else if ( db_SpriteKey[i].key == "100005950" ) { tempPath = "100005950"; }
			else if ( db_SpriteKey[i].key == "100005951" ) { tempPath = "100005951"; }
			else if ( db_SpriteKey[i].key == "100005952" ) { tempPath = "100005952"; }
			else if ( db_SpriteKey[i].key == "100005500" ) { tempPath = "ICCharTire1"; }
			else if ( db_SpriteKey[i].key == "100005501" ) { tempPath = "ICCharTire2"; }
			else if ( db_SpriteKey[i].key == "100005600" ) { tempPath = "ICCharTire3"; }
			else if ( db_SpriteKey[i].key == "100005601" ) { tempPath = "ICCharTire4"; }
			else { tempPath = db_SpriteKey[i].key; }
			// Only an empty type is defaulted; the change is stored back into the entry.
			if ( db_SpriteKey[i].type == string.Empty ) { db_SpriteKey[i].type = "Icons"; }

			Sprite sp = null;
			try
			{
				// The cast uses as, so a missing or non-Sprite asset yields null instead of
				// throwing.
				sp = Resources.Load( "Textures/" + db_SpriteKey[i].type + "/" + tempPath, typeof( Sprite ) ) as Sprite;
			}
			catch ( Exception e )
			{
				print( e.ToString() );
			}
			finally
			{
				// On null, any sprite already on the entry is kept.
				if(sp != null)
					db_SpriteKey[i].sprite = sp;
			}
		}
	}

	/// <summary>
	/// Missing key logs and returns "". The value is cast directly, so a non-string value throws.
	/// </summary>
	public string GetDictString( Dictionary<string,object> json, string sKeyName )
	{
		if( false == json.ContainsKey( sKeyName ) )
		{
			Debug.LogError("키가 존재 하지 않습니다. : " + m_sTableName + " - " + sKeyName);
			return "";
		}

		string sRtValue = (string)json[sKeyName];
		return sRtValue;
	}

	/// <summary>
	/// Returns the value as a 14-digit yyyyMMddHHmmss string, or "" when the key is missing or the
	/// value is empty.
	/// </summary>
	public string GetDictDateTime(Dictionary<string,object> json, string sKeyName)
	{
		if(false == json.ContainsKey(sKeyName))
		{
			Debug.LogError("키가 존재 하지 않습니다. : " + m_sTableName + " - " + sKeyName);
			return "";
		}
		
		string sTemp = (string)json[sKeyName];
		if(sTemp.Length == 0)
			return "";
		
		// The Korean morning/afternoon markers are swapped for AM/PM so Convert.ToDateTime can
		// parse them using the current culture.
		sTemp = sTemp.Replace("오전", "AM");
		sTemp = sTemp.Replace("오후", "PM");
		
		return Convert.ToDateTime(sTemp).ToString("yyyyMMddHHmmss");
	}

	/// <summary>
	/// Missing key and empty value both give 0, so they can't be told apart from a real 0.
	/// </summary>
	public int GetDictInt(Dictionary<string,object> json, string sKeyName)
	{
		if(false == json.ContainsKey(sKeyName))
		{
			Debug.LogError("키가 존재 하지 않습니다. : " + m_sTableName + " - " + sKeyName);
			return 0;
		}
		
		string sValue = json[sKeyName].ToString();
		if ( sValue.Length == 0 )
			return 0;

		// int.Parse throws on decimals such as "12.5" or on non-numeric text.
		return int.Parse(sValue);
	}

	/// <summary>
	/// Returns an int flag, not a bool: 1 for "True" or "1", -1 for a missing key, and 0 for
	/// anything else, including lowercase "true".
	/// </summary>
	public int GetDictBool(Dictionary<string,object> json, string sKeyName)
	{
		if(false == json.ContainsKey(sKeyName))
		{
			Debug.LogError("키가 존재 하지 않습니다. : " + m_sTableName + " - " + sKeyName);
			return -1;
		}
		
		string sValue = json[sKeyName].ToString();
		if(sValue == "True" || sValue == "1")
			return 1;

		return 0;
	}

	public int GetDictMoney(Dictionary<string,object> json, string sKeyName)
	{
		if(false == json.ContainsKey(sKeyName))
		{
			Debug.LogError("키가 존재 하지 않습니다. : " + m_sTableName + " - " + sKeyName);
			return 0;
		}
		
		string sValue = json[sKeyName].ToString();
		if(sValue.Length == 0)
			return 0;
		// Parsed as float and then truncated toward zero, so "1234.9" gives 1234 and "-2.5" gives
		// -2.
		return (int)float.Parse(sValue);
	}

	/// <summary>
	/// Each top-level value must be a row dictionary; its key is ignored. Rows are appended to the
	/// caller's list, which is not cleared first.
	/// </summary>
	public void GetAddressList( object json, List<ZipcodeInfo> list )
	{
		// m_sTableName is not set here, so missing-key logs name the table used last.
		foreach(KeyValuePair<string, object> row in ((Dictionary<string, object>)json))
		{
			Dictionary<string, object> rowData = (Dictionary<string, object>)row.Value;
			ZipcodeInfo zipInfo = new ZipcodeInfo();
			zipInfo.zipcode = GetDictString(rowData, "ZipCode");
			zipInfo.address = GetDictString(rowData, "Address");
			list.Add(zipInfo);
		}
	}

	public void GetStoreInfo(object json, Tbl_Store_Info info)
	{
		// Set first so any missing-key log from the helpers names this table.
		m_sTableName = "StoreInfo";
		foreach(KeyValuePair<string, object> row in ((Dictionary<string, object>)json))
		{
			// Only the "Store_Info" entry is read; other keys are skipped. The info object is
			// filled in place.
			if(row.Key.CompareTo("Store_Info") == 0)
			{
				Dictionary<string, object> rowData = (Dictionary<string, object>)row.Value;
				info.Store_Code			= GetDictString(rowData, "Store_Code");
				info.Store_Name_KR		= GetDictString(rowData, "Store_Name_KR");
				info.Store_Name_EN		= GetDictString(rowData, "Store_Name_EN");
				info.Store_Name_VN		= GetDictString(rowData, "Store_Name_VN");
				info.Store_Name_JP		= GetDictString(rowData, "Store_Name_JP");
				info.Store_Name_CH1		= GetDictString(rowData, "Store_Name_CH1");
				info.Store_Name_CH2		= GetDictString(rowData, "Store_Name_CH2");
				info.Store_Name_ES		= GetDictString(rowData, "Store_Name_ES");
				info.Store_Name_FR		= GetDictString(rowData, "Store_Name_FR");
				info.Store_Name_RU		= GetDictString(rowData, "Store_Name_RU");
				info.Store_Name_TH		= GetDictString(rowData, "Store_Name_TH");
				info.Store_Name_DE		= GetDictString(rowData, "Store_Name_DE");
				info.Store_Name_PT		= GetDictString(rowData, "Store_Name_PT");
				info.Store_Main_Category	= GetDictInt(rowData, "Store_Main_Category");
				info.Store_Sub_Category		= GetDictInt(rowData, "Store_Sub_Category");
				info.Store_Simple_Text_KR		= GetDictString(rowData, "Store_Simple_Text_KR");
				info.Store_Simple_Text_EN		= GetDictString(rowData, "Store_Simple_Text_EN");
				info.Store_Simple_Text_VN		= GetDictString(rowData, "Store_Simple_Text_VN");
				info.Store_Simple_Text_JP		= GetDictString(rowData, "Store_Simple_Text_JP");
				info.Store_Simple_Text_CH1		= GetDictString(rowData, "Store_Simple_Text_CH1");
				info.Store_Simple_Text_CH2		= GetDictString(rowData, "Store_Simple_Text_CH2");
				info.Store_Simple_Text_ES		= GetDictString(rowData, "Store_Simple_Text_ES");
				info.Store_Simple_Text_FR		= GetDictString(rowData, "Store_Simple_Text_FR");
				info.Store_Simple_Text_RU		= GetDictString(rowData, "Store_Simple_Text_RU");
				info.Store_Simple_Text_TH		= GetDictString(rowData, "Store_Simple_Text_TH");
				info.Store_Simple_Text_DE		= GetDictString(rowData, "Store_Simple_Text_DE");
				info.Store_Simple_Text_PT		= GetDictString(rowData, "Store_Simple_Text_PT");
				info.Store_Status			= GetDictInt(rowData, "Store_Status");
				// The image and license fields come from GetDictBool, so each holds 1, 0 or -1.
				info.Store_Thum_Image		= GetDictBool(rowData, "Store_Thum_Image");
				info.Store_Image1			= GetDictBool(rowData, "Store_Image1");
				info.Store_Image2			= GetDictBool(rowData, "Store_Image2");
				info.Store_Image3			= GetDictBool(rowData, "Store_Image3");
				info.Store_Image4			= GetDictBool(rowData, "Store_Image4");
				info.Store_License_KR		= GetDictBool(rowData, "Store_License_KR");
				info.Store_License_EN		= GetDictBool(rowData, "Store_License_EN");
				info.Store_License_VN		= GetDictBool(rowData, "Store_License_VN");
				info.Store_License_JP		= GetDictBool(rowData, "Store_License_JP");
				info.Store_License_CH1		= GetDictBool(rowData, "Store_License_CH1");
				info.Store_License_CH2		= GetDictBool(rowData, "Store_License_CH2");
				info.Store_License_ES		= GetDictBool(rowData, "Store_License_ES");
				info.Store_License_FR		= GetDictBool(rowData, "Store_License_FR");
				info.Store_License_RU		= GetDictBool(rowData, "Store_License_RU");
				info.Store_License_TH		= GetDictBool(rowData, "Store_License_TH");
				info.Store_License_DE		= GetDictBool(rowData, "Store_License_DE");
				info.Store_License_PT		= GetDictBool(rowData, "Store_License_PT");
				// Stops after the first match.
				break;
			}
		}
	}
}
