using UnityEngine;

/// <summary>
/// Goals read this flag, and a part only scores while it is still connected to the head.
/// </summary>
public class CharacterPart : MonoBehaviour {

	//true until all part disconnected the the head, should only switch to false once
	private bool ConnectedToHead = true;
	
	//Returns whether or not the child is connected to the head
	public bool GetConnectedToHead () {
		return ConnectedToHead;
	}
	
	//Sets whether or not the part is connected to the head
	public void SetConnectedToHead (bool isConnected) {
		ConnectedToHead = isConnected;
	}
}
