// Stand-in for Unity's UnityEngine object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the scripts call. Scenes are kept by FrameLoop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, and a component throws InvalidCastException.
			// Unity's Instantiate also accepts a component.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Like the engine, the object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			// A component passed here throws InvalidCastException, where Unity removes just that
			// component.
			FrameLoop.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			FrameLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the
			// object's behaviours.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is sent here, as Unity would send.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(System.Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		// "a/b" finds an active b whose parent is named a.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return FrameLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.transform.Matches(path, path.Length - 1));
		}

		public static GameObject FindWithTag(string tag)
		{
			return FrameLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name) { tag = tag, active = active };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in components.Skip(1))
			{
				clone.components.Add(component.CopyTo(clone));
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			// Fields are copied as they stand, so a reference to another object in the copied tree
			// still points at the original. Unity's Instantiate points it at the copy.
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			FrameLoop.Resume(new FrameLoop.Routine { owner = this, steps = routine });
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Keeps the world pose, as the engine does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(target.position - position, worldUp);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		internal bool Matches(string[] path, int last)
		{
			return name == path[last] && (last == 0 || (parentTransform != null && parentTransform.Matches(path, last - 1)));
		}
	}
}
