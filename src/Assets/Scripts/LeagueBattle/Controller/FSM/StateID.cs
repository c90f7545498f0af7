/*
 * Lists the league battle state-machine states, from InitState through the ready, fight and over
 * phases; values run implicitly from 0, so inserting a member shifts every later one.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
	public enum StateID
	{
		InitState,
		ReadyWaitJoinState,
		ReadyPairingState,
		FightBuyPointState,
		FightNormalState,
		FightActionState,
		FightInfoState,
		FightMoveFlagState,
		FightMonsterReadyState,
		FightMonsterLockState,
		FightMonsterOverState,
		FightEnemyReadyState,
		FightEnemyLockState,
		FightEnemyOverState,
		FightSelfReadyState,
		FightNoBodyState,
		FightEditTeamState,
		FightOverAnimationState,
		FightOverState,
		FightRankState,
		FightOverResultState,
		FightNoJoinState
	}
}
