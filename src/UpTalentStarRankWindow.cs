/*
 * Opens on a partner's talent node and looks up the row at the same level with one more star rank,
 * then shows that rank and its money cost. Confirm sends the star-rank upgrade for the stored
 * node's sequence. The reply callback refreshes the info window and closes this one. The close
 * button is wired to the info window's close method.
 */
using UnityEngine;
using Packet;

/// <summary>
/// Raises an opened talent node one star rank: shows the money it costs, and asks the server on
/// confirm.
/// </summary>
public class UpTalentStarRankWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel nextStarRank;
    [SerializeField]
    private UILabel costMoney;
    [SerializeField]
    private UIButton confirmButton;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private TalentTreeSystem talentTreeSystem;
    [SerializeField]
    private TalentInfoWindow talentInfoWindow;

    private TalentTree talentTree;

    void Start()
    {
        EventDelegate.Set(confirmButton.onClick, OnConfirmButtonClickedToDo);
        EventDelegate.Set(closeButton.onClick, talentInfoWindow.CloseUpTalentStarRankWindow);
    }

    public void OpenUpTalentStarRankWindow(Partner partner_, TalentTree talentTree_)
    {
        talentTree = talentTree_;
        // The lookup keeps the current level and asks for starRank + 1. The level window does the
        // reverse.
        TalentData next_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talentTree_.sequence, talentTree_.lv, talentTree_.starRank + 1);
        // The next rank is shown even when no row exists for it. In that case only the cost label
        // is left empty.
        nextStarRank.text = (talentTree_.starRank + 1).ToString();
        costMoney.text = next_ == null ? string.Empty : next_.rankUpCost.ToString();
        gameObject.SetActive(true);
    }

    public void CloseUpTalentStarRankWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnConfirmButtonClickedToDo()
    {
        talentTreeSystem.SendUpgradeTalentStarRankPacket(talentTree.sequence, () =>
        {
            // Passes false here. The level window passes true.
            talentTreeSystem.CheckTalentPointPlayAnim(false);
            talentInfoWindow.UpdateContent();
            talentInfoWindow.CloseUpTalentStarRankWindow();
        });
    }
}
