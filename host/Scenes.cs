// Builds the game's two scenes in code, as their scene files would hold them: the objects, the scripts of
// src/ on them and their inspector fields. There is no art: sprites and texts carry colour and text only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both builders run inside Engine.LoadScene while it holds back waking, so every field set here is
/// in place before any Awake. Each build calls BuildPersistentAudio again, and MusicPlayer's Awake
/// destroys a later Music copy so the first one keeps playing.
/// </summary>
public class Scenes
{
	// What the host calls each AudioSource when it starts.
	public readonly Dictionary<AudioSource, string> SoundNames = new Dictionary<AudioSource, string>();

	// In the order AudioController and AudioBetweenScenes give the sources their roles.
	static readonly string[] AudioControllerSounds = {
		"PopALimb", "PopALimb2", "PopALimb3", "PopALimb4", "ReadySound", "GoSound", "ApplauseSound",
		"VoiceOne", "VoiceTwo", "VoiceThree", "VoiceYay", "VoiceHooray", "VoiceGreat", "VoiceAwesome",
		"VoiceFailure", "HitThePostSound", "HitBouncerSound",
		"CollisionVoice1", "CollisionVoice2", "CollisionVoice3", "CollisionVoice4" };
	static readonly string[] BetweenScenesSounds = {
		"StartingVoice1", "StartingVoice2", "EndingVoice1", "EndingVoice2", "EndingVoice3", "EndingVoice4",
		"ComputerAmbience" };

	// Difficulties fill the set's quotas: 1 very easy, 2 easy, 3 medium, 3 hard, 3 very hard.
	static readonly string[] LevelNames = {
		"Warm Up", "Small Step", "Low Bar", "The Ledge", "Two Walls", "Bounce House",
		"Hinge Gate", "High Shelf", "Long Jump", "Tight Gap", "Far Post", "Sky Goal" };
	/// <summary>
	/// Paired with LevelNames by index, so both arrays must keep the same length: Level1 Warm Up
	/// gets 0 and Level12 Sky Goal gets 4.
	/// </summary>
	static readonly int[] LevelDifficulties = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4 };

	/// <summary>
	/// Sets the position first and then the parent. With the defaults the object is a root at the
	/// origin, which the next scene load destroys unless it is kept.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static tk2dSprite Sprite(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<tk2dSprite>();
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text)
	{
		tk2dTextMesh mesh = Make(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Button(string name, GameObject parent = null)
	{
		GameObject button = Make(name, parent);
		// A button is an empty object with a tk2dUISoundItem; nothing else marks it.
		button.AddComponent<tk2dUISoundItem>();
		return button;
	}

	void Sound(GameObject go, string name)
	{
		// Each call adds another AudioSource, so one object can hold many, and records the label
		// Describe prints for it.
		SoundNames[go.AddComponent<AudioSource>()] = name;
	}

	void BuildPersistentAudio()
	{
		GameObject controller = Make("AudioController");
		foreach (string name in AudioControllerSounds)
			Sound(controller, name);
		// The script is added after its sources, but nothing wakes until the build ends, so all
		// the sources are on the object before its Awake.
		controller.AddComponent<AudioController>();

		GameObject betweenScenes = Make("AudioBetweenScenes");
		foreach (string name in BetweenScenesSounds)
			Sound(betweenScenes, name);
		betweenScenes.AddComponent<AudioBetweenScenes>();

		GameObject music = Make("Music");
		Sound(music, "Music");
		// Its Start plays this source, so the first description after the main menu loads lists
		// Music. A later copy is destroyed in Awake and never starts.
		music.AddComponent<MusicPlayer>();
	}

	public void BuildMainMenu()
	{
		BuildPersistentAudio();
		// The menu holds only audio and this back-button script; the play command does the menu
		// button's work.
		Make("Menu").AddComponent<BackButtonExitApp>();
	}

	public void BuildGameplay()
	{
		BuildPersistentAudio();
		BuildPalette();

		GameObject mainCamera = Make("Main Camera", null, 0, 0, -10);
		// Camera.main returns the first active Camera tagged MainCamera, which is this one;
		// UICamera stays untagged.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<tk2dCamera>();
		CameraMovement cameraMovement = mainCamera.AddComponent<CameraMovement>();
		mainCamera.AddComponent<CameraShake>();
		// Both limits are plain root objects that carry only a position.
		cameraMovement.CameraLimitUpRight = Make("CameraLimitUpRight", null, 6, 8);
		cameraMovement.CameraLimitDownLeft = Make("CameraLimitDownLeft", null, -6, -1);

		GameObject uiCamera = Make("UICamera", null, 0, 0, -10);
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();

		// Made before GameMaster, so the final score's ScaleUpEffect starts before GameMaster hides the menu.
		GameObject menuFolder = Button("MenuFolder");
		menuFolder.AddComponent<BackButtonGoToMain>();
		tk2dTextMesh levelEndingScore = Text("LevelEndingScore", menuFolder, "0");
		levelEndingScore.gameObject.AddComponent<ScaleUpEffect>();
		// While disabled it neither starts nor updates until a script enables it, and it then
		// swings from the scale it has at that moment.
		levelEndingScore.gameObject.AddComponent<PingPongScaleWithRealTime>().enabled = false;
		// A child of MenuFolder, so it can be active only while the end menu is.
		GameObject newHighScore = Make("NewHighScore", menuFolder);

		GameObject gameMasterObject = Make("GameMaster");
		GameMaster gameMaster = gameMasterObject.AddComponent<GameMaster>();
		gameMasterObject.AddComponent<BackButtonPauseGame>();
		gameMasterObject.AddComponent<AdsByUnity>();
		gameMasterObject.AddComponent<Achievements>();
		// The objects named here are the ones GameHost's ScreenNames reports, so renaming one
		// drops it from the screens line.
		gameMaster.MenuFolder = menuFolder;
		gameMaster.ReplayButtonLevelEnding = Button("ReplayButtonLevelEnding", menuFolder);
		gameMaster.PauseMenu = Button("PauseMenu");
		gameMaster.ReadyScreen = Button("ReadyScreen");
		gameMaster.ReplayButton = Button("ReplayButton");
		gameMaster.TutorialScreenMain = Make("TutorialScreenMain");
		GameObject[] pages = new GameObject[6];
		for (int i = 0; i < pages.Length; i++)
		{
			// Names come out TutorialPage01 to TutorialPage06, with voices TutorialVoice1 to
			// TutorialVoice6. The fixed 0 fits only up to nine pages.
			pages[i] = Button("TutorialPage0" + (i + 1), gameMaster.TutorialScreenMain);
			Sound(pages[i], "TutorialVoice" + (i + 1));
		}
		gameMaster.TutorialPage01 = pages[0];
		gameMaster.TutorialPage02 = pages[1];
		gameMaster.TutorialPage03 = pages[2];
		gameMaster.TutorialPage04 = pages[3];
		gameMaster.TutorialPage05 = pages[4];
		gameMaster.TutorialPage06 = pages[5];
		gameMaster.TutorialAlwaysYes = Button("TutorialAlwaysYes", gameMaster.TutorialScreenMain);
		gameMaster.TutorialAlwaysNo = Button("TutorialAlwaysNo", gameMaster.TutorialScreenMain);

		gameMaster.LevelsParent = Make("Levels");
		// All twelve levels are built under Levels in LevelNames order.
		for (int i = 0; i < LevelNames.Length; i++)
			BuildLevel(gameMaster.LevelsParent, i);

		cameraMovement.FollowedObject = BuildCharacter();

		GameObject hud = Make("HUD");
		UIPositionOnScreen topBar = Make("TopBar", hud, 0, 4).AddComponent<UIPositionOnScreen>();
		topBar.PosFromTopOrBottom = 0.6f;
		tk2dTextMesh clock = Text("Clock", topBar.gameObject, "12");
		clock.gameObject.AddComponent<ScaleUpEffect>();
		gameMaster.CountDownClockScript = clock.gameObject.AddComponent<CountDownClock>();
		Text("ClockLabel", topBar.gameObject, "TIME");

		tk2dTextMesh score = Text("Score", hud, "0");
		score.gameObject.AddComponent<ScaleUpEffect>();
		ScoreUI scoreUI = score.gameObject.AddComponent<ScoreUI>();
		scoreUI.ScoreText = score;
		// Empty until set, so Describe leaves it out of the texts line.
		scoreUI.MultiplierTextMesh = Text("Multiplier", score.gameObject, "");
		scoreUI.LevelEndingScore = levelEndingScore;
		scoreUI.NewHighScoreObject = newHighScore;

		Text("LevelName", hud, "").gameObject.AddComponent<LevelName>();
		tk2dTextMesh tip = Text("Tip", hud, "");
		tip.gameObject.AddComponent<TutorialTexts>().TutorialTipsTextMesh = tip;

		BonusMessageHandler bonusMessages = Make("BonusMessages", hud).AddComponent<BonusMessageHandler>();
		bonusMessages.ScoreColor = new Color(1f, 1f, 0.3f);
		bonusMessages.MultiplierColor = new Color(0.3f, 1f, 1f);
		// Six empty meshes, Bonus1 to Bonus6, all under BonusMessages.
		bonusMessages.BonusTextMeshes = new tk2dTextMesh[6];
		for (int i = 0; i < bonusMessages.BonusTextMeshes.Length; i++)
			bonusMessages.BonusTextMeshes[i] = Text("Bonus" + (i + 1), bonusMessages.gameObject, "");

		// PauseButton and KeyboardHint both sit under HUD and show in the screens line while they
		// are active.
		gameMaster.MobileOnlyObjects = new GameObject[] { Button("PauseButton", hud) };
		GameObject keyboardHint = Make("KeyboardHint", hud);
		keyboardHint.AddComponent<DisableIfAndroid>();
		gameMaster.WebOnlyObjects = new GameObject[] { keyboardHint };
	}

	static void BuildPalette()
	{
		ColorPalette palette = Make("ColorPalette").AddComponent<ColorPalette>();
		// Limb pulses between CharacterMainColor and CharacterTintColor. Halfway, at t = 0.5, this
		// gives (0.825, 0.65, 0.45), with each sprite keeping its own alpha.
		palette.CharacterMainColor = new Color(0.95f, 0.6f, 0.2f);
		palette.CharacterBGColor = new Color(0.4f, 0.2f, 0.05f);
		palette.CharacterTintColor = new Color(0.7f, 0.7f, 0.7f);
		palette.OpposingTeamMainColor = new Color(0.2f, 0.4f, 0.9f);
		palette.OpposingTeamBGColor = new Color(0.05f, 0.1f, 0.4f);
		palette.WallsMainColor = new Color(0.3f, 0.3f, 0.35f);
		palette.WallsBGColor = new Color(0.1f, 0.1f, 0.12f);
		palette.GoalObjectMainColor = new Color(0f, 0.95f, 0.04f);
		palette.GoalObjectBGColor = new Color(0.02f, 0.4f, 0.025f);
		palette.GoalObjectTintColor = new Color(0.5f, 1f, 0.5f);
		palette.GoalObjectActiveColor = new Color(1f, 0.85f, 0f);
		palette.GoalObjectActiveBGColor = new Color(0.5f, 0.4f, 0f);
		palette.GoalObjectActivatedTintColor = new Color(1f, 1f, 0.6f);
		// BuildLevel sets BGColorLevel only to 1, 2 or 3, the same count as these three fields.
		palette.BGLevel1 = new Color(0.85f, 0.9f, 0.95f);
		palette.BGLevel2 = new Color(0.75f, 0.8f, 0.9f);
		palette.BGLevel3 = new Color(0.65f, 0.7f, 0.85f);
	}

	// Every level holds children of the same names, so the host's commands reach the current level's.
	static void BuildLevel(GameObject levels, int index)
	{
		// Objects come out Level1 to Level12, each under levels.
		GameObject levelObject = Make("Level" + (index + 1), levels);
		Level level = levelObject.AddComponent<Level>();
		level.LevelName = LevelNames[index];
		level.Difficulty = LevelDifficulties[index];
		level.NeededGoals = 1;
		// True for index 2, 5, 8 and 11, so Level3, Level6, Level9 and Level12 get
		// AllowSideScrolling.
		level.AllowSideScrolling = index % 3 == 2;

		GameObject goal = Make("Goal", levelObject, 3, 7);
		// Engine.Trigger hands each side the other's Collider2D, so enter Goal Head passes the
		// head's collider to the goal and this one to the head.
		goal.AddComponent<Collider2D>();
		TriggerGoal triggerGoal = goal.AddComponent<TriggerGoal>();
		triggerGoal.MainSprites = new tk2dSprite[] { goal.AddComponent<tk2dSprite>() };
		triggerGoal.BGSprites = new tk2dSprite[] { Sprite("GoalOutline", goal) };
		triggerGoal.GoalScoredParticles = Make("GoalScoredParticles", goal).AddComponent<ParticleSystem>();
		level.FinalGoalPosition = goal;
		// Numbered 1 and 2, at (-2, 4) and (2, 3).
		level.AdditionalGoalPosition1 = BuildExtraGoal("Extra1", levelObject, 1, -2, 4);
		level.AdditionalGoalPosition2 = BuildExtraGoal("Extra2", levelObject, 2, 2, 3);

		Make("Bouncer", levelObject, -3, 1).AddComponent<Bouncer>();

		BallGameLevels walls = Make("Walls", levelObject).AddComponent<BallGameLevels>();
		walls.MainSprites = new tk2dSprite[] { Sprite("WallLeft", walls.gameObject), Sprite("WallRight", walls.gameObject) };
		walls.BGSprites = new tk2dSprite[] { Sprite("WallsOutline", walls.gameObject) };

		BGColorizer background = Make("Background", levelObject).AddComponent<BGColorizer>();
		// Cycles 1, 2, 3: Level1 gets 1, Level3 gets 3, and Level4 starts again at 1.
		background.BGColorLevel = 1 + index % 3;
		Sprite("Sky", background.gameObject);
		Sprite("Hills", background.gameObject);

		HitActivatedLevelObject hitSwitch = Make("Switch", levelObject, 4, 2).AddComponent<HitActivatedLevelObject>();
		hitSwitch.MainSprites = new tk2dSprite[] { hitSwitch.gameObject.AddComponent<tk2dSprite>() };
		hitSwitch.BGSprites = new tk2dSprite[] { Sprite("SwitchOutline", hitSwitch.gameObject) };
		// SwitchTrigger holds no sprite; its TargetScript points at the Switch built just above.
		Make("SwitchTrigger", levelObject, 5, 0).AddComponent<HitActivatedExternalObject>().TargetScript = hitSwitch;

		GameObject hinge = Make("Hinge", levelObject, -1, 5);
		// The joint handed over is the hinge's own, on the same object.
		hinge.AddComponent<DisableHingeJointOnCollision>().JointToDisable = hinge.AddComponent<HingeJoint2D>();
		Make("Crate", levelObject, 1, 3).AddComponent<DestroyIfHitsGround>();
		// Ground has no collider or script; only its name and tag set it apart.
		Make("Ground", levelObject, 0, -2).tag = "Ground";
	}

	static GameObject BuildExtraGoal(string name, GameObject levelObject, int number, float x, float y)
	{
		GameObject extra = Make(name, levelObject, x, y);
		CollisionGoalAdditional goal = extra.AddComponent<CollisionGoalAdditional>();
		goal.AdditionalGoalNumber = number;
		goal.MainSprites = new tk2dSprite[] { extra.AddComponent<tk2dSprite>() };
		// Outlines are named after their goal, for example Extra1Outline.
		goal.BGSprites = new tk2dSprite[] { Sprite(name + "Outline", extra) };
		return extra;
	}

	// Returns the head, which the camera follows.
	static GameObject BuildCharacter()
	{
		GameObject characterObject = Make("Character");
		Character character = characterObject.AddComponent<Character>();
		// The torso is a part with no Limb. Its body is the connectedBody of every limb's joint,
		// the one BlowUpLimb pushes back.
		Rigidbody2D torso = BuildPart("Torso", characterObject, 0, 0).GetComponent<Rigidbody2D>();

		// In popping order, the head last.
		string[] limbNames = { "LegLeft", "LegRight", "ArmLeft", "ArmRight", "Head" };
		// Each limb is placed at (limbX, limbY). For the head at (0, 1) over the torso at (0, 0)
		// the pop direction is (0, 1), so BlowUpLimb adds (0, 1000) to the head and (0, -1000) to
		// the torso.
		float[] limbX = { -0.3f, 0.3f, -0.8f, 0.8f, 0f };
		float[] limbY = { -1f, -1f, 0.2f, 0.2f, 1f };
		character.LimbScripts = new Limb[limbNames.Length];
		for (int i = 0; i < limbNames.Length; i++)
		{
			GameObject limb = BuildPart(limbNames[i], characterObject, limbX[i], limbY[i]);
			limb.AddComponent<HingeJoint2D>().connectedBody = torso;
			character.LimbScripts[i] = limb.AddComponent<Limb>();
		}
		// The outline is a child of Character without a CharacterPart, so popping the head cuts
		// off the torso and all four limbs but not the outline.
		character.BGSprites = new tk2dSprite[] { Sprite("Outline", characterObject) };

		GameObject head = character.LimbScripts[limbNames.Length - 1].gameObject;
		// Retagging drops the Player tag that BuildPart gave; Limb.BlowUpLimb takes its head path
		// by this tag.
		head.tag = "Head";
		return head;
	}

	static GameObject BuildPart(string name, GameObject characterObject, float x, float y)
	{
		GameObject part = Make(name, characterObject, x, y);
		part.tag = "Player";
		part.AddComponent<tk2dSprite>();
		part.AddComponent<Rigidbody2D>();
		// The Collider2D lets enter hand this part's collider to a trigger.
		part.AddComponent<Collider2D>();
		part.AddComponent<CharacterPart>();
		return part;
	}
}
