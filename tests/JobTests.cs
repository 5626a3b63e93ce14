/*
 * Drives the game end to end: each test builds a new Session, optionally for a given platform and
 * with firstLaunch false, and feeds it text commands through Do, such as play, click, key, touch,
 * enter, hit, move, wait and focus, run in the order given. The text Do returns is searched for
 * its screens:, sounds: and printed: parts and for label values such as Score "1". Alongside that
 * text, the tests read shared static state directly: the GameMaster, ScoreUI and other singletons,
 * PlayerPrefs, Time.timeScale and Engine.Printed, plus named scene objects through Session.Find
 * and Session.Get. Started() is used where a test needs a round already under way.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md, through the host's scenes and commands.
public class JobTests
{
	static ColorPalette Palette { get { return ColorPalette.CP; } }

	/// <summary>
	/// A first launch opens on tutorial page 1, five clicks step through pages 2 to 6, and the
	/// sixth click reaches the ready screen. Entering the goal before StartLevel leaves the score
	/// at 0. After StartLevel, 0.4 s passes the control lock, so key W pops a limb. The goal then
	/// scores 1, and 3 s later round 2 starts with that score carried over.
	/// </summary>
	[Fact]
	public void HostCommandsPlayARoundIntoTheNext()
	{
		Session s = new Session();
		Assert.Contains("tutorial page 1", s.Do("play"));
		for (int page = 2; page <= 6; page++)
			Assert.Contains("tutorial page " + page, s.Do("click TutorialNextPage"));
		Assert.Contains("ready screen", s.Do("click TutorialNextPage"));
		Assert.Contains("Score \"0\"", s.Do("enter Goal Head"));
		Assert.Contains("sounds: GoSound", s.Do("click StartLevel"));
		Assert.Contains("PopALimb", s.Do("wait 0.4", "key W"));
		Assert.Contains("Score \"1\"", s.Do("enter Goal Head"));
		string next = s.Do("wait 3");
		Assert.Contains("LevelName \"2. ", next);
		Assert.Contains("Score \"1\"", next);
	}

	/// <summary>
	/// A first launch on the default platform shows tutorial page 1 with the keyboard hint and no
	/// pause or replay button. The round is the only Level under Levels, at difficulty 0, coloured
	/// from the palette, with a 12 s clock. The Android session that is not a first launch goes
	/// straight to the ready screen, with its sound and a pause button instead of the keyboard
	/// hint.
	/// </summary>
	[Fact]
	public void RoundStartShowsOneColouredLevelItsTextsAndTheTutorialOrReadyScreen()
	{
		string screen = new Session().Do("play");
		Level level = GameMaster.GM.GetCurrentLevelScript();
		Assert.Single(Session.Find("Levels").GetComponentsInChildren<Level>());
		Assert.Equal(0, level.Difficulty);
		Assert.Equal(Palette.CharacterMainColor, Session.Get<tk2dSprite>("Torso").color);
		Assert.Equal(Palette.WallsMainColor, Session.Get<tk2dSprite>("WallLeft").color);
		Assert.Equal(Palette.GoalObjectMainColor, Session.Get<tk2dSprite>("Goal").color);
		Assert.Equal(Palette.BGLevel1, Session.Get<tk2dSprite>("Sky").color);
		Assert.Contains("LevelName \"1. " + level.LevelName + "\"", screen);
		Assert.Contains("Clock \"12\"", screen);
		Assert.Contains("Score \"0\"", screen);
		Assert.Contains("Tip \"POPPING", screen);
		Assert.Contains("screens: tutorial page 1,", screen);
		Assert.DoesNotContain("replay button", screen);
		Assert.Contains("keyboard hint", screen);
		Assert.DoesNotContain("pause button", screen);

		screen = new Session(RuntimePlatform.Android, false).Do("play");
		Assert.Contains("ready screen", screen);
		Assert.Contains("ReadySound", screen);
		Assert.Contains("pause button", screen);
		Assert.DoesNotContain("keyboard hint", screen);
	}

	[Fact]
	public void TutorialStepsItsPagesAndVoicesAndSwitchesAlwaysOn()
	{
		Session s = new Session();
		s.Do("play");
		// Index 0 is left empty so that pages[n] is tutorial page n; after each click to page n,
		// the voice of page n - 1 must have stopped.
		GameObject[] pages = { null, GameMaster.GM.TutorialPage01, GameMaster.GM.TutorialPage02, GameMaster.GM.TutorialPage03,
			GameMaster.GM.TutorialPage04, GameMaster.GM.TutorialPage05, GameMaster.GM.TutorialPage06 };
		for (int page = 2; page <= 6; page++)
		{
			Assert.Contains("sounds: TutorialVoice" + page, s.Do("click TutorialNextPage"));
			Assert.Contains("screens: tutorial page " + page + ",", s.Screen);
			Assert.False(pages[page - 1].GetComponent<AudioSource>().isPlaying);
		}
		Assert.Contains("sounds: ReadySound", s.Do("click TutorialNextPage"));
		Assert.Contains("screens: ready screen", s.Screen);

		// Each click flips the TutorialAlwaysOn preference and swaps which of the Yes and No
		// markers is active.
		s.Do("click SwitchTutorialAlwaysOnOff");
		Assert.True(PlayerPrefsX.GetBool("TutorialAlwaysOn"));
		Assert.True(GameMaster.GM.TutorialAlwaysYes.activeSelf);
		Assert.False(GameMaster.GM.TutorialAlwaysNo.activeSelf);
		s.Do("click SwitchTutorialAlwaysOnOff");
		Assert.False(PlayerPrefsX.GetBool("TutorialAlwaysOn"));
		Assert.False(GameMaster.GM.TutorialAlwaysYes.activeSelf);
		Assert.True(GameMaster.GM.TutorialAlwaysNo.activeSelf);
	}

	/// <summary>
	/// With RecordingEnabled set before play, StartLevel starts an Everyplay recording; the
	/// controls stay locked right after the click and are unlocked once 0.35 s has passed.
	/// </summary>
	[Fact]
	public void StartLevelRunsTimeRecordsAndUnlocksTheControlsAfterAWhile()
	{
		Session s = new Session(firstLaunch: false);
		PlayerPrefsX.SetBool("RecordingEnabled", true);
		s.Do("play");
		string screen = s.Do("click StartLevel");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("sounds: GoSound", screen);
		Assert.DoesNotContain("ready screen", screen);
		Assert.True(Everyplay.IsRecording());
		Assert.False(GameMaster.GM.GetControlsUnlocked());
		s.Do("wait 0.35");
		Assert.True(GameMaster.GM.GetControlsUnlocked());
	}

	/// <summary>
	/// Session.Limbs lists the limbs in pop order, with index 4 the head. The first pop disables
	/// limb 0's hinge, cuts it off from the head, sends it down and the torso up. Limb 0 keeps the
	/// main colour while limb 1, next in line, takes another.
	/// </summary>
	[Fact]
	public void KeysAndTouchesPopTheLimbsInOrderTheHeadLast()
	{
		Session s = new Session(RuntimePlatform.Android, false).Started();
		Limb[] limbs = Session.Limbs;
		Assert.Contains("PopALimb", s.Do("key W"));
		Assert.False(limbs[0].GetComponent<HingeJoint2D>().enabled);
		Assert.False(limbs[0].GetComponent<CharacterPart>().GetConnectedToHead());
		Assert.True(Session.Get<CharacterPart>("Torso").GetConnectedToHead());
		Assert.True(limbs[0].GetComponent<Rigidbody2D>().velocity.y < 0);
		Assert.True(Session.Get<Rigidbody2D>("Torso").velocity.y > 0);
		Assert.Equal(Palette.CharacterMainColor, limbs[0].GetComponent<tk2dSprite>().color);
		Assert.NotEqual(Palette.CharacterMainColor, limbs[1].GetComponent<tk2dSprite>().color);

		// Between them, the up-arrow key and a touch at y 650 of the 720-pixel screen pop one limb
		// only: limb 1 goes and limb 2 stays.
		s.Do("key UpArrow", "touch 640 650");
		Assert.False(limbs[1].GetComponent<HingeJoint2D>().enabled);
		Assert.True(limbs[2].GetComponent<HingeJoint2D>().enabled);
		// The touch at y 100 and key W take limbs 2 and 3, so the head stays on until the next W.
		s.Do("touch 640 100", "key W");
		Assert.False(GameMaster.GM.GetHeadPopped());
		s.Do("key W");
		Assert.True(GameMaster.GM.GetHeadPopped());
		Assert.False(Session.Get<CharacterPart>("Torso").GetConnectedToHead());
		Assert.True(limbs[4].GetComponent<CharacterPart>().GetConnectedToHead());

		// Once the head is off, a further key press grows the bouncer's scale and changes the
		// head's velocity.
		Vector2 headVelocity = limbs[4].GetComponent<Rigidbody2D>().velocity;
		s.Do("key W");
		Assert.True(Session.Find("Bouncer").transform.localScale.x > 1f);
		Assert.NotEqual(headVelocity, limbs[4].GetComponent<Rigidbody2D>().velocity);
	}

	/// <summary>
	/// Entering the goal scores 1 with a +1 message and plays, in this order, applause, one of four
	/// cheer voices and the post sound. It also lights the goal and its particles and lowers the
	/// music. A second AddGoal in the same round shows no Bonus3 message.
	/// </summary>
	[Fact]
	public void HeadInTheGoalScoresCelebratesAndLoadsTheNextRound()
	{
		Session s = new Session(firstLaunch: false).Started();
		AudioSource music = Session.Get<AudioSource>("Music");
		string screen = s.Do("enter Goal Head");
		Assert.Contains("Score \"1\"", screen);
		Assert.Contains("Bonus1 \"+1\"", screen);
		Assert.Matches("sounds: ApplauseSound, Voice(Yay|Hooray|Great|Awesome), HitThePostSound", screen);
		Assert.Equal(Palette.GoalObjectActiveColor, Session.Get<tk2dSprite>("Goal").color);
		Assert.True(Session.Get<ParticleSystem>("GoalScoredParticles").enableEmission);
		Assert.True(music.volume < 1f);
		GameMaster.GM.GetCurrentLevelScript().AddGoal();
		Assert.Null(Session.Find("Bonus3"));

		// For the first second after the goal the clock is stopped, time runs at 0.2 and the
		// camera zooms in. By 2.6 s the music is back to full, round 2 is showing with the score
		// kept, and the set counts two rounds played.
		string clock = Session.Get<tk2dTextMesh>("Clock").text;
		s.Do("wait 1");
		Assert.Equal(clock, Session.Get<tk2dTextMesh>("Clock").text);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(Camera.main.GetComponent<tk2dCamera>().ZoomFactor > 1f);

		screen = s.Do("wait 1.6");
		Assert.Equal(1f, music.volume);
		Assert.Contains("LevelName \"2. ", screen);
		Assert.Contains("Score \"1\"", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsPlayedDuringSet"));
	}

	/// <summary>
	/// Hitting extra goal 1 scores a point at once, pushes the head to the right, lights Extra1,
	/// tilts the camera and marks the round's first additional goal. The main goal then shows both
	/// Bonus1 and Bonus3 as +1.
	/// </summary>
	[Fact]
	public void ExtraGoalScoresAndShowsItsBonusAtTheVictory()
	{
		Session s = new Session(firstLaunch: false).Started();
		Assert.Contains("HitThePostSound", s.Do("hit Extra1 Head"));
		Assert.True(Session.Get<Rigidbody2D>("Head").velocity.x > 0);
		Assert.Equal(Palette.GoalObjectActiveColor, Session.Get<tk2dSprite>("Extra1").color);
		Assert.Equal(1, ScoreUI.SUI.GetScoreDuringLevel());
		Assert.NotEqual(0f, Camera.main.transform.rotation.z);
		Assert.True(GameMaster.GM.GetCurrentLevelScript().GetAdditionalGoalScored1());
		string screen = s.Do("enter Goal Head");
		Assert.Contains("Bonus1 \"+1\"", screen);
		Assert.Contains("Bonus3 \"+1\"", screen);
	}

	/// <summary>
	/// After 8.7 s the clock reads 03 and says three, and its label turns red (1, 0.15, 0) while
	/// the score stays white. The regex then needs two, one and a single ending voice with nothing
	/// after it in that sounds line, so the round fails exactly once and shows the end menu.
	/// </summary>
	[Fact]
	public void ClockCountsDownTurnsRedSaysThreeTwoOneAndFailsOnceAtZero()
	{
		Session s = new Session(firstLaunch: false).Started();
		string screen = s.Do("wait 8.7");
		Assert.Contains("Clock \"03\"", screen);
		Assert.Contains("sounds: VoiceThree", screen);
		Assert.Equal(new Color(1f, 0.15f, 0f), Session.Get<tk2dTextMesh>("ClockLabel").color);
		Assert.Equal(new Color(1f, 1f, 1f), Session.Get<tk2dTextMesh>("Score").color);
		screen = s.Do("wait 5");
		Assert.Matches(@"sounds: VoiceTwo, VoiceOne, EndingVoice\d(\n|$)", screen);
		Assert.Contains("end menu", screen);
	}

	/// <summary>
	/// On iPhone a skipped round ends the set: the end menu shows, a new high score of 0 goes to
	/// the HighScore board, time stops, the music drops to half and ScoreInSet returns to 0. The
	/// enlarged ending score returns to scale 1 within 0.5 s although timeScale is 0. The next
	/// failed set picks an ending voice other than the last one.
	/// </summary>
	[Fact]
	public void FailedRoundEndsTheSetWithTheFinalScore()
	{
		Session s = new Session(RuntimePlatform.IPhonePlayer, false).Started();
		string screen = s.Do("click SkipRound");
		Assert.Contains("end menu", screen);
		Assert.Contains("new high score", screen);
		Assert.Contains("LevelEndingScore \"0\"", screen);
		Assert.True(Session.Find("LevelEndingScore").transform.localScale.y > 1f);
		Assert.Contains("printed: Game Center: score 0 on HighScore ", screen);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.5f, Session.Get<AudioSource>("Music").volume);
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreInSet"));
		string voice = System.Text.RegularExpressions.Regex.Match(screen, @"EndingVoice\d").Value;
		Assert.NotEqual("", voice);
		s.Do("wait 0.5");
		Assert.Equal(1f, Session.Find("LevelEndingScore").transform.localScale.y);

		screen = s.Do("click RestartLevel", "click StartLevel", "click SkipRound");
		Assert.Matches(@"EndingVoice\d", screen);
		Assert.DoesNotContain(voice, screen);
	}

	/// <summary>
	/// On Android the pause button toggles the menu, switching timeScale between 0 and 1, and both
	/// the back key and loss of focus open it.
	/// </summary>
	[Fact]
	public void PauseButtonBackKeyAndLostFocusPause()
	{
		Session s = new Session(RuntimePlatform.Android, false).Started();
		Assert.Contains("pause menu", s.Do("click PauseGame"));
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("pause menu", s.Do("click PauseGame"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("pause menu", s.Do("key Escape"));
		Assert.DoesNotContain("pause menu", s.Do("click ResumeGame"));
		Assert.Contains("pause menu", s.Do("focus off"));
	}

	/// <summary>
	/// Restart after a scored goal goes back to round 1 with no ad. With TimeAfterLatestAd at
	/// 179.8, the 0.4 s played after StartLevel takes it past 180, so going to the main menu shows
	/// an ad and sets the counter back to 0.
	/// </summary>
	[Fact]
	public void MenusRestartTheSetGoToTheMainMenuAndShowAnAdAfter180Seconds()
	{
		Session s = new Session(firstLaunch: false).Started();
		Assert.Contains("LevelName \"2. ", s.Do("enter Goal Head", "wait 3"));
		string screen = s.Do("click RestartLevel");
		Assert.Contains("LevelName \"1. ", screen);
		Assert.DoesNotContain("ad was shown", screen);

		PlayerPrefs.SetFloat("TimeAfterLatestAd", 179.8f);
		screen = s.Do("click StartLevel", "wait 0.4", "click GoToMainMenu");
		Assert.Contains("printed: Unity Ads: an ad was shown", screen);
		Assert.StartsWith("[mainmenu]", screen);
		Assert.Equal(0f, PlayerPrefs.GetFloat("TimeAfterLatestAd"));
	}

	/// <summary>
	/// With SoundsOn false, every AudioSource but the music is silent and every UI sound item is
	/// disabled. The second Session starts with SoundsOn back on, so only MusicOn false applies:
	/// the music alone goes silent. SetSoundFXVolume then sets each AudioSource on the
	/// AudioController to the value given.
	/// </summary>
	[Fact]
	public void SoundSettingsMuteEffectsAndMusic()
	{
		Session s = new Session();
		PlayerPrefsX.SetBool("SoundsOn", false);
		s.Do("play");
		AudioSource music = Session.Get<AudioSource>("Music");
		foreach (AudioSource source in Resources.FindObjectsOfTypeAll(typeof(AudioSource)))
			Assert.Equal(source == music ? 1f : 0f, source.volume);
		foreach (tk2dUISoundItem item in Resources.FindObjectsOfTypeAll(typeof(tk2dUISoundItem)))
			Assert.False(item.enabled);

		s = new Session();
		PlayerPrefsX.SetBool("MusicOn", false);
		s.Do("play");
		Assert.Equal(0f, Session.Get<AudioSource>("Music").volume);
		Assert.Equal(1f, Session.Get<AudioSource>("AudioController").volume);
		AudioController.AC.SetSoundFXVolume(0.4f);
		Assert.All(Session.Find("AudioController").GetComponents<AudioSource>(), source => Assert.Equal(0.4f, source.volume));
	}

	/// <summary>
	/// The head is moved to (-3, 3) before the hit, which plays the bouncer sound and sends it
	/// upward. BounceAllLevelBouncers enlarges the bouncer, which is back to scale one 0.1 s later,
	/// and an arm in the switch trigger lights the switch. The first head hit on the hinge plays a
	/// collision voice and breaks it, while a hit 0.5 s later plays none. The crate survives the
	/// head but is removed once it hits the ground.
	/// </summary>
	[Fact]
	public void LevelObjectsBounceRecolourBreakAndGo()
	{
		Session s = new Session(firstLaunch: false).Started();
		Assert.Contains("HitBouncerSound", s.Do("move Head -3 3", "hit Bouncer Head"));
		Assert.True(Session.Get<Rigidbody2D>("Head").velocity.y > 0);
		GameMaster.GM.BounceAllLevelBouncers();
		Assert.True(Session.Find("Bouncer").transform.localScale.x > 1f);
		s.Do("wait 0.1");
		Assert.Equal(Vector3.one, Session.Find("Bouncer").transform.localScale);

		s.Do("hit SwitchTrigger ArmLeft");
		Assert.Equal(Palette.GoalObjectActiveColor, Session.Get<tk2dSprite>("Switch").color);

		Assert.Contains("CollisionVoice", s.Do("hit Hinge Head"));
		Assert.False(Session.Get<HingeJoint2D>("Hinge").enabled);
		Assert.DoesNotContain("CollisionVoice", s.Do("wait 0.5", "hit Hinge Head"));

		s.Do("hit Crate Head");
		Assert.NotNull(Session.Find("Crate"));
		s.Do("hit Crate Ground");
		Assert.Null(Session.Find("Crate"));
	}

	/// <summary>
	/// Before StartLevel the zoom is about 0.85. With the head moved to (30, 30), 6 s of play bring
	/// the zoom to about 1 and the camera to just under x 6, y 8, where the follow stops. A pop
	/// then tilts and zooms the camera, and 2 s after a goal the zoom is over 1.1 and the camera is
	/// past x 6.5.
	/// </summary>
	[Fact]
	public void CameraFollowsWithinTheLimitsZoomsAndShakes()
	{
		Session s = new Session(firstLaunch: false);
		s.Do("play");
		tk2dCamera camera = Camera.main.GetComponent<tk2dCamera>();
		Transform view = Camera.main.transform;
		Assert.InRange(camera.ZoomFactor, 0.85f, 0.86f);
		s.Do("click StartLevel", "move Head 30 30", "wait 6");
		Assert.InRange(camera.ZoomFactor, 0.99f, 1f);
		Assert.InRange(view.position.x, 5.9f, 6f);
		Assert.InRange(view.position.y, 7.9f, 8f);

		s.Do("key W", "wait 0");
		Assert.NotEqual(0f, view.rotation.z);
		Assert.True(camera.ZoomFactor > 1f);

		s.Do("enter Goal Head", "wait 2");
		Assert.True(camera.ZoomFactor > 1.1f);
		Assert.True(view.position.x > 6.5f);
	}

	/// <summary>
	/// On Android, the back key on the end menu loads the main menu with the host still running,
	/// and a second press there stops the host.
	/// </summary>
	[Fact]
	public void BackKeyLeavesTheEndMenuAndQuitsFromTheMainMenu()
	{
		Session s = new Session(RuntimePlatform.Android, false).Started();
		s.Do("click SkipRound");
		Assert.StartsWith("[mainmenu]", s.Do("key Escape"));
		Assert.True(s.Host.Running);
		s.Do("key Escape");
		Assert.False(s.Host.Running);
	}

	/// <summary>
	/// The replay button plays the recording made since StartLevel, and the more-games link prints
	/// the store page it would open.
	/// </summary>
	[Fact]
	public void ReplayPlaysTheLastRecordingAndTheDeveloperPageOpens()
	{
		Session s = new Session(firstLaunch: false);
		PlayerPrefsX.SetBool("RecordingEnabled", true);
		s.Do("play", "click StartLevel");
		Assert.Contains("printed: Everyplay: the last recording plays", s.Do("click EveryplayReplay"));
		Assert.Contains("printed: Application.OpenURL: https://play.google.com/store/apps/developer?id=", s.Do("click MoreGamesByMeOpenLink"));
	}

	/// <summary>
	/// On the default platform neither achievement nor score reaches Game Center, so nothing is
	/// printed. On iPhone both are printed, the score going to the HighScoreRandom board because
	/// GameModeIsRandom is set before the report.
	/// </summary>
	[Fact]
	public void AchievementsAndScoresReachGameCenterOnlyOnIPhone()
	{
		new Session().Do("play");
		Achievements.ACH.FallDownWithFullHealthUnlock();
		Achievements.ACH.ReportScoreToGameCenter();
		Assert.Empty(Engine.Printed);

		new Session(RuntimePlatform.IPhonePlayer).Do("play");
		PlayerPrefsX.SetBool("GameModeIsRandom", true);
		Achievements.ACH.FallDownWithFullHealthUnlock();
		Achievements.ACH.ReportScoreToGameCenter();
		Assert.Equal(new[] { "Game Center: progress 100 on FallDownWithFullHealth (not signed in)",
			"Game Center: score 0 on HighScoreRandom (not signed in)" }, Engine.Printed);
	}

	[Fact]
	public void WebCheckGivesTheFirst80CharactersOfA2xxPageElseNothing()
	{
		new Session().Do("play");
		// Binding port 0 gets a free port from the system, and stopping the probe frees it for the
		// HTTP server.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		// The page is 120 characters, 60 a's then 60 b's, so its first 80 are all the a's followed
		// by 20 b's.
		string page = new string('a', 60) + new string('b', 60);
		using (HttpListener server = new HttpListener())
		{
			server.Prefixes.Add(address);
			server.Start();
			Task.Run(() => {
				// The server answers exactly the two requests below: 200 for /page and 404 for
				// anything else.
				for (int i = 0; i < 2; i++)
				{
					HttpListenerContext context = server.GetContext();
					context.Response.StatusCode = context.Request.Url.AbsolutePath == "/page" ? 200 : 404;
					context.Response.OutputStream.Write(Encoding.ASCII.GetBytes(page));
					context.Response.Close();
				}
			});
			Assert.Equal(page.Substring(0, 80), AdsByUnity.ABU.GetHtmlFromUri(address + "page"));
			Assert.Equal("", AdsByUnity.ABU.GetHtmlFromUri(address + "missing"));
		}
		// With the server disposed, the request fails and gives an empty string.
		Assert.Equal("", AdsByUnity.ABU.GetHtmlFromUri(address + "page"));
	}

	/// <summary>
	/// A launch that is not the first starts with StartingVoice2 and the POPPING tip. The top bar
	/// sits at y 4.4, SetNewValue(1) puts it at 4, and the UI camera draws over the main one
	/// without clearing.
	/// </summary>
	[Fact]
	public void ScreenHelpersPlaceScaleShowAndAlternate()
	{
		Session s = new Session(firstLaunch: false);
		string screen = s.Do("play");
		Assert.Contains("StartingVoice2", screen);
		Assert.Contains("Tip \"POPPING", screen);
		Transform topBar = Session.Find("TopBar").transform;
		Assert.Equal(4.4f, topBar.position.y, 3);
		Session.Get<UIPositionOnScreen>("TopBar").SetNewValue(1f);
		Assert.Equal(4f, topBar.position.y, 3);
		Assert.True(Session.Get<Camera>("UICamera").depth > Camera.main.depth);
		Assert.Equal(CameraClearFlags.Nothing, Session.Get<Camera>("UICamera").clearFlags);

		s.Do("click StartLevel");
		// The +1 message rises and grows over the first 0.3 s and is hidden by 0.65 s.
		BonusMessageHandler.BMH.SendNewMessage("+1", Vector3.zero);
		Transform bonus = Session.Find("Bonus1").transform;
		s.Do("wait 0.3");
		Assert.True(bonus.position.y > 0.5f && bonus.localScale.x > 1.05f);
		s.Do("wait 0.35");
		Assert.False(bonus.gameObject.activeSelf);

		// Started before the end menu, the ending score's ping-pong keeps changing its scale while
		// timeScale is 0.
		Transform endingScore = ScoreUI.SUI.LevelEndingScore.transform;
		endingScore.GetComponent<ScaleUpEffect>().ActivateRelatedPingPongRealTimeAfterScaleEffect();
		s.Do("click SkipRound", "wait 1");
		Vector3 scale = endingScore.localScale;
		s.Do("wait 0.2");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotEqual(scale.x, endingScore.localScale.x);

		// Going back through the main menu, the next play alternates to StartingVoice1 and the
		// QUICKLY tip.
		screen = s.Do("click GoToMainMenu", "play");
		Assert.Contains("StartingVoice1", screen);
		Assert.Contains("Tip \"QUICKLY", screen);

		// Loaded straight into gameplay on Android, the scene has no keyboard hint.
		new Session(RuntimePlatform.Android);
		Engine.LoadScene("gameplay");
		Assert.Null(Session.Find("KeyboardHint"));
	}
}
