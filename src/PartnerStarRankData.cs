/// <summary>
/// Slice amount cost and effect asset id for one star rank in a group.
/// </summary>
public class PartnerStarRankData
{
		public int group;
		public int starRank;
		public int costPartnerSliceAmount;
		public string effectAssetId;
}
