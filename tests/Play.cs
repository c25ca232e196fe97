// Test helper: starts the game the way the player does (same scene builders, the server stand-in on
// 127.0.0.1 with the test's own data folder, an empty persistent folder) and drives it with the
// device's commands, keeping what the screen, the log and the server showed.
using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests boot the game into static state (Engine.Output, the singletons), which is why parallel
/// runs are turned off for the assembly.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly Device device;
	/// <summary>
	/// A fresh folder per Play keeps saved data apart between tests; booting again on it keeps what
	/// the game saved, as a restart does.
	/// </summary>
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public readonly GameServer Server;

	/// <summary>The game from its start, answered from the server data folder (default: the shipped one).</summary>
	public Play(string serverData = null)
	{
		// Output is set before the server starts and the game boots, so their lines are captured
		// too.
		Engine.Output = output;
		// A null folder means the shipped data.
		Server = Program.StartServer(serverData ?? GameServer.DefaultData, output);
		Program.Boot(DataPath);
		device = new Device(output);
	}

	/// <summary>
	/// Only the server is released; the data folder stays.
	/// </summary>
	public void Dispose() { Server.Dispose(); }

	/// <summary>Log in as the default user and close the start notice and the attendance board.</summary>
	public const string InTown = "wait 4\ntap Canvas/Login/BtnGarsalio\ntype Canvas/Login/Garsalio/ID tester\ntype Canvas/Login/Garsalio/PW test1234\ntap Canvas/Login/Garsalio/BtnLogin\nwait 10\n"
		+ "tap SceneManager/UI/Panel_Town/StartNotice/BtnClose\nwait 2\ntap SceneManager/UI/Panel_Town/AttendancePanel/Button\nwait 1";

	/// <summary>The request keys the server got, in order.</summary>
	public string[] Keys() { return Server.Requests.Select(r => r.Key).ToArray(); }
	/// <summary>The payload of the last request with that key.</summary>
	public string Payload(string key) { return Server.Requests.Last(r => r.Key == key).Value; }

	/// <summary>Where the object at path stands, written as the game writes a position ("x:y:z").</summary>
	public static string Spot(string path) { var p = UnityEngine.GameObject.Find(path).transform.position; return p.x + ":" + p.y + ":" + p.z; }

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Do(string commands)
	{
		// Only what this call printed is returned, counted from the writer's length before it.
		var start = output.GetStringBuilder().Length;
		foreach (var line in commands.Split('\n')) device.Execute(line);
		return output.ToString().Substring(start);
	}
}
