/// <summary>
/// Maps a reset count to its cost, keyed by a long id.
/// </summary>
public class ResetMissionCostData
{
		public long id;
		public int resetTimes;
		public int resetCost;
}
