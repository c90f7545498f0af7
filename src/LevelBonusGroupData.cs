/// <summary>
/// Collects LevelBonusItemData rows under a group number, with integer title and context keys.
/// </summary>
public class LevelBonusGroupData
{
		public int group;
		public int titleKey;
		public int contextKey;
		public LevelBonusItemData[] levelBonusItem;
}
