// Test helper: starts the game the way the player does (same scene builders, an empty persistent
// folder) and drives it with the device's commands, keeping what the screen and the log showed.
using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
	readonly StringWriter output = new StringWriter();
	readonly Device device;
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public Play()
	{
		Engine.Output = output;
		Program.Boot(DataPath);
		device = new Device(output);
	}

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Do(string commands)
	{
		var start = output.GetStringBuilder().Length;
		foreach (var line in commands.Split('\n')) device.Execute(line);
		return output.ToString().Substring(start);
	}
}
