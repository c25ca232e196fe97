using UnityEngine;

/// <summary>
/// 마을의 블록 하나 (CtrlZone.BlockZone) : 이름 "No" + 번호, 그리드 위치 목록, 열린 블록만 그리드(GridData)를 보여준다
/// </summary>
public class ActBlock : MonoBehaviour
{
	public Vector3[] _GridPos;			// 블록 안의 그리드 위치 (프로스 배치, 이동)
	public bool _isActive = true;		// 사용할 수 있는 블록

	public bool isBlockActive()
	{
		return _isActive;
	}

	public void SetGridActive( bool isOn )
	{
		Transform grid = transform.Find( "GridData" );
		if ( grid != null )
			grid.gameObject.SetActive( isOn && isBlockActive() );
	}
}
