// Stand-in for the NGUI kit: UIGrid, lays its active children out in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    // Orders the children before they are laid out, when set.
    public System.Comparison<Transform> onCustomSort;

    // Children taken out of the layout; they stay children until they are destroyed or moved.
    List<Transform> mRemoved = new List<Transform>();

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        return list;
    }

    public bool RemoveChild(Transform t)
    {
        if (t == null || t.parent != transform || mRemoved.Contains(t))
        {
            return false;
        }
        mRemoved.Add(t);
        Reposition();
        return true;
    }

    // Makes t the last child and lays the grid out again.
    public void AddChild(Transform t)
    {
        t.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        mRemoved.RemoveAll(t => t == null || t.parent != transform);
        int x = 0;
        int y = 0;
        List<Transform> placed = new List<Transform>();
        List<Transform> children = GetChildList();
        if (onCustomSort != null)
        {
            children.Sort(onCustomSort);
        }
        foreach (Transform t in children)
        {
            if (!t.gameObject.activeSelf || mRemoved.Contains(t))
            {
                continue;
            }
            placed.Add(t);
            float z = t.localPosition.z;
            if (arrangement == Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
            }
            else
            {
                t.localPosition = new Vector3(cellWidth * y, -cellHeight * x, z);
            }
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        // A centred grid has the middle of its cells at its own position.
        if (pivot == UIWidget.Pivot.Center && placed.Count > 0)
        {
            Bounds bounds = new Bounds(placed[0].localPosition, Vector3.zero);
            foreach (Transform t in placed)
            {
                bounds.Encapsulate(t.localPosition);
            }
            Vector3 middle = (bounds.min + bounds.max) * 0.5f;
            foreach (Transform t in placed)
            {
                t.localPosition -= new Vector3(middle.x, middle.y, 0f);
            }
        }
    }
}
