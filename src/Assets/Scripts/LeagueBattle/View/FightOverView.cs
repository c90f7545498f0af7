using UnityEngine;
using Packet;
using System;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Shows the battle result as one of three item rows chosen by outcome: index 0 for WIN, 1 for LOSE
/// and 2 for TIE. A RankData notification from the model drives both steps: SetRankShow first hides
/// every row's rank button and then sets the matching row's button, and Show(bool, result)
/// activates the panel, hides all rows, shows the matching one and plays a win or fail sound. A
/// missing ranking response is shown as a tie with no rank button.
/// </summary>
public class FightOverView : BaseComponet
{

    /// <summary>
    /// Must hold at least three rows in WIN, LOSE, TIE order, because the result is used as a fixed
    /// index.
    /// </summary>
    public FightOverItemView[] view;
    
    
    public GameObject panel;

    // Use this for initialization
    void Start()
    {
        addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
    }

    /// <summary>
    /// Result values other than the three listed leave every rank button hidden.
    /// </summary>
    public void SetRankShow(bool show, LeagueBattleGetRankingPacketRes.FinalResult result = LeagueBattleGetRankingPacketRes.FinalResult.TIE)
    {
        foreach(var i in view)
        {
            i.SetRankShow(false);
        }

        if(result ==  LeagueBattleGetRankingPacketRes.FinalResult.WIN)
        {
            view[0].SetRankShow(show);
        }
        else if(result == LeagueBattleGetRankingPacketRes.FinalResult.LOSE)
        {
            view[1].SetRankShow(show);
        }
        else if(result == LeagueBattleGetRankingPacketRes.FinalResult.TIE)
        {
            view[2].SetRankShow(show);
        }
    }


    /// <summary>
    /// Only toggles the panel; the row chosen by an earlier Show(bool, result) call stays as it
    /// was.
    /// </summary>
    public override void Show(bool show)
    {
        panel.SetActive(show);
    }

    /// <summary>
    /// The sound plays even when show is false, because it is chosen by result alone; a tie plays
    /// nothing.
    /// </summary>
    public void Show(bool show, LeagueBattleGetRankingPacketRes.FinalResult result = LeagueBattleGetRankingPacketRes.FinalResult.TIE)
    {
        panel.SetActive(show);

        foreach (var i in view)
        {
            i.gameObject.SetActive(false);
        }

        if (result == LeagueBattleGetRankingPacketRes.FinalResult.WIN)
        {
            Model.MusicManager.PlaySE_Win();
            view[0].gameObject.SetActive(show);
        }
        else if (result == LeagueBattleGetRankingPacketRes.FinalResult.LOSE)
        {
            Model.MusicManager.PlaySE_Fail();
            view[1].gameObject.SetActive(show);
        }
        else if (result == LeagueBattleGetRankingPacketRes.FinalResult.TIE)
        {
            view[2].gameObject.SetActive(show);
        }
    }

    public override void OnNotification(object sender, EventArgs e)
    {
        var data = e.ToString();
        if (data == Event.MVEventArgs.Action.RankData.ToString())
        {
            var res = (Packet.LeagueBattleGetRankingPacketRes)(e as Event.MVEventArgs).model[1];

            if(res != null)
            {
                // A nonzero error code still shows the outcome row, only without its rank button.
                if(res.errorCode == 0)
                { 
                    SetRankShow(true, res.finalResult);
                }
                else
                {
                    SetRankShow(false, res.finalResult);
                }
                Show(true, res.finalResult);
            }
            else
            {
                SetRankShow(false, LeagueBattleGetRankingPacketRes.FinalResult.TIE);
                Show(true, LeagueBattleGetRankingPacketRes.FinalResult.TIE);
            }
        }
    }
}
}
