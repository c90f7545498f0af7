using UnityEngine;
using Packet;
using Assets.Scripts.LeagueBattle.Event;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Fills one ranking row for a player and keeps the leader partner id. Clicking the gift button
/// sends a Gift event carrying that id.
/// </summary>
public class FightRankPlayerView : BaseComponet
{
    /// <summary>
    /// Set by UpdateView; a click before the first update sends 0.
    /// </summary>
    public long leaderId;

    public UITexture texture;

    public UILabel labelNumber;

    public UILabel labelName;

    public UILabel labelLeagueName;

    public UILabel labelRank;

    public UILabel labelScore;

    public UILabel labelWinCount;

    public UIButton gbGift;

    // Use this for initialization
    void Start()
    {
        addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));

        gbGift.onClick.Add(new EventDelegate(ButtonGift_OnClick));
    }

    public void UpdateView(LeagueBattleRankData res)
    {
        leaderId = res.leaderPartnerId;
        labelNumber.text = res.rank + string.Empty;
        labelName.text = res.playerName;
        labelLeagueName.text = res.leagueName;
        // The label shows "Rank." followed by the player's level field.
        labelRank.text = "Rank." + res.playerLv;
        labelScore.text = res.score + string.Empty;
        labelWinCount.text = res.breakTeamNumber + string.Empty;
        // The icon loads only while the row is active in the hierarchy; FightRankView activates a
        // row before updating it.
        if(this.gameObject.activeInHierarchy)
        {
            LeagueBattleView.LoadIcon(this, res.leaderPartnerId, texture);
        }
        // The gift button shows only for rows whose isGetLuckyGift flag is set.
        gbGift.gameObject.SetActive(res.isGetLuckyGift);
    }

    public void ButtonGift_OnClick()
    {
        notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Gift,leaderId));
    }
}
}
