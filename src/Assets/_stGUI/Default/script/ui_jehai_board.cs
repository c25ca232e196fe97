using UnityEngine;
using UnityEngine.UI;

// 재해 보드 (ui_default.stJehaiBoard) : SetJehai(건물 슬롯) 로 열린다.
// 배치된 미니프로스를 그 건물로 보내 재해를 푼다 (ProsesAction.EnterProsAction -> ProsMovedCtrl -> ui_default.JehaiCancel).
// 배치된 미니프로스가 없으면 보내기 버튼이 꺼지고, 프로스 상점으로 간다 (ui_default.BtnGoToStore).
public class ui_jehai_board : MonoBehaviour {

	public Button BtnSendPros;

	private int build_slotNo;
	private string miniP_id = string.Empty;

	public void SetJehai(int _build_slotNo)
	{
		build_slotNo = _build_slotNo;
		miniP_id = string.Empty;

		for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info.Count; i++)
		{
			if (DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_Use_Start_Time != string.Empty)
			{
				miniP_id = DataManager.Instance.List_Tbl_User_Inven_MiniPros_Info[i].MiniPros_ID;
				break;
			}
		}

		BtnSendPros.interactable = miniP_id != string.Empty;
	}

	public void SendPros()
	{
		ui_default.Instance.isShowPros = true;
		ProsesAction.Instance.EnterProsAction(miniP_id, build_slotNo);
		ui_default.Instance.CloseBoard();
	}
}
