// Stand-in for Unity's engine services the scripts call: Camera, Time, PlayerPrefs, Application,
// audio, Input, Physics with box colliders, Renderer, Gizmos and WaitForSeconds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The screen is 800 by 480 pixels.
		const float width = 800, height = 480;
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return FrameLoop.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float spread = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			Vector3 view = new Vector3((2 * position.x / width - 1) * spread * width / height, (2 * position.y / height - 1) * spread, 1);
			return new Ray(transform.position, transform.rotation * view);
		}
	}

	public static class Time
	{
		// Scaled by timeScale, as in the engine.
		public static float deltaTime;
		public static float timeScale = 1;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Application
	{
		// The scene is loaded at the end of the frame.
		public static void LoadLevel(string name)
		{
			FrameLoop.pending = name;
		}

		public static void Quit()
		{
			FrameLoop.quit = true;
		}

		// There is no browser here: the address is printed.
		public static void OpenURL(string url)
		{
			System.Console.WriteLine("OpenURL " + url);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	// A box of size around its object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		// The distance along the ray to where it enters the box, or -1 where it misses.
		internal float Enter(Ray ray)
		{
			float near = 0, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float low = transform.position[axis] - size[axis] / 2, high = low + size[axis];
				float from = ray.origin[axis], step = ray.direction[axis];
				if (step == 0)
				{
					if (from < low || from > high) return -1;
					continue;
				}
				float a = (low - from) / step, b = (high - from) / step;
				near = System.Math.Max(near, System.Math.Min(a, b));
				far = System.Math.Min(far, System.Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics
	{
		// The nearest active collider whose box the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider collider in FrameLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
			{
				float distance = collider.Enter(ray);
				if (distance >= 0 && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public static class Gizmos
	{
		public static Color color;

		// Nothing is drawn here: the sphere is printed.
		public static void DrawSphere(Vector3 center, float radius)
		{
			System.Console.WriteLine("Gizmos.DrawSphere " + center + " radius " + radius + " " + color);
		}
	}

	// Counted in scaled time.
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
