// The town's part for the adventures and the townspeople (J28, J29): what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunAdventure() { }
}
