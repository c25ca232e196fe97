// The town's part for the disasters and the events (J30-J32): what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunEvents() { }
}
