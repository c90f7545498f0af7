/// <summary>
/// Kit entry in a group, with an item amount and an integer price.
/// </summary>
public class SelectiveKitMaterialData
{
		public long id;
		public int group;
		public string name;
		public int itemAmount;
		public int price;
}
