// Stand-in for the NGUI kit: UIRoot, the top object of the UI.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
