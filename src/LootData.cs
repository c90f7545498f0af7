/// <summary>
/// Weighted loot row in a group, referencing an ItemData and a PartnerData with min and max
/// amounts.
/// </summary>
public class LootData
{
		public int id;
		public long group;
		public int type;
		public ItemData item;
		public PartnerData partnerId;
		public int min;
		public int max;
		public int weights;
}
