// Stand-in for the NGUI kit: TweenAlpha, fades the widget's alpha.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            Color c = widget.color;
            c.a = Mathf.Lerp(from, to, factor);
            widget.color = c;
        }
    }
}
