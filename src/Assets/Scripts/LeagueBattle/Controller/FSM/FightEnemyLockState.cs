/*
 * Adds nothing to FightPanelState; it only forwards lbc and its id.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightEnemyLockState : FightPanelState
    {
        public FightEnemyLockState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
