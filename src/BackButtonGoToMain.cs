/*
 * Loads the "mainmenu" scene while Escape or the back button is held on a mobile platform.
 */
using UnityEngine;

public class BackButtonGoToMain : MonoBehaviour {

	public BackButtonGoToMain () {}

	void Update () {
	
		if (Input.GetKey(KeyCode.Escape) && Application.isMobilePlatform) {

			Application.LoadLevel ("mainmenu");
		}
	}

}
