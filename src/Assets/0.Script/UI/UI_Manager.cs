using UnityEngine;

/// <summary>
/// 친구 마을의 UI 관리 : 메시지 박스 (SceneManager 의 MessageBox 와 같은 방식), 친구 목록 판넬
/// 메모는 UpdateTextNumber(MsgBoxMemo) 가 MsgBox.memo 를 표시하고, 버튼은 MessageBox_Yes / MessageBox_No 를 호출한다
/// </summary>
public class UI_Manager : MonoBehaviour
{
	private static UI_Manager s_data = null;
	public static UI_Manager Instance
	{
		get{
			if ( s_data == null )
				s_data = FindObjectOfType( typeof( UI_Manager ) ) as UI_Manager;
			if ( s_data == null )
			{
				GameObject go = new GameObject( "UI_Manager" );
				s_data = go.AddComponent( typeof( UI_Manager ) ) as UI_Manager;
			}
			return s_data;
		}
	}

	public GameObject MsgBoxUI;			// 메시지 박스 판넬
	public GameObject MsgBoxBtnNo;		// 아니오 버튼 (1 버튼 박스에서는 숨김)

	public ImgMessageBox MsgBox;

	public GameObject FriendPanel;		// 친구 목록 판넬 (UI_AllPanel_Friend)

	/// <summary> UI_Default_Friend 의 메뉴 버튼 : 친구 목록을 연다 </summary>
	public void OnClickMenu()
	{
		FriendPanel.SetActive( true );
		FriendPanel.SendMessage( "Init" );
	}

	/// <summary> 친구 목록 판넬을 닫는다 (UI_AllPanel_Friend.OnClickCloseButton) </summary>
	public void OnClosePanelFriend()
	{
		FriendPanel.SetActive( false );
	}

	public void MessageBox( string _memo, string _ReturnYes, string _ReturnNo, GameObject _target )
	{
		MsgBox = new ImgMessageBox();
		MsgBox.memo = _memo.Replace( "\\n", "\n" );
		MsgBox.ReturnYes = _ReturnYes;
		MsgBox.ReturnNo = _ReturnNo;
		MsgBox.target = _target;
		MsgBox.FxY = FxSoundType.fx_Button;
		MsgBox.FxN = FxSoundType.fx_Button;
		MsgBox.szYes = DataManager.Instance.GetLangString( "200000006" );
		MsgBox.szNo = DataManager.Instance.GetLangString( "200000007" );

		MsgBoxUI.SetActive( true );
		MsgBoxBtnNo.SetActive( true );
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Warningbox );
	}

	public void MessageBox( string _memo, string _ReturnYes, GameObject _target )
	{
		MsgBox = new ImgMessageBox();
		MsgBox.memo = _memo.Replace( "\\n", "\n" );
		MsgBox.ReturnYes = _ReturnYes;
		MsgBox.ReturnNo = string.Empty;
		MsgBox.target = _target;
		MsgBox.FxY = FxSoundType.fx_Button;
		MsgBox.FxN = FxSoundType.empty;
		MsgBox.szYes = DataManager.Instance.GetLangString( "200000006" );

		MsgBoxUI.SetActive( true );
		MsgBoxBtnNo.SetActive( false );
		SoundManager.Instance.PlaySound( FxSoundType.Farm_fx_Warningbox );
	}

	public void MessageBox_Yes()
	{
		if ( MsgBox == null ) return;

		if ( MsgBox.ReturnYes != string.Empty && MsgBox.target != null )
			MsgBox.target.SendMessage( MsgBox.ReturnYes );
		MsgBox.target = null;
		MsgBoxUI.SetActive( false );

		if ( MsgBox.FxY != FxSoundType.empty )
			SoundManager.Instance.PlaySound( MsgBox.FxY );
	}

	public void MessageBox_No()
	{
		if ( MsgBox == null ) return;

		if ( MsgBox.ReturnNo != string.Empty && MsgBox.target != null )
			MsgBox.target.SendMessage( MsgBox.ReturnNo );
		MsgBox.target = null;
		MsgBoxUI.SetActive( false );

		if ( MsgBox.FxN != FxSoundType.empty )
			SoundManager.Instance.PlaySound( MsgBox.FxN );
	}
}
