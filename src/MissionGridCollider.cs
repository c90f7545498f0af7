/*
 * Forwards a tap on this object to the target as OnGridClick.
 */
using UnityEngine;

public class MissionGridCollider : MonoBehaviour 
{
	[SerializeField] private GameObject target = null;

	private void OnTap(TapGesture e)
	{
		target.SendMessage("OnGridClick");
	}
}
