using UnityEngine;

/// <summary>
/// 운송 Pros 패널 (TownUI[14], 하단 메뉴의 도시로 가기) : 탈것을 골라 도시로 떠난다
/// 탈것 번호(0~5)는 이동 씬(BackToFarm)의 로딩 화면 SectorLoadingType0~5, 이동 씬은 DataManager.toWhere 로 가는 곳을 안다
/// </summary>
public class ui_Pros_Transporter : MonoBehaviour
{
	public void Init()
	{
		// 고를 탈것은 늘 같다 : 새로 채울 것이 없다
	}

	public void OnClickGoCity( int nTransport )
	{
		DataManager.Instance.currentTransport = nTransport;
		DataManager.Instance.toWhere = 1;
		Application.LoadLevel( "BackToFarm" );
	}
}
