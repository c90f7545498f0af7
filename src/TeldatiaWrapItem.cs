using UnityEngine;

/// <summary>
/// An item of a TeldatiaWrapContent. The content reuses its items and shows a new data entry on
/// them as the list moves.
/// </summary>
public abstract class TeldatiaWrapItem : MonoBehaviour
{
	public void Show(object data)
	{
		SetItem(data);
	}

	protected abstract void SetItem(object data);
}
