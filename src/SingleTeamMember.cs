using UnityEngine;
using Packet;

/// <summary>
/// One place of the team in the team editor: the partner in it, or empty (id -1); a tap takes the
/// partner out of the team.
/// </summary>
public class SingleTeamMember : MonoBehaviour
{
    [SerializeField]
    private UITexture partnerIcon;
    [SerializeField]
    private UILabel partnerLv;
    [SerializeField]
    private UILabel killTitle;
    [SerializeField]
    private UIButton memberButton;
    [SerializeField]
    private EditTeamUI editTeamUI;

    private long partnerID = -1;

    public long PARTNER_ID
    {
        get { return partnerID; }
    }

    public UITexture PARTNER_ICON_SPRITE
    {
        get { return partnerIcon; }
    }

    void Start()
    {
        EventDelegate.Set(memberButton.onClick, OnMemberButtonClickedToDo);
    }

    /// <summary>
    /// An id with no own partner (0 or -1 for an empty place) empties the place.
    /// </summary>
    public void SetTeamMemberWithOpenType(long partnerID_, NewBattleAdjustSystem.OpenBattleAdjustSystemType openType_)
    {
        Partner partner_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerID_);
        if (partner_ == null)
        {
            ClearTeamMember();
            return;
        }
        partnerID = partnerID_;
        GUIModule.SetTexture(partnerIcon, partner_.detail.icon);
        partnerLv.text = "Lv." + partner_.lv;
        killTitle.text = GetKillTitle(partner_, openType_);
        killTitle.gameObject.SetActive(editTeamUI.isShowKillTitle);
    }

    public void ClearTeamMember()
    {
        partnerID = -1;
        GUIModule.SetTexture(partnerIcon, string.Empty);
        partnerLv.text = string.Empty;
        killTitle.text = string.Empty;
    }

    public void SwitchKillTitle()
    {
        killTitle.gameObject.SetActive(!killTitle.gameObject.activeSelf);
    }

    /// <summary>
    /// The arena and the trial tower show the style the partner beats; the other modes the race.
    /// </summary>
    public static string GetKillTitle(Partner partner_, NewBattleAdjustSystem.OpenBattleAdjustSystemType openType_)
    {
        switch (openType_)
        {
            case NewBattleAdjustSystem.OpenBattleAdjustSystemType.Arena:
            case NewBattleAdjustSystem.OpenBattleAdjustSystemType.ArenaDefend:
            case NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower:
                return partner_.detail.styleKiller == null ? string.Empty : partner_.detail.styleKiller.Name;
            default:
                return partner_.detail.raceKiller == null ? string.Empty : partner_.detail.raceKiller.raceName;
        }
    }

    void OnMemberButtonClickedToDo()
    {
        if (partnerID > 0)
        {
            editTeamUI.LeaveTeam(partnerID);
        }
    }
}
