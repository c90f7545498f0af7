/// <summary>
/// Level row chained to the next via nextLv, with exp, skill point, cost and group values.
/// </summary>
public class PartnerLvData
{
		public long id;
		public int lv;
		public PartnerLvData nextLv;
		public int nextExp;
		public int getSkillPoint;
		public int levelUpgradeCost;
		public int group;
}
