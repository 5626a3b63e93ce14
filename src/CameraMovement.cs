/*
 * Smoothly follows FollowedObject each frame and eases the tk2dCamera zoom. In normal play the
 * target is clamped to the rectangle between CameraLimitDownLeft and CameraLimitUpRight,
 * horizontally only when side-scrolling limits are on, and zoom eases from the starting 0.85
 * toward 1. After StartEndOfLevelZoom the clamps are dropped, following tightens from 1 s to 0.3
 * s, and zoom eases toward 1.2.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public GameObject FollowedObject;

	private tk2dCamera CamScript;

	public GameObject CameraLimitUpRight;
	public GameObject CameraLimitDownLeft;

	private bool LevelEndingZoomActivated;
	private GameObject LevelEndZoomTarget;

	private bool LimitSideScrolling;

	private float MinZoomFactor = 0.7f;
	private float MaxZoomFactor = 1f;

	private float ZoomDampTime = 0.25f;
	private float ZoomVelocity = 0.05f;
	private float ZoomFactorOnLevelStart = 0.85f;

	public float dampTime = 0.01f;
	private Vector3 velocity = Vector3.zero * 5f;

	private Vector3 CamFollowOffset = new Vector3(0, 0, 0);

	private float LevelEndTargetZoomFactor = 1.2f;

	public CameraMovement () {}

	private void Start () {
	
		SetStartVars ();
	}


	private void Update () {
	
		FollowObjectMovement ();
	}

	public void SetLimitSideScrolling (bool limitIsActivated) {

		LimitSideScrolling = limitIsActivated;

		if (limitIsActivated == false)
			dampTime = 0.5f;
	}

	public void StartEndOfLevelZoom () {

		LevelEndingZoomActivated = true;

		LevelEndZoomTarget = FollowedObject;
	}

	private void FollowObjectMovement () {

		Vector3 positionInViewFairyObject = GetComponent<Camera>().WorldToViewportPoint (FollowedObject.transform.position 
		                                                                                 + CamFollowOffset);

		Vector3 deltaX;
		// The world offset from the screen centre to the followed object is measured at the
		// object's own viewport depth, so moving the camera by it centres the object; z is then
		// dropped to keep the camera's depth.
		deltaX = FollowedObject.transform.position 
			+ CamFollowOffset 
				- GetComponent<Camera>().ViewportToWorldPoint( new Vector3(0.5f, 0.5f, positionInViewFairyObject.z) );


		Vector3 destination = transform.position + new Vector3 (deltaX.x, deltaX.y,0);

		if (LevelEndingZoomActivated) {

			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, 0.3f);

			if (CamScript.ZoomFactor != LevelEndTargetZoomFactor) {
				
				// ZoomVelocity is shared by both zoom branches, so the end zoom starts with the
				// current zoom speed.
				CamScript.ZoomFactor = Mathf.SmoothDamp (CamScript.ZoomFactor, LevelEndTargetZoomFactor, ref ZoomVelocity, ZoomDampTime);
			}
		}

		else {

			if (LimitSideScrolling) {

				if (destination.x > CameraLimitUpRight.transform.position.x) {
					
					destination.x = CameraLimitUpRight.transform.position.x;
				}
				
				else if (destination.x < CameraLimitDownLeft.transform.position.x) {
					
					destination.x = CameraLimitDownLeft.transform.position.x;
					
				}
			}


			// Vertical clamping always applies, and each axis checks only one side, which holds as
			// long as CameraLimitDownLeft lies below and left of CameraLimitUpRight.
			if (destination.y > CameraLimitUpRight.transform.position.y) {
				
				destination.y = CameraLimitUpRight.transform.position.y;
			}
			
			else if (destination.y < CameraLimitDownLeft.transform.position.y) {
				
				destination.y = CameraLimitDownLeft.transform.position.y;
			}


			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, 1f);

			// This also pulls back any zoom that CameraShake adds to the main camera, when this is
			// that camera.
			if (CamScript.ZoomFactor != MaxZoomFactor) {

				CamScript.ZoomFactor = Mathf.SmoothDamp (CamScript.ZoomFactor, MaxZoomFactor, ref ZoomVelocity, ZoomDampTime);
			}

		}
	}


	private void SetStartVars () {
	
		CamScript = GetComponent<tk2dCamera>();

		CamScript.forceResolutionInEditor = false; // for setting in editor

		CamScript.ZoomFactor = ZoomFactorOnLevelStart;

	}

}
