// Stand-in for the NGUI kit: UIFollowTarget, which keeps a widget over a 3D object; nothing is drawn, so it only keeps its target.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
}
