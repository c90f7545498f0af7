/// <summary>
/// Bonuses to the pickup weights of a battle's BattleData.
/// </summary>
public class BattleConfig
{
	public int hpRecoverPr;
	public int spRecoverPr;
	public int atkUpPr;
	public int defUpPr;
	public int specialPr1;
	public int specialPr2;
	public int specialPr3;

	/// <summary>
	/// All bonuses together.
	/// </summary>
	public int sum
	{
		get { return hpRecoverPr + spRecoverPr + atkUpPr + defUpPr + specialPr1 + specialPr2 + specialPr3; }
	}
}
