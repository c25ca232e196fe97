// Plug-in stand-in (not the Google Play OBB downloader): no Android device here, so nothing runs on
// Android and no expansion file exists.
using UnityEngine;

public class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }
	public static string GetExpansionFilePath() { return null; }
	public static string GetMainOBBPath(string expansionFilePath) { return null; }
	public static string GetPatchOBBPath(string expansionFilePath) { return null; }
}
