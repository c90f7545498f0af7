/// <summary>
/// Mission list that links up to a NodeData and down to its MissionData array; the next story list
/// is a direct reference, while the other next lists are string entries. Also holds preconditions,
/// a bonus item with amount, and an isCompleted bool.
/// </summary>
public class MissionListData
{
		public long id;
		public NodeData belong;
		public string preconditionDec;
		public ConditionData[] precondition;
		public string[] nextMissionList;
		public MissionListData nextStoryMissionList;
		public int storyType;
		public int chapterGroup;
		public long group;
		public int type;
		public int achievementType;
		public ItemData bonus;
		public int bonusAmount;
		public MissionData[] missionGroup;
		public AchievementMissionData achievement;
		public int sequence;
		public bool isCompleted;
}
