using Packet;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// Base of the states after a grid's fight: the grid takes the state the answer gives, and the
    /// map is shown again.
    /// </summary>
    public abstract class FightOverGridState : FSMState
    {
        private Transition toFightNormal;

        protected FightOverGridState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toFightNormal = new Transition(StateID.FightNormalState);
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleSetGridAtkPacketRes res = message as LeagueBattleSetGridAtkPacketRes;
            if (res != null && res.gridData != null)
            {
                lbc.GetModel().SetGridData(res.gridData);
            }
            lbc.fsm.PerformTransition(toFightNormal);
        }
    }
}
