using UnityEngine;
using Packet;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Fills one league's summary of name, win, lose and tie counts, a victory mark and the league's
/// icon. The icon is loaded only while the view is active in the hierarchy; otherwise the texture
/// keeps its previous image.
/// </summary>
public class FightRankLeagueView : BaseComponet
{
    public UILabel labelName;

    public UILabel labelWin;

    public UILabel labelLose;

    public UILabel labelTie;

    public GameObject gbVictory;

    public UITexture textureMyIcon;

    public void UpdateView(LeagueBattleLeagueData data, bool win)
    {
        labelName.text = data.leagueName;
        labelWin.text = data.leagueWin + string.Empty;
        labelLose.text = data.leagueLose + string.Empty;
        labelTie.text = data.leagueTie + string.Empty;
        gbVictory.SetActive(win);
        if(this.gameObject.activeInHierarchy)
        {
            LeagueBattleView.LoadIcon(this, data.leaguePartnerId, textureMyIcon);
        }
    }
}
}
