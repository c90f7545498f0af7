/// <summary>
/// The actors of an arena fight: the player's attack team and the rival's defend team, each in
/// its team's slot order (an empty slot null).
/// </summary>
public class ArenaBattleActorManager : TrialTowerActorManager
{
}
