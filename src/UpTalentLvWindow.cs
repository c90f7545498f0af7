/*
 * Opens on a partner's talent node and looks up the talent row one level up at the same star rank,
 * then shows its name and point cost. Confirm sends the upgrade for the stored node's sequence.
 * The reply callback refreshes the info window and closes this one. The close button is wired to
 * the info window's close method.
 */
using UnityEngine;
using Packet;

/// <summary>
/// Raises an opened talent node one level: shows the next level's name and crystal cost, and asks
/// the server on confirm.
/// </summary>
public class UpTalentLvWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel nextTalentName;
    [SerializeField]
    private UILabel costPoint;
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
        EventDelegate.Set(closeButton.onClick, talentInfoWindow.CloseUpTalentLvWindow);
    }

    public void OpenUpTalentLvWindow(Partner partner_, TalentTree talentTree_)
    {
        talentTree = talentTree_;
        TalentData next_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talentTree_.sequence, talentTree_.lv + 1, talentTree_.starRank);
        // If no row exists for lv + 1, both labels are left empty.
        nextTalentName.text = next_ == null ? string.Empty : next_.name;
        costPoint.text = next_ == null ? string.Empty : next_.costPoint.ToString();
        gameObject.SetActive(true);
    }

    public void CloseUpTalentLvWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnConfirmButtonClickedToDo()
    {
        // OpenUpTalentLvWindow must run before confirm, because the request reads
        // talentTree.sequence from the node stored there.
        talentTreeSystem.SendUpgradeTalentNodePacket(talentTree.sequence, () =>
        {
            // Passes true here. The star-rank window passes false.
            talentTreeSystem.CheckTalentPointPlayAnim(true);
            talentInfoWindow.UpdateContent();
            talentInfoWindow.CloseUpTalentLvWindow();
        });
    }
}
