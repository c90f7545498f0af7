// Stand-in for the NGUI kit: UIPanel, the clipped area that widgets are drawn in.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

    public float width
    {
        get { return Screen.width; }
    }

    // Bottom-left, top-left, top-right, bottom-right of the screen area the panel draws in, around its centre.
    public Vector3[] worldCorners
    {
        get { return UIWidget.Corners(transform, Screen.width, Screen.height); }
    }
}
