using UnityEngine;
using System;
using System.Collections.Generic;

// The server's time: set from the "ServerInfo" reply { "ServerTime" : "yyyyMMddHHmmss" } and moved on by the game clock
// (the device's clock until the first reply).
public static class ServerInfo
{
	private static DateTime serverTime = DateTime.Now;
	private static float setTime = Time.realtimeSinceStartup;

	public static void Set(Dictionary<string, object> info)
	{
		serverTime = DateTime.ParseExact(info["ServerTime"].ToString(), "yyyyMMddHHmmss", null);
		setTime = Time.realtimeSinceStartup;
	}

	// asks the server again (the clock stood still while the game was away)
	public static void SetServerTime()
	{
		dt.RequestServer("ServerInfo", (jsonIn) =>
		{
			if (jsonIn.ContainsKey("ServerInfo"))
			{
				Set((Dictionary<string, object>)jsonIn["ServerInfo"]);
			}
		});
	}

	public static DateTime GetNow()
	{
		return serverTime.AddSeconds(Time.realtimeSinceStartup - setTime);
	}

	public static string GetNow(string format)
	{
		return GetNow().ToString(format);
	}

	public static string GetLanguageNow()
	{
		return GetLanguageNow(GetNow("yyyyMMddHHmmss"));
	}

	// yyyyMMddHHmmss as the player's language writes a date
	public static string GetLanguageNow(string yyyyMMddHHmmss)
	{
		DateTime date = DateTime.ParseExact(yyyyMMddHHmmss, "yyyyMMddHHmmss", null);

		switch (DataManager.Instance.LanguageType)
		{
		case (int)Config.Language.KR:
			return date.ToString("yyyy년 MM월 dd일 HH:mm");
		case (int)Config.Language.JP:
		case (int)Config.Language.CH1:
		case (int)Config.Language.CH2:
			return date.ToString("yyyy年MM月dd日 HH:mm");
		default:
			return date.ToString("yyyy-MM-dd HH:mm");
		}
	}
}
