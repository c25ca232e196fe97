/*
 * Checks that the splash screen shows its loading bar at zero first and loads the networkCheck
 * scene only after four seconds of play time.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void J1_splash_shows_the_loading_bar_then_loads_networkCheck()
	{
		using var play = new Play();
		var first = play.Do("screen");
		Assert.Contains("sliderLoadingBar [slider 0]", first);
		Assert.DoesNotContain("loadLevel - networkCheck", first);

		var after = play.Do("wait 4\nscreen");
		Assert.Contains("[Log] loadLevel - networkCheck", after);
		Assert.Contains("== networkCheck ==", after);
		Assert.Equal("networkCheck", Application.loadedLevelName);
	}
}
