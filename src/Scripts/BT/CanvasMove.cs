/*
 * One-finger dragging pans the "MapBoard" rectangle, and with no fingers down the map slides back
 * inside its bounds. Each bound is half the map size minus half of a 1280x720 reference screen
 * divided by the current scale of "UIZoom". Because that scale feeds the limits, zooming changes
 * how far the map may move. m_bClickCancel is set once a touch has moved far enough or several
 * fingers are down.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMove : MonoBehaviour {

	RectTransform	m_scrMap;
	RectTransform	m_scrZoom;
	Vector2			m_stPosTrans;
	Vector2			m_stPosBegin;
	bool			m_bDrag;
	
	int				m_nFingerID;
	public bool		m_bClickCancel;

	// Use this for initialization
	void Start () {
		
		m_scrMap	= GameObject.Find( "MapBoard" ).GetComponent<RectTransform>();
		m_scrZoom	= GameObject.Find( "UIZoom" ).GetComponent<RectTransform>();
		
		m_scrMap.anchoredPosition = new Vector2( 0, 0 );
	}
	
	// Update is called once per frame
	void Update () {

		float fRate;
		// Both operands are ints, so the division truncates: 1920x1080 gives 1, and fV is then
		// 6.25.
		fRate = Screen.width / Screen.height;

		float fV;
		fV = 10.0f * fRate / 1.6f;

		switch( Input.touches.Length ){
		case 0:
		{
			// auto return to bound.
			Vector2	stPos;
			Vector2	stSize;

			stPos = m_scrMap.anchoredPosition;
			stSize = m_scrMap.sizeDelta;
			stSize.x = stSize.x / 2.0f;
			stSize.y = stSize.y / 2.0f;

			Vector2 scrSize;
			// Example: a map 2560 wide at zoom 0.65 gives half-map 1280 and half-view about 984.6,
			// so x may range about ±295.4.
			scrSize = new Vector2( 1280.0f, 720.0f );
			scrSize.x = scrSize.x / m_scrZoom.localScale.x / 2.0f;
			scrSize.y = scrSize.y / m_scrZoom.localScale.y / 2.0f;
			
			// Out-of-range axes move back at 5000 units per second until inside the limit.
			if( stPos.x > stSize.x - scrSize.x ){
				stPos.x -= Time.deltaTime * 5000;
			}
			if( -stPos.x > ( stSize.x - scrSize.x ) ){
				stPos.x += Time.deltaTime * 5000;
			}
			if( -stPos.y > ( stSize.y - scrSize.y ) ){
				stPos.y += Time.deltaTime * 5000;
			}
			if( stPos.y > stSize.y - scrSize.y ){
				stPos.y -= Time.deltaTime * 5000;
			}
			
			m_scrMap.anchoredPosition = stPos;
			break;
		}
		case 1:
		{
			// The drag is measured from the touch's start point and the map's start position, not
			// accumulated frame to frame.
			if( Input.GetTouch( 0 ).phase == TouchPhase.Began ){
				m_bClickCancel	= false;

				m_nFingerID		= Input.GetTouch( 0 ).fingerId;

				m_stPosBegin	= m_scrMap.anchoredPosition;
				m_stPosTrans	= Input.touches[ 0 ].position;
			}
			if( Input.GetTouch( 0 ).phase == TouchPhase.Moved ){
				if( Input.GetTouch( 0 ).fingerId == m_nFingerID ){

					// Moving more than 30 pixels from where the touch began marks it as a drag
					// rather than a click.
					if( Vector2.Distance( m_stPosTrans, (Vector2)Input.mousePosition ) > 30 ){
						m_bClickCancel	= true;
					}

					Vector2	stPos;
					stPos = m_stPosBegin;

					Vector2 bSize;
					// Converts screen pixels to reference units: on a 1920-wide screen, a
					// 150-pixel swipe at zoom 1 moves the map 100.
					bSize.x = Screen.width / 1280.0f;
					bSize.y = Screen.height / 720.0f;

					stPos.x += ( Input.touches[ 0 ].position.x - m_stPosTrans.x ) / m_scrZoom.localScale.x / bSize.x;
					stPos.y += ( Input.touches[ 0 ].position.y - m_stPosTrans.y ) / m_scrZoom.localScale.y / bSize.y;

					Vector2	stSize;
					stSize = m_scrMap.sizeDelta;
					stSize.x = stSize.x / 2.0f;
					stSize.y = stSize.y / 2.0f;

					Vector2 scrSize;
					scrSize = new Vector2( 1280.0f, 720.0f );
					scrSize.x = scrSize.x / m_scrZoom.localScale.x / 2.0f;
					scrSize.y = scrSize.y / m_scrZoom.localScale.y / 2.0f;

					Debug.Log( stSize.x - scrSize.x );

					// On x, a position past the limit is clamped to fV inside it; on y, the lower
					// side is inset by fV and the upper side is set to the plain limit.
					if( stPos.x > stSize.x - scrSize.x ){
						stPos.x = stSize.x - scrSize.x - fV;
					}else if( -stPos.x > ( stSize.x - scrSize.x ) ){
						stPos.x = -( stSize.x - scrSize.x - fV );
					}
					
					if( -stPos.y > stSize.y - scrSize.y ){
						stPos.y = -( stSize.y - scrSize.y - fV );
					}else if( stPos.y > ( stSize.y - scrSize.y - fV ) ){
						stPos.y = stSize.y - scrSize.y;
					}
					
					m_scrMap.anchoredPosition = stPos;

				}
			}
			break;
		}
		default:
		{
			// Resetting the finger id means a finger left after a pinch cannot drag until a new
			// touch begins.
			m_nFingerID		= -1;
			m_bClickCancel	= true;
			break;
		}
		}
	}
}
