// Stand-in for the NGUI kit: UIPopupList, a drop-down list of text items keeping the chosen one.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();

    public string value;
}
