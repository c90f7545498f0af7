/*
 * Returns to the previous view when clicked, through View.Prev.
 */
using UnityEngine;

public class BackController : MonoBehaviour {

	public void OnClick()
    {
		View.Prev();
    }

}
