/// <summary>
/// Equipment contract: the owned equipment list, lookups of item, suit, gem, job and hammer data,
/// ability totals, evolve costs, and the homepage hint.
/// </summary>
public interface IEquipService
{
	System.Collections.Generic.List<Packet.Equipment> Equipments { get; set; }

	/// <summary>
	/// Equipment is found by an int sid, while item data lookups use long ids.
	/// </summary>
	Packet.Equipment GetMyEquipment(int equipSid_);

	ItemData GetEquipData(long equipItemID_);

	System.Collections.Generic.Dictionary<int, int> GetEquipTotalAbility(long partnerId_);

	string GetEquipOutlineByRare(int rare_);

	SuitData[] GetSuitDatasByGroupID(int groupID_);

	ItemData[] GetSuitEquipDatas(int groupID_);

	System.Collections.Generic.List<Packet.Equipment> GetEquipmentsByPartIndex(int partIndex_);

	Packet.Partner GetEquipmentUser(int equipSid_);

	GemAbilityData GetGemAbilityData(long gemAbilityID_);

	ItemData GetGemItemDataByAbilityDataId(long gemAbilityID_);

	long GetUsedHammer(long equipID_);

	long GetLowestHammer(long equipID_);

	void AddNewEquipment(Packet.Equipment equipment_);

	void RemoveEquipment(Packet.Equipment equipment_);

	ItemData GetEquipDataBySliceID(long equipSliceID_);

	JobData GetJobDataByID(int jobID_);

	/// <summary>
	/// equipStarRank is 1 when omitted. One method keys abilities by name, and the other keys them
	/// by int.
	/// </summary>
	System.Collections.Generic.Dictionary<string, int> GetEquipAbilityNameAndValueDic(ItemData itemData, int equipStarRank = 1);

	System.Collections.Generic.Dictionary<int, int> GetEquipAvailableAbilityDic(ItemData itemData, int equipStarRank = 1);

	int GetEquipEvolveMaterialCost(int starRank_);

	int GetEquipEvolveMoneyCost(int starRank_);

	bool IsShowHomepageHint();
}
