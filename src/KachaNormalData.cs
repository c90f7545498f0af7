/// <summary>
/// Candidate row: sub-group chance and magnification, partner and item links with an amount, a
/// chance, and an open flag.
/// </summary>
public class KachaNormalData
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
