/*
 * Pinching scales this object's RectTransform uniformly, starting from 0.65. With no touches, the
 * scale eases back toward 0.4–1.0: down at 10 per second above 1, up at 3 per second below 0.4.
 * During a pinch, the scale equals the scale at pinch start plus 0.001 per pixel of change in
 * finger distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasZoom : MonoBehaviour {
	
	RectTransform	m_scrMap;
	Vector2			m_stPosZoom0;
	Vector2			m_stPosZoom1;
	float			m_Zoom = 0.65f;
	float			m_ZoomBegin;
	float			m_fBeginDistance;

	// Use this for initialization
	void Start () {
		
		m_scrMap = GameObject.Find( "MapBoard" ).GetComponent<RectTransform>();
		m_scrMap.anchoredPosition = new Vector2( 0, 0 );
		
		RectTransform rect;
		rect = gameObject.GetComponent<RectTransform>();
		rect.localScale = new Vector3( m_Zoom, m_Zoom, 1.0f );
	}
	
	// Update is called once per frame
	void Update () {
		
		switch( Input.touches.Length ){
		case 0:
		{
			if( m_Zoom > 1.0f ){
				m_Zoom -= Time.deltaTime * 10;
				RectTransform rect;
				rect = gameObject.GetComponent<RectTransform>();
				rect.localScale = new Vector3( m_Zoom, m_Zoom, 1.0f );
			}
			if( m_Zoom < 0.4f ){
				m_Zoom += Time.deltaTime * 3;
				RectTransform rect;
				rect = gameObject.GetComponent<RectTransform>();
				rect.localScale = new Vector3( m_Zoom, m_Zoom, 1.0f );
			}
			break;
		}
		case 1:
		{
			m_stPosZoom0 = Input.touches[ 0 ].position;
			break;
		}
		case 2:
		{
			// A new finger on either touch re-bases the pinch, so the scale does not jump.
			if( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began ){
				m_stPosZoom0 = Input.touches[ 0 ].position;
				m_stPosZoom1 = Input.touches[ 1 ].position;
				m_ZoomBegin = m_Zoom;
				m_fBeginDistance = Vector2.Distance( m_stPosZoom0, m_stPosZoom1 );
			}
			if( Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved ){
				m_stPosZoom0 = Input.touches[ 0 ].position;
				m_stPosZoom1 = Input.touches[ 1 ].position;
				float fDiff;
				fDiff = Vector2.Distance( m_stPosZoom0, m_stPosZoom1 );
				
				// Example: starting at 0.65, spreading the fingers 200 pixels further apart gives
				// 0.85; pinching has no upper clamp, only the idle easing.
				m_Zoom = m_ZoomBegin + ( fDiff - m_fBeginDistance ) * 0.001f;
				if( m_Zoom < 0.4f ){
					m_Zoom = 0.4f;
				}
				RectTransform rect;
				rect = gameObject.GetComponent<RectTransform>();
				rect.localScale = new Vector3( m_Zoom, m_Zoom, 1.0f );
			}
			break;
		}
		default:
			break;
		}
	}
}
