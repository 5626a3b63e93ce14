/*
 * Gives an object a brief pop: StartScaleEffect enlarges its scale at once, then Update shrinks it
 * every frame until its y scale falls back to the scale recorded in Start. After that it can turn
 * on a PingPongScaleWithRealTime component on the same object.
 */
using UnityEngine;

public class ScaleUpEffect : MonoBehaviour {

	private Vector3 OriginalScale;
	public float ScaleChangeAmount = 1.1f;
	public float ScaleChangeSpeed = 0.99f;

	private bool ScaleEffectActive;
	private bool ScaleDirectionChanged;
	public bool UseOnlyYAxis;

	private bool PingPongAfterThisEffect;
	// Use this for initialization
	void Start () {
		OriginalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (ScaleEffectActive)
			ScaleEffect();
	}
	
	public void StartScaleEffect()
	{
		ScaleEffectActive = true;
		if (UseOnlyYAxis)
		
			transform.localScale = new Vector3( (transform.localScale.x), 
			                                   (transform.localScale.y * ScaleChangeAmount), 
			                                    transform.localScale.z);
		else
			transform.localScale *= ScaleChangeAmount;
	}

	public void ActivateRelatedPingPongRealTimeAfterScaleEffect()
	{
		PingPongAfterThisEffect = true;
	}

	void ScaleEffect()
	{
		// Only the y component decides when the shrink ends. With the defaults 1.1 and 0.99 this
		// takes about ten frames, since 1.1 × 0.99^10 ≈ 0.994. The rate is per frame, not per
		// second, and the shrink ends only if ScaleChangeSpeed is below 1.
		if (transform.localScale.y > OriginalScale.y)
		{
			if (UseOnlyYAxis)
				transform.localScale = new Vector3( (transform.localScale.x), 
				                                   (transform.localScale.y * ScaleChangeSpeed), 
				                                   transform.localScale.z);
			
			else
				transform.localScale *= ScaleChangeSpeed;
		}
		
		else
		{
			// Snapping to OriginalScale removes the small undershoot left by the last
			// multiplication.
			transform.localScale = OriginalScale;
			ScaleEffectActive = false;
			if (PingPongAfterThisEffect)
			if (GetComponent<PingPongScaleWithRealTime>())
				GetComponent<PingPongScaleWithRealTime>().enabled=true;
		}
	}
}
