/*
 * Drives the battle HUD: both sides' resource bars, own score, action points, countdown, coin
 * label, league names and icons, and the flag list. Start sends button clicks as notify events to
 * the control and subscribes OnNotification to the model. The model's fight-state, score
 * broadcast, time, coin and rank actions then refresh the labels. Score and resource changes
 * animate in coroutines that read the current label text as their start value, so those labels
 * must always hold plain numbers. Before a new animation starts, the running one is stopped
 * through its stored coroutine handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.LeagueBattle.Controller;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Packet;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    public class FightUIView : BaseComponet
    {
        public UISlider sliderMyResource;
        public UILabel labelMyResource;

        public UISlider sliderEnemyResource;
        public UILabel labelEnemyResource;

        public GameObject gbLight;

        public UILabel labelECoin;
        public UILabel labelMyScore;
        public UILabel labelMyNumber;
        public UILabel labelOverTime;

        public UILabel labelMyName;
        public UILabel labelEnemyName;

        public UITexture textureMyIcon;
        public UITexture textureEnemyIcon;

        public UILabel labelActionAcount;

        public UIButton buttonEvent;
        public UIButton buttonPlayerPos;

        public GameObject gbInfo;
        public UIButton buttonInfo;
        public UIButton buttonInfoClose;

        public UIButton buttonWp;

        public FlagView[] flagView;
        public UIButton buttonFlag;
        public Animator animatorFlag;
        /// <summary>
        /// True while the banner list is open. FlagView instances read it every frame and keep
        /// their marker child visible while it is set.
        /// </summary>
        public bool flagOpen=false;

        /// <summary>
        /// Run counter for PointAnimation. Each run increments it and keeps its own copy, so an
        /// older run sees the mismatch and stops.
        /// </summary>
        private int pointRun;

        /// <summary>
        /// Handles of the running score and resource animations. UpdateView keeps them so it can
        /// stop one before starting the next; otherwise two coroutines would write the same labels
        /// each frame.
        /// </summary>
        private Coroutine scoreRoutine, resourceRoutine;

        private void Awake()
        {
            // Seeds the labels with numbers before any animation runs, because ScoreAnimation and
            // ResourceAnimation parse this text as their starting value.
            UpdateResourceView(TempData.myResource, TempData.enemyResource);
            labelMyScore.text = TempData.myScore + "";
            // Hidden until a fight state arrives. UpdateView then shows it only for the league
            // leader.
            buttonFlag.gameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            // Events raised through notify go to the control's handler, while model notifications
            // come back through OnNotification.
            addNotify(BaseApp.GetControl(this.gameObject).OnNotification);
            BaseApp.GetModel(this.gameObject).addNotify(OnNotification);
            buttonEvent.onClick.Add(new EventDelegate(this.ButtonEvent_OnClick));
            buttonPlayerPos.onClick.Add(new EventDelegate(this.ButtonPlayerPos_OnClick));
            buttonInfo.onClick.Add(new EventDelegate(this.ButtonInfo_OnClick));
            buttonInfoClose.onClick.Add(new EventDelegate(this.ButtonInfoClose_OnClick));
            buttonFlag.onClick.Add(new EventDelegate(this.ButtonFlag_OnClick));
            buttonWp.onClick.Add(new EventDelegate(this.ButtonWp_OnClick));
        }

        // Update is called once per frame
        void Update()
        {
            // Any left-button release anywhere on screen reports a Touch action, not only releases
            // over this view.
            if (Input.GetMouseButtonUp(0))
            {

                notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Touch));
            }
        }

        IEnumerator PointAnimation(int targetPoint, int maxPoint)
        {
            pointRun++;
            int id = pointRun;
            // The label must hold text like "3/10", and the part before the slash is the start
            // value. Without a slash IndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException.
            int index = labelActionAcount.text.IndexOf("/");
            double oldPont = float.Parse(labelActionAcount.text.Substring(0, index));
            double addValue = targetPoint - oldPont;
            while (targetPoint != oldPont)
            {
                if (pointRun != id) { break; }
                // Each frame adds deltaTime times the whole gap, so at a steady frame rate the
                // label reaches the target in about one second. For example, 3 to 10 at 0.1 s
                // frames rises 0.7 per frame over 10 frames. The clamps below stop overshoot so
                // the loop condition can become equal.
                oldPont += (Time.deltaTime * addValue);
                if (addValue > 0 && oldPont > targetPoint)
                {
                    oldPont = targetPoint;
                }
                else if (addValue < 0 && oldPont < targetPoint)
                {
                    oldPont = targetPoint;
                }
                Debug.Log(oldPont + " " + targetPoint);
                labelActionAcount.text = (int)oldPont + "/" + maxPoint;
                yield return null;
            }
        }

        static double Step(double value)
        {
            // Rounds away from zero, so any nonzero step moves at least one whole unit: 0.2 gives
            // 1, -0.2 gives -1, and exactly 0 gives 0.
            return value > 0 ? Math.Ceiling(value) : Math.Floor(value);
        }

        IEnumerator ScoreAnimation(int targetResource)
        {
            // The sound plays once per start, even when the score is unchanged and the loop body
            // never runs.
            MusicManager.PlaySE_BarRun();
            // The start is whatever the label shows now, which may be a partly animated number if
            // an earlier run was stopped.
            double oldResource = float.Parse(labelMyScore.text);
            double addValue = targetResource - oldResource;
            while (targetResource != oldResource)
            {
                // Rounding away from zero keeps the score whole and makes it move at least 1 per
                // frame, up or down. For example, rising by 60 with 0.016 s frames steps ceil(0.96)
                // = 1 each frame.
                oldResource += Step(Time.deltaTime * addValue);
                if (addValue > 0 && oldResource > targetResource)
                {
                    oldResource = targetResource;
                }
                else if (addValue < 0 && oldResource < targetResource)
                {
                    oldResource = targetResource;
                }
                labelMyScore.text = oldResource + "";
                yield return 0;
            }
        }

        IEnumerator ResourceAnimation(int targetResource, int targetEnemyResource)
        {
            double oldResource = double.Parse(labelMyResource.text);
            double oldEnemyResource = double.Parse(labelEnemyResource.text);
            double addValue = targetResource - oldResource;
            double addEnemyValue = targetEnemyResource - oldEnemyResource;
            // Runs until both values arrive. A side with no change has a gap of 0, Step returns 0,
            // and that side stays still while the other keeps moving.
            while (targetResource != oldResource || targetEnemyResource != oldEnemyResource)
            {
                oldResource += Step(Time.deltaTime * addValue);
                if (addValue > 0 && oldResource > targetResource)
                {
                    oldResource = targetResource;
                }
                else if (addValue < 0 && oldResource < targetResource)
                {
                    oldResource = targetResource;
                }
                oldEnemyResource += Step(Time.deltaTime * addEnemyValue);
                if (addEnemyValue > 0 && oldEnemyResource > targetEnemyResource)
                {
                    oldEnemyResource = targetEnemyResource;
                }
                else if (addEnemyValue < 0 && oldEnemyResource < targetEnemyResource)
                {
                    oldEnemyResource = targetEnemyResource;
                }
                // Both values stay whole because Step rounds and the targets are integers, so the
                // int casts lose nothing.
                UpdateResourceView((int)oldResource, (int)oldEnemyResource);
                yield return 0;
            }
        }

        public void SetEventAndTeamButton(bool show)
        {
            buttonEvent.gameObject.SetActive(show);
            buttonPlayerPos.gameObject.SetActive(show);
        }


        void UpdateResourceView(int myResource, int enemyResource)
        {
            // The float sum makes the divisions below fractional; for example, 30 and 70 give 0.3
            // and 0.7. When both are 0, the sliders keep their previous values instead of dividing
            // by zero.
            float countResource = myResource + enemyResource;

            labelMyResource.text = myResource + "";
            if (countResource != 0)
                sliderMyResource.value = myResource / countResource;

            labelEnemyResource.text = enemyResource + "";
            if (countResource != 0)
                sliderEnemyResource.value = enemyResource / countResource;

            UpdateLightPos();
        }

        void UpdateLightPos()
        {
            Vector3 pos = this.sliderMyResource.gameObject.transform.position;
            // Places the light at x equal to the own share times 400 at a fixed y of -45; for
            // example, a share of 0.3 gives x 120.
            this.gbLight.transform.localPosition = new Vector3(sliderMyResource.value * 400, -45, 0);
        }


        public void UpdateView(LeagueBattleGetFightStatePacketRes res)
        {
            // Activates the HUD before the league check, so it still shows when the player has no
            // league and the rest is skipped.
            this.gameObject.SetActive(true);

            //若未加入战盟界面直接返回
            if (res.myLeagueData == null)
            {
                return;
            }
            this.gbLight.SetActive(true);
            // Only the league leader gets the flag button.
            buttonFlag.gameObject.SetActive(res.myLeagueData.isLeader);

            labelMyName.text = res.myLeagueData.leagueName;
            LeagueBattleView.LoadIcon(this, res.myLeagueData.leaguePartnerId, textureMyIcon);
            labelEnemyName.text = res.pkLeagueData.leagueName;
            LeagueBattleView.LoadIcon(this, res.pkLeagueData.leaguePartnerId, textureEnemyIcon);

            // Continues with the score and resource part that score broadcasts also use.
            UpdateView(res.score, res.actionPointMax);
        }



        public void UpdateView(LeagueBattleScoreBcPacket scoreBc, int actionPointMax)
        {
            this.labelMyNumber.text = scoreBc.myNumber + "";
            // When the scale tween finishes, Back plays it in reverse, so the number pops up and
            // then settles back.
            this.labelMyNumber.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(this.Back));
            this.labelMyNumber.GetComponent<TweenScale>().PlayForward();
            if (scoreRoutine != null) StopCoroutine(scoreRoutine);
            scoreRoutine = StartCoroutine(ScoreAnimation(scoreBc.myScore));

            // Action points are set directly without animation, in the "current/max" form that
            // PointAnimation parses.
            labelActionAcount.text = scoreBc.actionPoint + "/" + actionPointMax;

            if (resourceRoutine != null) StopCoroutine(resourceRoutine);
            resourceRoutine = StartCoroutine(ResourceAnimation(scoreBc.myResource, scoreBc.enemyResource));
        }

        void Back()
        {
            this.labelMyNumber.GetComponent<TweenScale>().PlayReverse();
        }

        public void CloseFlagList()
        {
            // Plays the close animation only while the list is open, so calling this on a closed
            // list changes nothing.
            if (flagOpen)
            {
                animatorFlag.Play("AnimaBannerClose");
                flagOpen = false;
            }
        }

        void ButtonWp_OnClick()
        {
            notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.BuyWp));
        }

        void ButtonEvent_OnClick()
        {
            notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.FightAction));
        }

        void ButtonPlayerPos_OnClick()
        {
            notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.PlayerPos));
        }

        void ButtonInfo_OnClick()
        {
            gbInfo.SetActive(true);
        }

        void ButtonInfoClose_OnClick()
        {
            gbInfo.SetActive(false);
        }

        void ButtonFlag_OnClick()
        {
            // flagOpen chooses between closing and opening the banner list.
            if (flagOpen)
            {
                CloseFlagList();
            }
            else
            {
                animatorFlag.Play("AnimaBannerOpen");
                flagOpen = true;
            }
        }

        public override void OnNotification(object sender, EventArgs e)
        {

            // The type must match exactly, so notifications from any other sender, including
            // subclasses of the model, are ignored.
            if (sender.GetType() == typeof(LeagueBattleModel))
            {
                LeagueBattleModel lModel = (LeagueBattleModel)sender;
                // The event's ToString is compared with the action names to pick a branch; the
                // payload sits at model[1].
                string state = e.ToString();
                if (state == MVEventArgs.Action.GameTime.ToString())
                {
                    GameTimeModel game = ((MVEventArgs)e).model[1] as GameTimeModel;
                    if (game.gameOverTime != null)
                    {
                        // Once the end time is reached, the countdown shows dashes instead of a
                        // duration.
                        if (game.gameOverTime.IsArriver())
                        {
                            labelOverTime.text = "--:--";
                        }
                        else
                        {
                            labelOverTime.text = game.gameOverTime.GetDurationTime().ToString("mm:ss");
                        }
                    }
                }
                else if (state == MVEventArgs.Action.Ecoin.ToString())
                {
                    // The payload is a boxed int; unboxing throws InvalidCastException if another
                    // type arrives.
                    int num = (int)((MVEventArgs)e).model[1];
                    this.labelECoin.text = num + "";
                }
                else if (state == MVEventArgs.Action.FightState.ToString())
                {
                    UpdateView(lModel.GetFightState());
                }
                else if (state == MVEventArgs.Action.ScoreBC.ToString())
                {
                    LeagueBattleScoreBcPacket scoreBc = (LeagueBattleScoreBcPacket)((MVEventArgs)e).model[1];
                    // The broadcast supplies the current values, and the maximum for the action
                    // label is read from the model here.
                    this.UpdateView(scoreBc, lModel.GetWpModel().GetMaxActionPoint());
                }
                else if (state == MVEventArgs.Action.RankData.ToString())
                {
                    // Rank data hides the resource light.
                    gbLight.SetActive(false);
                }
            }
        }
    }
}
