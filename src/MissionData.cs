/// <summary>
/// Mission row linked up to its MissionListData and to a BattleData, with display and icon strings,
/// ConsumableData requirements and a VIP requirement.
/// </summary>
public class MissionData
{
		public long id;
		public MissionListData belong;
		public long group;
		public long story;
		public BattleData battle;
		public int storyToBattle;
		public int progress;
		public string title;
		public string name;
		public string iconAtlas;
		public string icon;
		public ConsumableData[] requires;
		public int requireVIP;
}
