using UnityEngine;

/// <summary>
/// A single palette reached through CP. Other scripts read it in their Start, so it has to exist in
/// the scene and wake before them.
/// </summary>
public class ColorPalette : MonoBehaviour {
	//singleton class
	public static ColorPalette CP;
	
	//Colors of the character object parts
	public Color CharacterMainColor;
	public Color CharacterBGColor;

	//Color to turn sprites on the character when not popped and its greyed out 
	public Color CharacterTintColor;
	
	//Colors of the opposing team
	public Color OpposingTeamMainColor;
	public Color OpposingTeamBGColor;
	
	//Colors of the wall objects
	public Color WallsMainColor;
	public Color WallsBGColor;
	
	//Colors of goal objetcs
	public Color GoalObjectMainColor;
	public Color GoalObjectBGColor;

	//tint color for goal objects
	public Color GoalObjectTintColor;
	
	//Colors of goal objects when activated
	public Color GoalObjectActiveColor;
	public Color GoalObjectActiveBGColor;
	
	//Color of the goal objects when the player has activated all of them and the same color the character parts will turn
	public Color GoalObjectActivatedTintColor;
	
	//Colors of each level's BG
	public Color BGLevel1;
	public Color BGLevel2;
	public Color BGLevel3;
	
	void Awake () {
		
		//make sure the singleton is valid
		if (CP != null) {
			Destroy (this);
		}
		else {
			// Only the first instance to wake is stored in CP.
			CP = this;
		}
	}
}
