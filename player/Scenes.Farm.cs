// The town's part for the farm (J9-J13): buildings, fields, decorations, their prefabs and panels: what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFarm() { }
}
