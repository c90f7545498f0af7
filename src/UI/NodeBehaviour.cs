using UnityEngine;

namespace UI
{
	/// <summary>
	/// Base of a row that a list view makes for each of its entries.
	/// </summary>
	public class NodeBehaviour : MonoBehaviour
	{
	}
}
