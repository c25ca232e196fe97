using UnityEngine;

/// <summary>
/// 생산 공정 연출 판넬 (SceneUI.Town_Producing_Process, SceneManager.TownUI[23])
/// DrawGUI 가 Init 을 보내면, 공정을 연 건물(BuildActive.OpenProcess 의 GameManager.fest_id / fest_slotNo)이 만드는 품목의
/// 공정 연출(Resources "Process/" + IP_MainProcess_ID : UI_Jam, UI_Food ...)을 Contents 아래에 만들고 Init("품목ID:1")을 보낸다
/// 연출의 마지막 단계가 상위(parent.parent = 이 판넬)에 OnCompleteProcess 를 보내면 판넬을 닫는다
/// </summary>
public class ui_Producing_Process : MonoBehaviour
{
	public Transform Contents;

	private GameObject process;

	public void Init()
	{
		string ip_id = string.Empty;
		string process_id = string.Empty;

		for (int i = 0; i < DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count; i++)
		{
			Tbl_User_Inven_Build_Info build = DataManager.Instance.List_Tbl_User_Inven_Build_Info[i];
			if (build.SlotNo == GameManager.Instance().fest_slotNo && build.Build_ID == GameManager.Instance().fest_id)
			{
				ip_id = build.Build_Produce_ID;
				break;
			}
		}

		for (int i = 0; i < DataManager.Instance.db_Tbl_Base_IP_Info.Length; i++)
		{
			if (ip_id == DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_ID)
			{
				process_id = DataManager.Instance.db_Tbl_Base_IP_Info[i].IP_MainProcess_ID;
				break;
			}
		}

		if (process != null)
		{
			Destroy(process);
		}

		GameObject prefab = Resources.Load("Process/" + process_id) as GameObject;
		if (prefab != null)
		{
			process = Instantiate(prefab) as GameObject;
			process.transform.SetParent(Contents, false);
			process.SendMessage("Init", ip_id + ":1", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnCompleteProcess()
	{
		SceneManager.Instance().SetCloseUI();
	}
}
