using Assets.Scripts.LeagueBattle.View;
using Packet;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// Shows the victory, defeat or draw banner after the fight ends, then waits for a tap before
    /// going on to FightOverState.
    /// </summary>
    public class FightOverAnimationState : FSMState
    {
        private GameObject gbVictory;
        private GameObject gbDefeat;
        private GameObject gbTie;
        private Transition toFightOver;

        public FightOverAnimationState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            gbVictory = lbc.transform.Find("2D/Victory").gameObject;
            gbDefeat = lbc.transform.Find("2D/Defeat").gameObject;
            gbTie = lbc.transform.Find("2D/Draw").gameObject;
            toFightOver = new Transition(StateID.FightOverState);
        }

        public override void OnEnter(FSMState preState, object message)
        {
            // The loading animation stays open through the three-second wait and closes just
            // before the ranking request is sent.
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            lbc.StartCoroutine(WaitAndPrint(3));
        }

        private IEnumerator WaitAndPrint(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            LoadingAnimation.Close();
            LeagueBattleGetRankingPacket send = new LeagueBattleGetRankingPacket();
            BaseApp.SendPackOnece<LeagueBattleGetRankingPacketRes>(send, Response);
        }

        /// <summary>
        /// All three banners are hidden on exit, whichever one was shown.
        /// </summary>
        public override void OnExit()
        {
            gbVictory.SetActive(false);
            gbDefeat.SetActive(false);
            gbTie.SetActive(false);
        }

        public override void Update()
        {
          
        }

        /// <summary>
        /// On success only the banner for the final result is shown, and the state waits for a tap.
        /// On an error no banner is shown and it goes straight to FightOverState.
        /// </summary>
        public void Response(LeagueBattleGetRankingPacketRes res)
        {
            if (res.errorCode == 0)
            {
                if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.WIN)
                {
                    gbVictory.SetActive(true);
                }
                else if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.LOSE)
                {
                    gbDefeat.SetActive(true);
                }
                else if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.TIE)
                {
                    gbTie.SetActive(true);
                }
            }
            else
            {
                lbc.fsm.PerformTransition(toFightOver);
            }

        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (sender is FightUIView)
            {
                string sendCmd = e.ToString();
                if (sendCmd == Event.OnClickEventArgs.Action.Touch.ToString())
                {
                    lbc.fsm.PerformTransition(toFightOver);
                }
            }
        }
    }
}
