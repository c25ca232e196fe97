// Plug-in stand-in (not the native popup plug-in): a device's system message box. It logs its text;
// the device stand-in has no native window, so it completes at once, as a press of its one button.
using System;
using UnityEngine;

public class SystemMessage
{
	public string title { get; private set; }
	public string message { get; private set; }

	public static SystemMessage Create(string title, string message) { return Create(title, message, "Ok"); }
	public static SystemMessage Create(string title, string message, string ok)
	{
		Debug.Log("SystemMessage: " + title + " " + message + " [" + ok + "]");
		return new SystemMessage { title = title, message = message };
	}
	public void AddOnCompleteHandler(Action handler) { handler(); }
}
