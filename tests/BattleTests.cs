/*
 * Drives the battle scene through the Play helper, which types commands into the host and returns
 * a screen line of scene, active objects and clock. Each test starts a fresh run with Play.Open or
 * Play.Battle. It then asserts on objects found by hierarchy path and on the shared static state
 * in Host.Manager, GlobalInfo, PlayerPrefs and Time. That state is reset by Play.Menu at the start
 * of each run.
 */
using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Screen prefix once the battle is running; tests append the clock, e.g. "01:29" just after
	/// skipping level 1's briefing.
	/// </summary>
	const string playing = "BattleField | Controller UICamera InGame Fire MultiFire Zoom Health Time | ";

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// Counts the MuzzleFlash(Clone) children now under the turret, which the tests read as shots
	/// fired so far.
	/// </summary>
	static int Shots(string turret)
	{
		return Find(turret).transform.Cast<Transform>().Count(child => child.name == "MuzzleFlash(Clone)");
	}

	[Fact]
	public void EachLevelSetsUpItsMissionShipClockAndBriefing()
	{
		// Indexed by level - 1: levels 1 and 2 get 01:30, levels 3 and 4 get 02:00, level 5 gets
		// 02:30.
		string[] clocks = { "01:30", "01:30", "02:00", "02:00", "02:30" };
		for (int level = 1; level <= 5; level++)
		{
			Assert.StartsWith("BattleField | BriefingCamera Briefing" + level + " | " + clocks[level - 1] + " ", Play.Open(level));
			GameManager manager = Host.Manager;
			// Levels 1 and 2 use the small ship, levels 3 to 5 the big one, and the other ship
			// must stay inactive.
			GameObject ship = level <= 2 ? manager.smallMyship : manager.bigMyship;
			Assert.True(ship.activeSelf && manager.Mission[level - 1].activeSelf);
			Assert.False((level <= 2 ? manager.bigMyship : manager.smallMyship).activeSelf);
			Assert.Equal(manager.myshippos[level - 1].position, ship.transform.position);
			AudioSource voice = manager.briefingLabel[level - 1].GetComponent<AudioSource>();
			Assert.False(voice.enabled);
			// The briefing voice starts disabled and is switched on within 0.4 seconds.
			Play.Run("wait 0.4");
			Assert.True(voice.enabled);
		}
	}

	[Fact]
	public void TheBriefingEndsBySkipOrAfterFifteenSeconds()
	{
		Play.Open(1);
		Assert.StartsWith(playing + "01:29", Play.Run("Skip"));
		Play.Open(1);
		GameManager manager = Host.Manager;
		AudioSource voice = manager.briefingLabel[0].GetComponent<AudioSource>();
		// disableSound, sent after the voice came on, turns it off again.
		Play.Run("wait 0.4", "disableSound");
		Assert.False(voice.enabled);
		// At 14.9 seconds the briefing still shows, the clock has not moved and radar is off.
		Assert.StartsWith("BattleField | BriefingCamera Briefing1 | 01:30", Play.Run("wait 14.5"));
		Assert.False(manager.smallMyship.GetComponent<RadarSystem>().enabled);
		// One second later the battle has begun on its own, with the clock at 01:29 and radar
		// enabled.
		Assert.StartsWith(playing + "01:29", Play.Run("wait 1"));
		Assert.True(manager.smallMyship.GetComponent<RadarSystem>().enabled);
	}

	[Fact]
	public void TheTurretFiresOnlyWhenReloadedAndVolleysFromEverySlot()
	{
		GameManager manager = Play.Battle(1);
		// Shooting straight after the briefing spawns no shell because the turret has not
		// reloaded.
		Play.Run("TankShoot", "MultiTankShoot");
		Assert.Null(Find("TankShell(Clone)"));
		// Three seconds reload the turret; one shot leaves one flash and a trailed shell at
		// ShellPosition0.
		Assert.Contains(" fire 0.99 ", Play.Run("wait 3", "TankShoot"));
		Assert.Equal(1, Shots("SmallShip/Turret"));
		Assert.Equal(Find("SmallShip/Turret/ShellPosition0").transform.position, Find("TankShell(Clone)").transform.position);
		Assert.NotNull(Find("ShellTrail(Clone)"));
		// The small turret's volley adds flashes over time: the total is 2 at 0.25 seconds and 4
		// at 0.55 seconds.
		Play.Run("MultiTankShoot", "wait 0.25");
		Assert.Equal(2, Shots("SmallShip/Turret"));
		Play.Run("wait 0.3");
		Assert.Equal(4, Shots("SmallShip/Turret"));
		Play.Battle(3);
		Play.Run("wait 3", "MultiTankShoot", "wait 1");
		// On level 3 the big turret's volley alone leaves 5 flashes within a second.
		Assert.Equal(5, Shots("BigShip/Turret"));
	}

	[Fact]
	public void TheCameraSwitchesTurnsAndZooms()
	{
		GameManager manager = Play.Battle(1);
		Transform camera = Camera.main.transform, parent = Find("SmallShip/CameraParent").transform;
		// The first CameraTrans parents the camera under CameraParent at smallShipCamerapos and
		// stops SmoothFollow; the second, below, undoes this.
		Play.Run("CameraTrans");
		Assert.Same(parent, camera.parent);
		Assert.Equal(manager.smallShipCamerapos, camera.localPosition);
		Assert.False(camera.GetComponent<SmoothFollow>().enabled);
		// Holding left for one second turns the parent until forward.x lies between 0.16 and 0.19.
		Play.Run("OnPressLeftArrow", "wait 1", "OnReleaseLeftArrow");
		Assert.InRange(parent.forward.x, 0.16f, 0.19f);
		// A zoom slide of 0.5 gives a 35 degree field of view.
		Play.Run("slide 0.5");
		Assert.Equal(35, Camera.main.fieldOfView, 3);
		Play.Run("CameraTrans");
		Assert.Null(camera.parent);
		Assert.True(camera.GetComponent<SmoothFollow>().enabled);
		// The static flag is cleared again after the check so the following code does not see it.
		GlobalInfo.cameraFlag = true;
		Play.Run("wait 0.1");
		Transform turretCamera = Find("SmallShip/Turret/TurretCamera").transform;
		Assert.Same(turretCamera, camera.parent);
		// The camera is expected at the aim distance along the turret camera's forward; only z is
		// compared.
		Vector3 expected = turretCamera.position + turretCamera.forward * (Find("SmallShip/Turret/Aim").transform.position - turretCamera.position).magnitude;
		Assert.Equal(expected.z, camera.position.z, 3);
		GlobalInfo.cameraFlag = false;
	}

	[Fact]
	public void ThePointerOverAFireButtonCountsAsOverTheUI()
	{
		Play.Battle(1);
		Play.Run("mouse 400 240");
		Assert.True(GameManager.isslider);
		Play.Run("mouse 10 10");
		Assert.False(GameManager.isslider);
	}

	[Fact]
	public void TheTimerShowsMinutesAndSeconds()
	{
		// Level 1 opens showing 01:30, and level 5 reads 02:05 after 24.5 seconds of battle.
		Assert.Contains(" | 01:30 ", Play.Open(1));
		Play.Battle(5);
		Assert.Contains(" | 02:05 ", Play.Run("wait 24.5"));
	}

	[Fact]
	public void ClearingAMissionSavesProgressOnlyUpwards()
	{
		Play.Battle(1);
		Play.Sink("Enemy1");
		Assert.Null(Find("Enemy1"));
		// childcount falls to 1 once Enemy1 is gone.
		Assert.Equal(1, GameManager.childcount);
		Play.Sink("Enemy2");
		// The result screen appears between 2.5 and 3.5 seconds after the last enemy sinks.
		Assert.DoesNotContain("MissionComplete", Play.Run("wait 2.5"));
		Assert.StartsWith("BattleField | UICamera MissionComplete |", Play.Run("wait 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("WarShipMissile"));
		Assert.Equal(2, GlobalInfo.levelnumber);
		// Clearing level 1 with progress already at 3 leaves it at 3, so saved progress never goes
		// down.
		Play.Open(1);
		PlayerPrefs.SetInt("WarShipMissile", 3);
		Play.Run("Skip");
		Play.Win();
		Assert.Equal(3, PlayerPrefs.GetInt("WarShipMissile"));
		Play.Battle(5);
		// Level 5 ends on GameComplete; levelnumber stays 5 and progress stays at the 4 it started
		// with.
		Assert.StartsWith("BattleField | UICamera GameComplete |", Play.Win());
		Assert.Equal(5, GlobalInfo.levelnumber);
		Assert.Equal(4, PlayerPrefs.GetInt("WarShipMissile"));
	}

	[Fact]
	public void ClearingTheLastEnemyWinsEvenAsTheShipDies()
	{
		GameManager manager = Play.Battle(1);
		Play.Sink("Enemy1");
		// Enemy2 takes three hits, one short of sinking.
		Play.Sink("Enemy2", 3);
		Play.Run("hit SmallShip Enemy2", "hit SmallShip Enemy2", "hit SmallShip Enemy2", "hit SmallShip Enemy2");
		Assert.Equal(0, manager.myHealth.fillAmount);
		// The final hit lands after health reached zero, yet the mission completes and time runs
		// at normal speed.
		Play.Run("hit Enemy2 TankShell(Clone)");
		Assert.StartsWith("BattleField | UICamera MissionComplete |", Play.Run("wait 4"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SpentHealthOrTimeOutSlowsToTheFailScreen()
	{
		GameManager manager = Play.Battle(3);
		// Recorded to show that the ship sinks on failure.
		float afloat = manager.bigMyship.transform.position.y;
		Play.Run("hit BigShip Enemy1", "hit BigShip Enemy1", "hit BigShip Enemy1", "hit BigShip Enemy1");
		// The fail screen comes between 1 and 3 seconds after health runs out, and time stops
		// there.
		Assert.DoesNotContain("MissionFail", Play.Run("wait 1"));
		Assert.StartsWith("BattleField | UICamera MissionFail |", Play.Run("wait 2"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(manager.bigMyship.transform.position.y < afloat);
		Play.Battle(1);
		// Waiting past level 1's 90 seconds ends in failure with the clock at 00:00.
		Assert.StartsWith("BattleField | UICamera MissionFail | 00:00", Play.Run("wait 93"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseResumeReplayNextLevelAndHome()
	{
		Play.Battle(1);
		Assert.StartsWith("BattleField | UICamera Pause |", Play.Run("Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith(playing, Play.Run("Resume"));
		Assert.Equal(1, Time.timeScale);
		Play.Win();
		Assert.StartsWith("BattleField | BriefingCamera Briefing1 |", Play.Run("Replay"));
		Play.Run("Skip");
		Play.Win();
		// NextLevel leads to the next briefing, while Replay on level 5 reopens briefing 5.
		Assert.StartsWith("BattleField | BriefingCamera Briefing2 |", Play.Run("NextLevel"));
		Assert.StartsWith("MainMenu |", Play.Run("returnHome"));
		Play.Battle(5);
		Play.Win();
		Assert.StartsWith("BattleField | BriefingCamera Briefing5 |", Play.Run("Replay"));
	}

	[Fact]
	public void EnemyBarsShrinkWithHealthFaceThePlayerAndTurnRed()
	{
		foreach (int level in new[] { 1, 3 })
		{
			GameManager manager = Play.Battle(level);
			Transform bar = Find("Enemy1/HealthBar").transform, ship = (level == 1 ? manager.smallMyship : manager.bigMyship).transform;
			// Full bar width per level; each of the four hits takes a quarter, so 2 hits leave
			// full/2 and 3 hits leave full/4, when the bar turns red.
			float full = level == 1 ? 2.5f : 0.3f;
			Play.Sink("Enemy1", 2);
			Assert.Equal(full / 2, bar.localScale.x, 4);
			Assert.Equal(new Color(1, 1, 1, 1), bar.renderer.material.color);
			Play.Run("hit Enemy1 TankShell(Clone)");
			Assert.Equal(full / 4, bar.localScale.x, 4);
			Assert.Equal(Color.red, bar.renderer.material.color);
			// The bar faces the player's ship in the horizontal plane; y is not compared.
			Vector3 toShip = (ship.position - bar.position).normalized;
			Assert.Equal(toShip.x, bar.forward.x, 3);
			Assert.Equal(toShip.z, bar.forward.z, 3);
		}
	}

	[Fact]
	public void WaypointGizmosAreBlueSpheres()
	{
		Play.Battle(1);
		string printed = Play.Printed("gizmos");
		// Exactly three spheres are drawn, one of them blue with radius 1 at (30, 0, 60).
		Assert.Equal(3, printed.Split("Gizmos.DrawSphere").Length - 1);
		Assert.Contains("Gizmos.DrawSphere (30, 0, 60) radius 1 RGBA(0, 0, 1, 1)", printed);
	}
}
