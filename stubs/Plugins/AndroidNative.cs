// Plug-in stand-in (not the Android Native plug-in): no Android device here. Its services only
// log; results come back plainly: the app's package info is the engine's version
// with version code 0 (no installed package), a package check says not installed, and no cloud
// message registration happens.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();
	public void addEventListener(string eventName, Action handler) { Action h; listeners.TryGetValue(eventName, out h); listeners[eventName] = h + handler; }
	public void removeEventListener(string eventName, Action handler) { Action h; if (listeners.TryGetValue(eventName, out h)) listeners[eventName] = h - handler; }
	protected void dispatch(string eventName) { Action h; if (listeners.TryGetValue(eventName, out h) && h != null) h(); }
}

public static class AndroidNative
{
	public static void LoadPackageInfo() { AndroidAppInfoLoader.instance.Load(); }
}

public class AndroidAppInfo
{
	public string versionName;
	public string versionCode;
}

public class AndroidAppInfoLoader : SA_Singleton<AndroidAppInfoLoader>
{
	public const string PACKAGE_INFO_LOADED = "package_info_loaded";
	public AndroidAppInfo PacakgeInfo { get; private set; }

	/// <summary>
	/// In this stub the loaded event is dispatched inside Load itself, so a listener must be added
	/// before the call; the plug-in answers later, once the device replies.
	/// </summary>
	internal void Load()
	{
		PacakgeInfo = new AndroidAppInfo { versionName = Application.version, versionCode = "0" };
		Debug.Log("AndroidNative.LoadPackageInfo " + PacakgeInfo.versionName + " (" + PacakgeInfo.versionCode + ")");
		dispatch(PACKAGE_INFO_LOADED);
	}
}

public class AN_PackageCheckResult
{
	public string packageName { get; private set; }
	public bool IsSucceeded { get; private set; }
	public AN_PackageCheckResult(string packageName, bool isSucceeded) { this.packageName = packageName; IsSucceeded = isSucceeded; }
}

public class AndroidNativeUtility : SA_Singleton<AndroidNativeUtility>
{
	public event Action<AN_PackageCheckResult> OnPackageCheckResult;

	/// <summary>
	/// The result event fires before this call returns, unlike the plug-in, whose answer comes back
	/// later from the device.
	/// </summary>
	public void CheckIsPackageInstalled(string packageName)
	{
		Debug.Log("AndroidNativeUtility.CheckIsPackageInstalled " + packageName + ": not installed");
		if (OnPackageCheckResult != null) OnPackageCheckResult(new AN_PackageCheckResult(packageName, false));
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message) { Debug.Log("AndroidSocialGate.StartShareIntent " + caption + ": " + message); }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public void ScheduleLocalNotification(string title, string message, int seconds)
	{
		Debug.Log("AndroidNotificationManager.ScheduleLocalNotification in " + seconds + " s: " + title + ": " + message);
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public string registrationId { get; private set; }
}
