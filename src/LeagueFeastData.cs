/// <summary>
/// Row tied to a LeagueLevelData, with a name, five recover amounts and an open value.
/// </summary>
public class LeagueFeastData
{
		public long id;
		public LeagueLevelData level;
		public string feastName;
		public int apRecover;
		public int bpRecover;
		public int ipRecover;
		public int cpRecover;
		public int lpRecover;
		public int feastOpen;
}
