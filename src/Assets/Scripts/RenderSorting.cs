using UnityEngine;

/// <summary>
/// 아이소 화면의 그리기 순서 : 아래(y 가 작을수록) 있는 것이 앞에 그려진다
/// 작물 밭은 바닥, 선택/이동 중인 오브젝트(GUI_Object)는 맨 위, Uper 만큼 더 올린다
/// </summary>
public class RenderSorting : MonoBehaviour
{
	public RenderType _SortType = RenderType.Game_Object;
	public int Uper = 0;

	private Renderer _render;

	void LateUpdate()
	{
		if ( _render == null )
			_render = GetComponent<Renderer>();
		if ( _render == null )
			return;

		int order = Mathf.RoundToInt( -transform.position.y * 100.0f ) + Uper;

		if ( _SortType == RenderType.Crop_Field )
			order -= 10000;
		else if ( _SortType == RenderType.GUI_Object )
			order += 10000;

		_render.sortingOrder = order;
	}
}
