using System;
using Packet;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// The leader moves a flag: dropped on a grid it is set there through the server, which
    /// broadcasts it; a failed drop puts it back.
    /// </summary>
    public class FightMoveFlagState : FSMState
    {
        public FightMoveFlagState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            Event.NormalEventArgs args = e as Event.NormalEventArgs;
            if (args == null)
            {
                return;
            }
            if (args.ToString() == Event.NormalEventArgs.Action.OK.ToString())
            {
                LeagueBattleSetFlagPacket packet = new LeagueBattleSetFlagPacket();
                packet.flagIndex = (int)args.model[1];
                packet.gridIndex = (int)args.model[2];
                BaseApp.SendPackOnece<LeagueBattleSetFlagPacketRes>(packet, res => lbc.fsm.ReturnPreState());
            }
            else
            {
                ((View.FlagView)sender).ResetPos();
                lbc.fsm.ReturnPreState();
            }
        }
    }
}
