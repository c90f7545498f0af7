/// <summary>
/// Limits for one long level value, held as four integer fields.
/// </summary>
public class LeagueLevelData
{
		public long level;
		public int members;
		public int missionTimes;
		public int requireExp;
		public int investmentMax;
}
