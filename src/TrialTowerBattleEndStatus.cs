/// <summary>
/// How a trial tower battle ended, which decides the HP each side is recorded to lose.
/// </summary>
public enum TrialTowerBattleEndStatus
{
	WIN_LOSE,
	TIMEOVER,
	QUIT,
}
