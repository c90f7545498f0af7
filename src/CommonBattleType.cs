public enum CommonBattleType
{
}
