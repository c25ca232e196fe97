// The town's part for the friends and the bell tower (J22, J23); also the friendFarm scene: what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFriends() { }
}
