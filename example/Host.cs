// The start: does the engine's part for the scripts. It loads "Splash", runs frames at 60 a second,
// turns each typed command into a button press or an engine event, and prints the screen.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Begin();
		string line;
		while (!FrameLoop.quit && (line = System.Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// As the engine's console does, a failure is shown and the program goes on.
			try
			{
				Run(line);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
		}
	}

	public static string Begin()
	{
		FrameLoop.build = Scenes.Build;
		FrameLoop.Load("Splash");
		return Frames(1);
	}

	// Carries out one command and the frames after it; gives the screen line it printed.
	public static string Run(string command)
	{
		string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		string arg = words.Length > 1 ? words[1] : null, missing = null;
		int frames = 1;
		if (words[0] == "wait") frames = (int)(float.Parse(arg) * 60);
		else if (words[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(arg), float.Parse(words[2]), 0);
		else if (words[0] == "gizmos") FrameLoop.Behaviours().ForEach(behaviour => FrameLoop.Send(behaviour, "OnDrawGizmos"));
		else if (words[0] == "slide") missing = Slide(float.Parse(arg));
		else if (words[0] == "hit") missing = Touch(arg, words[2]);
		else missing = Press(words[0], arg);
		if (missing == null) return Frames(frames);
		System.Console.WriteLine(missing);
		return missing;
	}

	// A button press: the public method of that name on the active behaviour that has it. A widget
	// parameter, such as ClickLevel's UIButton, gets that widget of the active object named arg.
	static string Press(string handler, string arg)
	{
		foreach (MonoBehaviour behaviour in FrameLoop.Behaviours())
		{
			MethodInfo method = behaviour.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public);
			if (method == null) continue;
			GameObject target = arg == null ? null : GameObject.Find(arg);
			object[] args = method.GetParameters().Select(parameter => (object)target?.GetComponent(parameter.ParameterType)).ToArray();
			if (args.Contains(null)) return "no object " + arg;
			FrameLoop.Send(behaviour, handler, args);
			return null;
		}
		return "no button " + handler;
	}

	// The engine's physics: each object's behaviours get OnTriggerEnter with the other's collider.
	static string Touch(string first, string second)
	{
		GameObject one = GameObject.Find(first), other = GameObject.Find(second);
		if (one == null || other == null) return "no object " + (one == null ? first : second);
		foreach (MonoBehaviour behaviour in FrameLoop.Behaviours())
		{
			if (behaviour.gameObject == one) FrameLoop.Send(behaviour, "OnTriggerEnter", other.GetComponent<Collider>());
			if (behaviour.gameObject == other) FrameLoop.Send(behaviour, "OnTriggerEnter", one.GetComponent<Collider>());
		}
		return null;
	}

	static string Slide(float value)
	{
		GameObject zoom = GameObject.Find("Zoom");
		if (zoom == null) return "no object Zoom";
		zoom.GetComponent<UISlider>().value = value;
		return null;
	}

	// A frame that loads a scene says so and is followed by the new scene's first frame.
	static string Frames(int count)
	{
		for (int frame = 0; frame < count; frame++)
		{
			if (!FrameLoop.Frame(1f / 60)) continue;
			System.Console.WriteLine("loaded " + FrameLoop.scene);
			count = frame + 2;
		}
		string screen = Screen();
		System.Console.WriteLine(screen);
		return screen;
	}

	// The battle's GameManager, where a battle is loaded.
	public static GameManager Manager
	{
		get { return FrameLoop.Behaviours().OfType<GameManager>().FirstOrDefault(); }
	}

	// The scene, the active objects under "UI Root" in tree order and, in battle, the time text,
	// the health fill, both fire buttons' fill and the zoom value.
	public static string Screen()
	{
		List<string> names = new List<string>();
		GameObject root = GameObject.Find("UI Root");
		if (root != null) Active(root.transform, names);
		string screen = FrameLoop.scene + " | " + string.Join(" ", names);
		GameManager manager = Manager;
		if (manager == null) return screen;
		return screen + string.Format(CultureInfo.InvariantCulture, " | {0} health {1:0.##} fire {2:0.##} multi {3:0.##} zoom {4:0.##}",
			manager.timelabel.text, manager.myHealth.fillAmount, manager.firebutton.fillAmount, manager.multifirebutton.fillAmount, manager.slider.value);
	}

	static void Active(Transform parent, List<string> names)
	{
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf) continue;
			names.Add(child.name);
			Active(child, names);
		}
	}
}
