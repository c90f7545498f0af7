/// <summary>
/// Same fields as KachaNormalData: sub-group weighting plus partner and item links with an amount
/// and chance.
/// </summary>
public class KachaTenData
{
	public long group_id;

	public int subGroupId;

	public int subGroupChance;

	public int subGroupMagnification;

	public int kachaItemType;

	public PartnerData partnerId;

	public ItemData itemId;

	public int amount;

	public int chance;

	public int itemIdMagnification;

	public int isopen;
}
