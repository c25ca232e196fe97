// The town's part for the factory (J14) and its production scenes: what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFactory() { }
}
