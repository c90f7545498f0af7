using UnityEngine;
using Packet;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Shows the ranking screen for one fight date: two league summaries and a grid of player rows. On
/// a RankData notification from the model, UpdateView sorts the players by rank, marks the winning
/// league, and reuses row objects in playerResultList, creating more from the gbPlayer prefab when
/// the list is too short. Disabling the view destroys every grid child and empties the list, so the
/// next update builds the rows again.
/// </summary>
public class FightRankView : BaseComponet
{
    public FightRankLeagueView myResult;

    public FightRankLeagueView pkResult;

    public List<FightRankPlayerView> playerResultList;

    public UILabel labelTitle;

    public UIGrid gridView;

    public UIButton buttonClose;

    public GameObject gbPlayer;

    public UIPanel panel;
    /// <summary>
    /// Unity builds MonoBehaviours itself, so this only makes sure the row list exists before Start
    /// or UpdateView runs.
    /// </summary>
    public FightRankView()
    {
        playerResultList = new List<FightRankPlayerView>();
    }

    void Start()
    {
        BaseApp.AddNotifyControl(this);
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
        buttonClose.onClick.Add(new EventDelegate(ButtonClose_OnClick));
    }

    public override void Show(bool show)
    {
        panel.gameObject.SetActive(show);
    }

    /// <summary>
    /// The list is cleared with the grid, so it never points at destroyed rows.
    /// </summary>
    void OnDisable()
    {
        var list = gridView.GetChildList();
        foreach (var i in list)
        {
            DestroyImmediate(i.gameObject);
        }
        playerResultList.Clear();
    }

    public void UpdateView(LeagueBattleGetRankingPacketRes res)
    {
        if(res == null)
        {
            return;
        }
        // OrderBy builds a sorted copy in ascending rank order; the response's own list stays in
        // server order.
        var tempList = res.playerResultList.OrderBy(x =>x.rank).ToList();

        // The fight date is converted to local time before it is shown as the title.
        labelTitle.text = Assets.Scripts.LeagueBattle.Model.GameTimeModel.ConvertToLocalTime(res.fightingDate).ToString("yyyy-MM-dd"); 

        // WIN puts the victory mark on the player's league and LOSE puts it on the opponent's; any
        // other value leaves both summaries as they were.
        if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.WIN)
        {
            myResult.UpdateView(res.myLeagueData, true);
            pkResult.UpdateView(res.pkLeagueData, false);
        }
        else if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.LOSE)
        {
            myResult.UpdateView(res.myLeagueData, false);
            pkResult.UpdateView(res.pkLeagueData, true);
        }
        else if (res.finalResult == LeagueBattleGetRankingPacketRes.FinalResult.TIE)
        {
            myResult.UpdateView(res.myLeagueData, false);
            pkResult.UpdateView(res.pkLeagueData, false);
        }

        // The pool only grows: with 3 rows and 5 players, two rows are created, and with 5 rows
        // and 3 players, none are.
        for (int i = playerResultList.Count; i < tempList.Count; ++i)
        {
            var temp = CreateUtils.CreateByPrefab(gbPlayer, gridView.transform, Vector3.zero, true);
            playerResultList.Add(temp.GetComponent<FightRankPlayerView>());
        }

        // Surplus rows are hidden rather than destroyed; with 5 rows and 3 players, rows 3 and 4
        // are switched off.
        for (int i = 0; i < playerResultList.Count; ++i)
        {
            if (i < tempList.Count)
            {
                // The row is activated before UpdateView, because the row loads its icon only
                // while active.
                playerResultList[i].gameObject.SetActive(true);
                playerResultList[i].UpdateView(tempList[i]);
            }
            else
            {
                playerResultList[i].gameObject.SetActive(false);
            }
        }
    }

    private void ButtonClose_OnClick()
    {
        notify(Assets.Scripts.LeagueBattle.Event.OnClickEventArgs.GetInstance(Assets.Scripts.LeagueBattle.Event.OnClickEventArgs.Action.Close));
    }

    public override void OnNotification(object sender, System.EventArgs e)
    {
        // The is test also accepts subclasses of LeagueBattleModel.
        if (sender is Assets.Scripts.LeagueBattle.Model.LeagueBattleModel)
        {
            var data = e.ToString();
            if (data == Assets.Scripts.LeagueBattle.Event.MVEventArgs.Action.RankData.ToString())
            {
                // A direct cast, so a slot 1 value of another type throws here instead of reaching
                // the null check in UpdateView.
                var res = (Packet.LeagueBattleGetRankingPacketRes)(e as Assets.Scripts.LeagueBattle.Event.MVEventArgs).model[1];
                UpdateView(res);
            }
        }
    }
}
}
