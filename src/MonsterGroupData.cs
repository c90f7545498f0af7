/// <summary>
/// Places one MonsterData in a numbered group with born type, effect and loot fields; RoundData
/// holds arrays of these.
/// </summary>
public class MonsterGroupData
{
		public int id;
		public long group;
		public string name;
		public MonsterData monster;
		public int bornType;
		public int haveEffect;
		public int lootAmount;
		public int lootPriority;
}
