// Plug-in stand-in (not the native popup plug-in): a device's toast and message box. They log their
// text and keep the last one shown; the device stand-in has no native window to draw them.
using UnityEngine;

public static class SimpleSystemUI
{
	public static string lastToast { get; private set; }
	public static string lastMessage { get; private set; }

	public static void ShowToastNotification(string text) { ShowToastNotification(text, 0); }
	public static void ShowToastNotification(string text, int duration) { lastToast = text; Debug.Log("Toast: " + text); }
	public static void showMessage(string title, string message) { showMessage(title, message, "Ok"); }
	public static void showMessage(string title, string message, string ok) { lastMessage = message; Debug.Log("SystemMessage: " + title + " " + message + " [" + ok + "]"); }
}
