// Stand-in for the NGUI kit: UIProgressBar, keeps the value it shows, from 0 to 1; a change runs its onChange events.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped != mValue)
            {
                mValue = clamped;
                EventDelegate.Execute(onChange);
            }
        }
    }
}
