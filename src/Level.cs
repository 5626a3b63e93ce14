/*
 * Holds one level's setup: the camera scrolling mode, its Bouncer children, the goal count needed
 * and the goal marker positions. Level goals arrive through AddGoal, and reaching NeededGoals
 * starts the victory coroutine on GameMaster. The flags for the extra goals are read back when the
 * "+1" messages are shown.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public bool AllowSideScrolling;
	
	int GoalsScoredInLevel;
	public int NeededGoals;
	public string LevelName;

	public GameObject FinalGoalPosition;
	public GameObject AdditionalGoalPosition1;
	public GameObject AdditionalGoalPosition2;
	
	GameObject TimeBonusPosition;

	private bool FinalGoalScored;
	private bool AdditionalGoal1Scored;
	private bool AdditionalGoal2Scored;

	public int Difficulty;

	private Bouncer[] BouncersInLevel;
	
	void Start()
	{
		// The clock's object is stored as the time-bonus position.
		TimeBonusPosition = FindObjectOfType<CountDownClock>().gameObject;

		if(AllowSideScrolling)
		{
			Camera.main.GetComponent<CameraMovement>().SetLimitSideScrolling(false);
		}
		else
		{
			Camera.main.GetComponent<CameraMovement>().SetLimitSideScrolling(true);
		}

		//Establish connection to all level bouncers
		int levelBouncerCount = 0;
		// The first pass counts the Bouncer children to size the array, and the second pass fills
		// it in the same order.
		foreach (Bouncer child in transform.GetComponentsInChildren<Bouncer>())
		{
			levelBouncerCount++;
		}

		BouncersInLevel = new Bouncer[levelBouncerCount];

		levelBouncerCount = 0;
		foreach (Bouncer child in transform.GetComponentsInChildren<Bouncer>())
		{
			BouncersInLevel[levelBouncerCount] = child;
			levelBouncerCount++;
		}

	}

	/// <summary>
	/// Each bouncer found at Start is told to bounce; the call relies on Start having filled the
	/// array.
	/// </summary>
	public void BounceLevelBouncers()
	{
		for (int i = 0; i < BouncersInLevel.Length; i++) 
		{
			BouncersInLevel[i].BounceOnCommand();
		}
	}


	public void AddGoal()
	{
		GoalsScoredInLevel++;

		// With NeededGoals at 0 or below, the first goal already starts the victory. It starts only
		// once; goals scored after that add to the score alone.
		if (GoalsScoredInLevel >= NeededGoals && !FinalGoalScored)
		{
			FinalGoalScored = true;
			StartCoroutine(GameMaster.GM.StartLevelVictory(0.5f));
		}
	}



	public void AdditionalGoalScored1()
	{
		AdditionalGoal1Scored = true;
	}


	public void AdditionalGoalScored2()
	{
		AdditionalGoal2Scored = true;
	}


	/// <summary>
	/// StartLevelVictory reads these flags to show an extra "+1" at each additional goal scored.
	/// </summary>
	public bool GetAdditionalGoalScored1()
	{
		return AdditionalGoal1Scored;
	}


	public bool GetAdditionalGoalScored2()
	{
		return AdditionalGoal2Scored;
	}


	public Vector3 GetFinalGoalPosition()
	{
		return FinalGoalPosition.transform.position;
	}

	public Vector3 GetAdditionalGoalPosition1()
	{
		return AdditionalGoalPosition1.transform.position;
	}

	public Vector3 GetAdditionalGoalPosition2()
	{
		return AdditionalGoalPosition2.transform.position;
	}
	

}
