/*
 * Holds the server and image download addresses and the local folder where downloaded PNG files
 * are kept.
 */
using UnityEngine;

public static class Types
{
	public static string SERVER_URL = "http://game.sample-studio.example/Server.aspx";
	public static string PNG_DOWNLOAD_URL = "http://game.sample-studio.example/Data/PNG/";
	public static string UPDATE_URL = string.Empty;

	public static string PNG_DOWNLOAD_PATH
	{
		get { return Application.persistentDataPath; }
	}
}
