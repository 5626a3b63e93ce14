// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and Resources. It is not the engine; Engine.cs runs the frames and the messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// A destroyed object counts as null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Takes effect at once: the object counts as null and leaves the engine lists before the
		/// call returns, whereas Unity destroys it at the end of the current frame. No OnDisable or
		/// OnDestroy message is sent.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform)
					Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray())
					Destroy(c);
				go.destroyed = true;
				go.transform.parent = null;
				Engine.Objects.Remove(go);
			}
			else
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Engine.Components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Component c in Engine.Components)
				if (c is T && c.gameObject.activeInHierarchy)
					return (T)(object)c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.Components.Add(c);
			Engine.Added(c);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			// Only becoming active sends anything; deactivating sends no OnDisable, which Unity
			// would call.
			if (!wasActive && activeInHierarchy)
				Engine.Activated(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		// Itself and every descendant, depth first, skipping inactive objects.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform)
				child.gameObject.Collect(found);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	// Positions are plain world values: moving a parent does not move its children.
	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal Transform() {}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool wasEnabled = isEnabled;
				isEnabled = value;
				// Disabling sends nothing, unlike Unity, which calls OnDisable.
				if (!wasEnabled && value && awoken && gameObject.activeInHierarchy)
					Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}
	}

	public static class Resources
	{
		// Every component of that type on a loaded object, active or not.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Component> found = Engine.Components.FindAll(c => type.IsInstanceOfType(c));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}
	}
}
