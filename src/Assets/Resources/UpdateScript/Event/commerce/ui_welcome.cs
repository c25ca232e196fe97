/*
 * Closes a welcome popup on confirm by playing a sound, asking DeviceChecker for user info and
 * hiding itself.
 */
using UnityEngine;

public class ui_welcome : MonoBehaviour {

	public void OnClickConfirm()
	{
		CtrlFx.Instance.PlaySound( FxSoundType.Farm_fx_Openbox );
		DeviceChecker.Instance.RequestGetUserInfo();
		gameObject.SetActive(false);
	}
}
