// Test helper: starts the game the way the player does (same scene builders, the server stand-in on
// 127.0.0.1 with the test's own data folder, an empty persistent folder) and drives it with the
// device's commands, keeping what the screen, the log and the server showed.
using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly Device device;
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public readonly GameServer Server;

	/// <summary>The game from its start, answered from the server data folder (default: the shipped one).</summary>
	public Play(string serverData = null)
	{
		Engine.Output = output;
		Server = Program.StartServer(serverData ?? GameServer.DefaultData, output);
		Program.Boot(DataPath);
		device = new Device(output);
	}

	public void Dispose() { Server.Dispose(); }

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Do(string commands)
	{
		var start = output.GetStringBuilder().Length;
		foreach (var line in commands.Split('\n')) device.Execute(line);
		return output.ToString().Substring(start);
	}
}
