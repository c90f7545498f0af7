/// <summary>
/// Kit entry with name, icons, integer price and two PayBackRangeData arrays, payBackRange and
/// fakePayBackRange.
/// </summary>
public class SelectiveKitDiamondData
{
		public long id;
		public int order;
		public string name;
		public string iconSprites;
		public string iconAtlas;
		public PayBackRangeData[] payBackRange;
		public PayBackRangeData[] fakePayBackRange;
		public int price;
}
