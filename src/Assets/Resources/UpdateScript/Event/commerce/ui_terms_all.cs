using UnityEngine;
using UnityEngine.UI;

// 약관 전문 보기 (TermsPanel) : 전문은 Text 에 담겨 있고, 열 때 스크롤 영역을 글 길이에 맞추고 맨 위로 올린다.
public class ui_terms_all : MonoBehaviour {

	public ScrollRect scroll;
	public RectTransform Content;
	public Text[] TermsTexts;

	public void Init()
	{
		float height = 0;
		for( int i = 0 ; i < TermsTexts.Length ; i++ )
		{
			height += TermsTexts[i].preferredHeight;
		}

		Content.sizeDelta = new Vector2( Content.sizeDelta.x, height );
		Content.anchoredPosition = new Vector2( 0, 0 );
		scroll.verticalNormalizedPosition = 1f;
	}
}
