// Not Unity API: the engine's frame loop, which a host drives. It keeps the loaded scene's objects,
// calls Start once and then Update on each enabled behaviour of each active object, steps
// coroutines, and loads a pending level with the scene builder the host hands in.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		public static System.Action<string> build;
		public static string scene;
		public static bool quit;
		internal static string pending;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		// All objects go, then the builder makes the new scene's objects.
		public static void Load(string name)
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			pending = null;
			scene = name;
			build(name);
		}

		// Runs one frame of the given seconds; tells whether it ended by loading a level.
		public static bool Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
			{
				if (Live(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
			{
				if (Live(behaviour)) Send(behaviour, "Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				routine.wait -= Time.deltaTime;
				if (!objects.Contains(routine.owner.gameObject) || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.wait <= 0)
				{
					routines.Remove(routine);
					Resume(routine);
				}
			}
			foreach (GameObject gone in doomed.ToArray())
			{
				if (gone.transform.parent != null) gone.transform.parent = null;
				objects.RemoveAll(o => o == gone || IsUnder(o.transform, gone.transform));
			}
			doomed.Clear();
			if (pending == null) return false;
			Load(pending);
			return true;
		}

		// The enabled behaviours of the active objects, in scene order.
		public static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		// Calls the behaviour's method of that name, public or not, where it has one; tells whether it had.
		public static bool Send(MonoBehaviour behaviour, string method, params object[] args)
		{
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found == null) return false;
			try
			{
				found.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Resume(Routine routine)
		{
			if (!routine.steps.MoveNext()) return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			routines.Add(routine);
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static bool IsUnder(Transform child, Transform ancestor)
		{
			return child.parent != null && (child.parent == ancestor || IsUnder(child.parent, ancestor));
		}
	}
}
