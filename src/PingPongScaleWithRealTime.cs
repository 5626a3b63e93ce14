using UnityEngine;

/// <summary>
/// Swings the scale up and back from the scale it started with. Counts real time, so it keeps
/// moving while Time.timeScale is 0 on the end menu.
/// </summary>
public class PingPongScaleWithRealTime : MonoBehaviour {

	private Vector3 OriginalScale;
	private float RealTimeAtStart;

	private float ScaleChangeAmount = 0.1f;
	private float ScaleChangeSpeed = 0.2f;

	// Use this for initialization
	void Start () {
		OriginalScale = transform.localScale;
		RealTimeAtStart = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () {
		float t = Mathf.PingPong((Time.realtimeSinceStartup - RealTimeAtStart) * ScaleChangeSpeed, ScaleChangeAmount);
		transform.localScale = OriginalScale * (1f + t);
	}
}
