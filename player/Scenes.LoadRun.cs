// The scene "load_run": the loading scene that moves on to "run" (ui_SeasonLoading.StartLoad, started by LoadingSceneStart).
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void LoadRun()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		// the season art ui_SeasonLoading indexes by its enums (autumn, spring, summer, winter / spring, summer, autumn, winter)
		for (var i = 0; i < 4; i++)
		{
			Resources.Register("Textures/GUIs/Seasons/BG/" + i, new Sprite { name = "season_bg_" + new[] { "autumn", "spring", "summer", "winter" }[i] });
			Resources.Register("Textures/GUIs/Seasons/TipBG/" + i, new Sprite { name = "season_tip_" + new[] { "spring", "summer", "autumn", "winter" }[i] });
		}
		foreach (var part in new[] { "Backboard", "TipBG" }) Add<Image>("UI/SeasonTransferPanel/" + part);
		Add<Slider>("UI/SeasonTransferPanel/Slider");
		foreach (var part in new[] { "contents", "percent", "tip_contents" }) Add<Text>("UI/SeasonTransferPanel/" + part);
		Add<ui_SeasonLoading>("UI/SeasonTransferPanel");
		Add<LoadingSceneStart>("UI/SeasonTransferPanel").nextScene = "run";
	}
}
