using UnityEngine;

/// <summary>
/// 유닛이 걷는 경로 (UnitMoved.WalkZone)
/// </summary>
public class UnitWalkingNode : MonoBehaviour
{
	public Transform[] path;
}
