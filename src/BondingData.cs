public class BondingData
{
	public long id;
	public int group;
	public int sequence;
	public PartnerData partner1;
	public PartnerData partner2;
	public PartnerData partner3;
	public int levelCondition1;
	public int levelCondition2;
	public int levelCondition3;
	public int bondingLevelCost;
	/// <summary>
	/// Stats this section adds to the partner, as the star collection levels do.
	/// </summary>
	public int physicalAtk;
	public int magicAtk;
	public int physicalDef;
	public int magicDef;
	public int cri;
	public int atkSpeed;
	public int hit;
	public int dodge;
	public int hp;
	public int sp;
	public int moveSpeed;
	public int resistant;
}
