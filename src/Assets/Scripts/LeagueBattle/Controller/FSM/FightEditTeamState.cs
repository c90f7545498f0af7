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
            LeagueBattleSetGridAtkPacket packet = new LeagueBattleSetGridAtkPacket();
            packet.teamId = -1;
            packet.gridIndex = lbc.GetModel().GetSelectItemModel().gridIndex;
            packet.action = (int)LeagueBattleSetGridAtkPacketRes.Action.Def;
            packet.partnerId.AddRange(lbc.GetModel().fightPartner);
            BaseApp.SendPackOnece<LeagueBattleSetGridAtkPacketRes>(packet, res =>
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
