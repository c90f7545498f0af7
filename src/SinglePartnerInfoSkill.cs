using UnityEngine;

/// <summary>
/// One active skill in the partner's details: its name and SP cost, gray until its talent is
/// learned; a tap shows the skill's window.
/// </summary>
public class SinglePartnerInfoSkill : MonoBehaviour
{
    [SerializeField]
    private UILabel skillName;
    [SerializeField]
    private UILabel skillSp;
    [SerializeField]
    private UIButton skillButton;

    private SkillData skillData;
    private int costSp;
    private int skillNo;

    void Start()
    {
        EventDelegate.Set(skillButton.onClick, OnSkillButtonClickedToDo);
    }

    public void OpenSkillInfo(SkillData skillData_, int costSp_, bool isLearned_, int skillNo_)
    {
        skillData = skillData_;
        costSp = costSp_;
        skillNo = skillNo_;
        skillName.text = skillData_.name;
        skillSp.text = costSp_.ToString();
        skillName.color = isLearned_ ? Color.white : Color.gray;
        gameObject.SetActive(true);
    }

    void OnSkillButtonClickedToDo()
    {
        SkillInformationWindow.OpenByResources(skillData, costSp, skillNo);
    }
}
