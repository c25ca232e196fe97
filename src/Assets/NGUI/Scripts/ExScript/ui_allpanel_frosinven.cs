/*
	미니프로스 인벤 (TownUI[22]) : 보유한 미니프로스 목록, 배치 / 배치 해제
*/
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The list of owned mini pros is rebuilt from the inventory on each tab change. Arrange and
/// unarrange go to the server. Their callbacks update the local inventory row, then rebuild with
/// the same tab.
/// </summary>
public class ui_allpanel_frosinven : MonoBehaviour {
	public GameObject PrefabUI;				// ui_allpanel_frosinven_item
	public RectTransform ContentRect;

	private List<GameObject> uis = new List<GameObject>();
	/// <summary>
	/// Kept so that OnSetMiniPros and OnCancelMiniPros can rebuild the list with the tab that was
	/// showing.
	/// </summary>
	private int nSelectType = 0;			// 0 : 전체, 그 외 : MiniPros_Type

	public void Init()
	{
		SelectItem( 0 );
	}

	// 탭 선택 (ui_store_toggleMenu.value)
	public void SelectItem( int val )
	{
		nSelectType = val;

		// Old rows are destroyed before new ones are made, so repeated calls do not stack rows.
		for( int i = 0 ; i < uis.Count ; i++ )
		{
			Destroy( uis[i] );
		}
		uis.Clear();

		// The scroll content returns to its start on every rebuild.
		ContentRect.anchoredPosition = new Vector2( 0, 0 );

		for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Count ; i++ )
		{
			Tbl_User_Inven_MiniPros_Info info = DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i];
			Tbl_Base_MiniPros_Info db = GetBaseInfo( info.MiniPros_ID );
			// Entries with no base table row, or with a count of zero or less, are not shown.
			if( db == null || info.MiniPros_Have_Count <= 0 )
				continue;
			// Tab value 0 shows every type; any other value must equal MiniPros_Type.
			if( val != 0 && db.MiniPros_Type != val )
				continue;

			GameObject obj = Instantiate( PrefabUI ) as GameObject;
			obj.SetActive( true );
			obj.transform.SetParent( ContentRect );
			obj.name = info.MiniPros_ID;
			obj.transform.localScale = new Vector3( 1, 1, 1 );

			ui_allpanel_frosinven_item ui = obj.GetComponent<ui_allpanel_frosinven_item>();
			// A row counts as in use when its start time is non-empty. uis.Count, read before Add,
			// gives the row a zero-based index.
			ui.SetSlotItem( info.MiniPros_ID, DataManager.Instance.GetImageSprite( info.MiniPros_ID ), db.GetLangName(),
				info.MiniPros_Have_Count, info.MiniPros_Use_Start_Time != string.Empty, uis.Count, this );
			uis.Add( obj );
		}

		// Each row takes 260 units, less 10 at the end: three rows give 770, and no rows give -10.
		ContentRect.sizeDelta = new Vector2( uis.Count * 260 - 10, 80 );
	}

	// 미니프로스 설명 열기/닫기
	public void SelectProsItem( string _miniP_id )
	{
		// Every row gets the selected id, so each row decides for itself whether to open or close
		// its description.
		for( int i = 0 ; i < uis.Count ; i++ )
		{
			uis[i].GetComponent<ui_allpanel_frosinven_item>().SelectPros( _miniP_id );
		}
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_MTSelec );
	}

	// 배치
	public void SetArrange( ui_allpanel_frosinven_item _item )
	{
		// The reply goes to OnSetMiniPros; nothing changes locally until it arrives.
		dt.RequestServer( new dt_Set_MiniPros( DataManager.Instance.user_idx, _item.miniP_id ), OnSetMiniPros );
	}

	// 배치 해제
	public void UnSetArrange( ui_allpanel_frosinven_item _item )
	{
		dt.RequestServer( new dt_Cancel_MiniPros( DataManager.Instance.user_idx, _item.miniP_id ), OnCancelMiniPros );
	}

	public void OnSetMiniPros( Dictionary<string, object> jsonIn )
	{
		Dictionary<string, object> node = GetResult( jsonIn, "Set_MiniPros" );
		if( node == null )
			return;

		string miniP_id = DataManager.Instance.GetDictString( node, "MiniPros_ID" );
		Tbl_User_Inven_MiniPros_Info info = GetUserInfo( miniP_id );
		// A non-empty start time is what SelectItem reads as "in use"; it is stamped with
		// ServerInfo.GetNow in yyyyMMddHHmmss.
		info.MiniPros_Use_Start_Time = ServerInfo.GetNow( "yyyyMMddHHmmss" );

		ProsesAction.Instance.EnterPros( miniP_id, true );
		ui_default.Instance.InitBuffOn();

		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Menubar );
		SelectItem( nSelectType );
	}

	public void OnCancelMiniPros( Dictionary<string, object> jsonIn )
	{
		Dictionary<string, object> node = GetResult( jsonIn, "Cancel_MiniPros" );
		if( node == null )
			return;

		string miniP_id = DataManager.Instance.GetDictString( node, "MiniPros_ID" );
		Tbl_User_Inven_MiniPros_Info info = GetUserInfo( miniP_id );
		// An empty start time marks the mini pros as not in use for the next rebuild.
		info.MiniPros_Use_Start_Time = string.Empty;

		ProsesAction.Instance.ExitPros( miniP_id );

		// 버프 미니프로스는 버프 아이콘을 내린다.
		Tbl_Base_MiniPros_Info db = GetBaseInfo( miniP_id );
		// Only type 2 mini pros lower a buff icon, using the first function row whose Function_ID
		// matches.
		if( db.MiniPros_Type == 2 )
		{
			for( int i = 0 ; i < DataManager.Instance.db_Tbl_R_Function_Info.Length ; i++ )
			{
				if( db.MiniPros_Function_ID == DataManager.Instance.db_Tbl_R_Function_Info[i].Function_ID )
				{
					ui_default.Instance.SetOffBuffIcon( DataManager.Instance.db_Tbl_R_Function_Info[i] );
					break;
				}
			}
		}

		SoundManager.Instance.PlaySound( FxSoundType.fx_Button );
		SelectItem( nSelectType );
	}

	// 응답의 결과 노드, 에러면 메세지 후 null
	private Dictionary<string, object> GetResult( Dictionary<string, object> jsonIn, string key )
	{
		// A reply without the expected key returns null with no message, so the callback does
		// nothing.
		if( jsonIn.ContainsKey( key ) == false )
			return null;

		Dictionary<string, object> node = (Dictionary<string, object>)jsonIn[key];
		if( node.ContainsKey( "Error" ) )
		{
			// The Error value is used as a language key for the message text.
			SceneManager.Instance().MessageBox( DataManager.Instance.GetLangString( node["Error"].ToString() ), string.Empty, null );
			return null;
		}
		return node;
	}

	/// <summary>
	/// Linear search of the user inventory; returns the first match, or null if the id is absent.
	/// </summary>
	private Tbl_User_Inven_MiniPros_Info GetUserInfo( string _miniP_id )
	{
		for( int i = 0 ; i < DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Count ; i++ )
		{
			if( _miniP_id == DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_ID )
				return DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i];
		}
		return null;
	}

	/// <summary>
	/// Linear search of the base table; returns the first match, or null if the id is absent.
	/// </summary>
	private Tbl_Base_MiniPros_Info GetBaseInfo( string _miniP_id )
	{
		for( int i = 0 ; i < DataManager.Instance.db_Tbl_Base_MiniPros_Info.Length ; i++ )
		{
			if( _miniP_id == DataManager.Instance.db_Tbl_Base_MiniPros_Info[i].MiniPros_ID )
				return DataManager.Instance.db_Tbl_Base_MiniPros_Info[i];
		}
		return null;
	}
}
