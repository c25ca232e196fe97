using UnityEngine;

/// <summary>
/// 마을의 종탑 (SceneManager/Scene_Town/GameObjects/Builds/Tower_Bell) : GameManager 가 Init(위치) 로 놓는다
/// 터치하면 종탑 판넬을 연다. 처음 놓기 (OnInitPos) 와 길게 누르기는 이동 메뉴를 보여 주고, 확인하면 위치를 저장한다 (Move_Bell_Tower)
/// </summary>
public class BellTowerActive : MonoBehaviour
{
	public GameObject	UiPanelMove;		// 이동 메뉴 (확인 / 취소)

	bool				isLongPress;

	public void Init(string pos)
	{
		var p = pos.Split(':');
		transform.position = new Vector3(float.Parse(p[0]), float.Parse(p[1]), float.Parse(p[2]));
	}

	public void OnInitPos()
	{
		UiPanelMove.SetActive(true);
	}

	void SelectDown()
	{
		isLongPress = false;
		if(SceneManager.Instance().GetNowGUI() == SceneUI.Town_Default && !UiPanelMove.activeSelf)
			Invoke("LongPress", 1f);
	}

	void LongPress()
	{
		isLongPress = true;
		UiPanelMove.SetActive(true);
	}

	void SelectObject()
	{
		CancelInvoke("LongPress");
		if(isLongPress || UiPanelMove.activeSelf || SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default)
			return;
		SceneManager.Instance().DrawGUI(SceneUI.Town_BellTower);
	}

	public void BtnMoveOkay()
	{
		UiPanelMove.SetActive(false);
		DataManager.Instance.User_Info.BellTowerPosition = transform.position.x + ":" + transform.position.y + ":" + transform.position.z;
		NetworkManager.Instance().RequestMoveBellTower(DataManager.Instance.User_Info.BellTowerPosition);
	}

	public void BtnMoveCancel()
	{
		UiPanelMove.SetActive(false);
		if(DataManager.Instance.isBellTowerInit)
			gameObject.SetActive(false);
	}
}
