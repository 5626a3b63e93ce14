/*
 * Pauses through GameMaster.GM when Escape is held on mobile; the GetPaused check stops repeated
 * calls while the key stays down.
 */
using UnityEngine;

public class BackButtonPauseGame : MonoBehaviour {

	public BackButtonPauseGame () {}

	void Update () {

		if (Input.GetKey(KeyCode.Escape) 
		 && GameMaster.GM.GetPaused () == false
		    && Application.isMobilePlatform) {
			
			GameMaster.GM.PauseGame ();
		}

	}

}
