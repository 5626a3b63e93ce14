using UnityEngine;

//Disables the game object it is attached to when running on Android
public class DisableIfAndroid : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		//disable object if the platform is set to android
		if(Application.platform == RuntimePlatform.Android) {
			// Because it is deactivated in Awake, the object's other components never reach Start
			// or Update on Android.
			gameObject.SetActive (false);
		}
	}
}
