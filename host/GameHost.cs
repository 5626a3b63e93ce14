// The start: plays the engine's part for the game's scripts. It registers the two scenes, starts in the
// main menu, turns each typed command into frames and tells what the screen shows after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Each Run carries out one command, then at least one frame, then describes the screen. The
/// constructor leaves the main menu already through its first frame, so the first Describe shows
/// it.
/// </summary>
public class GameHost
{
	public const string Commands = "commands: play | click METHOD | key W|UpArrow|Escape | touch X Y | hit A B | enter A B"
		+ " | move NAME X Y | focus off | wait SECONDS | quit";

	// The objects whose being up the host reports, and what it calls them.
	static readonly string[][] ScreenNames = {
		new[] { "TutorialPage01", "tutorial page 1" }, new[] { "TutorialPage02", "tutorial page 2" },
		new[] { "TutorialPage03", "tutorial page 3" }, new[] { "TutorialPage04", "tutorial page 4" },
		new[] { "TutorialPage05", "tutorial page 5" }, new[] { "TutorialPage06", "tutorial page 6" },
		new[] { "TutorialAlwaysYes", "tutorial always on: yes" }, new[] { "TutorialAlwaysNo", "tutorial always on: no" },
		new[] { "ReadyScreen", "ready screen" }, new[] { "PauseMenu", "pause menu" }, new[] { "MenuFolder", "end menu" },
		new[] { "NewHighScore", "new high score" }, new[] { "ReplayButton", "replay button" },
		new[] { "ReplayButtonLevelEnding", "replay button on the end menu" }, new[] { "PauseButton", "pause button" },
		new[] { "KeyboardHint", "keyboard hint" } };

	/// <summary>
	/// One builder serves both scenes, so SoundNames keeps the labels of the sources that either
	/// build makes, and Describe can name them.
	/// </summary>
	readonly Scenes scenes = new Scenes();
	bool quit;
	/// <summary>
	/// A note put before the description. It is cleared at the start of each Run and set only when
	/// a contact is refused.
	/// </summary>
	string said;

	public GameHost(RuntimePlatform platform, string playerPrefsFile)
	{
		// Reset comes first, so objects, prefs and times left by an earlier host are gone before
		// the scenes register.
		Engine.Reset();
		Engine.Platform = platform;
		if (playerPrefsFile != null)
			Engine.UsePlayerPrefsFile(playerPrefsFile);
		Engine.RegisterScene("mainmenu", scenes.BuildMainMenu);
		Engine.RegisterScene("gameplay", scenes.BuildGameplay);
		Engine.LoadScene("mainmenu");
		// LoadScene builds and wakes the menu at once; this frame then gives its scripts Start and
		// one Update.
		RunFrame();
	}

	public bool Running { get { return !quit && !Engine.QuitRequested; } }

	public string Run(string line)
	{
		// Empty entries are dropped, so extra spaces do nothing, and a blank line runs no frame
		// and only describes the screen again.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		said = "";
		try
		{
			if (words.Length > 0)
				Execute(words);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// A caught error skips Describe, so sounds started and lines printed stay queued for
			// the next description.
			return e.Message + "\n" + Commands;
		}
		return said + Describe();
	}

	void Execute(string[] words)
	{
		// Every branch but quit ends in the RunFrame after the switch, so each accepted command
		// advances at least one frame. A missing word throws IndexOutOfRangeException, which Run
		// reports.
		switch (words[0])
		{
			case "play":
				if (Application.loadedLevelName != "mainmenu")
					throw new ArgumentException("play is the main menu's button");
				AudioBetweenScenes.ABS.PlayGameStartingVoice();
				Application.LoadLevel("gameplay");
				break;
			case "click":
				// GameMaster must be active for Find, and a method that no script has is reported
				// rather than ignored.
				if (!Engine.SendMessage(Find("GameMaster"), words[1]))
					throw new ArgumentException("no script on GameMaster has " + words[1]);
				break;
			case "key":
				Engine.HoldKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "touch":
				Engine.BeginTouch(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "hit":
			case "enter":
				// No physics step runs while time is stopped, so no contact comes then.
				GameObject first = Find(words[1]), second = Find(words[2]);
				// Both names are looked up first, so a wrong name is reported even while time is
				// stopped.
				if (Time.timeScale == 0)
					said = "no contact: time is stopped\n";
				else if (words[0] == "hit")
					Engine.Collide(first, second);
				else
					Engine.Trigger(first, second);
				break;
			case "move":
				Transform moved = Find(words[1]).transform;
				moved.position = new Vector3(Number(words[2]), Number(words[3]), moved.position.z);
				break;
			case "focus":
				// Any word but off resumes, so focus on sends false.
				Engine.SendApplicationPause(words[1] == "off");
				break;
			case "wait":
				// Together with the frame after the switch this runs round(seconds × 60) frames:
				// wait 0.5 gives 29 here plus 1, which is 30, and wait 0 still gives 1. The loop
				// stops early once Running turns false.
				for (int frame = 1; frame < Math.Round(Number(words[1]) * 60) && Running; frame++)
					RunFrame();
				break;
			case "quit":
				quit = true;
				return;
			default:
				throw new ArgumentException("unknown command: " + words[0]);
		}
		RunFrame();
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("no active object named " + name);
		return found;
	}

	static float Number(string word)
	{
		// Invariant culture reads 1.5 the same on any system locale. Text that is not a number
		// throws FormatException, which Run reports.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// A scene that loads at the end of a frame is shown after its own first frame, once its scripts started.
	void RunFrame()
	{
		// Engine.RunFrame returns true only when it loaded a pending scene, and the second call is
		// skipped when quitting.
		if (Engine.RunFrame() && Running)
			Engine.RunFrame();
	}

	/// <summary>
	/// Each call empties Engine.SoundsStarted and Engine.Printed, so a description shows only what
	/// happened since the previous one.
	/// </summary>
	public string Describe()
	{
		List<string> screens = new List<string>();
		foreach (string[] screen in ScreenNames)
			if (GameObject.Find(screen[0]) != null)
				screens.Add(screen[1]);

		List<string> texts = new List<string>();
		// FindObjectsOfTypeAll also returns inactive meshes, hence the activeInHierarchy check;
		// meshes with empty text are left out.
		foreach (tk2dTextMesh mesh in Resources.FindObjectsOfTypeAll(typeof(tk2dTextMesh)))
			if (mesh.gameObject.activeInHierarchy && mesh.text != "")
				texts.Add(mesh.name + " \"" + mesh.text + "\"");

		List<string> sounds = new List<string>();
		foreach (AudioSource source in Engine.SoundsStarted)
			sounds.Add(scenes.SoundNames.TryGetValue(source, out string name) ? name : "a sound");
		Engine.SoundsStarted.Clear();

		StringBuilder shown = new StringBuilder("[" + Application.loadedLevelName + "]");
		if (Time.timeScale == 0)
			shown.Append(" time stopped");
		shown.Append("\nscreens: " + string.Join(", ", screens));
		if (texts.Count > 0)
			shown.Append("\ntexts: " + string.Join(", ", texts));
		if (sounds.Count > 0)
			shown.Append("\nsounds: " + string.Join(", ", sounds));
		foreach (string line in Engine.Printed)
			shown.Append("\nprinted: " + line);
		Engine.Printed.Clear();
		return shown.ToString();
	}
}
