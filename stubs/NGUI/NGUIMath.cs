// Stand-in for the NGUI kit: NGUIMath, sizes of widgets in the world.
using UnityEngine;

public static class NGUIMath
{
    // The box around the corners of every widget under the transform; an empty box at its position when there is none.
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(trans.position, Vector3.zero);
        }
        Bounds bounds = new Bounds(widgets[0].worldCorners[0], Vector3.zero);
        foreach (UIWidget widget in widgets)
        {
            foreach (Vector3 corner in widget.worldCorners)
            {
                bounds.Encapsulate(corner);
            }
        }
        return bounds;
    }
}
