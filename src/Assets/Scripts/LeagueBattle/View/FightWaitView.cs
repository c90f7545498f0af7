/*
 * Shows the countdown until the battle opens. It subscribes to the model and rewrites the label on
 * every GameTime notification that carries an open time.
 */
using System;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    public class FightWaitView : BaseComponet
    {
        public UILabel labelOpenOver;
        public UIPanel panel;

        // Use this for initialization
        void Start()
        {
            BaseApp.GetModel(this.gameObject).addNotify(OnNotification);

        }

        public override void Show(bool show)
        {
            panel.gameObject.SetActive(show);
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            string state = e.ToString();
            if (state == MVEventArgs.Action.GameTime.ToString())
            {
                GameTimeModel game = ((MVEventArgs)e).model[1] as GameTimeModel;
                if (game.openOverTime != null)
                {
                    DateTime time = game.openOverTime.GetDurationTime();
                    // The Day of the returned DateTime picks the format. At Day 1 or below only
                    // hours show; otherwise Day minus one is shown as a day count, so Day 3 at
                    // 05:07:09 gives "2 05:07:09".
                    if (time.Day <= 1)
                    {
                        this.labelOpenOver.text = time.ToString("H:mm:ss");
                    }
                    else
                    {
                        labelOpenOver.text = (time.Day - 1) + " " + time.ToString("HH:mm:ss");
                    }
                }
            }
        }
    }
}
