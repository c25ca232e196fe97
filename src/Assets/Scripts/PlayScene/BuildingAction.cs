using UnityEngine;

/// <summary>
/// 도시 건물의 동작 애니메이션 (BuildingControl 의 자식)
/// 건물 이름의 상태를 재생하고, 활성화 여부로 켜고 끄며, 멈춤 동안 속도를 0 으로 한다
/// </summary>
public class BuildingAction : MonoBehaviour
{
	public string buildingName = string.Empty;

	public void OnRecieveBuildingInfo( string name )
	{
		buildingName = name;
		Animator anim = GetComponent<Animator>();
		if ( anim != null && !string.IsNullOrEmpty( name ) )
			anim.Play( name );
	}

	public void OnActivateBuilding( bool isAction )
	{
		Animator anim = GetComponent<Animator>();
		if ( anim != null )
			anim.enabled = isAction;
	}

	public void OnStopAction( bool isStop )
	{
		Animator anim = GetComponent<Animator>();
		if ( anim != null )
			anim.speed = isStop ? 0f : 1f;
	}
}
