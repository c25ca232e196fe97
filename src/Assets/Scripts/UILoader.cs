using UnityEngine;

/// <summary>
/// 도시 화면의 캔버스(Canvas-Scene, Canvas-Menu) 에서 MAP 화면을 번호로 열고 닫는다 (ClickManager 의 LoadScene / LoadMenu / CloseMenu)
/// </summary>
public class UILoader : MonoBehaviour
{
	public void LoadUI( int nUI )
	{
		GetComponentInChildren<MAPLoader>( true ).LoadUI( nUI );
	}

	public void Close()
	{
		GetComponentInChildren<MAPLoader>( true ).Close();
	}
}
