// Plug-in stand-in (not the native popup plug-in): a device's two-button system dialog. It logs its
// text; the device stand-in has no native window, so on the next frame it answers NO, as a person
// dismissing the dialog (the back button) would.
using System;
using UnityEngine;

public enum SystemDialogResult { YES, NO, OKAY }

public class SystemDialog : MonoBehaviour
{
	public string title { get; private set; }
	public string message { get; private set; }
	public event Action<SystemDialogResult> OnComplete;

	public static SystemDialog Create(string title, string message, string yes, string no)
	{
		Debug.Log("SystemDialog: " + title + " " + message + " [" + yes + "] [" + no + "]");
		var dialog = new GameObject("SystemDialog").AddComponent<SystemDialog>();
		dialog.title = title;
		dialog.message = message;
		return dialog;
	}

	void Update()
	{
		Destroy(gameObject);
		if (OnComplete != null) OnComplete(SystemDialogResult.NO);
	}
}
