/// <summary>
/// Plain holder of a partner's level, star rank and one int per stat, with no logic.
/// </summary>
public class PartnerNakedAbility
{
	public int level;
	public int starRank;
	public int physicalAtk;
	public int magicAtk;
	public int physicalDef;
	public int magicDef;
	public int cri;
	public int atkSpeed;
	public int hit;
	public int dodge;
	public int hp;
	public int spMax;
	public int moveSpeed;
	public int resistant;
}
