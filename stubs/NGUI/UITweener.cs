// Stand-in for the NGUI kit: UITweener, the base of the tweens; runs from its start to its end over duration, or back, then runs its onFinished events.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mTime;
    float mDirection = 1f;

    public void ResetToBeginning()
    {
        mTime = mDirection > 0f ? 0f : duration;
        OnUpdate(mDirection > 0f ? 0f : 1f);
    }

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1f;
        enabled = true;
    }

    void Update()
    {
        mTime = Mathf.Clamp(mTime + mDirection * Time.deltaTime, 0f, duration);
        float factor = duration > 0f ? mTime / duration : (mDirection > 0f ? 1f : 0f);
        OnUpdate(factor);
        if (mDirection > 0f ? factor >= 1f : factor <= 0f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}
