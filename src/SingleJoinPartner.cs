using UnityEngine;
using Packet;

/// <summary>
/// One partner in the team editor's list: icon, level and stars; a tap puts it into the team.
/// </summary>
public class SingleJoinPartner : MonoBehaviour
{
    [SerializeField]
    private UITexture partnerIcon;
    [SerializeField]
    private UILabel partnerLv;
    [SerializeField]
    private UILabel killTitle;
    [SerializeField]
    private UIButton partnerButton;
    [SerializeField]
    private GameObject guardianHint;

    private Partner partner;
    private EditTeamUI editTeamUI;

    public Partner PARTNER
    {
        get { return partner; }
    }

    public UITexture PARTNER_ICON_SPRITE
    {
        get { return partnerIcon; }
    }

    void Start()
    {
        EventDelegate.Set(partnerButton.onClick, OnPartnerButtonClickedToDo);
    }

    /// <summary>
    /// friendsGuardianStatus_ marks a partner that guards for the boss mode.
    /// </summary>
    public void SetJoinPartner(Partner partner_, bool friendsGuardianStatus_, EditTeamUI editTeamUI_, NewBattleAdjustSystem.OpenBattleAdjustSystemType openType_)
    {
        partner = partner_;
        editTeamUI = editTeamUI_;
        GUIModule.SetTexture(partnerIcon, partner_.detail.icon);
        partnerLv.text = "Lv." + partner_.lv;
        killTitle.text = SingleTeamMember.GetKillTitle(partner_, openType_);
        killTitle.gameObject.SetActive(editTeamUI_.isShowKillTitle);
        guardianHint.SetActive(friendsGuardianStatus_);
    }

    /// <summary>
    /// A partner that cannot join (in the team already, or locked) leaves the list.
    /// </summary>
    public void SwitchJoinPartner(bool isCanJoin_)
    {
        gameObject.SetActive(isCanJoin_);
    }

    public void SwitchKillTitle()
    {
        killTitle.gameObject.SetActive(!killTitle.gameObject.activeSelf);
    }

    void OnPartnerButtonClickedToDo()
    {
        editTeamUI.JoinToTeam(partner);
    }
}
