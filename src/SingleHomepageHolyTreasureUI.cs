using UnityEngine;
using Packet;

/// <summary>
/// One holy treasure of the homepage's list: icon, name, the partner using it and the new mark;
/// a tap shows its info.
/// </summary>
public class SingleHomepageHolyTreasureUI : MonoBehaviour
{
    [SerializeField]
    private UIButton holyTreasureButton;
    [SerializeField]
    private UITexture holyTreasureIcon;
    [SerializeField]
    private UILabel holyTreasureName;
    [SerializeField]
    private UITexture userIcon;
    [SerializeField]
    private GameObject newHint;

    private HolyTreasure holyTreasure;
    private HomepageHolyTreasureSystem homepageHolyTreasureSystem;

    public HolyTreasure HOLY_TREASURE
    {
        get { return holyTreasure; }
    }

    void Start()
    {
        EventDelegate.Set(holyTreasureButton.onClick, OnHolyTreasureButtonClickedToDo);
    }

    public void SetTreasure(HolyTreasure holyTreasure_, HomepageHolyTreasureSystem homepageHolyTreasureSystem_)
    {
        holyTreasure = holyTreasure_;
        homepageHolyTreasureSystem = homepageHolyTreasureSystem_;
        gameObject.name = "SingleHomepageHolyTreasure_" + holyTreasure.id;
        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(homepageHolyTreasureSystem.GetDBTexture(), holyTreasure.detail.spriteName, holyTreasureIcon);
        holyTreasureName.text = holyTreasure.detail.name;
        newHint.SetActive(holyTreasure.IsNew);
        UpdateTreasureUser();
    }

    /// <summary>
    /// The icon of the partner using the holy treasure; none when no one does.
    /// </summary>
    public void UpdateTreasureUser()
    {
        Partner user_ = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);
        userIcon.gameObject.SetActive(user_ != null);
        GUIModule.SetTexture(userIcon, user_ == null ? string.Empty : user_.detail.icon);
    }

    void OnHolyTreasureButtonClickedToDo()
    {
        homepageHolyTreasureSystem.HolyTreasureSelected(holyTreasure.id);
    }
}
