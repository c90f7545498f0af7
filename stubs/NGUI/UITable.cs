// Stand-in for the NGUI kit: UITable, stacks its active children one under another.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public Vector2 padding = Vector2.zero;

    // Each child goes under the one before, by the height of the widgets it holds.
    public virtual void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
            Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(t);
            y -= bounds.max.y - bounds.min.y;
        }
    }
}
