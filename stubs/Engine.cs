// Stand-in for the Unity engine's player loop: the part of the engine that the host plays. It builds scenes
// from registered code, wakes objects, runs frames (Start, Update, coroutines), sends the physics messages
// the host reports and keeps what was printed and which sounds started. No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
		}

		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Component> Components = new List<Component>();
		static List<Routine> Routines = new List<Routine>();
		static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool Building;
		static string PendingScene;

		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static bool QuitRequested;
		public static List<string> Printed = new List<string>();
		public static List<AudioSource> SoundsStarted = new List<AudioSource>();

		// Destroys everything and puts every static of the stand-ins back to its start.
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
				Object.Destroy(go);
			Routines.Clear();
			Scenes.Clear();
			PendingScene = null;
			Platform = RuntimePlatform.LinuxPlayer;
			QuitRequested = false;
			Printed.Clear();
			SoundsStarted.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = "";
			Everyplay.Reset();
		}

		// PlayerPrefs are loaded from the file and saved to it from now on.
		public static void UsePlayerPrefsFile(string path)
		{
			PlayerPrefs.UseFile(path);
		}

		internal static void Print(string line)
		{
			Printed.Add(line);
		}

		public static void RegisterScene(string name, Action build)
		{
			Scenes[name] = build;
		}

		internal static void RequestScene(string name)
		{
			PendingScene = name;
		}

		// Everything not kept by DontDestroyOnLoad goes; the scene is built, then woken.
		public static void LoadScene(string name)
		{
			PendingScene = null;
			if (!Scenes.ContainsKey(name))
			{
				Print("Scene '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in Objects.ToArray())
				if (go.transform.parent == null && !go.persistent)
					Object.Destroy(go);
			Building = true;
			Scenes[name]();
			Building = false;
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			foreach (Component c in Components.ToArray())
				if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy)
					Wake(c);
		}

		// An object that becomes active outside a scene build wakes its components that have not woken
		// and enables the rest again.
		internal static void Activated(GameObject go)
		{
			if (Building || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed)
					continue;
				if (!c.awoken)
					Wake(c);
				else if (c is Behaviour && ((Behaviour)c).enabled)
					Send(c, "OnEnable");
			}
			foreach (Transform child in go.transform)
				Activated(child.gameObject);
		}

		// A component added outside a scene build to an active object wakes at once; the others stay as they are.
		internal static void Added(Component c)
		{
			if (!Building && c.gameObject.activeInHierarchy)
				Wake(c);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Send(c, "Awake");
			if (!c.destroyed && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy)
				Send(c, "OnEnable");
		}

		static bool Live(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			return m != null && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
		}

		// Returns whether a scene loaded at the end of the frame.
		public static bool RunFrame()
		{
			Input.BeginFrame();
			// A coroutine started during this frame has run to its first yield; it resumes next frame.
			Routine[] resuming = Routines.ToArray();
			foreach (Component c in Components.ToArray())
			{
				if (!c.started && Live(c))
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			foreach (Component c in Components.ToArray())
				if (c.started && Live(c))
					Send(c, "Update");
			foreach (Routine r in resuming)
				if (!Step(r))
					Routines.Remove(r);
			Input.EndFrame();
			Time.Advance();
			if (PendingScene == null)
				return false;
			LoadScene(PendingScene);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { Owner = owner, Body = body };
			if (Step(r))
				Routines.Add(r);
		}

		static bool Step(Routine r)
		{
			if (r.Owner.destroyed || !r.Owner.gameObject.activeInHierarchy)
				return false;
			try
			{
				return r.Body.MoveNext();
			}
			catch (Exception e)
			{
				Print("Exception in a coroutine of " + r.Owner.GetType().Name + ": " + e);
				return false;
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!Methods.TryGetValue((type, name), out m))
			{
				m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				Methods[(type, name)] = m;
			}
			return m;
		}

		// Calls the message where the component has it, as Unity does, and returns whether it had it; an
		// exception is printed and the frame goes on.
		internal static bool Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null || !(c is MonoBehaviour))
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception in " + c.GetType().Name + "." + message + ": " + e.InnerException);
			}
			return true;
		}

		// Every script on the object that has the method gets it, as a button's message does. Returns
		// whether any script had it.
		public static bool SendMessage(GameObject go, string message, params object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				received |= Send(c, message, args);
			return received;
		}

		public static void HoldKey(KeyCode key)
		{
			Input.PendingKeys.Add(key);
		}

		public static void BeginTouch(Vector2 position)
		{
			Input.PendingTouches.Add(new Touch { phase = TouchPhase.Began, position = position });
		}

		public static void Collide(GameObject a, GameObject b)
		{
			SendMessage(a, "OnCollisionEnter2D", new Collision2D(b));
			SendMessage(b, "OnCollisionEnter2D", new Collision2D(a));
		}

		public static void Trigger(GameObject trigger, GameObject other)
		{
			SendMessage(trigger, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
			SendMessage(other, "OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (Component c in Components.ToArray())
				if (c.gameObject.activeInHierarchy)
					Send(c, "OnApplicationPause", paused);
		}
	}
}
