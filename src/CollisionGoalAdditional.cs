using UnityEngine;

/// <summary>
/// A goal that activates once, on the first hit from the head or from a part still connected to the
/// head. While IsActivated is true, later collisions do nothing.
/// </summary>
public class CollisionGoalAdditional : MonoBehaviour {
	
	//Color of the circle
	private Color MainColor = new Color (0f,0.95f, 0.04f);
	
	//Color of background, slightly out of bounds sprite, i.e. the green outline
	private Color BGColor = new Color(0.02f, 0.4f, 0.025f);
	
	//Color to change to when the goal is activated
	private Color ActivatedColor;
	private Color ActivatedBGColor;
	
	//Whether or not the object has been activated
	private bool IsActivated = false;
	
	//Sprites used for the main color on the goal object
	public tk2dSprite[] MainSprites;
	
	//sprites used for the BG-Color on the goal Object
	public tk2dSprite[] BGSprites;
	
	//During collision applies Force to the head object in the direction from this object ot the collided object (head)
	private float BounceForce = 3000f;
	private Vector2 BounceDirection;

	//Which additional goal does this envolve
	public int AdditionalGoalNumber = 1;

	
	// Use this for initialization
	void Start () {
		
		//Grab level colors
		MainColor = ColorPalette.CP.GoalObjectMainColor;
		// These palette values replace the field initialisers, so the initial colours only hold
		// until Start runs.
		BGColor = ColorPalette.CP.GoalObjectBGColor;
		
		//Grab the non-level colors
		ActivatedColor = ColorPalette.CP.GoalObjectActiveColor;
		ActivatedBGColor = ColorPalette.CP.GoalObjectActiveBGColor;
		
		//adjust colors and sorting orders of the main sprites
		for (int i = 0; i < MainSprites.Length; i++) {
			MainSprites[i].color = MainColor;
			// Each main sprite's sorting order goes up by one. This runs once per Start, so it
			// does not keep climbing.
			MainSprites[i].SortingOrder++;
		}
		
		//adjust just the colors of the bgSprites
		for (int i = 0; i < BGSprites.Length; i++) {
			BGSprites[i].color = BGColor;
		}
	}


	/// <summary>
	/// The head always scores. Objects tagged Player score only if they have a CharacterPart still
	/// connected to the head, and any other tag is ignored.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll) {

		//A collision with the head
		if (coll.gameObject.tag == "Head" && !IsActivated) {
			
			//Update the color sprites and add to the score
			CollisionDetected ();
			
			//Find the direction from the goal object to the head object
			BounceDirection = (coll.transform.position - transform.position).normalized;
			
			//bounce the head ball off the collsion in the bounceDirection with the BounceForce as its strengt
			coll.rigidbody.AddForce (BounceDirection * BounceForce);
		}
		
		//A collison with a limb
		//collided with a other object besides head
		else if (coll.gameObject.tag == "Player" && !IsActivated) {
			
			//Make sure the limb is still connected
			if (coll.gameObject.GetComponent<CharacterPart>() != null && coll.gameObject.GetComponent<CharacterPart>().GetConnectedToHead()) { 
				
				//Update the color sprites and add to the score
				CollisionDetected ();
				
				//Find the direction from the goal object to the head object
				BounceDirection = (coll.transform.position - transform.position).normalized;
				
				//bounce the head ball off the collsion in the bounceDirection with the BounceForce as its strengt
				coll.rigidbody.AddForce (BounceDirection * BounceForce);
			}
		}
	}
	
	/// <summary>
	/// This does not check IsActivated itself, so calling it directly a second time colours, scores
	/// and shakes again.
	/// </summary>
	public void CollisionDetected () {

		//Change color of sprites
		for (int i = 0; i < MainSprites.Length; i++) {
			MainSprites[i].color = ActivatedColor;
		}

		//Adjust colors of background sprites
		for (int i = 0; i < BGSprites.Length; i++) {
			BGSprites[i].color = ActivatedBGColor;
		}
		
		//Update bool var
		IsActivated = true;
		

		//Play sound
		AudioController.AC.PlayHitThePostSound ();

		//Tell the current level which additional goal was scored
		if (AdditionalGoalNumber == 1) {
			// An AdditionalGoalNumber other than 1 or 2 still colours, scores and shakes, but
			// reports no goal to the level.
			GameMaster.GM.GetCurrentLevelScript ().AdditionalGoalScored1 ();
		}

		else if (AdditionalGoalNumber == 2) {
			GameMaster.GM.GetCurrentLevelScript ().AdditionalGoalScored2 ();
		}
		
		//Add one to the score
		ScoreUI.SUI.AddScore(1);
		
		//Camera shake
		GameMaster.GM.ShakeCamera (1.0f);
	}
}
