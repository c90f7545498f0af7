/*
 * Shows the league ranking. Entry requests the ranking; the view is shown only when the reply
 * succeeds, and an error returns to the previous state. Close goes back, and Gift reads the
 * clicked entry's index and opens a confirm window.
 */
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using Packet;
using System;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightRankState : FSMState
    {
        private FightRankView view;

        public FightRankState(LeagueBattleControl lbc, StateID state) : base(lbc, state)
        {
              view = lbc.transform.Find("2D/FightRankUI").GetComponent<FightRankView>();
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleGetRankingPacket reqPacket = new LeagueBattleGetRankingPacket();
            BaseApp.SendPackOnece<LeagueBattleGetRankingPacketRes>(reqPacket, this.Response);
        }

        public override void OnExit()
        {
            view.Show(false);
        }

        public override void Update()
        {

        }

        public void Response(LeagueBattleGetRankingPacketRes res)
        {
            if (res.errorCode != 0)
            {
                // On an error the view is never shown, and the machine returns at once.
                lbc.fsm.ReturnPreState();
                return;
            }
            // The view is made visible first, then the rank data is handed to the model.
            view.Show(true);
            lbc.GetModel().SetRankData(res);
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            string sendCmd = e.ToString();
            if (sendCmd == Event.OnClickEventArgs.Action.Close.ToString())
            {
                lbc.fsm.ReturnPreState();
            }
            else if (sendCmd == Event.OnClickEventArgs.Action.Gift.ToString())
            {
                // The entry index travels as the second element of the click message.
                int index = (int) ((Event.OnClickEventArgs)e).message[1];
                lbc.GetModel().GetGiftString(index);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm, "禮物清單", "顯示禮物", null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
            }
        }
    }
}
