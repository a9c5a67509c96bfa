/*
 * Drives the menu scene through the Play helper and checks several things: the panels each button
 * shows, the ad and store calls printed on the way, and that sound and music switches survive a
 * trip to battle and back. It also checks that saved progress decides which levels are unlocked.
 */
using GlobalScripts;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashOpensTheMenuAndLoadingOpensTheBattle()
	{
		Assert.StartsWith("MainMenu |", Play.Menu());
		Assert.StartsWith("BattleField |", Play.Run("ClickPlay", "ClickNext", "ClickLevel 1"));
	}

	[Fact]
	public void MenuButtonsSwitchThePanels()
	{
		Play.Menu();
		string printed = Play.Printed("ClickPlay");
		// Pressing Play prints an interstitial ad call before the briefing panel appears.
		Assert.Contains("Admob: interstitial shown", printed);
		Assert.Contains("MainMenu | Briefing\n", printed);
		// With no level cleared only level 1 is open, so Lock2 to Lock5 are shown.
		Assert.Equal("MainMenu | LevelSelect 1 2 3 4 5 Lock2 Lock3 Lock4 Lock5", Play.Run("ClickNext"));
		Assert.Equal("MainMenu | MainMenu SoundOn MusicOn", Play.Run("ClickBack"));
		Assert.Equal("MainMenu | ExitMenu", Play.Run("ClickExit"));
		Assert.Equal("MainMenu | MainMenu SoundOn MusicOn", Play.Run("ClickNo"));
		Play.Run("ClickExit", "ClickYes");
		// Confirming exit sets FrameLoop.quit.
		Assert.True(FrameLoop.quit);
	}

	[Fact]
	public void SoundAndMusicTogglesLastAcrossScenes()
	{
		Play.Menu();
		Assert.Equal("MainMenu | MainMenu SoundOff MusicOn", Play.Run("ClickSound"));
		Assert.Equal(0, AudioListener.volume);
		Play.Run("ClickMusic", "ClickPlay", "ClickNext", "ClickLevel 1");
		// The volume is raised by hand so the next check shows that returning home sets it from
		// the saved sound-off switch again.
		AudioListener.volume = 1;
		Assert.Equal("MainMenu | MainMenu SoundOff MusicOff", Play.Run("returnHome"));
		Assert.Equal(0, AudioListener.volume);
		Play.Run("ClickSound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void OnlyLevelsUpToClearedPlusOneAreUnlocked()
	{
		Play.Menu(2);
		// With two levels cleared, levels 1 to 3 are open.
		Assert.Equal("MainMenu | LevelSelect 1 2 3 4 5 Lock4 Lock5", Play.Run("ClickPlay", "ClickNext"));
		// A locked level only hides the banner and the scene stays on the menu.
		Assert.Contains("Admob: banner hidden", Play.Printed("ClickLevel 4"));
		Assert.Equal("MainMenu", FrameLoop.scene);
		Play.Run("ClickLevel 3");
		Assert.Equal("BattleField", FrameLoop.scene);
		Assert.Equal(3, GlobalInfo.levelnumber);
	}

	[Fact]
	public void MoreAndRateOpenTheStore()
	{
		Play.Menu();
		// More opens the developer's store page, and Rate opens this app's page.
		string printed = Play.Printed("ClickMore", "ClickRate");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed);
	}
}
