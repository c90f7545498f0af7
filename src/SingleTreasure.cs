/*
 * Fills one treasure row from a Treasure and the TreasureSystem that owns the list. The system
 * supplies the batched texture and receives SendChangeTreasure with the row's id on tap.
 * TREASURE_SID is -1 until SetTreasure runs.
 */
using UnityEngine;
using Packet;

/// <summary>
/// One treasure in the treasure list: icon and name; a tap offers it to the partner.
/// </summary>
public class SingleTreasure : MonoBehaviour
{
    [SerializeField]
    private UIButton treasureButton;
    [SerializeField]
    private UITexture treasureIcon;
    [SerializeField]
    private UILabel treasureName;

    private Treasure treasure;
    private TreasureSystem treasureSystem;

    public int TREASURE_SID
    {
        get { return treasure == null ? -1 : treasure.id; }
    }

    void Start()
    {
        EventDelegate.Set(treasureButton.onClick, OnTreasureButtonClickedToDo);
    }

    public void SetTreasure(Treasure treasure_, long partnerId_, TreasureSystem treasureSystem_)
    {
        treasure = treasure_;
        treasureSystem = treasureSystem_;
        // The sprite name comes from the treasure's detail, so detail must be set here.
        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(treasureSystem.GetDBTexture(), treasure.detail.spriteName, treasureIcon);
        treasureName.text = treasure.detail.name;
    }

    void OnTreasureButtonClickedToDo()
    {
        treasureSystem.SendChangeTreasure(treasure.id);
    }
}
