/// <summary>
/// Links a MissionData to five fixed ItemData slots, each paired with an amount field of the same
/// number.
/// </summary>
public class RookieMissionData
{
		public long id;
		public MissionData mission;
		public ItemData item1;
		public int amount1;
		public ItemData item2;
		public int amount2;
		public ItemData item3;
		public int amount3;
		public ItemData item4;
		public int amount4;
		public ItemData item5;
		public int amount5;
}
