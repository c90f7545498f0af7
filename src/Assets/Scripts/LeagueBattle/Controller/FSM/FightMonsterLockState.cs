/*
 * Adds nothing to FightPanelState; it only hands lbc and its id on.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightMonsterLockState : FightPanelState
    {
        public FightMonsterLockState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
