// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, PlayerPrefs and Debug.
// Each frame is 1/60 s of real time; PlayerPrefs live in memory and, when the host names one, in a text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

	public enum KeyCode { W, UpArrow, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s, scaled by timeScale for deltaTime and unscaled for
		/// realtimeSinceStartup, where Unity measures real elapsed time.
		/// </summary>
		const double FrameSeconds = 1.0 / 60.0;
		static double timeTotal, levelTime, realTime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)timeTotal; } }
		public static float timeSinceLevelLoad { get { return (float)levelTime; } }
		public static float realtimeSinceStartup { get { return (float)realTime; } }

		internal static void Reset()
		{
			timeTotal = levelTime = realTime = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			deltaTime = (float)FrameSeconds;
		}

		internal static void Advance()
		{
			deltaTime = (float)(FrameSeconds * timeScale);
			timeTotal += deltaTime;
			levelTime += deltaTime;
			realTime += FrameSeconds;
		}

		internal static void LevelLoaded()
		{
			levelTime = 0;
		}
	}

	// A key or touch the host gives is down for the next frame only.
	public static class Input
	{
		internal static HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();
		internal static List<Touch> PendingTouches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Touch[] frameTouches = new Touch[0];

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>
		/// Same as GetKey here, since a key is down for one frame only; in Unity, GetKey stays true
		/// while the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		// Only a mobile platform has a touch screen.
		public static Touch[] touches
		{
			get { return Application.isMobilePlatform ? frameTouches : new Touch[0]; }
		}

		internal static void BeginFrame()
		{
			keys = new HashSet<KeyCode>(PendingKeys);
			frameTouches = PendingTouches.ToArray();
			PendingKeys.Clear();
			PendingTouches.Clear();
		}

		internal static void EndFrame()
		{
			keys.Clear();
			frameTouches = new Touch[0];
		}

		internal static void Reset()
		{
			PendingKeys.Clear();
			PendingTouches.Clear();
			EndFrame();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 whatever the display, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.WP8Player; }
		}

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static void OpenURL(string url)
		{
			// Prints the address instead of opening it.
			Engine.Print("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// Reads the file, one key=value a line, and writes every change back to it.
		internal static void UseFile(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					if (line.Contains('='))
						values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		internal static void Reset()
		{
			values.Clear();
			file = null;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			float value;
			float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Each change is written to the file at once, where Unity writes on Save or on
			// quitting.
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(message == null ? "Null" : message.ToString());
		}
	}
}
