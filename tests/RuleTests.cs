/*
 * Drives a Session, a fresh GameHost per test, with text commands and checks the results through
 * PlayerPrefs keys, GameMaster.GM and ScoreUI.SUI. Settings go into PlayerPrefs after the Session
 * is built and before "play", where the settings menu would have written them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases together.
public class RuleTests
{
	[Fact]
	public void SetOrderKeepsItsQuotasCarriesAcrossRoundsAndIsPlayedToItsLastLevel()
	{
		Session s = new Session(firstLaunch: false);
		s.Do("play");
		Level[] levels = Session.AllLevels;
		int[] order = PlayerPrefsX.GetIntArray("LevelIndexArray");
		// Twelve saved indices sorted by difficulty, filling the quotas one 0, two 1s, three each
		// of 2, 3 and 4.
		Assert.Equal(new[] { 0, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4 }, order.Select(i => levels[i].Difficulty));
		Assert.Equal(12, order.Distinct().Count());
		Assert.Same(levels[order[0]], GameMaster.GM.GetCurrentLevelScript());

		s.Do("click StartLevel", "enter Goal Head", "wait 3");
		// Finishing a round leaves the saved order untouched and moves on to its next entry.
		Assert.Equal(order, PlayerPrefsX.GetIntArray("LevelIndexArray"));
		Assert.Same(Session.AllLevels[order[1]], GameMaster.GM.GetCurrentLevelScript());

		// Rounds 11 and 12 play the saved order's last two levels; round 13 resumes at its first medium one.
		s.Do("click GoToMainMenu");
		// Writing the counters directly skips ahead, so the next "play" loads order[10].
		PlayerPrefs.SetInt("LevelsPlayedDuringSet", 11);
		PlayerPrefs.SetInt("LevelsPlayedIndex", 10);
		s.Do("play");
		Assert.Same(Session.AllLevels[order[10]], GameMaster.GM.GetCurrentLevelScript());
		// The name shown after a round numbers the next one, so finishing round 11 shows "12. ".
		Assert.Contains("LevelName \"12. ", s.Do("click StartLevel", "enter Goal Head", "wait 3"));
		Assert.Same(Session.AllLevels[order[11]], GameMaster.GM.GetCurrentLevelScript());
		Assert.Contains("LevelName \"13. ", s.Do("click StartLevel", "enter Goal Head", "wait 3"));
		// After index 11 the index wraps to 3, past the 1 + 2 entries of difficulties 0 and 1.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsPlayedIndex"));
		Assert.Same(Session.AllLevels[order[3]], GameMaster.GM.GetCurrentLevelScript());
		Assert.Equal(2, GameMaster.GM.GetCurrentLevelScript().Difficulty);

		s = new Session(firstLaunch: false);
		// In random mode the order is checked only as a permutation of 0 to 11.
		PlayerPrefsX.SetBool("GameModeIsRandom", true);
		s.Do("play");
		order = PlayerPrefsX.GetIntArray("LevelIndexArray");
		Assert.Equal(Enumerable.Range(0, 12), order.OrderBy(i => i));
		Assert.Same(Session.AllLevels[order[0]], GameMaster.GM.GetCurrentLevelScript());
	}

	[Fact]
	public void TutorialShowsOnFirstLaunchOrWhenAlwaysOnAndOnlyInTheSetsFirstRound()
	{
		// The default firstLaunch leaves TutorialActive unset, so the first "play" opens the
		// tutorial and the second does not.
		Session s = new Session();
		Assert.Contains("tutorial page 1", s.Do("play"));
		Assert.DoesNotContain("tutorial", s.Do("click GoToMainMenu", "play"));
		s.Do("click SwitchTutorialAlwaysOnOff");
		Assert.Contains("tutorial page 1", s.Do("click GoToMainMenu", "play"));
		// Even with always-on set, the tutorial stays out of the set's second round.
		Assert.DoesNotContain("tutorial", s.Do("click StartLevel", "enter Goal Head", "wait 3"));
	}

	[Fact]
	public void ReplayButtonsHideInTheFirstRoundThenFollowRecording()
	{
		Session s = new Session(firstLaunch: false);
		Assert.DoesNotContain("replay button", s.Do("play"));
		s.Do("click StartLevel");
		// The replay button stays hidden in the first round.
		Assert.False(GameMaster.GM.ReplayButtonLevelEnding.activeSelf);

		// RecordingEnabled is set after StartLevel and still shows the button at this round's end.
		PlayerPrefsX.SetBool("RecordingEnabled", true);
		s.Do("enter Goal Head", "wait 3");
		Assert.Contains("replay button", s.Screen);
		Assert.True(GameMaster.GM.ReplayButtonLevelEnding.activeSelf);

		PlayerPrefsX.SetBool("RecordingEnabled", false);
		s.Do("click StartLevel", "enter Goal Head", "wait 3");
		Assert.DoesNotContain("replay button", s.Screen);
		Assert.False(GameMaster.GM.ReplayButtonLevelEnding.activeSelf);
	}

	[Fact]
	public void HighScoreOnlyWhenBeatenAndSetScoreCarriedOnAPassZeroedOnAFail()
	{
		Session s = new Session(firstLaunch: false);
		PlayerPrefs.SetInt("HighestScore", 1);
		// One goal ties HighestScore 1 and does not beat it, so SkipRound shows no new high score
		// and zeroes ScoreInSet.
		s.Do("play", "click StartLevel", "enter Goal Head", "wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("ScoreInSet"));
		Assert.DoesNotContain("new high score", s.Do("click SkipRound"));
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreInSet"));

		// One point per round, carried across a pass, gives 2, which beats 1.
		s.Do("click RestartLevel", "click StartLevel", "enter Goal Head", "wait 3", "click StartLevel", "hit Extra1 Head");
		string screen = s.Do("click SkipRound");
		Assert.Contains("new high score", screen);
		Assert.Contains("LevelEndingScore \"2\"", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("HighestScore"));
	}

	[Fact]
	public void AdTimerCarriesTheTimePlayedOnceBelow180Seconds()
	{
		Session s = new Session(firstLaunch: false);
		PlayerPrefs.SetFloat("TimeAfterLatestAd", 100f);
		s.Do("play", "click StartLevel", "wait 5", "click SkipRound");
		Assert.DoesNotContain("ad was shown", s.Do("click RestartLevel"));
		// 100 + 5 waited = 105, below 180, so no ad is shown and the sum is stored; the upper
		// bound leaves room for frame overshoot.
		Assert.InRange(PlayerPrefs.GetFloat("TimeAfterLatestAd"), 105f, 105.1f);
	}

	[Fact]
	public void GoalsScoreOnceAndOnlyForTheHeadOrAPartStillOnIt()
	{
		Session s = new Session(firstLaunch: false).Started();
		// After key W, LegLeft neither entering Goal nor hitting Extra1 scores.
		s.Do("key W", "enter Goal LegLeft", "hit Extra1 LegLeft");
		Assert.Equal(0, ScoreUI.SUI.GetScoreDuringLevel());
		// Extra1 scores once even though ArmLeft and Head both hit it.
		s.Do("hit Extra1 ArmLeft", "hit Extra1 Head");
		Assert.Equal(1, ScoreUI.SUI.GetScoreDuringLevel());

		// After four more key W presses, neither Torso entering Goal nor Torso hitting Extra2
		// scores.
		s.Do("key W", "key W", "key W", "key W", "enter Goal Torso", "hit Extra2 Torso");
		Assert.Equal(1, ScoreUI.SUI.GetScoreDuringLevel());
		// Head entering Goal twice adds one point, taking 1 to 2.
		s.Do("enter Goal Head", "enter Goal Head");
		Assert.Equal(2, ScoreUI.SUI.GetScoreDuringLevel());
	}

	[Fact]
	public void PopsWaitForTheStartTheUnlockAndNoPauseAndPauseWaitsForTheStartAndNotTheEndMenu()
	{
		Session s = new Session(firstLaunch: false);
		// A key W straight after StartLevel does not disable the joint.
		s.Do("play", "click StartLevel", "key W");
		HingeJoint2D joint = Session.Get<HingeJoint2D>("LegLeft");
		Assert.True(joint.enabled);
		// After the 0.35 s wait, pausing still blocks key W.
		s.Do("wait 0.35", "click PauseGame", "key W");
		Assert.True(joint.enabled);
		s.Do("click PauseGame", "key W");
		Assert.False(joint.enabled);
		// Once SkipRound has opened the end menu, PauseGame does not show the pause menu.
		Assert.DoesNotContain("pause menu", s.Do("click SkipRound", "click PauseGame"));

		s = new Session(firstLaunch: false);
		// Before StartLevel, key W does not disable the joint and PauseGame shows no pause menu.
		s.Do("play", "wait 0.4", "key W", "click PauseGame");
		Assert.DoesNotContain("pause menu", s.Screen);
		Assert.True(Session.Get<HingeJoint2D>("LegLeft").enabled);
	}
}
