/*
 * Shared base for grid states that can attack; the derived state picks the window path and the
 * state that receives the result. Clicks arrive through OnNotification. Close returns via
 * ReturnPreState, Atk attacks with the team id from the click, and Fight and Occupied attack with
 * team id -1. A successful answer moves to the over state with the answer as its message, while an
 * error shows a confirm window and stays here.
 */
using System;
using Assets.Scripts.LeagueBattle.View;
using Packet;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// Base of the states that show a tapped grid and attack it: the grid's window is shown, an
    /// attack sends LeagueBattleSetGridAtkPacket, and its answer goes to the matching over state.
    /// Close goes back to the map.
    /// </summary>
    public abstract class FightAttackState : FSMState
    {
        protected BaseComponet view;
        private StateID overState;

        protected FightAttackState(LeagueBattleControl lbc, StateID state, string viewPath, StateID overState)
            : base(lbc, state)
        {
            this.overState = overState;
            // preState is looked up at construction, so FightNormalState must already be added to
            // the fsm. Otherwise preState is null and ReturnPreState falls back to the state this
            // one came from.
            preState = lbc.fsm.GetState(StateID.FightNormalState);
            view = (BaseComponet)lbc.transform.Find(viewPath).GetComponent(typeof(BaseComponet));
        }

        public override void OnExit()
        {
            view.Show(false);
        }

        /// <summary>
        /// The action on the selected grid, with the player's fight team.
        /// </summary>
        internal static LeagueBattleSetGridAtkPacket GridAtkPacket(LeagueBattleControl lbc, long teamId, LeagueBattleSetGridAtkPacketRes.Action action)
        {
            LeagueBattleSetGridAtkPacket packet = new LeagueBattleSetGridAtkPacket();
            packet.teamId = teamId;
            // Uses the grid selected in the model and all of its fightPartner ids.
            packet.gridIndex = lbc.GetModel().GetSelectItemModel().gridIndex;
            packet.action = (int)action;
            packet.partnerId.AddRange(lbc.GetModel().fightPartner);
            return packet;
        }

        protected void Attack(long teamId)
        {
            BaseApp.SendPackOnece<LeagueBattleSetGridAtkPacketRes>(GridAtkPacket(lbc, teamId, LeagueBattleSetGridAtkPacketRes.Action.Atk), Response);
        }

        private void Response(LeagueBattleSetGridAtkPacketRes res)
        {
            if (res.errorCode != 0)
            {
                // With no text for the code, the bare number is shown.
                MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm, string.Empty, Model.GameTextManager.GetErrorCodeMessage(res.errorCode) ?? res.errorCode.ToString());
                return;
            }
            Transition transition = new Transition(overState);
            transition.SetMessage(res);
            lbc.fsm.PerformTransition(transition);
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Clicks are told apart by comparing e's string form with each action's name.
            string sendCmd = e.ToString();
            if (sendCmd == Event.OnClickEventArgs.Action.Close.ToString())
            {
                lbc.fsm.ReturnPreState();
            }
            else if (sendCmd == Event.OnClickEventArgs.Action.Atk.ToString())
            {
                Attack(Convert.ToInt64(((Event.OnClickEventArgs)e).message[1]));
            }
            else if (sendCmd == Event.OnClickEventArgs.Action.Fight.ToString() || sendCmd == Event.OnClickEventArgs.Action.Occupied.ToString())
            {
                Attack(-1);
            }
        }
    }
}
