/// <summary>
/// Kit entry for a level: five fixed ItemData slots, each with a matching amount, plus vip exp and
/// a string goodId. The price is a float here, unlike the integer prices in the other kit types.
/// </summary>
public class SelectiveKitLevelData
{
		public long id;
		public int level;
		public string name;
		public string iconSprites;
		public string iconAtlas;
		public ItemData kitItem1;
		public int amount1;
		public ItemData kitItem2;
		public int amount2;
		public ItemData kitItem3;
		public int amount3;
		public ItemData kitItem4;
		public int amount4;
		public ItemData kitItem5;
		public int amount5;
		public float price;
		public int vipExp;
		public string goodId;
}
