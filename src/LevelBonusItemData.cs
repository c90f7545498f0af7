/// <summary>
/// One ItemData and amount entry in a numbered bonus group.
/// </summary>
public class LevelBonusItemData
{
		public int group;
		public ItemData item;
		public int amount;
}
