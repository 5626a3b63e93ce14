/*
 * Shows the player's score. AddScore raises the stored level score and pops the label through
 * ScaleUpEffect, while Update counts the displayed number up toward it. The count-up rate is
 * measured with Time.realtimeSinceStartup, so it keeps going when Time.timeScale is changed. Start
 * loads the starting score from PlayerPrefs. SetLevelEndingScore writes the final value to the
 * level-end label, stores a new high score and hides this object.
 */
using UnityEngine;

public class ScoreUI : MonoBehaviour 
{
	public tk2dTextMesh LevelEndingScore;
	public tk2dTextMesh ScoreText;
	public tk2dTextMesh MultiplierTextMesh;
	private int ScoreDuringLevel;	
	private int ScoreAllLevels;
	private int ScorePerSecond = 10000;
	private int ScoreVisible;
	
	private ScaleUpEffect ScaleUpEffectScript;

	private float PreviousFrameTimeReal;
	private float DeltaTimeReal;

	private int PreviousHighScore;
	
	private bool NewHighScoreFXDone;
	
	public GameObject NewHighScoreObject;
	public static ScoreUI SUI=null;
	
	private static ScoreUI instance = null;
	public static ScoreUI Instance { get { return instance; } }
	
	void Awake() 
	{
		// A later copy destroys its whole GameObject and returns before it can touch SUI.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		
		if (SUI!=null)
			Destroy (SUI);
		else SUI = this;
		NewHighScoreObject.SetActive (false);
	}
	void Start () 
	{
		ScaleUpEffectScript = GetComponent<ScaleUpEffect>();

		if (PlayerPrefs.HasKey("ScoreInSet"))
			ScoreDuringLevel = PlayerPrefs.GetInt("ScoreInSet");
		else
			ScoreDuringLevel = 0;
		
		// The label shows the loaded total at once, but ScoreVisible is still 0, so the following
		// frames overwrite it with a count-up from zero.
		ScoreText.text = string.Empty+ScoreDuringLevel;
	}
	
	void Update () 
	{
		HandleFrameTimeWithRealtime();
		AddScoreGraduallyIfNeeded();
	}
	
	void AddScoreGraduallyIfNeeded()
	{
		if (ScoreVisible < ScoreDuringLevel)
		{
			// At 60 fps DeltaTimeReal is about 0.0167, so each frame adds CeilToInt(166.7) = 167.
			// On the first frame PreviousFrameTimeReal is still 0, so that step covers all the
			// time since startup.
			ScoreVisible+=Mathf.CeilToInt (ScorePerSecond*DeltaTimeReal);
			if (ScoreVisible > ScoreDuringLevel)
				ScoreVisible = ScoreDuringLevel;

			ScoreText.text=string.Empty+ScoreVisible;
		}
	}
	
	public void SetLevelEndingScore()
	{
		LevelEndingScore.text = ScoreDuringLevel + string.Empty;
		if (LevelEndingScore.gameObject.GetComponent<ScaleUpEffect>())
		         LevelEndingScore.gameObject.GetComponent<ScaleUpEffect>().StartScaleEffect();

		// A stored high score is replaced only by a strictly greater score. With no stored key,
		// any score becomes the high score, including 0.
		if (PlayerPrefs.HasKey("HighestScore"))
		{
			if (PlayerPrefs.GetInt("HighestScore") < ScoreDuringLevel)
			{
				 PlayerPrefs.SetInt("HighestScore", ScoreDuringLevel);

				NewHighScoreObject.SetActive (true);
			}
		}
		else
		{
			PlayerPrefs.SetInt("HighestScore", ScoreDuringLevel);
			NewHighScoreObject.SetActive (true);
		}
		
		// Hiding this object also stops its Update, so the count-up halts.
		gameObject.SetActive(false);
	}
	
	void HandleFrameTimeWithRealtime()
	{
		float t = Time.realtimeSinceStartup;
	
		DeltaTimeReal = t-PreviousFrameTimeReal;
	
		PreviousFrameTimeReal = t;
	}
	
	public int GetScoreDuringLevel()
	{
		return ScoreDuringLevel;
	}
	
	/// <summary>
	/// Start must already have run, because ScaleUpEffectScript is assigned there.
	/// </summary>
	public void AddScore(int addedScore)
	{
		ScoreDuringLevel+=addedScore;
		ScaleUpEffectScript.StartScaleEffect();
	}
}
