using UnityEngine;

/// <summary>
/// A cell of the leader icon list, holding the partner it stands for.
/// </summary>
public class HeroIcon_ListCell : MonoBehaviour
{
	public long heroID;
}
