using UnityEngine;
using System.Globalization;

/// <summary>
/// 마을의 종탑 (SceneManager/Scene_Town/GameObjects/Builds/Tower_Bell) : GameManager 가 Init(위치) 로 놓는다
/// 터치하면 종탑 판넬을 연다. 처음 놓기 (OnInitPos) 와 길게 누르기는 이동 메뉴를 보여 주고, 그동안 손가락을 따라가며,
/// 확인하면 빈 자리일 때 위치를 저장한다 (Move_Bell_Tower)
/// </summary>
public class BellTowerActive : MonoBehaviour
{
	public GameObject	UiPanelMove;		// 이동 메뉴 (확인 / 취소)
	public BuildIsoCheck	Coll;			// 바닥 (다른 것과 겹치면 놓을 수 없다)

	bool				isLongPress;
	bool				isMouseDown;

	public void Init(string pos)
	{
		// Expects "x:y:z" in invariant culture, as BtnMoveOkay writes it; "1.5:-3.84:0" gives
		// (1.5, -3.84, 0).
		var p = pos.Split(':');
		transform.position = new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
	}

	public void OnInitPos()
	{
		transform.position = new Vector3(0.00f, -3.84f, 0.00f);		// 새 건물이 놓이는 자리 (CtrlBuilding)
		UiPanelMove.SetActive(true);
	}

	void SelectDown()
	{
		isLongPress = false;
		// Following the finger needs a press made while the move menu is open.
		isMouseDown = UiPanelMove.activeSelf;
		// Holding 1 s opens the move menu, only from the default town view.
		if(SceneManager.Instance().GetNowGUI() == SceneUI.Town_Default && !UiPanelMove.activeSelf)
			Invoke("LongPress", 1f);
	}

	void LongPress()
	{
		isLongPress = true;
		UiPanelMove.SetActive(true);
	}

	//! 처음 놓기와 이동 중에는 손가락을 따라간다 (CropActive 와 같이)
	void LateUpdate()
	{
		if(isMouseDown && Input.GetMouseButtonUp(0))
			isMouseDown = false;
		if(isMouseDown && UiPanelMove.activeSelf)
		{
			Vector2 tmpPosition = PointerGridCheck.Instance().RePos;
			transform.position = new Vector3(tmpPosition.x, tmpPosition.y, transform.position.z);
		}
	}

	void SelectObject()
	{
		CancelInvoke("LongPress");
		// A press that turned into a long press opens no panel.
		if(isLongPress || UiPanelMove.activeSelf || SceneManager.Instance().GetNowGUI() != SceneUI.Town_Default)
			return;
		SceneManager.Instance().DrawGUI(SceneUI.Town_BellTower);
	}

	public void BtnMoveOkay()
	{
		if(Coll.isCollider)
		{
			SceneManager.Instance().ShowTextMessage(DataManager.Instance.GetLangString("200000412"));
			return;
		}
		UiPanelMove.SetActive(false);
		DataManager.Instance.User_Info.BellTowerPosition = transform.position.x.ToString(CultureInfo.InvariantCulture) + ":" + transform.position.y.ToString(CultureInfo.InvariantCulture) + ":" + transform.position.z.ToString(CultureInfo.InvariantCulture);
		NetworkManager.Instance().RequestMoveBellTower(DataManager.Instance.User_Info.BellTowerPosition);
	}

	public void BtnMoveCancel()
	{
		UiPanelMove.SetActive(false);
		// With isBellTowerInit set the tower is hidden; otherwise it returns to the saved
		// position.
		if(DataManager.Instance.isBellTowerInit)
			gameObject.SetActive(false);
		else
			Init(DataManager.Instance.User_Info.BellTowerPosition);
	}
}
