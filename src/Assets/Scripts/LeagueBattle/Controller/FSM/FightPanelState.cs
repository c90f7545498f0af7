using System;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// Base of the states that only wait over the map: Close goes back to the state before.
    /// </summary>
    public abstract class FightPanelState : FSMState
    {
        protected FightPanelState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (e == null)
            {
                return;
            }
            string sendCmd = e.ToString();
            if (sendCmd == Event.OnClickEventArgs.Action.Close.ToString() || sendCmd == Event.OnClickEventArgs.Action.ActionClose.ToString())
            {
                lbc.fsm.ReturnPreState();
            }
        }
    }
}
