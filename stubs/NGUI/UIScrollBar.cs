// Stand-in for the NGUI kit: UIScrollBar, a bar whose value (0 to 1) says how far a list is scrolled.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public float value { get; set; }
}
