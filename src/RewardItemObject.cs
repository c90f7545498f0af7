using UnityEngine;

/// <summary>
/// One reward in a reward list: an item, equipment, treasure or holy treasure, shown with a
/// highlight when it came in lucky.
/// </summary>
public class RewardItemObject : ItemObjectBase
{
	/// 幸運標記
	[SerializeField]
	private GameObject luckyMark = null;

	public void SetItem(ItemData _itemData, int _itemAmount, bool _isLucky)
	{
		SetItem(_itemData, _itemAmount);
		Show(_isLucky);
	}

	public void SetEquipment(Packet.Equipment _equipment, bool _isLucky)
	{
		SetEquipment(_equipment);
		Show(_isLucky);
	}

	public void SetTreasure(Packet.Treasure _treasure, bool _isLucky)
	{
		SetTreasure(_treasure);
		Show(_isLucky);
	}

	public void SetHolyTreasure(Packet.HolyTreasure _holyTreasure, bool _isLucky)
	{
		SetHolyTreasure(_holyTreasure);
		Show(_isLucky);
	}

	private void Show(bool _isLucky)
	{
		luckyMark.SetActive(_isLucky);
		gameObject.SetActive(true);
	}
}
