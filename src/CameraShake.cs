/*
 * Briefly jitters this transform's position and z rotation and bumps the main camera's tk2dCamera
 * zoom; Start registers the script with GameMaster.GM, which must already exist.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	
	private Vector3 originPosition;
	private Quaternion originRotation;
	private float shake_decay;
	private float shake_intensity;
	
	private Vector3 originRotationVector = Vector3.zero;
	
	// Cameras
	
	private tk2dCamera CamScript;
	
	private Transform T;	

	private Vector3 OriginalPos;


	void Start () {

		CamScript = Camera.main.GetComponent<tk2dCamera>();

		T = transform;
		GameMaster.GM.SetCamShakeScript (this);

		OriginalPos = T.position;
	}
	
	
	void  Update () 
	{
		
		if(shake_intensity > 0)
		{
			// Intensity drops by a fixed amount per frame, not per second, so Shake's 0.05 with
			// decay 0.01 lasts about five frames at any frame rate; the position stays within that
			// radius of where the shake began, at the starting depth.
			Vector3 newpos = originPosition + Random.insideUnitSphere * shake_intensity;
			
			T.rotation = Quaternion.AngleAxis(originRotationVector.z + Random.Range(-shake_intensity,shake_intensity) * .2f, Vector3.forward);
			T.position = new Vector3(newpos.x, newpos.y, OriginalPos.z);
			
			shake_intensity -= shake_decay;
		}
		
	}
	
	public void Shake(float shakeMultiplier = 1)
	{
		originPosition = transform.position;
		originRotation = Quaternion.AngleAxis(0, Vector3.forward);
		shake_intensity = 0.05f;
		shake_decay = 0.01f;

		CamScript.ZoomFactor += 0.035f;

	}

	public void CustomShake(float shakeIntensity, float shakeDecay, float zoomAmount) {
	

 		originPosition = transform.position;
		originRotation = Quaternion.AngleAxis(0, Vector3.forward);
		shake_intensity = shakeIntensity;
		shake_decay = shakeDecay;
		
		CamScript.ZoomFactor += zoomAmount;
		
	}

}
