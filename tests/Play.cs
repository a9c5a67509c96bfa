using System.IO;
using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

// The scripts share static state (GlobalInfo, Time, PlayerPrefs), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A player at the example host: commands as typed, through its scenes and the frame loop.
static class Play
{
	// A new run with that many levels cleared; the host starts it and opens the menu.
	public static string Menu(int cleared = 0)
	{
		PlayerPrefs.SetInt("WarShipMissile", cleared);
		GlobalInfo.isSound = GlobalInfo.isMusic = true;
		GlobalInfo.istankshell = GlobalInfo.isMultishell = GlobalInfo.cameraFlag = false;
		Time.timeScale = 1;
		FrameLoop.quit = false;
		return Host.Begin();
	}

	// Gives the last screen line.
	public static string Run(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands)
		{
			screen = Host.Run(command);
		}
		return screen;
	}

	// The level's briefing, reached from the menu.
	public static string Open(int level)
	{
		Menu(level - 1);
		return Run("ClickPlay", "ClickNext", "ClickLevel " + level);
	}

	public static GameManager Battle(int level)
	{
		Open(level);
		Run("Skip");
		return Host.Manager;
	}

	// Reloads, fires a volley and a shot, and lands that many shells on the enemy.
	public static string Sink(string enemy, int hits = 4)
	{
		Run("wait 3", "MultiTankShoot", "TankShoot", "wait 1");
		return Run(Enumerable.Repeat("hit " + enemy + " TankShell(Clone)", hits).ToArray());
	}

	// Sinks every enemy of the mission and waits for the result screen.
	public static string Win()
	{
		for (int enemy = GameManager.childcount; enemy > 0; enemy--)
		{
			Sink("Enemy" + enemy);
		}
		return Run("wait 4");
	}

	// What the scripts and the host print while the commands run.
	public static string Printed(params string[] commands)
	{
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		try
		{
			Run(commands);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		return printed.ToString();
	}
}
