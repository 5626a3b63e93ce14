using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A player at the host: each session is a new host, so a clean engine, in the main menu. Settings that the
// settings menu would write are set after it starts and before "play".
public class Session
{
	public readonly GameHost Host;
	public string Screen;

	public Session(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool firstLaunch = true)
	{
		Host = new GameHost(platform, null);
		if (!firstLaunch)
			PlayerPrefsX.SetBool("TutorialActive", false);
	}

	// Runs the commands and keeps the last screen; no script may throw on the way.
	public string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Screen = Host.Run(command);
			Assert.DoesNotContain("Exception", Screen);
		}
		return Screen;
	}

	// Into a round whose level has started and whose controls have unlocked.
	public Session Started()
	{
		Do("play", "click StartLevel", "wait 0.4");
		return this;
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Limb[] Limbs
	{
		get { return Get<Character>("Character").LimbScripts; }
	}

	public static Level[] AllLevels
	{
		get { return Resources.FindObjectsOfTypeAll(typeof(Level)).Cast<Level>().ToArray(); }
	}
}
