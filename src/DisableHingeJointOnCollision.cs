using UnityEngine;

//THIS SCRIPT DISABLES THE HINGE JOINT ON COLLISION OF THIS SCRIPT'S HINGE JOINT'S BODY

public class DisableHingeJointOnCollision : MonoBehaviour {
	
	//Joint to be disabled
	public HingeJoint2D JointToDisable;
	
	void OnCollisionEnter2D (Collision2D coll) {
		// The collision voice plays only on the contact that disables the joint. Later hits leave
		// the joint disabled without a sound.
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Head" ) {
			
			//Disable the hinge joint
			if (JointToDisable != null) {
				
				//The joint isn't already disabled
				if (JointToDisable.enabled ) {
					
					//Play collision voice
					AudioController.AC.PlayCollisionVoice ();
				}
				
				//Disable joint
				JointToDisable.enabled = false;
			}
		}
	}
}
