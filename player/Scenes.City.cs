// The town's part for the the city (J38, J39); also the city scenes: what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunCity() { }
}
