// The scenes, built in code as scene data (the .unity files are not part of the scripts): the
// objects, their components and the fields the inspector would set.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// FrameLoop.Load calls this through Host's build hook after clearing the old objects. The four
	/// tests are separate ifs, and a name matching none of them leaves the scene empty.
	/// </summary>
	public static void Build(string scene)
	{
		// Splash and Loading each hold one root object with a single behaviour and no UI Root, so
		// Host.Screen shows only the scene name there.
		if (scene == "Splash") Make("Splash").AddComponent<mainload>();
		if (scene == "Loading") Make("Loading").AddComponent<levelload>();
		if (scene == "MainMenu") MainMenu();
		if (scene == "BattleField") BattleField();
	}

	static void MainMenu()
	{
		// The name UI Root matters because Host.Screen lists the active objects beneath it.
		GameObject root = Make("UI Root");
		GUIController gui = root.AddComponent<GUIController>();
		gui.MainMenu = Make("MainMenu", root);
		gui.soundt = Make("SoundOn", gui.MainMenu);
		gui.soundf = Make("SoundOff", gui.MainMenu);
		gui.musict = Make("MusicOn", gui.MainMenu);
		gui.musicf = Make("MusicOff", gui.MainMenu);
		// These three start inactive, so Screen leaves them and their children out, and
		// GameObject.Find cannot reach them until they are set active.
		gui.ExitMenu = Make("ExitMenu", root, false);
		gui.briefingMenu = Make("Briefing", root, false);
		gui.LevelSelect = Make("LevelSelect", root, false);
		for (int level = 1; level <= 5; level++)
		{
			// Objects named 1 to 5 each get a UIButton. A typed command with argument 3 therefore
			// hands object 3's UIButton to a handler that takes one, but only while LevelSelect is
			// active.
			Make(level.ToString(), gui.LevelSelect).AddComponent<UIButton>();
		}
		// Lock1 to Lock5 land at indices 0 to 4.
		gui.lockImage = Enumerable.Range(1, 5).Select(level => Make("Lock" + level, gui.LevelSelect)).ToArray();
		Make("Admob").AddComponent<AdmobAdTest>();
	}

	static void BattleField()
	{
		// Behaviours, Find and Raycast skip the children of this inactive holder. An Instantiate
		// copy has no parent and keeps the child's own active flag, so it comes out active.
		GameObject prefabs = Make("Prefabs", null, false);
		GameObject shell = Make("TankShell", prefabs);
		// MoveAiTank and ShipController tell the player's shells apart by this tag.
		shell.tag = "TankShell";
		shell.AddComponent<Collider>();
		GameObject trail = Make("ShellTrail", prefabs), flash = Make("MuzzleFlash", prefabs);
		Make("Admob").AddComponent<AdmobAdTest>();
		GameObject mainCamera = Make("Main Camera");
		// Camera.main picks the first active object with this tag and a Camera.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SmoothFollow>();

		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		manager.gav3 = manager.gameObject.AddComponent<GoogleAnalyticsV3>();
		manager.Lisenter = Make("Listener");
		manager.smallMyship = Ship("SmallShip", 3, shell, trail, flash);
		manager.bigMyship = Ship("BigShip", 5, shell, trail, flash);
		// Entry i is the enemy count of level i+1, so levels 1 to 3 get two enemies and levels 4
		// and 5 get three.
		manager.MissionNumber = new int[] { 2, 2, 2, 3, 3 };
		manager.Mission = Enumerable.Range(1, 5).Select(level => Mission(level, manager.MissionNumber[level - 1])).ToArray();
		// These are root markers with level n at x = 20n, so level 3's marker is at (60, 0, 0).
		manager.myshippos = Enumerable.Range(1, 5).Select(level => Make("ShipPosition" + level, null, true, level * 20, 0, 0).transform).ToArray();
		GameObject waypoints = Make("Waypoints");
		waypoints.AddComponent<TankWaypointEditor>();
		for (int point = 1; point <= 3; point++)
		{
			Make("Waypoint" + point, waypoints, true, point * 10, 0, 60);
		}

		// Far above the sea, so that the pointer's ray from the UI camera meets only the UI.
		GameObject root = Make("UI Root", null, true, 0, 1000, 0);
		Make("Controller", root);
		manager.briefingcamera = Make("BriefingCamera", root);
		manager.briefingLabel = Enumerable.Range(1, 5).Select(level => Make("Briefing" + level, manager.briefingcamera, false)).ToArray();
		foreach (GameObject label in manager.briefingLabel)
		{
			label.AddComponent<AudioSource>().enabled = false;
		}
		// UICamera starts inactive, so InGame and its widgets are absent from Screen's list and
		// Find cannot reach Zoom. Until it is activated, a slide command answers no object Zoom.
		manager.mainNGUIcamera = Make("UICamera", root, false);
		manager.NGUIcamera = manager.mainNGUIcamera.AddComponent<Camera>();
		manager.ingame = Make("InGame", manager.mainNGUIcamera);
		manager.firebutton = Button("Fire", manager.ingame, 0);
		manager.multifirebutton = Button("MultiFire", manager.ingame, 3);
		manager.slider = Make("Zoom", manager.ingame).AddComponent<UISlider>();
		manager.myHealth = Make("Health", manager.ingame).AddComponent<UISprite>();
		manager.timelabel = Make("Time", manager.ingame).AddComponent<UILabel>();
		manager.pauseMenu = Make("Pause", manager.mainNGUIcamera, false);
		manager.missionCom = Make("MissionComplete", manager.mainNGUIcamera, false);
		manager.complete = Make("GameComplete", manager.mainNGUIcamera, false);
		manager.missionFail = Make("MissionFail", manager.mainNGUIcamera, false);
	}

	static GameObject Ship(string name, int slots, GameObject shell, GameObject trail, GameObject flash)
	{
		// The ship is built inactive at the root. RadarSystem and DestroyShip are added disabled,
		// so Behaviours gives them no Start or Update until they are enabled.
		GameObject ship = Make(name, null, false);
		ship.tag = "MyShip";
		ship.AddComponent<Collider>().size = new Vector3(2, 2, 6);
		ship.AddComponent<ShipController>();
		ship.AddComponent<RadarSystem>().enabled = false;
		ship.AddComponent<DestroyShip>().enabled = false;
		Make("CameraParent", ship, true, 0, 1, 0);
		Make("CameraPosition", ship, true, 0, 3, -8);
		GameObject turret = Make("Turret", ship, true, 0, 1, 1);
		TurretController controller = turret.AddComponent<TurretController>();
		// Slot k sits at local x 0.2k, so three slots give 0, 0.2 and 0.4. Each flash point lies
		// 0.2 further forward than its shell point.
		controller.shellpos = Enumerable.Range(0, slots).Select(slot => Make("ShellPosition" + slot, turret, true, slot * 0.2f, 0, 1)).ToArray();
		controller.parPos = Enumerable.Range(0, slots).Select(slot => Make("FlashPosition" + slot, turret, true, slot * 0.2f, 0, 1.2f)).ToArray();
		controller.TankShellPrefab = shell;
		controller.TankShellParPrefab = trail;
		controller.missilepar = flash;
		controller.mytank = ship;
		controller.aaa = Make("Aim", turret, true, 0, 0, 10).transform;
		controller.specialCameraPos = Make("TurretCamera", turret, true, 0, 0.5f, 0).transform;
		return ship;
	}

	static GameObject Mission(int level, int enemies)
	{
		GameObject mission = Make("Mission" + level, null, false);
		for (int number = 1; number <= enemies; number++)
		{
			// Enemy n sits at (15n, 0, 100) under the mission's inactive holder.
			GameObject enemy = Make("Enemy" + number, mission, true, number * 15, 0, 100);
			enemy.AddComponent<MoveAiTank>();
			enemy.AddComponent<Collider>().size = new Vector3(2, 2, 6);
			GameObject bar = Make("HealthBar", enemy, true, 0, 3, 0);
			bar.AddComponent<Renderer>();
			// Levels 1 and 2 get TargetRectDisplay bars, and higher levels get bigshiphealthbar.
			if (level <= 2) bar.AddComponent<TargetRectDisplay>();
			else bar.AddComponent<bigshiphealthbar>();
		}
		return mission;
	}

	// A widget with a collider, 10 ahead of the UI camera: x 0 is the middle of the screen.
	static UISprite Button(string name, GameObject panel, float x)
	{
		GameObject button = Make(name, panel, true, x, 0, 10);
		// This is the default 1 by 1 by 1 box, so Raycast can hit the button while it is active.
		button.AddComponent<Collider>();
		return button.AddComponent<UISprite>();
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		// The constructor appends the object to FrameLoop.objects, so the order of Make calls is
		// the scene order that Behaviours and Find's first match follow.
		GameObject made = new GameObject(name);
		// The parent is set before localPosition. The parent setter keeps the world pose, so
		// setting it first means the coordinates given here end up relative to the parent.
		if (parent != null) made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		made.SetActive(active);
		return made;
	}
}
