/*
 * Destroys its own GameObject once the assigned AudioSource has stopped playing.
 */
using UnityEngine;

public class CtrlFxSound : MonoBehaviour
{
	public AudioSource		Aud;

	void LateUpdate()
	{
		if( Aud != null && !Aud.isPlaying )
		{
			Destroy( gameObject );
		}
	}
}
