// Stand-in for the NGUI kit: NGUIMath, sizes of widgets in the world.
using UnityEngine;

public static class NGUIMath
{
    // The point the world camera sees at worldPos, placed at the same spot of the UI camera's view, local to relativeTo.
    public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
    {
        Vector3 viewport = worldCam.WorldToViewportPoint(worldPos);
        Vector3 uiPos = uiCam.ViewportToWorldPoint(viewport);
        return relativeTo.InverseTransformPoint(uiPos);
    }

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
