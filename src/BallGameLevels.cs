/*
 * Colours the assigned wall sprites once in Start: MainSprites take the palette's main wall colour
 * and BGSprites its background wall colour, so ColorPalette.CP must be set before this Start runs.
 */
using UnityEngine;

public class BallGameLevels : MonoBehaviour {
	
	public tk2dSprite[] MainSprites;
	public tk2dSprite[] BGSprites;

	private Color MainColor;
	private Color BGColor;

	public BallGameLevels () {}
	
	void Start () {

		MainColor = ColorPalette.CP.WallsMainColor;
		BGColor = ColorPalette.CP.WallsBGColor;

		for (int i=0; i<MainSprites.Length; i++) {

			MainSprites[i].color = MainColor;
		}

		for (int i=0; i<BGSprites.Length; i++) {
			
			BGSprites[i].color = BGColor;
		}

	}
	
}
