using UnityEngine;

/// <summary>
/// 
/// 오브젝트 설치 그리드
/// 
/// </summary>
public class GridInfo : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region 기즈모!
	/// <summary>
	/// 에디터에서 그리드 노출 기즈모
	/// </summary>
	protected virtual void OnDrawGizmos()
	{
		// Unity looks this icon up by file name in the project's Gizmos folder. Passing true lets
		// it scale with distance.
		string IconName = "sosa_grid.png";
		//기즈모 그림 그리기
		Gizmos.DrawIcon(transform.position, IconName, true);
	}
	#endregion
}
