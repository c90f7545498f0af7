// Stand-in for the NGUI kit: UIButtonColor, the base of buttons, with the states a button can show.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }
}
