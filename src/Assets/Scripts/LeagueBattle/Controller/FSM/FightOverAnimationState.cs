/*
 * Plays the end-of-battle result screen. On entry a loading animation is shown and a coroutine
 * waits three seconds, then closes it and asks for the ranking. The reply shows the victory,
 * defeat or draw overlay, or moves straight to FightOverState on an error. A touch on FightUIView
 * also moves on. OnExit cancels a pending wait and hides all three overlays.
 */
using Assets.Scripts.LeagueBattle.View;
using Packet;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightOverAnimationState : FSMState
    {
        private GameObject gbVictory;
        private GameObject gbDefeat;
        private GameObject gbTie;
        private Transition toFightOver;
        private Coroutine waitRoutine;
        /// <summary>
        /// Set on enter and cleared on exit, so a ranking reply that arrives after leaving this
        /// state is ignored.
        /// </summary>
        private bool active;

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
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            active = true;
            // The handle is kept so OnExit can stop the wait if the state is left before three
            // seconds pass.
            waitRoutine = lbc.StartCoroutine(WaitAndPrint(3));
        }

        private IEnumerator WaitAndPrint(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // Cleared before closing the loading animation, so OnExit does not stop a finished
            // routine or close the animation a second time.
            waitRoutine = null;
            LoadingAnimation.Close();
            LeagueBattleGetRankingPacket send = new LeagueBattleGetRankingPacket();
            BaseApp.SendPackOnece<LeagueBattleGetRankingPacketRes>(send, Response);
        }

        public override void OnExit()
        {
            active = false;
            // A non-null handle means the wait is still pending and the loading animation is still
            // open.
            if (waitRoutine != null)
            {
                lbc.StopCoroutine(waitRoutine);
                waitRoutine = null;
                LoadingAnimation.Close();
            }
            gbVictory.SetActive(false);
            gbDefeat.SetActive(false);
            gbTie.SetActive(false);
        }

        public override void Update()
        {
          
        }

        public void Response(LeagueBattleGetRankingPacketRes res)
        {
            if (!active)
            {
                return;
            }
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
                // On error no overlay is shown and the flow skips straight to the fight-over
                // screen.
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
                    // The player can leave at any moment, even before the ranking reply or the
                    // three-second wait has finished.
                    lbc.fsm.PerformTransition(toFightOver);
                }
            }
        }
    }
}
