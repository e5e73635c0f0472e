/*
 * Checks the scene flow: a tap on login goes through the loading scene, which shows a tip and
 * fills its slider before opening its target.
 */
using System;
using UnityEngine;
using Xunit;

public class EngineTests : GameTest
{
	[Fact]
	public void TapOnLoginOpensLoadingForTheMenu()
	{
		Open(Global.game_login);
		Host.Tap();
		Assert.Equal(Global.game_start, Loading.load_scene);
		Assert.Equal(Global.loading, PlayerLoop.SceneName);
	}

	[Fact]
	public void LoadingShowsATipFillsTheSliderAndOpensItsTarget()
	{
		// load_scene is the static target the login tap sets in the first test; setting it here
		// skips the login.
		Loading.load_scene = Global.hero_scene;
		Open(Global.loading);
		Assert.Contains(Text("TipLabel"), GlobalString.loading_tips);
		PlayerLoop.Frames(10);
		float early = Find<UISlider>("Slider").value;
		PlayerLoop.Frames(10);
		Assert.True(Find<UISlider>("Slider").value > early && early > 0);
		PlayerLoop.Frames(40);
		Assert.Equal(Global.hero_scene, PlayerLoop.SceneName);
		Assert.Empty(PlayerLoop.Errors);
	}
}
