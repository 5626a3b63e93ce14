/*
 * Shows one tutorial tip per scene load: Start displays the tip at the index saved in PlayerPrefs,
 * then SetNextTip saves the following index, wrapping to zero after the last tip.
 */
using UnityEngine;

public class TutorialTexts : MonoBehaviour {
	private int LastIndexUsed;
	public tk2dTextMesh TutorialTipsTextMesh;
	
	int TutTipsIndex;
	
	string[] TutorialTips = new string[]{
		"POPPING WILL PUSH REST OF BOP AWAY FROM THE LIMB.",
		"QUICKLY POPPING BOTH LEGS CAN GET YOU QUITE FAR UP.",
		"GET EXTRA POINTS BY HITTING GREEN OBJECTS BEFORE SCORING.",
		"ONLY PARTS STILL ATTACHED TO BOP'S HEAD CAN SCORE GOALS.",
		"SOME GOALS MIGHT BE ACCESSIBLE FROM MORE THAN ONE DIRECTION.",
		"YOU DON'T ALWAYS HAVE TO POP EVERY LIMB TO GET TO THE GOAL.",
		"SWITCH THE GAMEMODE IN THE SETTINGS MENU.",
		"TOUCH THE SCREEN TO SHAKE THE SIMULATOR AFTER POPPING THE HEAD."
	};
	
	// Use this for initialization
	void Start () {
	
		// With no saved key, the index keeps its default of 0 and the key is created.
		if(PlayerPrefs.HasKey("TutorialTipsIndex"))
		{
			TutTipsIndex = PlayerPrefs.GetInt("TutorialTipsIndex");
		}
		else
		{
			PlayerPrefs.SetInt("TutorialTipsIndex", 0);
		}
	
		GetComponent<tk2dTextMesh>().text = TutorialTips[TutTipsIndex];
		SetNextTip();
			
	}
	
	public void SetNextTip()
	{
		// With eight tips, index 3 saves 4, and index 7 saves 0 while the field itself stays 7.
		if(TutTipsIndex < TutorialTips.Length-1)
		{
			TutTipsIndex++;
			PlayerPrefs.SetInt("TutorialTipsIndex", TutTipsIndex);
		}
		else
		{
			PlayerPrefs.SetInt("TutorialTipsIndex", 0);
		}
	}

	
}
