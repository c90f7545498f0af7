/*
 * Shows the fight event log while this state is current. The log is filled once on entry from the
 * model's events and hidden again on exit.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// The fight's event log over the map.
    /// </summary>
    public class FightActionState : FightPanelState
    {
        public FightActionState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }

        public override void OnEnter(FSMState preState, object message)
        {
            lbc.fightActionView.Show(true);
            lbc.fightActionView.UpdateView(lbc.GetModel().eventList);
        }

        public override void OnExit()
        {
            lbc.fightActionView.Show(false);
        }
    }
}
