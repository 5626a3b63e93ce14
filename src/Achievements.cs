using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Achievements : MonoBehaviour
{


	
	// For referance from other objects
	public static Achievements ACH;

	public Achievements() {}

	/// <summary>
	/// Only one Achievements is meant to be reachable through ACH. An instance that finds ACH
	/// already set destroys itself and leaves ACH as it was.
	/// </summary>
	void Awake () {
		if (ACH != null)
			Destroy(this);
		else
			ACH = this;
	}

	void UnlockAchievement (string achievementIDName) {

		// Reporting happens only on the iPhone player. Every other platform silently does nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// A progress of 100 reports the achievement as fully completed.
			Social.ReportProgress (achievementIDName, 100, result => {
				if (result)
					DidAchievementUnlock(true);
				else
					DidAchievementUnlock(false);
			});
		}
		
	}
	
	public void ReportScoreToGameCenter () {

		if (Application.platform == RuntimePlatform.IPhonePlayer) {

			// Random-mode scores go to a separate leaderboard ID, so the two game modes never
			// share a board.
			if (PlayerPrefsX.GetBool("GameModeIsRandom") == false)
				Social.ReportScore (ScoreUI.SUI.GetScoreDuringLevel(), "HighScore", result => {
					if (result)
						DidAchievementUnlock(true);
					else
						DidAchievementUnlock(false);
			});

			else
				Social.ReportScore (ScoreUI.SUI.GetScoreDuringLevel(), "HighScoreRandom", result => {
					if (result)
						DidAchievementUnlock(true);
					else
						DidAchievementUnlock(false);
				});
		}

		
	}

	void DidAchievementUnlock (bool isTrue) {
		
		if (isTrue) {
			
		} else {
			
		}
	}
	
	public void FallDownWithFullHealthUnlock () {
		
		UnlockAchievement ("FallDownWithFullHealth");
		
	}


}
