using Packet;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// Our grid is defended with the player's fight team, then the grid window shows again.
    /// </summary>
    public class FightEditTeamState : FSMState
    {
        public FightEditTeamState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }

        public override void OnEnter(FSMState preState, object message)
        {
            BaseApp.SendPackOnece<LeagueBattleSetGridAtkPacketRes>(FightAttackState.GridAtkPacket(lbc, -1, LeagueBattleSetGridAtkPacketRes.Action.Def), res =>
            {
                if (res.errorCode == 0 && res.gridData != null)
                {
                    lbc.GetModel().SetGridData(res.gridData);
                }
                lbc.fsm.ReturnPreState();
            });
        }
    }
}
