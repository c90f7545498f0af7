/*
 * Shows one result row with a rank button, a result button and a countdown to the wait-join time.
 * Start wires both buttons, gives the controller's handler to addNotify, and registers this view
 * with the model. On a GameTime notification from a LeagueBattleModel, UpdateView formats the
 * remaining time, and the buttons send Rank or Result click events.
 */
using UnityEngine;
using System;
using Assets.Scripts.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.View
{
public class FightOverItemView : BaseComponet
{
    public UIButton buttonRank;
    
    public UIButton buttonResult;

    public UILabel labelTime;
    

    // Use this for initialization
    void Start()
    {
        buttonRank.onClick.Add(new EventDelegate(ButtonSort_OnClick));
        buttonResult.onClick.Add(new EventDelegate(ButtonResult_OnClick));
        // Gives the controller's OnNotification to addNotify, which the two click handlers' notify
        // calls go through, then listens to the model.
        addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
    }

    /// <summary>
    /// Called by the parent result view, which shows the rank button on one row only.
    /// </summary>
    public void SetRankShow(bool show)
    {
        buttonRank.gameObject.SetActive(show);
    }

    public void UpdateView(DateTime dt)
    {
        // DateTime.Day is never below 1, so this is the same test as Day == 1: Day 1 gives
        // "5:03:07", Day 2 gives "1 05:03:07".
        if(dt.Day <= 1)
        {
            labelTime.text = dt.ToString("H:mm:ss");
        }
        else
        {
            labelTime.text = (dt.Day - 1) + " " + dt.ToString("HH:mm:ss");
        }
    }

    public override void OnNotification(object sender, EventArgs e)
    {
        // Compares exact types, so a sender that derives from LeagueBattleModel is ignored.
        if (sender.GetType() == typeof(Model.LeagueBattleModel))
        {
            var data = e.ToString();
            if (data == Event.MVEventArgs.Action.GameTime.ToString())
            {
                var gameTime = (Model.GameTimeModel)(e as Event.MVEventArgs).model[1];
                // Counts down to waitJoinTime, not to the game's end time.
                UpdateView(gameTime.waitJoinTime.GetDurationTime());
            }
        }
    }

    private void ButtonSort_OnClick()
    {
        notify(Event.OnClickEventArgs.GetInstance(Event.OnClickEventArgs.Action.Rank));
    }

    private void ButtonResult_OnClick()
    {
        notify(Event.OnClickEventArgs.GetInstance(Event.OnClickEventArgs.Action.Result));
    }
}
}
