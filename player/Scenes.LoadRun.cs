// The scene "load_run": the loading scene that moves on to "run".
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void LoadRun() { }
}
