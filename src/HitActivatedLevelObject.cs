/*
 * Colours its sprites from the shared palette and switches them once, for good, to the activated
 * colours. This happens when a Player or Head tagged object hits it, or when ActivateObject is
 * called from elsewhere, such as a linked external object.
 */
using UnityEngine;

public class HitActivatedLevelObject : MonoBehaviour 
{
	public tk2dSprite[] MainSprites;
	public tk2dSprite[] BGSprites;

	private Color MainColor;
	private Color BGColor;
	private Color ActivatedColor;
	private Color ActivatedBGColor;

	private bool IsActivated;


	void Start()
	{
	    MainColor = ColorPalette.CP.GoalObjectMainColor;
		BGColor = ColorPalette.CP.GoalObjectBGColor;
		ActivatedColor = ColorPalette.CP.GoalObjectActiveColor;
		ActivatedBGColor = ColorPalette.CP.GoalObjectActiveBGColor;

		for (int i = 0; i < MainSprites.Length; i++) 
		{
			MainSprites[i].color = MainColor;
		}
		for (int i = 0; i < BGSprites.Length; i++) 
		{
			BGSprites[i].color = BGColor;

		}
	}


	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Player" || coll.gameObject.tag == "Head")
		{
			if (!IsActivated)
			{
				ActivateObject();
			}
		}
	}

	/// <summary>
	/// Repeat calls do nothing, so activation cannot be undone or applied twice.
	/// </summary>
	public void ActivateObject()
	{
		if (!IsActivated)
		{
			for (int i = 0; i < MainSprites.Length; i++) 
			{
				MainSprites[i].color = ActivatedColor;
			}
			for (int i = 0; i < BGSprites.Length; i++) 
			{
				BGSprites[i].color = ActivatedBGColor;
			}

			IsActivated = true;
		}
	}
}
