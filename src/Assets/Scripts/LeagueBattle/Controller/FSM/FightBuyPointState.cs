/*
 * Adds nothing to FightPanelState; its constructor only passes lbc and its id.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightBuyPointState : FightPanelState
    {
        public FightBuyPointState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
