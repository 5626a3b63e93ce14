/*
 * Passes a hit by Player or Head tagged objects on to another object's activation.
 */
using UnityEngine;

public class HitActivatedExternalObject : MonoBehaviour 
{
	
	public HitActivatedLevelObject TargetScript;
	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Head")
		{
			TargetScript.ActivateObject();
		}
	}
}
