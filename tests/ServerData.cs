// Test helper: a copy of the server stand-in's default data folder with some replies replaced.
using System;
using System.IO;

public static class ServerData
{
	/// <summary>The default GetUserInfo reply with one text replaced.</summary>
	public static string UserInfo(string from, string to) { return File.ReadAllText(Path.Combine(GameServer.DefaultData, "GetUserInfo.top.json")).Replace(from, to); }

	/// <summary>A new data folder: the default one, with each (file name, JSON) given written over it.</summary>
	public static string With(params (string file, string json)[] replies)
	{
		var dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		foreach (var f in Directory.GetFiles(GameServer.DefaultData)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
		// Written after the copy, so each reply replaces the default file of that name; of two
		// replies with one name, the later wins.
		foreach (var (file, json) in replies) File.WriteAllText(Path.Combine(dir, file), json);
		return dir;
	}
}
