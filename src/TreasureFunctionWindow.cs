using UnityEngine;
using Packet;

/// <summary>
/// The treasure a partner wears: icon, name and the partner using it. Its buttons (change, take
/// off) call the treasure system.
/// </summary>
public class TreasureFunctionWindow : MonoBehaviour
{
    [SerializeField]
    private UITexture treasureIcon;
    [SerializeField]
    private UILabel treasureName;
    [SerializeField]
    private UILabel useState;

    private Treasure treasure;

    public void OpenTreasureInfo(int treasureSid_)
    {
        treasure = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(treasureSid_);
        gameObject.SetActive(true);
        GUIModule.SetTexture(treasureIcon, treasure.detail.spriteName);
        treasureName.text = treasure.detail.name;
        Partner user_ = TeldatiaModuleManager.dataModule.treasureService.GetTreasureUser(treasure.id);
        useState.text = TeldatiaModuleManager.dataModule.GetGameText(user_ == null ? GameTextEnum.EQUIP_USE_STATE_NOONE_USE : GameTextEnum.EQUIP_USE_STATE_USING);
    }

    public void CloseTreasureInfo()
    {
        treasure = null;
        treasureIcon.mainTexture = null;
        treasureName.text = string.Empty;
        useState.text = string.Empty;
        gameObject.SetActive(false);
    }
}
