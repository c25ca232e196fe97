// The start: the game server stand-in (unless GAME_SERVER names one already running), the engine with
// the game's scenes and "intro" loaded, then the device's commands, one a line, from standard input
// or from the file given as the first argument. GAME_STORE=naver starts the game's Naver store build (Scenes.NaverBuild).
using System;
using System.IO;
using StandIn;

public static class Program
{
	/// <summary>A fresh engine with the game's scenes, its saved data in persistentDataPath, and the first scene loaded.</summary>
	public static void Boot(string persistentDataPath)
	{
		Engine.Reset(persistentDataPath);
		Scenes.RegisterAll();
		if (Environment.GetEnvironmentVariable("GAME_STORE") == "naver") Scenes.NaverBuild();
		Engine.LoadSceneNow("intro");
		Engine.Frame();
	}

	/// <summary>Starts the server stand-in on a free port of 127.0.0.1 and points the game's requests at it.</summary>
	public static GameServer StartServer(string dataDir, TextWriter log)
	{
		var server = new GameServer(dataDir, 0, log);
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		return server;
	}

	public static int Main(string[] args)
	{
		if (Environment.GetEnvironmentVariable("GAME_SERVER") == null)
			StartServer(Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? GameServer.DefaultData, Console.Out);
		var data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.CurrentDirectory, ".playerdata");
		Boot(data);
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		var device = new Device(Console.Out);
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			if (!device.Execute(line)) break;
		return 0;
	}
}
