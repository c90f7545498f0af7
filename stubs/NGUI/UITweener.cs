// Stand-in for the NGUI kit: UITweener, the base of the tweens; runs once from its start to its end over duration, then runs its onFinished events.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mTime;

    public void ResetToBeginning()
    {
        mTime = 0f;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        mTime += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}
