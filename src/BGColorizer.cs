/*
 * Tints every tk2dSprite on this object and its children with the palette background colour for
 * BGColorLevel 1 to 3 and sets their sorting order to minus that level, so level 3 draws behind
 * level 1.
 */
using UnityEngine;

public class BGColorizer : MonoBehaviour {

	public int BGColorLevel = 1;

	private Color BGColor;

	void Start () {
	
		if (BGColorLevel == 1) {

			BGColor = ColorPalette.CP.BGLevel1;
		}

		else if (BGColorLevel == 2) {

			BGColor = ColorPalette.CP.BGLevel2;
		}

		else if (BGColorLevel == 3) {

			BGColor = ColorPalette.CP.BGLevel3;
		}

		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>() ) {

			tk2dSprite sprite = child.GetComponent<tk2dSprite>();

			if (sprite) {
				sprite.color = BGColor;
				sprite.SortingOrder = BGColorLevel * -1;
			}
		
		}
	}

}
