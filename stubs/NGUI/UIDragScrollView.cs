// Stand-in for the NGUI kit: UIDragScrollView, which lets a drag on its object move a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
