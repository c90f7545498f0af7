// Stand-in for the NGUI kit: UIInput, a text field keeping what was typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
