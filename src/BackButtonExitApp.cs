/*
 * Quits the app while Escape, which is also Android's back button, is held on mobile.
 */
using UnityEngine;

public class BackButtonExitApp : MonoBehaviour {

	public BackButtonExitApp () {}

	void Update () {
	
		if (Input.GetKey(KeyCode.Escape) && Application.isMobilePlatform) {
			
			Application.Quit ();
		}
	}

}
