// Stand-in for the NGUI kit: UIInput, a text field keeping what was typed; its change events fire when
// the text is set to another value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue != value)
            {
                mValue = value;
                EventDelegate.Execute(onChange);
            }
        }
    }

    public int characterLimit;
}
