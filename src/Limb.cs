using UnityEngine;

/// <summary>
/// A part of the character that pops off its joint. Character calls these in LimbScripts order,
/// the head last.
/// </summary>
public class Limb : MonoBehaviour {

	//Whether the limb pulses to show that it pops next
	private bool IsLerping;

	//Sprite components of the limb
	private tk2dSprite[] LimbSprites;

	//Force pushing the limb and the body apart when popped
	private float PopForce = 1000f;

	// Use this for initialization
	void Awake () {
		LimbSprites = GetComponentsInChildren<tk2dSprite>();
	}

	// Update is called once per frame
	void Update () {
		if (IsLerping) {
			// Maps the sine into 0..1, as the goal pulses.
			float t = (Mathf.Sin(Time.time*5)+1)/2;
			SetSpriteColors(Color.Lerp(ColorPalette.CP.CharacterMainColor, ColorPalette.CP.CharacterTintColor, t));
		}
	}

	//Starts or stops the pulse; a stopped pulse leaves the main color
	public void SetIsLerping (bool isLerping) {
		IsLerping = isLerping;

		if (!isLerping) {
			SetSpriteColors(ColorPalette.CP.CharacterMainColor);
		}
	}

	//Only the RGB changes; each sprite keeps its own alpha
	void SetSpriteColors (Color newColor) {
		for (int i = 0; i < LimbSprites.Length; i++) {
			LimbSprites[i].color = new Color(newColor.r, newColor.g, newColor.b, LimbSprites[i].color.a);
		}
	}

	/// <summary>
	/// Frees the limb from the body. The parts it takes away can no longer score; when the head
	/// pops, every other part is cut off from it.
	/// </summary>
	public void BlowUpLimb () {

		HingeJoint2D Joint = GetComponent<HingeJoint2D>();

		//Disconnect the limb from the body
		Joint.enabled = false;

		if (tag == "Head") {
			foreach (CharacterPart Part in transform.parent.GetComponentsInChildren<CharacterPart>()) {
				if (Part.gameObject != gameObject) {
					Part.SetConnectedToHead(false);
				}
			}

			GameMaster.GM.SetHeadPopped();
		}
		else {
			foreach (CharacterPart Part in GetComponentsInChildren<CharacterPart>()) {
				Part.SetConnectedToHead(false);
			}
		}

		//Push the limb away from the body and the rest of the body away from the limb
		Vector2 PopDirection = (transform.position - Joint.connectedBody.transform.position).normalized;
		GetComponent<Rigidbody2D>().AddForce(PopDirection * PopForce);
		Joint.connectedBody.AddForce(PopDirection * -PopForce);

		AudioController.AC.PlayPopALimbSound();
		GameMaster.GM.ShakeCamera();
	}
}
