/*
 * Shows short floating bonus texts from a fixed pool of text meshes, reached through
 * BonusMessageHandler.BMH. SendNewMessage starts a coroutine that places a pooled mesh at the
 * given position and shows the message in ScoreColor. For 0.6 s the coroutine moves the mesh
 * upward and enlarges it, then hides it.
 */
using UnityEngine;
using System.Collections;

public class BonusMessageHandler : MonoBehaviour {

	// For referance from other objects
	public static BonusMessageHandler BMH;

	public Color ScoreColor;
	public Color MultiplierColor;

	public tk2dTextMesh[] BonusTextMeshes;
	
	private int NextTextMeshIndex;

	private Vector3 OriginalScale;

	private float SecondsBeforeDisappear = 0.6f;

	private Vector3 TextMoveSpeed = new Vector3 (0, 3, 0);
	private Vector3 TextScaleSpeed = new Vector3 (0.3f, 0.3f, 0);

	public BonusMessageHandler () {}

	void Awake () {

		if (BMH != null)
			Destroy(this);
		else
			BMH = this;

		for (int i=0; i<BonusTextMeshes.Length; i++) {

			BonusTextMeshes[i].gameObject.SetActive( false );
		}

		// Needs at least one mesh, since the first mesh's scale becomes the start scale for every
		// message.
		OriginalScale = BonusTextMeshes[0].transform.localScale;
	}
	

	IEnumerator DisplayTextMesh(string msg, int thisTextMeshIndex, Vector3 position) {
		
		float StartTime = Time.time;
		
		BonusTextMeshes[thisTextMeshIndex].gameObject.SetActive(true);

		BonusTextMeshes[thisTextMeshIndex].color = ScoreColor;

		BonusTextMeshes[thisTextMeshIndex].transform.localScale = OriginalScale;

		BonusTextMeshes[thisTextMeshIndex].transform.rotation = Quaternion.identity;
		
		BonusTextMeshes[thisTextMeshIndex].transform.position = position + new Vector3 (0, 0, 0);
		
		BonusTextMeshes[thisTextMeshIndex].text = msg;

		// At 3 units per second upward and 0.3 per second growth, a message rises about 1.8 units
		// and grows about 0.18 in scale over its 0.6 s.
		while (Time.time < StartTime + SecondsBeforeDisappear)
		{	
			BonusTextMeshes[thisTextMeshIndex].transform.position += TextMoveSpeed * Time.deltaTime;
			BonusTextMeshes[thisTextMeshIndex].transform.localScale += TextScaleSpeed * Time.deltaTime;

			yield return null;
		}
		
		
		BonusTextMeshes[thisTextMeshIndex].gameObject.SetActive(false);
	}



	public void SendNewMessage (string msg, Vector3 position) {
	
		StartCoroutine( DisplayTextMesh (msg, NextTextMeshIndex, position) );

		// Two advances step the index by two, wrapping to 0 after the last mesh: with three meshes
		// messages use 0, 2, 1, 0, and with four they alternate 0 and 2.
		SetNextTextMeshIndex ();
		SetNextTextMeshIndex ();
	}


	private void SetNextTextMeshIndex () {
		
		if (NextTextMeshIndex >= BonusTextMeshes.Length - 1)
			NextTextMeshIndex = 0;
		
		else
			NextTextMeshIndex++;
	}

}
