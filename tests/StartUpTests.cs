using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts share static state (GlobalInfo, Time, PlayerPrefs), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartUpTests
{
	[Fact]
	public void SplashOpensTheMenuAndLoadingOpensTheBattle()
	{
		List<string> loaded = new List<string>();
		FrameLoop.build = scene =>
		{
			loaded.Add(scene);
			if (scene == "Splash") new GameObject("Splash").AddComponent<mainload>();
			if (scene == "Loading") new GameObject("Loading").AddComponent<levelload>();
		};
		FrameLoop.Load("Splash");
		FrameLoop.Frame(1f / 60);
		FrameLoop.Load("Loading");
		FrameLoop.Frame(1f / 60);
		Assert.Equal(new[] { "Splash", "MainMenu", "Loading", "BattleField" }, loaded);
	}
}
