/*
 * Renders this camera after lower-depth cameras without clearing, so it overlays them.
 */
using UnityEngine;

public class UICamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GetComponent<Camera>().depth = 3;
		GetComponent<Camera>().clearFlags = CameraClearFlags.Nothing;
		
		
		
		
	}
	
	
}
