// Stand-in for the NGUI kit: TweenPosition, moves the object from one position to another.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin(go, duration, pos, false);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        // NGUI's Begin applies pos at once and disables the tween when duration is zero or less;
        // this method has no such check.
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween.worldSpace = worldSpace;
        tween.from = worldSpace ? go.transform.position : go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.ResetToBeginning();
        tween.enabled = true;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        Vector3 value = from + (to - from) * factor;
        if (worldSpace)
        {
            transform.position = value;
        }
        else
        {
            transform.localPosition = value;
        }
    }
}
