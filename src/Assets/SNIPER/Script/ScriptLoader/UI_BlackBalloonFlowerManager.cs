using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 흑도라지 공정 연출 (Panel_BlackBellFlower_1..3 의 부모)
/// 공정 카드(ProcessType_01..03) 이미지를 금색/회색으로 바꾸고, 한 단계가 카드로 들어가면 다음 단계 판넬을 연다
/// 마지막 단계가 끝나면 다른 공정 연출(UI_Jam ...)과 같이 상위(parent.parent)에 OnCompleteProcess 를 보낸다
/// </summary>
public class UI_BlackBalloonFlowerManager : MonoBehaviour
{
	public enum eCardImgType { gold, gray }

	public Sprite[] goldCards;		// ProcessType_01..03 의 금색 카드
	public Sprite[] grayCards;		// ProcessType_01..03 의 회색 카드

	public void SetProcessSprite( int nIdx, eCardImgType type )
	{
		Image card = transform.FindChild( "ProcessType_0" + nIdx.ToString() ).GetComponent<Image>();
		card.sprite = ( type == eCardImgType.gold ) ? goldCards[nIdx - 1] : grayCards[nIdx - 1];
	}

	public void DisplayStep1()
	{
		GetComponentInChildren<Panel_BlackBellFlower_2>( true ).gameObject.SetActive( true );
	}

	public void DisplayStep2()
	{
		GetComponentInChildren<Panel_BlackBellFlower_3>( true ).gameObject.SetActive( true );
	}

	public void DisplayStep3()
	{
		Invoke( "CompleteProcess", 1.0f );
	}

	void CompleteProcess()
	{
		transform.parent.parent.SendMessage( "OnCompleteProcess" );
	}
}
