using UnityEngine;

//A generic script attached to the goal object
//Has the parent object destroyed if it ever hits ground 
public class DestroyIfHitsGround : MonoBehaviour {

	//destroy if hits ground
	void OnCollisionEnter2D (Collision2D coll) {
		// On contact with anything tagged Ground, this destroys the object the script is on.
		if (coll.gameObject.tag == "Ground") {
			Destroy(gameObject);
		}
	}
}
