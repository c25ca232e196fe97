using UnityEngine;

/// <summary>
/// 마을 효과 관리 : 버프 적용 효과 (버프 사운드 + 버프 이펙트를 잠시 보여준다)
/// 버프 문구는 Panel_Effect(EffectUI.ReadyToBuffTime) 가 보여준다
/// </summary>
public class EffectManager : MonoBehaviour
{
	private static EffectManager s_data = null;
	public static EffectManager Instance
	{
		get{
			if ( s_data == null )
				s_data = FindObjectOfType( typeof( EffectManager ) ) as EffectManager;
			if ( s_data == null )
			{
				GameObject go = new GameObject( "EffectManager" );
				s_data = go.AddComponent( typeof( EffectManager ) ) as EffectManager;
			}
			return s_data;
		}
	}

	public GameObject BuffEffect;			// 마을 전체 버프 이펙트
	public float BuffEffectTime = 3.5f;		// EffectUI 의 버프 팝업 시간 (0.3 + 3.2)

	/// <summary> 종탑 버프 </summary>
	public void ReadyToBuffEffect()
	{
		ReadyToBuffEffect( string.Empty );
	}

	/// <summary> 버프 아이템 사용 </summary>
	public void ReadyToBuffEffect( string itemID )
	{
		SoundManager.Instance.PlaySound( FxSoundType.Bufffarm );

		if ( BuffEffect != null )
		{
			BuffEffect.SetActive( true );
			CancelInvoke( "EndBuffEffect" );
			Invoke( "EndBuffEffect", BuffEffectTime );
		}
	}

	void EndBuffEffect()
	{
		BuffEffect.SetActive( false );
	}
}
