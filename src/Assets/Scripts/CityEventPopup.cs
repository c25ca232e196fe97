using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 도시 공지 팝업 (UI/Panel_City/Popup_Event) : CityMain.OnRecieveNotice 가 MAP 의 공지 이미지 주소를 넘긴다 (공지가 없으면 빈 주소)
/// </summary>
public class CityEventPopup : MonoBehaviour
{
	public GameObject board;		// 공지 창
	public Image imgNotice;

	public void Init( string noticeURL )
	{
		board.SetActive( noticeURL.Length > 0 );
		if ( noticeURL.Length > 0 )
			DownloadManager.Instance.SetImage( noticeURL, imgNotice );
	}

	public void OnClickClose()
	{
		board.SetActive( false );
	}
}
