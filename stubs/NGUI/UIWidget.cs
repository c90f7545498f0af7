// Stand-in for the NGUI kit: UIWidget, the base of the things drawn on a panel.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    // An edge's anchor: a point of the target's edge (relative, 0 to 1) plus pixels (absolute).
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = (int)absolute;
        }
    }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Anchors every edge to the same edge of the target.
    public void SetAnchor(GameObject go)
    {
        Transform target = go != null ? go.transform : null;
        leftAnchor.target = target;
        leftAnchor.Set(0f, 0f);
        rightAnchor.target = target;
        rightAnchor.Set(1f, 0f);
        bottomAnchor.target = target;
        bottomAnchor.Set(0f, 0f);
        topAnchor.target = target;
        topAnchor.Set(1f, 0f);
    }

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Bottom-left, top-left, top-right, bottom-right, around the widget's centre.
    public Vector3[] worldCorners
    {
        get { return Corners(transform, width, height); }
    }

    internal static Vector3[] Corners(Transform t, float width, float height)
    {
        float x = width * 0.5f;
        float y = height * 0.5f;
        return new Vector3[]
        {
            t.TransformPoint(new Vector3(-x, -y, 0f)),
            t.TransformPoint(new Vector3(-x, y, 0f)),
            t.TransformPoint(new Vector3(x, y, 0f)),
            t.TransformPoint(new Vector3(x, -y, 0f)),
        };
    }
}
