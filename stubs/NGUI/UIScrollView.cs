// Stand-in for the NGUI kit: UIScrollView, moves its panel's content; here nothing drags or springs it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
                if (mPanel == null)
                {
                    mPanel = gameObject.AddComponent<UIPanel>();
                }
            }
            return mPanel;
        }
    }

    // The content moves against the clip offset, so clearing the offset brings it back to the start.
    public void ResetPosition()
    {
        Vector2 offset = panel.clipOffset;
        transform.localPosition += new Vector3(offset.x, offset.y, 0f);
        panel.clipOffset = Vector2.zero;
    }

    public void DisableSpring()
    {
    }

    // Moves the content by a distance in the world, the clip offset following it.
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 from = transform.position;
        transform.position = from + absolute;
        Vector3 relative = transform.localPosition - (transform.parent == null ? from : transform.parent.InverseTransformPoint(from));
        panel.clipOffset -= new Vector2(relative.x, relative.y);
    }
}
