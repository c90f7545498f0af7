/*
 * Fills one list row from a HolyTreasure and the HolyTreasureSystem that owns the list. The system
 * supplies the batched texture the icon is drawn from, and it receives the change request on tap.
 * HOLY_TREASURE_SID gives the row's id, or -1 before SetHolyTreasure runs.
 */
using UnityEngine;
using Packet;

/// <summary>
/// One holy treasure in the partner's holy treasure list: icon and name; a tap offers it to the
/// partner.
/// </summary>
public class SingleHolyTreasure : MonoBehaviour
{
    [SerializeField]
    private UIButton holyTreasureButton;
    [SerializeField]
    private UITexture holyTreasureIcon;
    [SerializeField]
    private UILabel holyTreasureName;

    private HolyTreasure holyTreasure;
    private HolyTreasureSystem holyTreasureSystem;

    public int HOLY_TREASURE_SID
    {
        get { return holyTreasure == null ? -1 : holyTreasure.id; }
    }

    void Start()
    {
        EventDelegate.Set(holyTreasureButton.onClick, OnHolyTreasureButtonClickedToDo);
    }

    public void SetHolyTreasure(HolyTreasure holyTreasure_, long partnerId_, HolyTreasureSystem holyTreasureSystem_)
    {
        holyTreasure = holyTreasure_;
        holyTreasureSystem = holyTreasureSystem_;
        // The sprite name comes from the treasure's detail, so detail must be set when this runs.
        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(holyTreasureSystem.GetDBTexture(), holyTreasure.detail.spriteName, holyTreasureIcon);
        holyTreasureName.text = holyTreasure.detail.name;
    }

    void OnHolyTreasureButtonClickedToDo()
    {
        holyTreasureSystem.SendChangeHolyTreasure(holyTreasure.id);
    }
}
