public class BondingData
{
	public int group;
	public int sequence;
	public PartnerData partner1;
	public PartnerData partner2;
	public PartnerData partner3;
	public int levelCondition1;
	public int levelCondition2;
	public int levelCondition3;
	public int bondingLevelCost;
}
