using UnityEngine;

/// <summary>
/// 손가락(마우스) 위치를 마을의 아이소 그리드(0.64 x 0.32 타일)에 맞춘 위치 (이동/건설 중인 오브젝트가 따라간다)
/// </summary>
public class PointerGridCheck : MonoBehaviour
{
	private static PointerGridCheck s_data = null;
	public static PointerGridCheck Instance()
	{
		if ( s_data == null )
			s_data = (PointerGridCheck)FindObjectOfType( typeof( PointerGridCheck ) );
		if ( s_data == null )
		{
			GameObject go = new GameObject( "PointerGridCheck" );
			s_data = go.AddComponent( typeof( PointerGridCheck ) ) as PointerGridCheck;
		}
		return s_data;
	}

	const float TILE_W = 0.64f;
	const float TILE_H = 0.32f;

	//! 읽을 때 손가락 위치로 계산한다 (이 프레임의 위치: 따라가는 오브젝트의 Update 순서와 상관없이)
	public Vector2 RePos
	{
		get
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

			// 아이소 좌표 (열, 행) 로 바꿔 가까운 타일로 맞춘다
			float col = Mathf.Round( ( pos.x / TILE_W + pos.y / TILE_H ) * 0.5f );
			float row = Mathf.Round( ( pos.x / TILE_W - pos.y / TILE_H ) * 0.5f );

			return new Vector2( ( col + row ) * TILE_W, ( col - row ) * TILE_H );
		}
	}
}
