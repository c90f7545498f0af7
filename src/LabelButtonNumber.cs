/*
 * Holds one integer set per label button.
 */
using UnityEngine;

public class LabelButtonNumber : MonoBehaviour {
    public int Number;
}
