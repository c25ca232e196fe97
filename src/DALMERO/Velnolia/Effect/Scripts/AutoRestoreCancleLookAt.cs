using UnityEngine;

/********************************************************************************** 
 * 특정 시간 후에 원래 위치로 돌아가거나 비활성화 시키는 스크립트 입니다.
 * 
 * 사용법 : 해당 스크립트를 이펙트 아이템에 붙이면 끝...
 * 
 * 주의 사항 : 원래 위치로 돌아가려면 오브젝트에 부모에서 위치변경을 해서는 안 됩니다... !!
 *********************************************************************************/

internal class AutoRestoreObject : MonoBehaviour
{
	/// <summary>
	/// Without an emitter on this object this value alone sets the timeout; InitRestorePoolObject
	/// only raises it from children, so a value set here acts as a lower bound.
	/// </summary>
	public float m_fDurationTime = 0f; // 오브젝트의 발동 시간 (파티클애니메이션인 경우 자동으로 계산함)
	public float fAccumTime = 0f;
	public bool bAutoRestore = true;
	
	// Use this for initialization
	void Start()
	{		
		// 파티클 오브젝트인 경우 최대 지속시간을 확인함
		InitRestorePoolObject();
		
	}
	
	/// <summary>
	/// Takes the largest maxEnergy from this object and all descendants, inactive ones included.
	/// Example: own 1.5, children 2 and 0.8 gives 2.
	/// </summary>
	public void InitRestorePoolObject()
	{
		
		if (transform.GetComponent<ParticleEmitter>() != null)				// 파티클 오브젝트 인 경우
		{			
			m_fDurationTime = transform.GetComponent<ParticleEmitter>().maxEnergy;
		}		
		
		Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform tr in transforms)		// 모든 자식 타입 파악
		{
			if (tr.GetComponent<ParticleEmitter>() != null)			// 파티클 오브젝트 인 경우
			{
				if (tr.GetComponent<ParticleEmitter>().maxEnergy > m_fDurationTime)
				{
					m_fDurationTime = tr.GetComponent<ParticleEmitter>().maxEnergy;
				}
			}			
		}
		
	}
	// Update is called once per frame
	void Update()
	{
		fAccumTime += Time.deltaTime;
		if (transform.GetComponent<ParticleEmitter>() != null)
		{
			// With an emitter on this object only its own maxEnergy decides the timeout, not the
			// child maximum in m_fDurationTime.
			if (transform.GetComponent<ParticleEmitter>().maxEnergy < fAccumTime)
			{
				if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
				{
					// The array includes this object itself, so the root is deactivated here too
					// before Restore runs.
					Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
					foreach (Transform tr in transforms)
					{
						if (tr.GetComponent<ParticleEmitter>() != null)
						{
							tr.GetComponent<ParticleEmitter>().emit = false;
						}
						tr.gameObject.SetActive(false);		// 비활성화 시킴
					}
				}
				Restore();
			}
		}
		else
		{
			if (m_fDurationTime < fAccumTime)
			{
				if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
				{
					Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
					foreach (Transform tr in transforms)
					{
						if (tr.GetComponent<ParticleEmitter>() != null)
						{
							tr.GetComponent<ParticleEmitter>().emit = false;
						}
						tr.gameObject.SetActive(false);		// 비활성화 시킴
					}
				}
				Restore();
			}
		}
		
	}
	
	/******************************************************************
	 * OnEnable 
	 ******************************************************************/
	void OnEnable()
	{
		// OnEnable 될때 최대 시간을 다시 확인함...
		InitRestorePoolObject();
		// 이팩트의 재생 활성화 (ParticleEmitter)
		Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
		// Undoes the Update shutdown: every descendant is reactivated and emitting again.
		foreach (Transform tr in transforms)
		{
			if (tr.GetComponent<ParticleEmitter>() != null)
			{
				tr.GetComponent<ParticleEmitter>().emit = true;
			}
			tr.gameObject.SetActive(true);
		}
		
		if (transform.GetComponent<ParticleEmitter>() != null)
		{
			transform.GetComponent<ParticleEmitter>().emit = true;
		}
		
		
	}
	
	public void Restore()
	{
		InitRestorePoolObject();
		fAccumTime = 0f;
		transform.gameObject.SetActive(false);
		// Once disabled, reactivating the GameObject alone runs neither OnEnable nor Update; the
		// component must be enabled again as well.
		this.enabled = false;
	}
}
