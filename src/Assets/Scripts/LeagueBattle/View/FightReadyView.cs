using UnityEngine;
using System;
using Packet;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Shows the pre-battle screen: a countdown to the join deadline, the league's win, lose and tie
/// counts, league money, and a join button with a confirmation dialog. The model's OpenState
/// notification fills the record and decides whether joining is offered, and GameTime refreshes the
/// countdown. Pressing join swaps the main panel for the alertJoin dialog; OK sends a "join" event
/// and Cancel swaps back. LookRank sends a "lookRank" event.
/// </summary>
public class FightReadyView : BaseComponet
{
    public UILabel labelTime;

    public UILabel labelWin;

    public UILabel labelLose;

    public UILabel labelTie;

    public UIButton buttonJoin;

    public UIButton buttonLookRank;

    public GameObject alertJoin;

    public UILabel labelMessage;

    public UILabel labelLeagueMoney;


    public UIButton buttonOk;

    public UIButton buttonCancel;

    public UIPanel panel;

    void Start()
    {
        buttonJoin.onClick.Add(new EventDelegate(ButtonJoin_OnClick));
        buttonLookRank.onClick.Add(new EventDelegate(ButtonLookRank_OnClick));
        buttonOk.onClick.Add(new EventDelegate(ButtonOk_OnClick));
        buttonCancel.onClick.Add(new EventDelegate(ButtonCancel_OnClick));
        addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
    }

    public override void Show(bool show)
    {
        panel.gameObject.SetActive(show);

        // Hiding the screen also closes the confirmation dialog, so it cannot stay open on its
        // own.
        if (!show)
        {
            alertJoin.gameObject.SetActive(false);
        }
    }

    public void UpdateView(DateTime dt)
    {
        // Day 1 prints the time alone, for example "5:03:07". Other days add the whole days: "3
        // 05:03:07".
        if (dt.Day == 1)
        {
            labelTime.text = dt.ToString("H:mm:ss");
        }
        else
        {
            labelTime.text = (dt.Day - 1) + " " + dt.ToString("HH:mm:ss");
        }
    }


    public void UpdateView(LeagueBattleGetBattleOpenStatePacketRes res)
    {
        labelWin.text = res.leagueData.leagueWin + string.Empty;
        labelLose.text = res.leagueData.leagueLose + string.Empty;
        labelTie.text = res.leagueData.leagueTie + string.Empty;
        labelLeagueMoney.text = res.leagueMoney + string.Empty;
        // Joining is offered only to the league leader and only when the league has not joined
        // yet.
        if (!res.isJoin && res.leagueData.isLeader)
        {
            buttonJoin.gameObject.SetActive(true);
        }
        else
        {
            buttonJoin.gameObject.SetActive(false);
        }
        // The dialog message shows the same league money value as the main label.
        labelMessage.text = res.leagueMoney + string.Empty;


    }

    public void ButtonJoin_OnClick()
    {
        // The main panel stays hidden until Cancel or a later Show(true) brings it back.
        panel.gameObject.SetActive(false);
        alertJoin.SetActive(true);
    }
    public void ButtonLookRank_OnClick()
    {
        // These events use string keys rather than the OnClickEventArgs.Action values used in the
        // other views.
        notify(Event.OnClickEventArgs.GetInstance("lookRank"));
    }

    public void ButtonOk_OnClick()
    {
        // OK only sends the event; the dialog stays open until something calls Show(false) or
        // Cancel.
        notify(Event.OnClickEventArgs.GetInstance("join"));
    }

    public void ButtonCancel_OnClick()
    {
        panel.gameObject.SetActive(true);
        alertJoin.SetActive(false);
    }

    public override void OnNotification(object sender, EventArgs e)
    {
        if (sender is Model.LeagueBattleModel)
        {
            var data = e.ToString();
            if (data == Event.MVEventArgs.Action.OpenState.ToString())
            {
                // The as-cast gives null for another type, and UpdateView then throws on
                // res.leagueData.
                var res = (e as Event.MVEventArgs).model[1] as Packet.LeagueBattleGetBattleOpenStatePacketRes;
                UpdateView(res);
            }
            else if (data == Event.MVEventArgs.Action.GameTime.ToString())
            {
                var model = (e as Event.MVEventArgs).model[1] as Model.GameTimeModel;
                // Counts down to joinOverTime, the join deadline.
                UpdateView(model.joinOverTime.GetDurationTime());
            }
        }
    }
}

}
