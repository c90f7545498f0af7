/*
 * A popup showing a skill's name, description and one of three numbered icons, kept as a single
 * static instance. OpenByResources reuses the live window or requests one through
 * FrontView.GetFrontView. OpenByScene fills the labels, picks the icon and opens the window at the
 * given parent and position. The static Close does nothing when there is no instance, and
 * OnDestroy clears the instance.
 */
using UnityEngine;

public class SkillInformationWindow : FrontView
{
    /// 本身
    private static SkillInformationWindow inst = null;

    [SerializeField]
    private UISprite skillIcon_1 = null;

    [SerializeField]
    private UISprite skillIcon_2 = null;

    [SerializeField]
    private UISprite skillIcon_3 = null;

    [SerializeField]
    private UILabel skillName = null;

    [SerializeField]
    private UILabel skillDescription = null;

    private void Awake()
    {
        inst = this;
    }

    public static void OpenByResources(SkillData skillData_, int costSp_, int skillNo, Transform parent = null, Vector3? localPosition = null)
    {
        // 創建英傑技能訊息視窗
        if (inst == null)
        {
            FrontView.GetFrontView<SkillInformationWindow>((skillInformationWin) =>
            {
                skillInformationWin.OpenByScene(skillData_, costSp_, skillNo, parent, localPosition);
            });
        }
        else
        {
            inst.OpenByScene(skillData_, costSp_, skillNo, parent, localPosition);
        }
    }

    public void OpenByScene(SkillData skillData_, int costSp_, int skillNo, Transform parent = null, Vector3? localPosition = null)
    {
        this.skillName.text = skillData_.name;
        // effectIntro is a format string whose {0} receives the SP cost; for example, a cost of 30
        // appears as 30 at that spot.
        this.skillDescription.text = string.Format(skillData_.effectIntro, costSp_);

        // All icons are hidden first. A skillNo of 1 to 3 shows one icon, and any other value
        // leaves none visible.
        this.skillIcon_1.gameObject.SetActive(false);
        this.skillIcon_2.gameObject.SetActive(false);
        this.skillIcon_3.gameObject.SetActive(false);

        switch (skillNo)
        {
            case 1:
                this.skillIcon_1.gameObject.SetActive(true);
                break;
            case 2:
                this.skillIcon_2.gameObject.SetActive(true);
                break;
            case 3:
                this.skillIcon_3.gameObject.SetActive(true);
                break;

        }

        // The window opens only after its content is filled.
        this.Open(parent, localPosition);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // 清除 singleton
        inst = null;
    }

    /// <summary>
    /// 關閉
    /// </summary>
    public static void Close()
    {
        if (inst == null)
        {
            return;
        }
        inst.OnClose();
    }
}
