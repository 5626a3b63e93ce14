/*
 * Runs one gameplay scene: it activates a single child level of LevelsParent, freezes time behind
 * the tutorial or ready screen, and handles pause, goals, victory and the end of a set. Progress
 * is kept in PlayerPrefs, so advancing reloads the scene. ChooseLevel reads the saved order and
 * position and must run before SetLevelStart, which reads the set count it loads. A goal runs
 * AddGoalInLevel, then Level.AddGoal, then the StartLevelVictory coroutine, then NextRound.
 * NextRound either reloads for the next level or opens the end menu. Play time is summed across
 * scene loads in PlayerPrefs to decide when an ad is shown.
 */
using System.Collections;
using UnityEngine;

public class GameMaster : MonoBehaviour {

	/// <summary>
	/// Shared instance, set by the first GameMaster to run Awake; other scripts reach this object
	/// through it.
	/// </summary>
	public static GameMaster GM;
	public GameObject LevelsParent;
	/// <summary>
	/// Children of LevelsParent in hierarchy order; the play order stores positions in this array.
	/// </summary>
	private GameObject[] LevelsArray;
	/// <summary>
	/// Counts per difficulty value 0 to 4, filled while ChooseLevel walks the children.
	/// </summary>
	private int AmountOfVeryEasyLevels;
	private int AmountOfEasyLevels;
	private int AmountOfMediumLevels;
	private int AmountOfHardLevels;
	private int AmountOfVeryHardLevels;
	/// <summary>
	/// How many levels of each difficulty go into one set; with these values a set order holds
	/// 1+2+3+3+3 = 12 entries.
	/// </summary>
	private int AmountOfVeryEasyLevelsInSET = 1;
	private int AmountOfEasyLevelsInSET = 2;
	private int AmountOfMediumLevelsInSET = 3;
	private int AmountOfHardLevelsInSET = 3;
	private int AmountOfVeryHardLevelsInSET = 3;
	private int[] tempLevelIndexArray;
	/// <summary>
	/// The play order: each entry is a position in LevelsArray, and LevelsPlayedIndex points into
	/// it.
	/// </summary>
	private int[] LevelIndexArray;
	/// <summary>
	/// Identity order 0..n-1, which RandomizeLevelIndexArray copies before shuffling.
	/// </summary>
	private int[] LevelIndexArrayOriginal;
	private int LastLevelIndex;

	private bool HeadPopped;
	private bool LevelStarted;
	public GameObject ReadyScreen;
	public GameObject PauseMenu;
	private bool CurrentLevelPassed;
	private CameraShake CamShakeScript;
	private float RealTimeAtLevelStart;
	private bool ControlsUnlocked;
	public float FixedDeltaTimeNormal = 0.018f;
	/// <summary>
	/// Real seconds after SetLevelStart before GetControlsUnlocked turns true.
	/// </summary>
	private float TimeBeforeControlsUnlocked = 0.35f;

	private Level CurrentLevelScript;

	/// <summary>
	/// One-based count of the level within the current set, saved between scene loads; 1 marks the
	/// first level of a set.
	/// </summary>
	private int LevelsPlayedDuringSet;
	/// <summary>
	/// Position in LevelIndexArray of the level shown now, also saved between scene loads.
	/// </summary>
	private int LevelsPlayedIndex;

	private float ScoreInLevel;


//	Script refs:
	public CountDownClock CountDownClockScript;
	private MusicPlayer MusicPayerScript;

	public GameObject MenuFolder;

	private bool Paused;

	int AmountOfLevels;

	private bool LevelSetEnded;

	private bool TutorialActive = true;
	private int TutorialCurrentPage = 1;

	public GameObject TutorialScreenMain;
	public GameObject TutorialPage01;
	public GameObject TutorialPage02;
	public GameObject TutorialPage03;
	public GameObject TutorialPage04;
	public GameObject TutorialPage05;
	public GameObject TutorialPage06;

	public GameObject TutorialAlwaysYes;
	public GameObject TutorialAlwaysNo;

	private AudioSource[] AllAudioSourcesAnywhere;
	private tk2dUISoundItem[] AllUISoundItems;
	
	private bool SoundsOn;
	private bool MusicOn;

	/// <summary>
	/// Play seconds, summed across scenes, before CheckIfTimeForAnAd shows an ad.
	/// </summary>
	private float SecondsBetweenAds = 180f;
	private float TimeAtGameStart;

	public GameObject ReplayButton;
	public GameObject ReplayButtonLevelEnding;
	private bool RecordingEnabled = true;

	private int ScreenshotNumber;

	public GameObject[] MobileOnlyObjects;
	public GameObject[] WebOnlyObjects;

	void Awake()
	{
		// A second GameMaster removes this component but still runs the rest of Awake.
		if (GM != null)
		{
			Destroy(this);
		}
		else
		{
			GM = this;
		}

		// Replay recording is off unless a saved value turns it on, and the default is written on
		// first run.
		if (PlayerPrefs.HasKey("RecordingEnabled"))
		{
			RecordingEnabled = PlayerPrefsX.GetBool("RecordingEnabled");
		}
		else
		{
			RecordingEnabled = false;
			PlayerPrefsX.SetBool("RecordingEnabled", false);
		}

		if (!PlayerPrefs.HasKey("GameModeIsRandom"))
		{
			PlayerPrefsX.SetBool("GameModeIsRandom", false);
		}

		if (!PlayerPrefs.HasKey("TutorialAlwaysOn"))
		{
			PlayerPrefsX.SetBool("TutorialAlwaysOn", false);
		}

		// The TutorialActive key serves here only as a marker of an earlier run; its stored value
		// is never read. After the first run, the tutorial shows only if TutorialAlwaysOn is set.
		if (PlayerPrefs.HasKey("TutorialActive"))
		{
			if (PlayerPrefsX.GetBool("TutorialAlwaysOn"))
			{
				TutorialActive = true;
			}
			else
			{
				TutorialActive = false;
			}
		}
		else
		{
			PlayerPrefsX.SetBool("TutorialActive", false);
			TutorialActive = true;
		}

		if (PlayerPrefsX.GetBool("TutorialAlwaysOn"))
		{
			TutorialAlwaysYes.SetActive(true);
			TutorialAlwaysNo.SetActive(false);
		}
		else
		{
			TutorialAlwaysYes.SetActive(false);
			TutorialAlwaysNo.SetActive(true);
		}

		if (PlayerPrefs.HasKey("ScreenshotNumber"))
		{
			ScreenshotNumber = PlayerPrefs.GetInt("ScreenshotNumber");
		}

		// Objects on the GoalSelectiveWall layer never collide with the Character layer.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("GoalSelectiveWall"), LayerMask.NameToLayer("Character"));
	}


	void Start()
	{
		// ChooseLevel loads LevelsPlayedDuringSet, and SetLevelStart relies on it for the tutorial
		// and replay-button choices.
		ChooseLevel();
		SetLevelStart();

		if (PlayerPrefs.HasKey("SoundsOn"))
		{
			SoundsOn = PlayerPrefsX.GetBool("SoundsOn");
		}
		else
		{
			SoundsOn = true;
			PlayerPrefsX.SetBool("SoundsOn", SoundsOn);
		}

		if(PlayerPrefs.HasKey("MusicOn"))
		{
			MusicOn = PlayerPrefsX.GetBool("MusicOn");
		}
		else
		{
			MusicOn = true;
			PlayerPrefsX.SetBool("MusicOn", MusicOn);
		}

		// FindObjectsOfTypeAll also returns inactive objects, so sounds on hidden screens are
		// muted too.
		AllUISoundItems = Resources.FindObjectsOfTypeAll(typeof(tk2dUISoundItem)) as tk2dUISoundItem[];
		AllAudioSourcesAnywhere = Resources.FindObjectsOfTypeAll(typeof(AudioSource)) as AudioSource[];

		if (!SoundsOn)
		{
			TurnOffSoundFX();
		}

		if (!MusicOn)
		{
			TurnOffMusic();
		}

		TimeAtGameStart = Time.time;

		if (!PlayerPrefs.HasKey("TimeAfterLatestAd"))
		{
			PlayerPrefs.SetFloat("TimeAfterLatestAd", 0);
		}

		MusicPayerScript = FindObjectOfType<MusicPlayer>();

		// With the tutorial showing, the ready sound plays when TutorialNextPage closes the last
		// page.
		if (!TutorialActive)
		{
			AudioController.AC.PlayReadySound();
		}

		PauseMenu.SetActive(false);
		MenuFolder.SetActive(false);


		// Mobile builds show MobileOnlyObjects and hide WebOnlyObjects; every other platform does
		// the reverse.
		if(Application.isMobilePlatform)
		{
			for (int i = 0; i < MobileOnlyObjects.Length; i++) 
			{
				MobileOnlyObjects[i].SetActive(true);
			}
			
			for (int i = 0; i < WebOnlyObjects.Length; i++) 
			{
				WebOnlyObjects[i].SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < MobileOnlyObjects.Length; i++) 
			{
				MobileOnlyObjects[i].SetActive(false);
			}
			
			for (int i = 0; i < WebOnlyObjects.Length; i++) 
			{
				WebOnlyObjects[i].SetActive(true);
			}
		}
	}



	void Update () 
	{
		KeyboardControls();

		// Real time is used because timeScale is 0 on the ready screen. Example: a start at 10.0 s
		// unlocks the controls on the first frame after 10.35 s.
		if (!ControlsUnlocked && RealTimeAtLevelStart + TimeBeforeControlsUnlocked < Time.realtimeSinceStartup) 
		{
			ControlsUnlocked = true;
		}

		Screenshots();
	}


	public void SwitchTutorialAlwaysOnOff()
	{
		if (!PlayerPrefsX.GetBool("TutorialAlwaysOn"))
		{
			PlayerPrefsX.SetBool("TutorialAlwaysOn", true);
			TutorialAlwaysYes.SetActive(true);
			TutorialAlwaysNo.SetActive(false);
		}
		else
		{
			PlayerPrefsX.SetBool("TutorialAlwaysOn", false);
			TutorialAlwaysYes.SetActive(false);
			TutorialAlwaysNo.SetActive(true);			
		}
	}


	void Screenshots()
	{
	}


	void CheckIfTimeForAnAd(string levelToLoadAfterAd)
	{
		// The total is this scene's play time plus the saved total. Example: 100 saved and 90
		// played gives 190, which is at least 180, so the total resets to 0 and an ad is shown.
		// With 50 played, 150 is saved and no ad is shown.
		float timeAfterLatestAd = Time.time - TimeAtGameStart + PlayerPrefs.GetFloat("TimeAfterLatestAd");

		if (timeAfterLatestAd < SecondsBetweenAds)
		{
			PlayerPrefs.SetFloat("TimeAfterLatestAd", timeAfterLatestAd);
			return;
		}
		else
		{
			PlayerPrefs.SetFloat("TimeAfterLatestAd", 0f);
			AdsByUnity.ABU.ShowAd(levelToLoadAfterAd);
		}
	}


	void StoreTimeSinceLatestAd()
	{
		float timeAfterLatestAd = Time.time - TimeAtGameStart + PlayerPrefs.GetFloat("TimeAfterLatestAd");
		PlayerPrefs.SetFloat("TimeAfterLatestAd", timeAfterLatestAd);
		// The stored total now holds this scene's time, so a later check from the end menu counts
		// only what is played after this.
		TimeAtGameStart = Time.time;
	}


	public void TutorialNextPage()
	{
		AudioSource aSource = new AudioSource();

		// Each press shows the next page, stops the old page's audio and starts the new one.
		if(TutorialCurrentPage == 1)
		{
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(true);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(false);

			TutorialPage01.gameObject.GetComponent<AudioSource>().Stop();
			TutorialPage02.gameObject.GetComponent<AudioSource>().Play();
		}
		else if(TutorialCurrentPage == 2)
		{
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(true);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(false);

			TutorialPage02.gameObject.GetComponent<AudioSource>().Stop();
			TutorialPage03.gameObject.GetComponent<AudioSource>().Play();
		}
		else if(TutorialCurrentPage == 3)
		{
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(true);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(false);

			TutorialPage03.gameObject.GetComponent<AudioSource>().Stop();
			TutorialPage04.gameObject.GetComponent<AudioSource>().Play();
		}
		else if(TutorialCurrentPage == 4)
		{
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(true);
			TutorialPage06.SetActive(false);

			TutorialPage04.gameObject.GetComponent<AudioSource>().Stop();
			TutorialPage05.gameObject.GetComponent<AudioSource>().Play();
		}
		else if(TutorialCurrentPage == 5)
		{
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(true);

			TutorialPage05.gameObject.GetComponent<AudioSource>().Stop();
			TutorialPage06.gameObject.GetComponent<AudioSource>().Play();
		}
		else
		{
			// The press after page 6 closes the tutorial; the counter keeps growing, so any later
			// press repeats this branch.
			TutorialScreenMain.SetActive(false);
			ReadyScreen.SetActive(true);
			AudioController.AC.PlayReadySound();

		}

		TutorialCurrentPage++;
	}



	public static void ShuffleArray<T>(T[] arr)
	{
		// Integer Range leaves out its upper bound, so the element at i always swaps with one at a
		// lower index.
		for (int i = arr.Length - 1; i > 0; i--)
		{
			int random = UnityEngine.Random.Range(0,i);
			
			T tmp = arr[i];
			arr[i] = arr[random];
			arr[random] = tmp;
		}        
	}

	private void reshuffle(int[] numbers)
	{
		// Forward Fisher–Yates: Range(i, Length) picks from i to the last index, so an element may
		// stay in place.
		for( int i = 0; i < numbers.Length; ++i )
		{
			int tmp = numbers[ i ];
			int swap = UnityEngine.Random.Range( i, numbers.Length );
			numbers[ i ] = numbers[ swap ];
			numbers[ swap ] = tmp;
		}
	}


	public string GetLevelNumber()
	{
		return LevelsPlayedDuringSet.ToString();
	}


	public void SkipRound()
	{
		NextRound();
	}


	public bool GetControlsUnlocked()
	{
		return ControlsUnlocked;
	}


	public void ShakeCamera(float multiplier = 1f)
	{
		// Duration and amplitude grow with the multiplier; the middle argument stays fixed.
		CamShakeScript.CustomShake(0.3f * multiplier, 0.05f, 0.015f * multiplier);	
	}


	public void StartEndingSlomo()
	{
		// Time slows to a fifth, and the fixed step shrinks to a tenth. Physics then runs 0.2 /
		// 0.0018 ≈ 111 steps per real second against about 56 at normal speed.
		Time.timeScale = 0.2f;
		Time.fixedDeltaTime = FixedDeltaTimeNormal * 0.1f;
	}


	public void SetLevelStart()
	{
		// Time settings carry over between scene loads, so any slow motion from the previous level
		// is undone here. The level then stays frozen until StartLevel runs.
		RealTimeAtLevelStart = Time.realtimeSinceStartup;
		Time.fixedDeltaTime = FixedDeltaTimeNormal;
		Time.timeScale = 0f;
		LevelStarted = false;
		
		if (LevelsPlayedDuringSet != 1) // Not first run of the set
		{
			TutorialActive = false;
		}
		
		if(TutorialActive)
		{
			TutorialScreenMain.SetActive(true);
			TutorialPage01.SetActive(true);
			TutorialPage01.gameObject.GetComponent<AudioSource>().Play();
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(false);
			ReadyScreen.SetActive(false);
		}
		else
		{
			ReadyScreen.SetActive(true);
			TutorialScreenMain.SetActive(false);
			TutorialPage01.SetActive(false);
			TutorialPage02.SetActive(false);
			TutorialPage03.SetActive(false);
			TutorialPage04.SetActive(false);
			TutorialPage05.SetActive(false);
			TutorialPage06.SetActive(false);
		}

		// The first level of a set has no earlier recording to replay, so the button stays hidden
		// there.
		if (LevelsPlayedDuringSet == 1)
		{
			ReplayButton.SetActive(false);
		}
		else
		{
			if (RecordingEnabled)
			{
				ReplayButton.SetActive(true);
				ReplayButtonLevelEnding.SetActive(true);
			}
			else
			{
				ReplayButton.SetActive(false);
				ReplayButtonLevelEnding.SetActive(false);
			}
		}
	}
	

	public void StartLevel()
	{
		// Repeat calls do nothing once the level has begun.
		if (!LevelStarted)
		{

			// Recording starts only when the device supports it and the player turned it on;
			// otherwise both replay buttons are hidden.
			if (Everyplay.IsRecordingSupported() && Everyplay.IsSupported() && RecordingEnabled) 
			{
				if (!Everyplay.IsRecording()) 
				{
					Debug.Log ("StartRecording");
					Everyplay.StartRecording();
				}
			}
			else
			{
				ReplayButton.SetActive(false);
				ReplayButtonLevelEnding.SetActive(false);
			}

			LevelStarted = true;
			Time.timeScale = 1f;
			ReadyScreen.SetActive(false);
			AudioController.AC.PlayGoSound();

		}

	}


	public void PauseGame()
	{
		// Works as a toggle, but only during play while the end-of-set menu is closed.
		if (LevelStarted && MenuFolder.activeInHierarchy == false)
		{
			if (!Paused)
			{
				Time.timeScale = 0f;
				PauseMenu.SetActive(true);
				Paused = true;
			}
			else
			{
				ResumeGame();
			}
		}
	}


	public bool GetPaused()
	{
		return Paused;
	}


	public void ResumeGame()
	{
		// Does nothing unless the game is paused mid-level.
		if (Paused && LevelStarted)
		{
			Time.timeScale = 1f;
			PauseMenu.SetActive(false);
			Paused = false;			
		}

	}


	public void GoToMainMenu()
	{

		if (Everyplay.IsRecording()) 
		{
			Everyplay.StopRecording();
		}

		// Leaving the set resets its score and level count, so the next gameplay load starts a
		// fresh set with a new order.
		PlayerPrefs.SetInt("ScoreInSet", 0);
		PlayerPrefs.SetInt("LevelsPlayedDuringSet", 1);

		CheckIfTimeForAnAd("mainmenu");
		Application.LoadLevel("mainmenu");

	}


	public void RestartLevel()
	{

		if (Everyplay.IsRecording()) 
		{
			Everyplay.StopRecording();
		}
		PlayerPrefs.SetInt("ScoreInSet", 0);
		PlayerPrefs.SetInt("LevelsPlayedDuringSet", 1);

		CheckIfTimeForAnAd("gameplay");
		Application.LoadLevel("gameplay");

	}


	public bool GetLevelStarted()
	{
		return LevelStarted;
	}


	public void SetCamShakeScript(CameraShake camShakeScript)
	{
		CamShakeScript = camShakeScript;
	}


	void ChooseLevel()
	{
		
		// Arrays are sized by the child count, and each child's Level component supplies its
		// difficulty.
		LevelsArray = new GameObject[LevelsParent.transform.childCount];
		LevelIndexArray = new int[LevelsArray.Length];
		LevelIndexArrayOriginal = new int[LevelsArray.Length];

		int i = 0;
		foreach (Transform child in LevelsParent.transform)
		{
			LevelsArray[i] = child.gameObject;
			LevelIndexArray[i] = i;
			LevelIndexArrayOriginal[i] = i;

			// Difficulty values outside 0 to 4 are not counted, and only a log line notes them.
			if (child.GetComponent<Level>().Difficulty == 0) //  Very Easy
			{
				AmountOfVeryEasyLevels++;
			}
			else if (child.GetComponent<Level>().Difficulty == 1) // Easy
			{
				AmountOfEasyLevels ++;
			}
			else if (child.GetComponent<Level>().Difficulty == 2) // Medium
			{
				AmountOfMediumLevels++;
			}
			else if (child.GetComponent<Level>().Difficulty == 3) // Hard
			{
				AmountOfHardLevels++;
			}
			else if (child.GetComponent<Level>().Difficulty == 4) // Very Hard
			{
				AmountOfVeryHardLevels++;
			}
			else
			{
				Debug.Log("Level difficulty not found.");
			}

			i++;
		}
		
		// With no saved values, the game starts at the first level of a set, at position 0.
		if(PlayerPrefs.HasKey("LevelsPlayedDuringSet"))
		{
			LevelsPlayedDuringSet = PlayerPrefs.GetInt("LevelsPlayedDuringSet");
		}
		else
		{
			LevelsPlayedDuringSet = 1;
		}

		if (PlayerPrefs.HasKey("LevelsPlayedIndex"))
		{
			LevelsPlayedIndex = PlayerPrefs.GetInt("LevelsPlayedIndex");
		}
		else
		{
			LevelsPlayedIndex = 0;
		}

		// A new set draws a fresh order, which also sets the position back to 0; later levels
		// reuse the saved order.
		if (LevelsPlayedDuringSet == 1)
		{
			RandomizeLevelIndexArray();
		}
		else
		{
			if (PlayerPrefs.HasKey("LevelIndexArray"))
			{
				LevelIndexArray = PlayerPrefsX.GetIntArray("LevelIndexArray");
			}
		}

		// Past the last entry the order is redrawn. In set mode play then resumes at index 3, so the
		// very easy and easy levels come only at the start of a set. Example: with 12 entries,
		// index 12 triggers this.
		if (LevelsPlayedIndex >= LevelIndexArray.Length)
		{
			RandomizeLevelIndexArray();
			
			if (PlayerPrefsX.GetBool("GameModeIsRandom"))
			{
				LevelsPlayedIndex = 0;
			}
			else
			{
				LevelsPlayedIndex = AmountOfVeryEasyLevelsInSET + AmountOfEasyLevelsInSET;
			}

			PlayerPrefs.SetInt("LevelsPlayedIndex", LevelsPlayedIndex);
		}

		// Only the child at the current position of the order stays active; all the others are
		// hidden.
		for (int j = 0; j < LevelsArray.Length; j++) 
		{
			if (j == LevelIndexArray[LevelsPlayedIndex])
			{
				LevelsArray[j].SetActive(true);
				CurrentLevelScript = LevelsArray[j].GetComponent<Level>();
			}
			else
			{
				LevelsArray[j].SetActive(false);
			}
		}
	}


	void RandomizeLevelIndexArray()
	{
		// The shuffle works on a copy, so LevelIndexArrayOriginal keeps the order 0..n-1.
		tempLevelIndexArray = new int[LevelIndexArrayOriginal.Length];
		for (int i = 0; i < LevelIndexArrayOriginal.Length; i++) 
		{
			tempLevelIndexArray[i] = LevelIndexArrayOriginal[i];
		}

		reshuffle(tempLevelIndexArray);

		if (!PlayerPrefsX.GetBool("GameModeIsRandom"))
		{
			// In set mode the order has the quota-sum length and runs easiest to hardest. Each
			// pass over the shuffled copy takes the first levels of its difficulty up to the
			// quota. If a difficulty has fewer levels than its quota, the slots after the last
			// filled one keep their default 0.
			LevelIndexArray = new int[
				AmountOfVeryEasyLevelsInSET + 
				AmountOfEasyLevelsInSET + 
				AmountOfMediumLevelsInSET + 
				AmountOfHardLevelsInSET + 
				AmountOfVeryHardLevelsInSET];

			int arrayIndex = 0;
			int levelsAdded = 0;

			for (int i = 0; i < tempLevelIndexArray.Length; i++) 
			{
				if (LevelsArray[tempLevelIndexArray[i]].GetComponent<Level>().Difficulty == 0 && levelsAdded < AmountOfVeryEasyLevelsInSET) // Very easy levels
				{
					LevelIndexArray[arrayIndex] = tempLevelIndexArray[i];
					arrayIndex++;
					levelsAdded++;
				}
			}

			levelsAdded = 0;

			for (int i = 0; i < tempLevelIndexArray.Length; i++) 
			{
				if (LevelsArray[tempLevelIndexArray[i]].GetComponent<Level>().Difficulty == 1 && levelsAdded < AmountOfEasyLevelsInSET) // Easy levels
				{
					LevelIndexArray[arrayIndex] = tempLevelIndexArray[i];
					arrayIndex++;
					levelsAdded++;
				}
			}

			levelsAdded = 0;

			for (int i = 0; i < tempLevelIndexArray.Length; i++) 
			{
				if (LevelsArray[tempLevelIndexArray[i]].GetComponent<Level>().Difficulty == 2 && levelsAdded < AmountOfMediumLevelsInSET) // Medium levels
				{
					LevelIndexArray[arrayIndex] = tempLevelIndexArray[i];
					arrayIndex++;
					levelsAdded++;
				}
			}

			levelsAdded = 0;

			for (int i = 0; i < tempLevelIndexArray.Length; i++) 
			{
				if (LevelsArray[tempLevelIndexArray[i]].GetComponent<Level>().Difficulty == 3 && levelsAdded < AmountOfHardLevelsInSET) // Hard levels
				{
					LevelIndexArray[arrayIndex] = tempLevelIndexArray[i];
					arrayIndex++;
					levelsAdded++;
				}
			}

			levelsAdded = 0;

			for (int i = 0; i < tempLevelIndexArray.Length; i++) 
			{
				if (LevelsArray[tempLevelIndexArray[i]].GetComponent<Level>().Difficulty == 4 && levelsAdded < AmountOfVeryHardLevelsInSET) // Very Hard levels
				{
					LevelIndexArray[arrayIndex] = tempLevelIndexArray[i];
					arrayIndex++;
					levelsAdded++;
				}
			}
		}
		else
		{
			// In random mode the order holds every level once, with no grouping by difficulty.
			LevelIndexArray = tempLevelIndexArray;
		}

		// The new order is saved and play restarts at position 0; ChooseLevel may then move the
		// position.
		PlayerPrefsX.SetIntArray("LevelIndexArray", LevelIndexArray);
		LevelsPlayedIndex = 0;
		PlayerPrefs.SetInt("LevelsPlayedIndex", 0);
	}


	public Level GetCurrentLevelScript()
	{
		return CurrentLevelScript;
	}


	public void AddGoalInLevel()
	{
		// Scores one point, stops the clock and plays the goal feedback. Level.AddGoal decides
		// whether this goal starts the victory.
		Camera.main.GetComponent<CameraMovement>().StartEndOfLevelZoom();
		CurrentLevelPassed = true;
		ScoreUI.SUI.AddScore(1);
		CurrentLevelScript.AddGoal();
		CountDownClockScript.StopTime();
		AudioController.AC.PlayApplauseSound();
		AudioController.AC.PlaySuccessVoice();
		MusicPayerScript.LowerVolumeForWhile();
		ShakeCamera();
	}


	public void SetHeadPopped()
	{
		HeadPopped = true;
	}


	public bool GetHeadPopped()
	{
		return HeadPopped;
	}


	void OnApplicationPause(bool paused)
	{
		// Runs on both pause and resume, ignores its argument, and only pauses; PauseGame does
		// nothing before the level starts.
		if (!Paused)
		{
			PauseGame();
		}
	}

	void TurnOffMusic()
	{
		FindObjectOfType<MusicPlayer>().SetMusicVolume(0f);
	}

	void TurnOffSoundFX()
	{
		// Slots can be null once their objects are gone, so each is checked before use.
		for (int i = 0; i < AllUISoundItems.Length; i++) 
		{
			if (AllUISoundItems[i] != null)
			{
				AllUISoundItems[i].enabled = false;
			}
		}
		
		for (int i = 0; i < AllAudioSourcesAnywhere.Length; i++) 
		{
			if (AllAudioSourcesAnywhere[i] != null)
			{
				AllAudioSourcesAnywhere[i].volume = 0f;
			}
		}

		// The loop above zeroes every AudioSource found; when music stays on, its volume is set
		// back to 1 through MusicPlayer.
		if (MusicOn)
		{
			FindObjectOfType<MusicPlayer>().SetMusicVolume(1f);
		}
	}


	public void EveryplayReplay()
	{
		if (Everyplay.IsRecording()) 
		{
			Everyplay.StopRecording();
		}

		// A recording still running is stopped first, and then the last one is played back.
		Everyplay.PlayLastRecording();
	}


	public void NextRound()
	{
		// Play time is stored before the scene can reload, so the ad timer keeps counting across
		// levels.
		StoreTimeSinceLatestAd();

		PlayerPrefs.SetInt("ScoreInSet", ScoreUI.SUI.GetScoreDuringLevel());
		PlayerPrefs.SetInt("LastLevelIndex", LastLevelIndex);
		PlayerPrefs.SetInt("LevelsPlayedDuringSet", LevelsPlayedDuringSet + 1);

		// The saved position is checked against the child count, not the order's length; at the
		// last child it becomes the count of levels that are not medium, hard or very hard.
		// Example: 20 children with 5 medium, 4 hard and 4 very hard give 7. A position past a
		// shorter order is caught by the bound check in ChooseLevel.
		if (LevelsPlayedIndex >= LevelsArray.Length -1)
		{
			PlayerPrefs.SetInt("LevelsPlayedIndex", LevelsArray.Length - AmountOfVeryHardLevels - AmountOfHardLevels - AmountOfMediumLevels);
		}
		else
		{
			PlayerPrefs.SetInt("LevelsPlayedIndex", LevelsPlayedIndex + 1);
		}
		
		// A passed level reloads the scene for the next one; a failed one zeroes the saved set
		// score and opens the end menu.
		if (CurrentLevelPassed)
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		else
		{
			PlayerPrefs.SetInt("ScoreInSet", 0);
			StartEndOfLevelSet();
		}
	}

	void StartEndOfLevelSet()
	{
		// Shows the final score and reports it, then freezes time behind the end menu.
		ScoreUI.SUI.SetLevelEndingScore();
		Achievements.ACH.ReportScoreToGameCenter();

		CountDownClockScript.StopTime();
		Time.timeScale = 0f;
		LevelSetEnded = true;
		MenuFolder.SetActive(true);
		PauseMenu.SetActive(false);

		if (Everyplay.IsRecording()) 
		{
			Everyplay.StopRecording();
		}

		if (MusicOn)
		{
			MusicPayerScript.SetMusicVolume(0.5f);
		}

		AudioBetweenScenes.ABS.PlayGameEndngVoice();
	}


	void KeyboardControls()
	{
	}


	public void BounceAllLevelBouncers()
	{
		CurrentLevelScript.BounceLevelBouncers();
	}

	public void MoreGamesByMeOpenLink()
	{

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
	}



	public IEnumerator StartLevelVictory(float SecondsBeforeEnd)
	{
		// Set here as well as in AddGoalInLevel, so the NextRound call at the end reloads the
		// scene rather than ending the set.
		CurrentLevelPassed = true;

		BonusMessageHandler.BMH.SendNewMessage("+1", CurrentLevelScript.GetFinalGoalPosition());

		if(CurrentLevelScript.GetAdditionalGoalScored1())
		{
			BonusMessageHandler.BMH.SendNewMessage("+1", CurrentLevelScript.GetAdditionalGoalPosition1());
		}
		if(CurrentLevelScript.GetAdditionalGoalScored2())
		{
			BonusMessageHandler.BMH.SendNewMessage("+1", CurrentLevelScript.GetAdditionalGoalPosition2());
		}

		// Time.time follows timeScale. The short wait runs at normal speed; after
		// StartEndingSlomo, 0.5 seconds of game time take about 2.5 real seconds.
		float StartTime = Time.time;
		while (Time.time < StartTime + 0.05f)
		{
			yield return null;
		}

		StartTime = Time.time;

		StartEndingSlomo();

		while (Time.time < StartTime + SecondsBeforeEnd)
		{
			yield return null;
		}

		if (Everyplay.IsRecording()) 
		{
			Everyplay.StopRecording();
		}

		Achievements.ACH.ReportScoreToGameCenter();

		NextRound();
	}



}
