/// <summary>
/// Investment row: which ItemData is spent and the cost, type and number fields, plus four integer
/// gain amounts.
/// </summary>
public class LeagueInvestmentData
{
		public long id;
		public string name;
		public int investmentType;
		public int investmentNumber;
		public ItemData useMoney;
		public int cost;
		public int gainLeagueExp;
		public int gainLeagueFund;
		public int gainLeagueCoin;
		public int gainResearchInvestment;
}
