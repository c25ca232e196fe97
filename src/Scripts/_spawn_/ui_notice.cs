using UnityEngine;
using UnityEngine.UI;

// 알림 팝업 : SendMessage( "SetNotice", 글 ) 로 글을 받아 보이고, 확인 버튼으로 닫는다 (ui_join, ui_login).
public class ui_notice : MonoBehaviour
{
	public Text txtNotice;

	public void SetNotice(string notice)
	{
		txtNotice.text = notice;
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
