public enum CommonBattleType
{
	Mission,
}
