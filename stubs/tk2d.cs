// Replacement of the 2D Toolkit members the scripts call: sprites and text meshes hold their colour and
// text only, and the camera its zoom; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
	public int SortingOrder;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1f, 1f, 1f);
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
	public bool forceResolutionInEditor;
}

public class tk2dUISoundItem : MonoBehaviour {}
