// The start: builds the engine, registers the scenes, loads "intro" and runs the device's commands,
// one a line, from standard input or from the file given as the first argument.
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
		Engine.LoadSceneNow("intro");
		Engine.Frame();
	}

	public static int Main(string[] args)
	{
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
