/// <summary>
/// Player level row with exp, AP, friend, partner exp and talent values, plus LevelBonusGroupData
/// entries.
/// </summary>
public class PlayerLevelData
{
		public int level;
		public int playerExp;
		public int maxAP;
		public int maxFriend;
		public int partnerExp;
		public int getTalentPoint;
		public LevelBonusGroupData[] levelBonusGroup;
}
