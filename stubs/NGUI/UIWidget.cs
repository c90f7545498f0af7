// Stand-in for the NGUI kit: UIWidget, the base of the things drawn on a panel.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    // Bottom-left, top-left, top-right, bottom-right, around the widget's centre.
    public Vector3[] worldCorners
    {
        get
        {
            float x = width * 0.5f;
            float y = height * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(-x, -y, 0f)),
                t.TransformPoint(new Vector3(-x, y, 0f)),
                t.TransformPoint(new Vector3(x, y, 0f)),
                t.TransformPoint(new Vector3(x, -y, 0f)),
            };
        }
    }
}
