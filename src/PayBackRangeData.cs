/// <summary>
/// Weighted integer min-max range in a group; SelectiveKitDiamondData holds two arrays of these.
/// </summary>
public class PayBackRangeData
{
		public long id;
		public int group;
		public int rangeMin;
		public int rangeMax;
		public int weight;
}
