using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MAP 레이어 이미지의 애니메이션
/// Ani "프레임 수[,프레임 시간(ms)]" : 가로로 이어진 프레임을 uvRect 로 차례로 보여준다
/// ScrollLeft:값 : 매 프레임 왼쪽으로 이동, 화면(1280) 왼쪽으로 완전히 나가면 오른쪽에서 다시 들어온다
/// </summary>
public class UVAnimation : MonoBehaviour
{
	public bool m_bScrollLeft = false;
	public float m_fScrollLeftAdd = 0f;

	int m_nFrameCount = 0;
	int m_nFrame = 0;
	float m_fFrameTime = 0.1f;
	float m_fTime = 0f;

	RawImage m_RawImg;
	RectTransform m_Rect;

	/// <summary> 애니메이션 설정, 프레임 수를 돌려준다 (이미지 폭 / 프레임 수 = 한 프레임의 폭) </summary>
	public int SetAni( string sAni )
	{
		string[] args = sAni.Split( ',' );
		m_nFrameCount = int.Parse( args[0] );
		if ( args.Length > 1 )
			m_fFrameTime = float.Parse( args[1] ) / 1000.0f;

		m_nFrame = 0;
		m_fTime = 0f;
		return m_nFrameCount;
	}

	void Update()
	{
		if ( m_nFrameCount > 1 )
		{
			if ( m_RawImg == null )
				m_RawImg = GetComponent<RawImage>();

			m_fTime += Time.deltaTime;
			if ( m_fTime >= m_fFrameTime )
			{
				m_fTime -= m_fFrameTime;
				m_nFrame = ( m_nFrame + 1 ) % m_nFrameCount;
			}

			Rect uv = m_RawImg.uvRect;
			uv.x = (float)m_nFrame / m_nFrameCount;
			uv.width = 1.0f / m_nFrameCount;
			m_RawImg.uvRect = uv;
		}

		if ( m_bScrollLeft )
		{
			if ( m_Rect == null )
				m_Rect = GetComponent<RectTransform>();

			Vector2 pos = m_Rect.anchoredPosition;
			pos.x -= m_fScrollLeftAdd;
			if ( pos.x + m_Rect.sizeDelta.x < 0 )
				pos.x = 1280f;
			m_Rect.anchoredPosition = pos;
		}
	}
}
