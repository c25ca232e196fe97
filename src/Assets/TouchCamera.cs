using UnityEngine;
using System.Collections;

/// <summary>
/// 마을 카메라의 터치 처리
/// 한 손가락 : 누른 오브젝트에 SelectDown, 같은 오브젝트에서 떼면 SelectObject 를 보낸다 (오브젝트가 없으면 UI 터치 -> 무시)
/// 두 손가락 : 손가락 줌 (줌 중에는 오브젝트 선택을 하지 않는다)
/// </summary>
public class TouchCamera : MonoBehaviour
{
	private static TouchCamera s_data = null;

	public static bool isNull
	{
		get{
			if ( s_data == null ) return true;
			return false;
		}
	}

	public static TouchCamera Instance
	{
		get{
			if ( s_data == null )
				s_data = FindObjectOfType( typeof( TouchCamera ) ) as TouchCamera;
			return s_data;
		}
	}

	public float minSize = 3.0f;			// 줌 최소 크기
	public float maxSize = 8.0f;			// 줌 최대 크기
	public float zoomSpeed = 0.01f;
	public float movedTime = 0.5f;			// 카메라 이동 시간

	[HideInInspector]
	public bool isFingerZoomAct = false;	// 손가락 줌 중 (모든 손가락을 뗄 때까지 유지)

	private Camera _cam;
	private Vector3 _centerPos;
	private GameObject _downObject;
	private float _lastDistance;

	void Awake()
	{
		s_data = this;
		_cam = GetComponent<Camera>();
		if ( _cam == null )
			_cam = Camera.main;
	}

	void Start()
	{
		_centerPos = transform.position;
	}

	void OnDestroy()
	{
		if ( s_data == this )
			s_data = null;
	}

	void Update()
	{
		if ( Input.touchCount >= 2 )
		{
			FingerZoom();
			return;
		}

		if ( isFingerZoomAct )
		{
			_downObject = null;
			if ( Input.touchCount == 0 )
				isFingerZoomAct = false;
			return;
		}

		if ( Input.GetMouseButtonDown( 0 ) )
		{
			_downObject = GetTouchObject();
			if ( _downObject != null )
				_downObject.SendMessageUpwards( "SelectDown", SendMessageOptions.DontRequireReceiver );
		}

		if ( Input.GetMouseButtonUp( 0 ) )
		{
			GameObject upObject = GetTouchObject();
			if ( upObject != null && upObject == _downObject )
				upObject.SendMessageUpwards( "SelectObject", SendMessageOptions.DontRequireReceiver );
			_downObject = null;
		}
	}

	/// <summary> 손가락 위치의 월드 오브젝트 (Collider2D), 없으면 null </summary>
	GameObject GetTouchObject()
	{
		Vector3 pos = _cam.ScreenToWorldPoint( Input.mousePosition );
		RaycastHit2D hit = Physics2D.Raycast( new Vector2( pos.x, pos.y ), Vector2.zero );
		if ( hit )
			return hit.collider.gameObject;
		return null;
	}

	void FingerZoom()
	{
		Touch t0 = Input.GetTouch( 0 );
		Touch t1 = Input.GetTouch( 1 );
		float distance = Vector2.Distance( t0.position, t1.position );

		if ( !isFingerZoomAct || t0.phase == TouchPhase.Began || t1.phase == TouchPhase.Began )
		{
			isFingerZoomAct = true;
			_downObject = null;
			_lastDistance = distance;
			return;
		}

		_cam.orthographicSize = Mathf.Clamp( _cam.orthographicSize - ( distance - _lastDistance ) * zoomSpeed, minSize, maxSize );
		_lastDistance = distance;
	}

	void MovedTo( Vector3 pos )
	{
		Hashtable hash = new Hashtable();
		hash.Add( "position", new Vector3( pos.x, pos.y, transform.position.z ) );
		hash.Add( "time", movedTime );
		hash.Add( "easetype", iTween.EaseType.easeOutQuad );
		iTween.MoveTo( gameObject, hash );
	}

	/// <summary> 유닛(프로스, 건물) 위치로 카메라 이동 </summary>
	public void SetCameraMovedToUnit( CreateObjectType type, Vector3 _UnitPos )
	{
		MovedTo( _UnitPos );
	}

	/// <summary> 지정 위치로 카메라 복귀 </summary>
	public void SetCameraMovedToBack( Vector3 transTos )
	{
		MovedTo( transTos );
	}

	/// <summary> 처음 위치(마을 중앙)로 카메라 이동 </summary>
	public void MovedCenterPosition()
	{
		MovedTo( _centerPos );
	}
}
