// Stand-in for the NGUI kit: UIToggle, a check box; a change runs its onChange events. It starts as
// startsActive says.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool startsActive;

    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (value != mValue)
            {
                mValue = value;
                EventDelegate.Execute(onChange);
            }
        }
    }

    void Start()
    {
        mValue = startsActive;
    }
}
