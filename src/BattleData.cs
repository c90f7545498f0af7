/// <summary>
/// Plain data for one battle: a boss MonsterData and seven ItemData fields, each named alongside an
/// int field ending in Pr, plus noDropPrSupply. It also holds a RoundData, three ThreeStarRuleData
/// conditions and a BGM string.
/// </summary>
public class BattleData
{
	public long id;
	public MonsterData bossInfo;
	public string rewardInfo;
	public int noDropPrSupply;
	public int hpRecoverPr;
	public int spRecoverPr;
	public int atkUpPr;
	public int defUpPr;
	public int specialPr1;
	public int specialPr2;
	public int specialPr3;
	public ItemData hpRecoverId;
	public ItemData spRecoverId;
	public ItemData atkUpId;
	public ItemData defUpId;
	public ItemData specialId1;
	public ItemData specialId2;
	public ItemData specialId3;
	public RoundData round;
	public ThreeStarRuleData firstStarCondition;
	public ThreeStarRuleData secondStarCondition;
	public ThreeStarRuleData thirdStarCondition;
	public string bossBGM;
}
