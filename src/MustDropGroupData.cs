/// <summary>
/// One drop ItemData and its amount in a numbered group.
/// </summary>
public class MustDropGroupData
{
		public int group;
		public ItemData dropItem;
		public int amount;
}
