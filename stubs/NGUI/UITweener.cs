// Stand-in for the NGUI kit: UITweener, the base of the tweens; runs once from its start to its end over duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mTime;

    public void ResetToBeginning()
    {
        mTime = 0f;
        OnUpdate(0f);
    }

    void Update()
    {
        mTime += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void OnUpdate(float factor);
}
