using UnityEngine;

/// <summary>
/// 재해 몬스터가 물러나는 연출 오브젝트 : 지정 시간 후 삭제
/// </summary>
public class JehaiTimeOut : MonoBehaviour
{
	public void SetDestroySec( float sec )
	{
		Destroy( gameObject, sec );
	}
}
