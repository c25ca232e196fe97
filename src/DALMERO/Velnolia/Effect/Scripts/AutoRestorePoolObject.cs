using UnityEngine;

/********************************************************************************** 
 * 특정 시간 후에 원래 위치로 돌아가거나 비활성화 시키는 스크립트 입니다.
 * 
 * 사용법 : 해당 스크립트를 이펙트 아이템에 붙이면 끝...
 * 
 * 주의 사항 : 원래 위치로 돌아가려면 오브젝트에 부모에서 위치변경을 해서는 안 됩니다... !!
 *********************************************************************************/

internal class AutoRestorePoolObject : MonoBehaviour
{
	public float m_fDurationTime = 0f; // 오브젝트의 발동 시간 (파티클애니메이션인 경우 자동으로 계산함)
	public float fAccumTime = 0f;
	public float fCheckInTime = 0f;
	public bool bAutoRestore = true;		// 자동으로 원래대로 돌아가는 옵션
	public Transform parentTM = null;

	public GameObject poolInst;
	
	private ParticleEmitter particleObject;
	private Animator animatorObject;
	
	// Use this for initialization
	void Start()
	{		
		// 파티클 오브젝트인 경우 최대 지속시간을 확인함
		InitRestorePoolObject();
		
		// Looked up by name, so parentTM stays null if no "EffectPool" object exists.
		// RestorePoolObject then needs poolInst to be set.
		poolInst 	= GameObject.Find("EffectPool");
		if (poolInst) 
		{
			parentTM	= poolInst.transform;
		}		
		
		particleObject = transform.GetComponent<ParticleEmitter>();

		if (animatorObject == false)
		{
			Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
			foreach (Transform tr in transforms)		// 모든 자식 타입 파악
			{
				// The break runs after the first entry whether or not it had an Animator.
				if (animatorObject == false)
				{
					animatorObject = tr.GetComponent<Animator>();
					break;
				}
			}		
		}
	}
	
	void OnEnable()
	{	
		SetEnable();
		particleObject = transform.GetComponent<ParticleEmitter>();
		if (particleObject) {
			particleObject.emit = true;
		}
		
		Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform tr in transforms)		// 모든 자식 타입 파악
		{
			// Once an Animator is found the loop breaks, so ParticleSystems on later entries are
			// not restarted on this pass.
			if (animatorObject == false)
			{
				animatorObject = tr.GetComponent<Animator>();
				if (animatorObject)
				{
					// -1 marks the duration as unresolved; Update reads the real length once the
					// Animator has a state.
					m_fDurationTime = -1f;
					for(int i = 0; i < animatorObject.layerCount; ++i) {
						animatorObject.GetCurrentAnimatorClipInfo(i).Initialize();
						animatorObject.Play(animatorObject.runtimeAnimatorController.name);
					}
					break;
				}
			}
			if( tr.GetComponent<ParticleSystem>() != null ){
				tr.gameObject.SetActive(true);
				// Stop before Play restarts the system from the beginning instead of continuing a
				// running one.
				tr.GetComponent<ParticleSystem>().Stop();
				tr.GetComponent<ParticleSystem>().Play();
			}
		}		
	}

	/// <summary>
	/// This only switches emission off; it computes no durations.
	/// </summary>
	void InitRestorePoolObject()
	{	
		if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
		{
			Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
			foreach (Transform tr in transforms)
			{
				if (tr.GetComponent<ParticleEmitter>()) {
					tr.GetComponent<ParticleEmitter>().emit = false;
				}
			}
		}	
	}

	void SetEnable()
	{
		if (animatorObject != null)
		{
			// A cached Animator means the last duration may not match the new playback, so it is
			// re-read in Update.
			m_fDurationTime = -1f;
		}
		if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
		{
			Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
			foreach (Transform tr in transforms)
			{
				tr.gameObject.SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		fAccumTime += Time.deltaTime;
		if (m_fDurationTime == -1f && animatorObject != null)	//노드 로드 속도 개선으로 인하여  Animator 지속 시간이 초기화 되지 않는 현상이 발생하여 코드 수정.
		{
			// Fallback order: layer 0 state length, then the first clip's length, then 3 seconds.
			// Example: state length 0 and clip length 0 gives 3.
			m_fDurationTime = animatorObject.GetCurrentAnimatorStateInfo(0).length;
			if (m_fDurationTime == 0f || m_fDurationTime == -1f)
			{
				m_fDurationTime = animatorObject.runtimeAnimatorController.animationClips[0].length;
			}

			if (m_fDurationTime == 0f)
			{
				m_fDurationTime = 3f;
			}
		}

		if (particleObject != null)
		{
			if (particleObject.maxEnergy < fAccumTime)
			{
				if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
				{
					Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
					foreach (Transform tr in transforms)
					{
						if (tr.GetComponent<ParticleEmitter>())
						{
							tr.GetComponent<ParticleEmitter>().emit = false;
						}
						tr.gameObject.SetActive(false);		// 비활성화 시킴
					}
				}
				RestorePoolObject();
			}
		}
		else
		{
			// If no duration was ever set this is 0, and the object returns on the first frame
			// with a positive deltaTime.
			if (m_fDurationTime < fAccumTime)
			{
				if (animatorObject != null)	//노드 로드 속도 개선으로 인하여  Animator 지속 시간이 초기화 되지 않는 현상이 발생하여 코드 수정.
				{
					animatorObject.GetCurrentAnimatorClipInfo(0).Initialize();
				}
				if (transform.childCount > 0)			// 자식에 ParticleEmitter 가 있다면...
				{
					Transform[] transforms = transform.GetComponentsInChildren<Transform>(true);
					foreach (Transform tr in transforms)
					{
						tr.gameObject.SetActive(false);		// 비활성화 시킴
					}
				}
				RestorePoolObject();
			}
		}		
	}
	
	public void RestorePoolObject()
	{
		InitRestorePoolObject();
		fAccumTime = 0f;
		// Real time since startup, so the check-in stamp ignores Time.timeScale.
		fCheckInTime = Time.realtimeSinceStartup;
		// 분리시킴
		if (parentTM != null)
		{
			transform.parent = parentTM;
		}
		else {
			transform.parent = poolInst.transform;
		}
		
		// Parks the object at the pool's origin so the next user positions it from a known state.
		transform.localPosition = new Vector3(0f, 0f, 0f);
		transform.gameObject.SetActive(false);
		this.enabled = false;
	}
}
