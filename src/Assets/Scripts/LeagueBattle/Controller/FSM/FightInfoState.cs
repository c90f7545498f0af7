/*
 * Adds nothing to FightPanelState; its constructor just forwards lbc and its id.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightInfoState : FightPanelState
    {
        public FightInfoState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
