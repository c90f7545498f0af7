/*
 * Classifies items by their type code and resolves the sprite to show. Treasure items take their
 * sprite from the TreasureData row whose id equals the item's value.
 */
using System;
using System.Linq;


public static class ItemDataExtension
{
	[Obsolete]
	public static ItemData[] FindAllThings(this ItemData itemData)
	{
		// Always throws, whatever the item.
		throw new System.NotSupportedException();
	}

	public static string GetSpriteName(this ItemData itemData)
	{
		// Treasure is detected through a ParameterData lookup, not through a Constants.ItemType
		// value as in the helpers below.
		if(itemData.type == ParameterData.Find(ParameterEnum.ITEM_TYPE_TREASURE))
		{
			var treasureData = TeldatiaModuleManager.dataModule.LoadSourceData<TreasureData>();
			var treasure = treasureData.FirstOrDefault(x=>x.id == itemData.value);
			// A treasure with no matching TreasureData row gets an empty string, not the item's
			// own spriteName.
			return (treasure==null)? string.Empty:treasure.spriteName;
		}
		
		return itemData.spriteName;
	}

	public static bool IsSlice(this ItemData itemData)
	{
		// True for the four slice kinds: partner, equipment, treasure and pet.
		if (itemData.type.Equals(Constants.ItemType.SLICE_PARTNER) ||
			itemData.type.Equals(Constants.ItemType.SLICE_EQUIPMENT) ||
			itemData.type.Equals(Constants.ItemType.SLICE_TREASURE) ||
			itemData.type.Equals(Constants.ItemType.SLICE_PET))
			return true;
		return false;
	}

	public static bool IsTalentCrystal(this ItemData itemData)
	{
		return itemData.type.Equals(Constants.ItemType.TALENT_CRYSTAL);
	}

	public static bool IsEquipment(this ItemData itemData)
	{
		return itemData.type.Equals(Constants.ItemType.EQUIPMENT);
	}


	public static bool IsHolyTreasure(this ItemData itemData)
	{
		return itemData.type.Equals(Constants.ItemType.HOLY_TREASURE);
	}
	
	public static bool IsTreasure(this ItemData itemData)
	{
		return itemData.type.Equals(Constants.ItemType.TREASURE);
	}
}
