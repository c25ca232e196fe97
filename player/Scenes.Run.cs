// The scene "run": the town, with SceneManager, its UI panels, the managers and the HUD.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Run()
	{
		RunFarm(); RunFactory(); RunWarehouse(); RunShops(); RunQuests(); RunFriends(); RunOptions(); RunAdventure(); RunEvents(); RunLand(); RunCity();
	}
}
