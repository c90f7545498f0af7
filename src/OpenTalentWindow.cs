using UnityEngine;
using Packet;

/// <summary>
/// The window of a talent node not opened yet: its first level's name, text and crystal cost; the
/// open button asks the server to open it once the node's conditions are met.
/// </summary>
public class OpenTalentWindow : FrontView
{
    [SerializeField]
    private UILabel talentName;
    [SerializeField]
    private UILabel talentIntro;
    [SerializeField]
    private UILabel costPoint;
    [SerializeField]
    private UIButton openButton;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private TalentTreeSystem talentTreeSystem;

    private int sequence = -1;
    private bool isFinishPreCondition;

    void Start()
    {
        EventDelegate.Set(openButton.onClick, OnOpenButtonClickedToDo);
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
    }

    public void OpenByScene(Transform parent_, Vector3 pos_, Partner partner_, int sequence_, bool isFinishPreCondition_)
    {
        sequence = sequence_;
        isFinishPreCondition = isFinishPreCondition_;
        TalentData talentData_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, sequence_, 1, 1);
        talentName.text = talentData_ == null ? string.Empty : talentData_.name;
        talentIntro.text = talentData_ == null ? string.Empty : talentData_.description;
        costPoint.text = talentData_ == null ? string.Empty : talentData_.costPoint.ToString();
        Open(parent_, pos_);
    }

    /// <summary>
    /// A node whose partner level or earlier nodes are not reached yet is refused here.
    /// </summary>
    public void OnOpenButtonClickedToDo()
    {
        if (!isFinishPreCondition)
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, Constants.TalentTreeConstants.PRETALENT_NOT_FINISH_TITLE, Constants.TalentTreeConstants.PRETALENT_NOT_FINISH_CONTENT);
            return;
        }
        talentTreeSystem.SendUpgradeTalentNodePacket(sequence, () => talentTreeSystem.CheckTalentPointPlayAnim(true));
    }

    public void OnCloseButtonClickedToDo()
    {
        OnClose();
    }
}
