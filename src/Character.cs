using UnityEngine;

/// <summary>
/// Pops the limbs in LimbScripts in array order. Only the limb at index LimbsPopped lerps at any
/// one time, so LimbScripts needs at least one entry before Start.
/// </summary>
public class Character : MonoBehaviour {

	//Keeps track of limbs that have been popped
	private int LimbsPopped;
	
	//Array containing the limbs to pop off in the order popped
	public Limb[] LimbScripts;

	//Array of all the child game objects sprite components
	private tk2dSprite[] AllChildSprites;

	//Color of the character; cached for level bouncers
	private Color MainColor;

	//Color of the character when changing color at game end
	private Color TintColor;

	//Color of all the BG sprites outlining the main sprites
	private Color BGColor;

	//Background sprites to be changed when character appears
	public tk2dSprite[] BGSprites;

	// Use this for initialization
	void Start () {

		//Grab colors before looping through children
		MainColor = ColorPalette.CP.CharacterMainColor; BGColor = ColorPalette.CP.CharacterBGColor; TintColor = ColorPalette.CP.CharacterTintColor;
		
		//Set the main color for all child sprites
		foreach (Transform child in this.gameObject.GetComponentsInChildren<Transform>()) {
			
			//grab sprite component for the color check
			tk2dSprite ChildSpriteComp = child.GetComponent<tk2dSprite>();
			if (ChildSpriteComp) {
				// Only the RGB is replaced and each sprite keeps its own alpha, so parts that were
				// transparent stay transparent.
				ChildSpriteComp.color = new Color (MainColor.r, MainColor.g, MainColor.b, ChildSpriteComp.color.a);
			}
		}
		
		//Set the color for each of the background sprites
		for (int i = 0; i < BGSprites.Length; i++) {
			BGSprites[i].color = BGColor;
		}
		
		//Start Lerping the first limb
		LimbScripts [LimbsPopped].SetIsLerping (true);
	}
	
	// Update is called once per frame
	void Update () {
		// While controls are locked or paused, no input is read. Both the key path and the touch
		// path also need the level to have started.
		if (GameMaster.GM.GetControlsUnlocked() && !GameMaster.GM.GetPaused()) { 
			//Touch controls blow up next limb
			TouchControls ();
			
			//Key Down to blow up next limb
		    if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) ) {
				if (GameMaster.GM.GetLevelStarted()) {
					// When every limb is popped, a press bounces the level bouncers and scatters
					// all limbs instead. This happens only while Time.timeScale is at least 1, and
					// the camera shakes once per limb.
					PopNextLimb();
				}
			}
		}
	}
	
	/// <summary>
	/// Only touches in the Began phase count, so holding a finger pops one limb. Taps in the top
	/// sixth of the screen are skipped; the limit uses integer maths, e.g. 1200 * 5 / 6 = 1000 px.
	/// </summary>
	void TouchControls () {
		
		//Loop through touches on screen
		foreach (Touch Tap in Input.touches) {
			
			//Touch has began
			if (Tap.phase == TouchPhase.Began) {
				
				//Touch is not near the pause button, checks to make sure it is lower than 5/6 of the screen height
				if (Tap.position.y < (Screen.height * 5 / 6) && GameMaster.GM.GetLevelStarted()) {
					
					//Pop the next limb
					PopNextLimb();
				}
			}
		}
	}
	
	//Blows off the next limb if there are any and starts the lerp on the next limb
	public void PopNextLimb () {
		
		//popping a limb
		if (LimbsPopped < LimbScripts.Length) {
			
			//Stop the lerping on the current limb
			LimbScripts [LimbsPopped].SetIsLerping (false);
			
			//Explodes and disconnects the current limb
			LimbScripts[LimbsPopped].BlowUpLimb ();
			
			//Add to the limbs popped counter
			LimbsPopped++;
			
			//start lerping on next limb
			if (LimbsPopped < LimbScripts.Length) {
				
				//Set the lerping on the next limb
				LimbScripts [LimbsPopped].SetIsLerping (true);
			}
		}
		
		//Time is running still, no limb popping
		else if (Time.timeScale >= 1.0f) {

			//Bounce all level bouncers
			GameMaster.GM.BounceAllLevelBouncers ();

			//Explode off all limbs in random directions if there are no more limbs to pop. 
			for (int i= 0; i < LimbScripts.Length; i++) {

				//Apply a force to rigidbody in a random direction
				(LimbScripts[i].gameObject.GetComponent<Rigidbody2D>()).AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * 300f);

				//shake camera
				GameMaster.GM.ShakeCamera (0.25f);
				
			}
		}
	}
}
