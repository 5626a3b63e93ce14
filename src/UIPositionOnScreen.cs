/*
 * Keeps an object's x and z and sets its y a world distance from the screen's top or bottom edge;
 * Start applies this once, and SetNewValue reapplies it with a new offset.
 */
using UnityEngine;

public class UIPositionOnScreen : MonoBehaviour {
	
	public bool UseBottom = false;
	
	//if UseBottom is false, the value will be used from the top
	public float PosFromTopOrBottom = 0f;
	
	public Camera CameraToUse;
	
	
	// Use this for initialization
	void Start () {
		
		if(!CameraToUse)
		{
			// With no camera assigned, falls back to the object named UICamera.
			CameraToUse = GameObject.Find("UICamera").GetComponent<Camera>();
		}
		
		if(UseBottom)
		{
			// Screen point (0,0) at depth 10 gives the bottom edge's world y, and the offset is
			// added upward.
			Vector3 Bottom = CameraToUse.ScreenToWorldPoint(new Vector3(0,0,10));
			transform.position = new Vector3(transform.position.x, Bottom.y + PosFromTopOrBottom, transform.position.z);
		}
		else
		{
			Vector3 Top = CameraToUse.ScreenToWorldPoint(new Vector3(0,Screen.height,10));
			transform.position = new Vector3(transform.position.x, Top.y - PosFromTopOrBottom, transform.position.z);
		}
		
	}
	
	
	/// <summary>
	/// Needs CameraToUse, which is set in the inspector or by Start.
	/// </summary>
	public void SetNewValue(float newPos)
	{
		PosFromTopOrBottom = newPos;
		
		if(UseBottom)
		{
			Vector3 Bottom = CameraToUse.ScreenToWorldPoint(new Vector3(0,0,10));
			transform.position = new Vector3(transform.position.x, Bottom.y + PosFromTopOrBottom, transform.position.z);
		}
		else
		{
			Vector3 Top = CameraToUse.ScreenToWorldPoint(new Vector3(0,Screen.height,10));
			transform.position = new Vector3(transform.position.x, Top.y - PosFromTopOrBottom, transform.position.z);
		}
		
	}
	
}
