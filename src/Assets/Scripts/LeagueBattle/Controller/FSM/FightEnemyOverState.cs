/*
 * Adds nothing to FightOverGridState; it only passes lbc and its id on.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightEnemyOverState : FightOverGridState
    {
        public FightEnemyOverState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
