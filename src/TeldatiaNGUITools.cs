using UnityEngine;

/// <summary>
/// NGUI helpers of the game.
/// </summary>
public static class TeldatiaNGUITools
{
	/// <summary>
	/// Shows the mark of a slice or a talent crystal on an item's icon, and hides it for other items.
	/// </summary>
	public static void SetSliceIcon(GameObject sliceIcon, ItemData item)
	{
		string spriteName = item.IsTalentCrystal() ? "ImgTalentStoneIcon" : item.IsSlice() ? "ImgFragmentIcon" : null;
		sliceIcon.SetActive(spriteName != null);
		UISprite sprite = sliceIcon.GetComponent<UISprite>();
		if (sprite != null && spriteName != null)
		{
			sprite.spriteName = spriteName;
		}
	}

	public static void SetSliceIcon(UISprite sliceIcon, ItemData item)
	{
		SetSliceIcon(sliceIcon.gameObject, item);
	}
}
