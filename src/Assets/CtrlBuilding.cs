/*
 * Spawns building and decoration prefabs as children of this object. They appear either fresh at a
 * fixed spawn point for placement, or restored from saved user inventory records at stored
 * coordinates. The building load path also advances saved construction and production timers
 * against ServerInfo.GetNow() and writes the derived dates and states back into the passed record.
 * It then hands the record to the new instance as JSON through SendMessage so the instance can
 * pick its display mode. Timestamps are 14-character yyyyMMddHHmmss strings, and "0" or an empty
 * string marks a timer as unset.
 */
using System;
using System.Globalization;
using UnityEngine;

public class CtrlBuilding : MonoBehaviour
{
	/// <summary>
	/// Prefabs matched by tag against build IDs; LoadBuildInit skips null entries here.
	/// </summary>
	public GameObject[]		build;
	/// <summary>
	/// Prefabs matched by name in CreateDeco and by tag in the two load methods.
	/// </summary>
	public GameObject[]		deco;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void CreateBuildToTag( string tag_id )
	{
		// There is no early return, so every prefab whose tag equals tag_id is instantiated, each
		// named tag_id.
		for( int i = 0;i < build.Length;i ++ )
		{
			if( build[ i ].tag == tag_id )
			{
				GameObject go = Instantiate( build[ i ] );
				go.name = tag_id;
				go.transform.parent = gameObject.transform;
				go.transform.position = new Vector3( 0.00f,-3.84f,0.00f );

				// SendMessage with default options logs an error if the new instance has no
				// CreateBuildingMode receiver.
				go.SendMessage( "CreateBuildingMode" );
			}
		}
	}

	public void CreateDeco( string deco_id )
	{
		for( int a = 0;a < deco.Length;a ++ )
		{
			// Matches on prefab name rather than tag, and stops at the first hit.
			if( deco_id == deco[ a ].name )
			{
				GameObject go = Instantiate( deco[ a ] );
				go.name = deco_id;
				go.transform.SetParent( gameObject.transform );
				go.transform.position = new Vector3( 0.00f,-3.84f,0.00f );

				go.SendMessage( "CreateBuildingMode" );
				return;
			}
		}
	}

	public void LoadDecoInit( Tbl_User_Inven_Deco_Info data )
	{
		for( int a = 0;a < deco.Length;a ++ )
		{

				if( deco[ a ].tag == data.Item_ID )
			{
				
				GameObject go = Instantiate( deco[ a ] );
				// The stored position is "x:y:z", so "1.28:-0.64:0" places it at (1.28, -0.64, 0);
				// invariant culture keeps '.' as the decimal mark whatever the device locale, and
				// fewer than three parts throws.
				var p = data.Sub_Pos_Map_ID.Split( ':' );
				go.name = data.SlotNo.ToString();
				go.transform.SetParent( gameObject.transform );
				go.transform.position = new Vector3( float.Parse( p[ 0 ],CultureInfo.InvariantCulture ),float.Parse( p[ 1 ],CultureInfo.InvariantCulture ),float.Parse( p[ 2 ],CultureInfo.InvariantCulture ) );
				return;
			}

		}
	}

	/// <summary>
	/// Restores one saved building by instantiating the first non-null build prefab whose tag
	/// equals Build_ID and placing it. It then branches on Build_State (1, 2 or -1) to settle
	/// timers and choose the message sent to the instance. If no build prefab matches, the deco
	/// loop at the end is tried with the same ID and position.
	/// </summary>
	public void LoadBuildInit( Tbl_User_Inven_Build_Info data )
	{
		for( int a = 0;a < build.Length;a ++ )
		{
			if( build[ a ] == null )
				continue;

			if( build[ a ].tag == data.Build_ID )
			{
				GameObject go = Instantiate( build[ a ] );
				var p = data.Build_Sub_Pos_Map_ID.Split( ':' );
				go.name = data.SlotNo.ToString();
				go.transform.SetParent( gameObject.transform );
				go.transform.position = new Vector3( float.Parse( p[ 0 ],CultureInfo.InvariantCulture ),float.Parse( p[ 1 ],CultureInfo.InvariantCulture ),float.Parse( p[ 2 ],CultureInfo.InvariantCulture ) );

				if( data.Build_State == 1 ) // 건설
				{
					// When the start is set but the end is not, the end becomes start plus
					// Build_Req_Time seconds from the first base-table row with this Build_ID; a
					// Req_Time of "3600" puts it one hour after the start. The start string needs
					// at least 14 digits or Substring throws.
					if( data.Build_Start_Date != string.Empty && data.Build_Start_Date != "0" && ( data.Build_End_Date == string.Empty || data.Build_End_Date == "0" ) )
					{
						int _syear	= int.Parse( data.Build_Start_Date.Substring( 0,4 ) );
						int _smon	= int.Parse( data.Build_Start_Date.Substring( 4,2 ) );
						int _sday	= int.Parse( data.Build_Start_Date.Substring( 6,2 ) );
						int _shour	= int.Parse( data.Build_Start_Date.Substring( 8,2 ) );
						int _smin	= int.Parse( data.Build_Start_Date.Substring( 10,2 ) );
						int _ssec	= int.Parse( data.Build_Start_Date.Substring( 12,2 ) );

						DateTime _setStart = new DateTime( _syear,_smon,_sday,_shour,_smin,_ssec );
						// If no base row matches, this default DateTime formats as 00010101000000,
						// so the comparison below treats the build as already finished.
						DateTime _setEnd = new DateTime();

						for( int m = 0;m < DataManager.Instance.db_Tbl_Base_Build_Info.Length;m ++ )
						{
							if( data.Build_ID == DataManager.Instance.db_Tbl_Base_Build_Info[ m ].Build_ID )
							{
								_setEnd = _setStart.AddSeconds( long.Parse( DataManager.Instance.db_Tbl_Base_Build_Info[ m ].Build_Req_Time ) );
								break;
							}
						}

						data.Build_End_Date = _setEnd.ToString( "yyyyMMddHHmmss" );
					}

					// Fixed-width yyyyMMddHHmmss strings order the same way as the times they
					// encode, so comparing them as longs compares the times; an end of "0" parses
					// as 0 and always counts as reached.
					if( long.Parse( ServerInfo.GetNow().ToString( "yyyyMMddHHmmss" ) ) >= long.Parse( data.Build_End_Date ) )
					{
						// Type 1 drops its timers and moves to state 2, type 2 moves to -1, and
						// any other type stays at 1 and keeps the building mode.
						if( data.Build_Type == 1 ) // 자원지
						{
							data.Build_State = 2; // 완료 : 생산대기
							data.Build_Start_Date = "0";
							data.Build_End_Date = "0";
						}
						else if( data.Build_Type == 2 ) // 생산지
						{
							data.Build_State = -1; // 완료 : 초기화
						}
					}

					// Re-checks the state that may have just changed above, so a finished build
					// shows its new mode on this same load.
					if( data.Build_State == 1 )
					{
						go.SendMessage( "SetModeBuilding",LitJson.JsonMapper.ToJson( data ) );
					}
					else if( data.Build_State == 2 )
					{
						go.SendMessage( "SetModeDefault",LitJson.JsonMapper.ToJson( data ) );
					}
					else if( data.Build_State == -1 && data.Build_Type == 2 )
					{
						go.SendMessage( "CompletionBuildToInit",LitJson.JsonMapper.ToJson( data ) );
					}
				}
				else if( data.Build_State == 2 )
				{
					// Type 1 with both dates set gets a mid date and is promoted to produce state
					// 1; otherwise the building is shown in default mode.
					if( data.Build_Produce_State == 0 ) // 생산대기
					{
						if( data.Build_Type == 1 && data.Build_Start_Date != "0" && data.Build_Start_Date != string.Empty && data.Build_End_Date != "0" && data.Build_End_Date != string.Empty )
						{
							int _syear	= int.Parse( data.Build_Start_Date.Substring( 0,4 ) );
							int _smon	= int.Parse( data.Build_Start_Date.Substring( 4,2 ) );
							int _sday	= int.Parse( data.Build_Start_Date.Substring( 6,2 ) );
							int _shour	= int.Parse( data.Build_Start_Date.Substring( 8,2 ) );
							int _smin	= int.Parse( data.Build_Start_Date.Substring( 10,2 ) );
							int _ssec	= int.Parse( data.Build_Start_Date.Substring( 12,2 ) );

							DateTime _setStart = new DateTime( _syear,_smon,_sday,_shour,_smin,_ssec );
							DateTime _setEnd = new DateTime();

							for( int i = 0;i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length;i ++ )
							{
								// Uses the first crop row that requires this building and has
								// material ID "0".
								if( data.Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Build_ID
								&& "0" == DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Material_ID )
								{
									// The mid date lands at about a third of the crop time, so a
									// Crop_Req_Time of 300 gives roughly 100.2 seconds after the
									// start.
									_setEnd = _setStart.AddSeconds( long.Parse( DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Time ) * 0.334f );
									break;
								}
							}

							data.Build_Mid_Date = _setEnd.ToString( "yyyyMMddHHmmss" );
							data.Build_Produce_State = 1;
						}

						if( data.Build_Produce_State == 0 )
						{
							go.SendMessage( "SetModeDefault",LitJson.JsonMapper.ToJson( data ) );
						}
						else
						{
							go.SendMessage( "SetModeWorking",LitJson.JsonMapper.ToJson( data ) );
						}
					}
					else if( data.Build_Type == 2 && data.Build_Produce_State == 3 ) // 생산지 ( 완료 )
					{
						// Appended to the JSON after '|' as "slot:produceId:count", e.g. "4:X:2".
						string _WI = data.SlotNo.ToString() + ":" + data.Build_Produce_ID + ":" + data.Build_Produce_Count.ToString();
						go.SendMessage( "CompletionWorkToInit",LitJson.JsonMapper.ToJson( data ) + "|" + _WI );
					}
					else if( data.Build_Type == 2 && data.Build_Produce_State == 5 ) // 생산지 ( 대기 )
					{
						
						go.SendMessage( "SetModeProcessDisplay",LitJson.JsonMapper.ToJson( data ) );

					}
					else
					{
						// Any other produce state is shown as working. For type 1 the mid date is
						// recomputed, and the start string must hold 14 digits here because this
						// path does not check for "0" or empty.
						if( data.Build_Type == 1 )
						{
							int _syear	= int.Parse( data.Build_Start_Date.Substring( 0,4 ) );
							int _smon	= int.Parse( data.Build_Start_Date.Substring( 4,2 ) );
							int _sday	= int.Parse( data.Build_Start_Date.Substring( 6,2 ) );
							int _shour	= int.Parse( data.Build_Start_Date.Substring( 8,2 ) );
							int _smin	= int.Parse( data.Build_Start_Date.Substring( 10,2 ) );
							int _ssec	= int.Parse( data.Build_Start_Date.Substring( 12,2 ) );

							DateTime _setStart = new DateTime( _syear,_smon,_sday,_shour,_smin,_ssec );
							DateTime _setEnd = new DateTime();

							for( int i = 0;i < DataManager.Instance.db_Tbl_Base_Crop_Info.Length;i ++ )
							{
								if( data.Build_ID == DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Build_ID
								&& "0" == DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Material_ID )
								{
									_setEnd = _setStart.AddSeconds( long.Parse( DataManager.Instance.db_Tbl_Base_Crop_Info[ i ].Crop_Req_Time ) * 0.334f );
									break;
								}
							}

							// If a full 14-character end date has already passed, the mid date is
							// pinned to the end date; otherwise it is start plus about a third of
							// the crop time.
							if( data.Build_End_Date.Length == 14 )
							{ 
							    int _Sday   = int.Parse(data.Build_End_Date.Substring(0, 4));
                                int _Ssmon  = int.Parse(data.Build_End_Date.Substring(4, 2));
                                int _Sfday  = int.Parse(data.Build_End_Date.Substring(6, 2));
                                int _Sshour = int.Parse(data.Build_End_Date.Substring(8, 2));
                                int _Ssmin  = int.Parse(data.Build_End_Date.Substring(10, 2));
                                int _Sssec  = int.Parse(data.Build_End_Date.Substring(12, 2));

                                DateTime _Endtime = new DateTime(_Sday, _Ssmon, _Sfday, _Sshour, _Ssmin, _Sssec);
                                DateTime mydate = ServerInfo.GetNow();
                                if(mydate.Ticks >= _Endtime.Ticks)
								{
									data.Build_Mid_Date = data.Build_End_Date;
								}
								else
								{
									data.Build_Mid_Date = _setEnd.ToString( "yyyyMMddHHmmss" );
								}
							}
							else
							{
								data.Build_Mid_Date = _setEnd.ToString( "yyyyMMddHHmmss" );
							}
						}

						go.SendMessage( "SetModeWorking",LitJson.JsonMapper.ToJson( data ) );
					}
				}
				else if( data.Build_State == -1 ) // 완료
				{
					// Types 2 and 7 finish through CompletionBuildToInit with the record
					// unchanged.
					if( data.Build_Type == 2 ||data.Build_Type == 7 ) // 생산시설
					{
						go.SendMessage( "CompletionBuildToInit",LitJson.JsonMapper.ToJson( data ) );
					}
					else
					{
						// Other types are set back to state 1, the instance is destroyed and a is
						// stepped back, so the same prefab is instantiated again and runs the
						// state-1 branch with the updated record.
						data.Build_State = 1;
						DestroyImmediate( go );
						a --;
						continue;
					}
				}
				// Only the first matching build prefab is used; the deco fallback below runs only
				// when none matched.
				return;
			}
		}

		for( int a = 0;a < deco.Length;a ++ )
		{

            // Deco placed through a build record uses the same position format and slot name, with
            // no timer handling and no message.
            if ( deco[a].tag == data.Build_ID )
			{
				GameObject go = Instantiate( deco[ a ] );
				var p = data.Build_Sub_Pos_Map_ID.Split( ':' );
				go.name = data.SlotNo.ToString();
				go.transform.SetParent( gameObject.transform );
				go.transform.position = new Vector3( float.Parse( p[ 0 ],CultureInfo.InvariantCulture ),float.Parse( p[ 1 ],CultureInfo.InvariantCulture ),float.Parse( p[ 2 ],CultureInfo.InvariantCulture ) );
				return;
			}
		}
	}
}
