/// <summary>
/// Enum with four members, Mission, ArenaBattle, TrialTowerBattle and InfiniteBattle, valued 0 to
/// 3.
/// </summary>
public enum CommonBattleType
{
	Mission,
	ArenaBattle,
	TrialTowerBattle,
	InfiniteBattle,
}
