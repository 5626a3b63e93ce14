/*
 * Pushes the head, and body parts still connected to the head, away from this object on contact
 * and plays the bouncer sound; BounceOnCommand separately gives the object a short scale pulse.
 */
using UnityEngine;
using System.Collections;

public class Bouncer : MonoBehaviour {

	private float BounceForce = 3000f;

	private Vector2 BounceDirection;

	private float BounceScaleMultiplier = 1.3f;
	private Vector3 OriginalScale;

	public Bouncer () {}

	void Start () {
	
		OriginalScale = transform.localScale;
	}

	void OnCollisionEnter2D (Collision2D coll) {

		if (coll.gameObject.tag == "Head") {

			// The push points from this object's centre to the other body's centre with a fixed
			// force of 3000, whatever the impact speed.
			BounceDirection = (coll.transform.position - transform.position).normalized;

			coll.rigidbody.AddForce (BounceDirection * BounceForce);

			AudioController.AC.PlayHitBouncerSound ();
		}


		else if (coll.gameObject.tag == "Player" 
		 && coll.gameObject.GetComponent<CharacterPart>() != null
		 && coll.gameObject.GetComponent<CharacterPart>().GetConnectedToHead() ) {

			BounceDirection = (coll.transform.position - transform.position).normalized;
			
			coll.rigidbody.AddForce (BounceDirection * BounceForce);

			AudioController.AC.PlayHitBouncerSound ();
		}
	}

	public void BounceOnCommand () {

		StartCoroutine ("BounceTimer");

	}

	public IEnumerator BounceTimer () {

		if (transform.localScale != OriginalScale) {

			transform.localScale = OriginalScale;
		}

		float StartTime = Time.time;

		// The first pass runs in the starting frame, so at 60 fps about three passes each add
		// roughly 3 % of the original scale, well below the 1.3 cap, before the scale snaps back.
		while (Time.time < StartTime + 0.035f )	{

			if (transform.localScale.x < OriginalScale.x * BounceScaleMultiplier) {
			
				transform.localScale += OriginalScale * 2f * Time.deltaTime;
			}

			yield return null;
		}

		transform.localScale = OriginalScale;
	}

}
