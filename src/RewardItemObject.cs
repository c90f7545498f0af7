using UnityEngine;

/// <summary>
/// One reward in a reward list: an item, equipment, treasure or holy treasure, shown with a
/// highlight when it came in lucky; its amount can count up to a doubled amount.
/// </summary>
public class RewardItemObject : ItemObjectDoubleDynamic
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

	/// <summary>
	/// An activity bonus holds one reward.
	/// </summary>
	public void SetActivityBonus(Packet.ActivityBonus activityBonus)
	{
		Packet.Acquisition acquisition = activityBonus.acquisition;
		if (acquisition.packs.Count > 0)
		{
			SetItem(acquisition.packs[0].detail, acquisition.packs[0].amount, false);
		}
		else if (acquisition.equipments.Count > 0)
		{
			SetEquipment(acquisition.equipments[0], false);
		}
		else if (acquisition.treasures.Count > 0)
		{
			SetTreasure(acquisition.treasures[0], false);
		}
		else if (acquisition.holyTreasures.Count > 0)
		{
			SetHolyTreasure(acquisition.holyTreasures[0], false);
		}
	}

	private void Show(bool _isLucky)
	{
		luckyMark.SetActive(_isLucky);
		gameObject.SetActive(true);
	}
}
