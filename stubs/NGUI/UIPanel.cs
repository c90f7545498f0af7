// Stand-in for the NGUI kit: UIPanel, the clipped area that widgets are drawn in.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

    public float width
    {
        get { return Screen.width; }
    }
}
