using UnityEngine;

/// <summary>
/// Counts down TimeLimit seconds from when the clock was enabled and shows the time in whole
/// seconds rounded up, e.g. 2.1 shows "03". It calls NextRound once zero is reached.
/// </summary>
public class CountDownClock : MonoBehaviour {
	
	//time till a level is a failure
	private float TimeLimit = 12.0f;
	
	//Text object containging the time
	private tk2dTextMesh TextMeshObject;
	
	//Time that the level began
	private float TimeAtLevelStart;

	//time to lerp
	private float SlomoDurationAtLevelEnd = 0.25f;
	
	//whether or not time is stopped because the level has ended
	private bool TimeStopped;

	//how many seconds left until sounds play
	private int SecondsLeftWhenSoundsPlayed = 3;

	//Script with scale up effect called when a sound is played
	private ScaleUpEffect ScaleUpEffectScript;

	
	
	// Use this for initialization
	void Start () {
		TextMeshObject = GetComponent<tk2dTextMesh> ();
		ScaleUpEffectScript = GetComponent<ScaleUpEffect> ();
	}
	
	// Called when the clock is enabled
	void OnEnable () {
		// The count restarts each time the clock is enabled, so re-enabling it gives the full
		// TimeLimit again.
		TimeAtLevelStart = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		//Time has not stopped because the level is over
		if (!TimeStopped) { 
			//Time remaining until the level fails
			float TimeLimitPoint = TimeLimit - (Time.time - TimeAtLevelStart);
			
			//Show the remaining time
			TextMeshObject.text = Mathf.CeilToInt(TimeLimitPoint).ToString("#00");
			
			//below 3 seconds change color
			if (TimeLimitPoint <= 3.0f) {
				Color NewColor = new Color (1.0f, 0.15f, 0f);

				// At 3 seconds or less, every text mesh under the parent turns red, not just this
				// one.
				foreach (tk2dTextMesh TM in transform.parent.GetComponentsInChildren<tk2dTextMesh>()) {
					TM.color = NewColor;
				}
			}
			
			//end level if time is up
			if (TimeLimitPoint <= 0) {
				// This runs every frame once time is at or below zero, until StopTime sets
				// TimeStopped.
				GameMaster.GM.NextRound();
			}

			//three seconds left trigger voice audio
			if ( (SecondsLeftWhenSoundsPlayed == 3) && (TimeLimitPoint <= 3.0f) ) {
				
				//play sound
				AudioController.AC.PlayVoiceThree();
				
				// The counter steps 3, 2, 1, 0, so each voice plays once. Because of the else-if,
				// at most one voice plays per frame, and a long frame leaves the rest for later
				// frames.
				SecondsLeftWhenSoundsPlayed = 2;

				//**Scale Up effect when changing from 3 to 2
				ScaleUpEffectScript.StartScaleEffect();
			}

			//two seconds left trigger voice audio
			else if ( (SecondsLeftWhenSoundsPlayed == 2) && (TimeLimitPoint <= 2.0f) ) {
				
				//play sound
				AudioController.AC.PlayVoiceTwo ();
				
				SecondsLeftWhenSoundsPlayed = 1;

				//**Scale Up effect when changing from 2 to 1
				ScaleUpEffectScript.StartScaleEffect();
			}
			
			//one second left trigger voice audio
			else if ( (SecondsLeftWhenSoundsPlayed == 1) && (TimeLimitPoint <= 1.0f) ) {
				
				//play sound
				AudioController.AC.PlayVoiceOne ();
				SecondsLeftWhenSoundsPlayed = 0;

				//**Scale Up effect when changing from 1 to 0
				ScaleUpEffectScript.StartScaleEffect();
			}

		}
	}



	//Returns the value to add to score for the time bonus
	//subtracts from the total to have a time bonus
	public int GetTimeScoreBonus () {
		//Time limit minus elapsed time since level started
		int BonusTime = Mathf.CeilToInt((TimeLimit - Time.timeSinceLevelLoad) * 100.0f);
		
		// For example, with 12 s and 4.5 s since level load, this returns ceil(7.5 * 100) = 750.
		// After the limit it goes negative.
		return BonusTime;
	}

	//Stops the countdown clock from continuing to go .
	//called to end the level
	public void StopTime () {
		// This freezes the display and stops the NextRound calls and the voices. Nothing here
		// resets it.
		TimeStopped = true;
	}
}
