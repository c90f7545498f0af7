using UnityEngine;

/// <summary>
/// One row of an item's sources: the system, or the mission, the item comes from.
/// </summary>
public class SingleItemSource : MonoBehaviour
{
	[SerializeField]
	private UILabel sourceName;

	public void SetContent(ItemSourceData source)
	{
		sourceName.text = source.system != null ? source.system.systemName : source.mission.name;
	}
}
