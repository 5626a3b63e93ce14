/*
 * Shows the set-relative level number and the current level's name.
 */
using UnityEngine;

public class LevelName : MonoBehaviour {

	void Start () 
	{
		GetComponent<tk2dTextMesh>().text = GameMaster.GM.GetLevelNumber() + ". " + GameMaster.GM.GetCurrentLevelScript().LevelName;
	}

	
}
