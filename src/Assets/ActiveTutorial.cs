/*
 * A tutorial singleton moves one step value through the Step enum as game code calls its On*
 * hooks. Init must run first, because it is what leaves Step.None. Each On* hook sets the step
 * and, at the build hooks, the target building. The completion hooks hang an arrow on that target.
 * OnClickWheatCropField then turns an arrow touch into a SendMessage to the target, choosing the
 * message by the current step. OnClickFactoryGetIp resets the state and clears the DataManager
 * tutorial flag.
 */
using UnityEngine;

/// <summary>
/// 마을 진행 튜토리얼 (SceneManager/UI/Panel_Event/ActiveTutorial)
/// 밀밭 건설 -> 밀 재배 -> 수확 -> 과자 공장 건설 -> IP 생산 -> IP 수확
/// 다음에 터치할 오브젝트 위에 화살표(Canvas_Arrow)를 붙이고, 화살표 터치(OnClickWheatCropField)를 그 오브젝트에 전달한다
/// </summary>
public class ActiveTutorial : MonoBehaviour
{
	enum Step { None, WheatField, WheatBuilding, WheatSelect, WheatGrowing, WheatHarvest, SnackField, SnackBuilding, SnackBuildOkay, SnackMenu, SnackProducing, SnackGetIp }

	private static ActiveTutorial s_data = null;
	public static ActiveTutorial Instance
	{
		get{
			if ( s_data == null )
				s_data = FindObjectOfType( typeof( ActiveTutorial ) ) as ActiveTutorial;
			if ( s_data == null )
			{
				GameObject go = new GameObject( "ActiveTutorial" );
				s_data = go.AddComponent( typeof( ActiveTutorial ) ) as ActiveTutorial;
			}
			return s_data;
		}
	}

	public GameObject ArrowPrefab;							// Canvas_Arrow
	public Vector3 ArrowOffset = new Vector3( 0, 0.8f, 0 );

	/// <summary>
	/// Before Init the step is None, which no switch case handles, so arrow touches do nothing.
	/// </summary>
	private Step step = Step.None;
	private GameObject target;								// 튜토리얼 대상 (밀밭, 과자 공장)

	public void Init()
	{
		step = Step.WheatField;
		target = null;
	}

	/// <summary> 방금 건설을 시작한 건물 (건설 목록의 마지막, 태그 = Build_ID, 이름 = SlotNo) </summary>
	GameObject GetLastBuild()
	{
		// Only the last entry of the build list is checked; an empty list yields no target.
		int count = DataManager.Instance.List_Tbl_User_Inven_Build_Info.Count;
		if ( count == 0 ) return null;

		Tbl_User_Inven_Build_Info info = DataManager.Instance.List_Tbl_User_Inven_Build_Info[count - 1];
		// A building object is matched by its tag equal to Build_ID and its name equal to the slot
		// number, for example SlotNo 3 matching the object named "3".
		GameObject[] gos = GameObject.FindGameObjectsWithTag( info.Build_ID );
		for ( int i = 0; i < gos.Length; i++ )
		{
			if ( gos[i].name == info.SlotNo.ToString() )
				return gos[i];
		}
		return null;
	}

	void SetArrow( GameObject obj )
	{
		// If GetLastBuild found nothing, the target is null and no arrow is made.
		if ( obj == null ) return;

		GameObject arrow = Instantiate( ArrowPrefab ) as GameObject;
		// The arrow is parented to the target, so it follows it and is destroyed with it.
		arrow.transform.SetParent( obj.transform );
		arrow.transform.localPosition = ArrowOffset;
	}

	// 밀밭
	public void OnCreateWheatField()
	{
		target = GetLastBuild();
		step = Step.WheatBuilding;
	}

	public void OnCompleteBuildWheat()
	{
		step = Step.WheatSelect;
		SetArrow( target );
	}

	public void OnCompleteGrowth( GameObject field )
	{
		target = field;
		step = Step.WheatHarvest;
		SetArrow( target );
	}

	/// <summary> 화살표 터치 : 단계에 맞게 대상 오브젝트를 동작시킨다 (화살표는 대상이 지운다) </summary>
	public void OnClickWheatCropField()
	{
		if ( target == null ) return;

		// WheatSelect and WheatHarvest advance the step before sending. The three snack cases
		// leave the step alone, because the later build, menu and IP hooks advance it.
		switch ( step )
		{
		case Step.WheatSelect:
			step = Step.WheatGrowing;
			target.SendMessage( "SelectObjectFieldTutorial" );
			break;
		case Step.WheatHarvest:
			step = Step.SnackField;
			target.SendMessage( "SelectObjectCropTutorial" );
			break;
		case Step.SnackBuildOkay:
			target.SendMessage( "OnTitorialCreateOkay" );
			break;
		case Step.SnackMenu:
			target.SendMessage( "OnTutorialSnackMenu" );
			break;
		case Step.SnackGetIp:
			target.SendMessage( "OnTitorialGetIp" );
			break;
		}
	}

	// 과자 공장
	public void OnCreateSnackField()
	{
		target = GetLastBuild();
		step = Step.SnackBuilding;
	}

	public void OnCompleteBuildSnack()
	{
		step = Step.SnackBuildOkay;
		SetArrow( target );
	}

	public void OnCompletionBuildSnack()
	{
		step = Step.SnackMenu;
		SetArrow( target );
	}

	public void OnSnackFactoryMenu()
	{
		step = Step.SnackProducing;
		// The target's name is the slot number string set by GetLastBuild, parsed back to an int
		// for the factory info.
		GameManager.Instance().SetFectoryInfo( int.Parse( target.name ), target.tag );
		SceneManager.Instance().DrawGUI( SceneUI.Town_Fty_Snack );
	}

	public void OnCreateIpOkay()
	{
		step = Step.SnackGetIp;
		SetArrow( target );
	}

	public void OnClickFactoryGetIp()
	{
		step = Step.None;
		target = null;
		// Clearing this flag, along with step None and a null target, makes later arrow touches
		// return at once.
		DataManager.Instance.isActivaeTutorial = false;
	}
}
