/*
 * Pulses the object's scale forever: iT_ScaleTo grows it to fScaleUp, its completion calls
 * iT_ScaleDown, which shrinks it to fScaleDown and calls iT_ScaleTo again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 아이콘이 커졌다 작아졌다 반복하는 연출 (iTween ScaleTo)
/// </summary>
public class updt_LogoAni : MonoBehaviour
{
	public float fScaleUp = 1.1f;
	public float fScaleDown = 0.9f;
	public float fScaleTime = 1.0f;		// 커지고 작아지는 한 번의 시간

	void Start()
	{
		iT_ScaleTo();
	}

	public void iT_ScaleTo()
	{
		Hashtable hash = new Hashtable();
		// Z stays 1, so only the flat UI plane changes size.
		hash.Add( "scale", new Vector3( fScaleUp, fScaleUp, 1f ) );
		// Each half takes half of fScaleTime, so with the default 1.0 the grow and the shrink last
		// 0.5 seconds each.
		hash.Add( "time", fScaleTime * 0.5f );
		hash.Add( "easetype", iTween.EaseType.easeInOutSine );
		hash.Add( "oncomplete", "iT_ScaleDown" );
		hash.Add( "oncompletetarget", gameObject );
		iTween.ScaleTo( gameObject, hash );
	}

	void iT_ScaleDown()
	{
		Hashtable hash = new Hashtable();
		hash.Add( "scale", new Vector3( fScaleDown, fScaleDown, 1f ) );
		hash.Add( "time", fScaleTime * 0.5f );
		hash.Add( "easetype", iTween.EaseType.easeInOutSine );
		hash.Add( "oncomplete", "iT_ScaleTo" );
		hash.Add( "oncompletetarget", gameObject );
		iTween.ScaleTo( gameObject, hash );
	}
}
