/*
 * Extends the base item slot with activity-bonus markers and a bag-full marker. SetActivityBonus
 * accepts a bonus only when its acquisition holds exactly one entry across packs, equipments,
 * treasures and holy treasures. It sends that entry to the matching base setter and then turns on
 * the marker that matches the bonus type. SetItem adds a bag-limit check after the base display,
 * and OnDisable hides both bonus markers so a reused slot starts without them.
 */
using UnityEngine;

/// <summary>
/// 道具物件
/// </summary>
public class ItemObject : ItemObjectBase
{
    [SerializeField]
    private GameObject designationTypeBonus = null;

    [SerializeField]
    private GameObject extraDrop = null;

    /// <summary>
    /// 讀取活動Bonus 道具資訊
    /// </summary>
    public void SetActivityBonus(Packet.ActivityBonus activityBonus)
    {
        // Entries are counted across all four lists; for example, one pack plus one equipment
        // gives 2, and the method returns without touching the display.
        var itemCount = 0;
        itemCount += activityBonus.acquisition.packs.Count;
        itemCount += activityBonus.acquisition.equipments.Count;
        itemCount += activityBonus.acquisition.treasures.Count;
        itemCount += activityBonus.acquisition.holyTreasures.Count;

        if (itemCount != 1)
        {
            return;
        }

        var itemName = string.Empty;
        if (activityBonus.acquisition.packs.Count > 0)
        {
            Packet.Pack pack = activityBonus.acquisition.packs[0];
            this.SetItem(pack.detail, pack.amount);
            itemName = pack.detail.name;
        }
        else if (activityBonus.acquisition.equipments.Count > 0)
        {
            Packet.Equipment equipment = activityBonus.acquisition.equipments[0];
            this.SetEquipment(equipment);
            itemName = equipment.detail.name;
        }
        else if (activityBonus.acquisition.treasures.Count > 0)
        {
            Packet.Treasure treasure = activityBonus.acquisition.treasures[0];
            this.SetTreasure(treasure);
            itemName = treasure.detail.name;
        }
        else if (activityBonus.acquisition.holyTreasures.Count > 0)
        {
            Packet.HolyTreasure holyTreasure = activityBonus.acquisition.holyTreasures[0];
            this.SetHolyTreasure(holyTreasure);
            itemName = holyTreasure.detail.name;
        }

        // Both markers are optional. Each one's state follows the bonus type, so at most one of
        // them is on.
        if (this.designationTypeBonus != null)
        {
            this.designationTypeBonus.SetActive(activityBonus.type == Packet.ActivityBonus.BonusType.DesignationTypeBonus);
        }

        if (this.extraDrop != null)
        {
            this.extraDrop.SetActive(activityBonus.type == Packet.ActivityBonus.BonusType.ExtraDrop);
        }
    }

    /// <summary>
    /// 讀取道具資訊
    /// </summary>
    /// <param name="_itemData">ItemData</param>
    /// <param name="_itemAmount">道具數量</param>
    public override void SetItem(ItemData _itemData, int _itemAmount)
    {
        base.SetItem(_itemData, _itemAmount);

        // 道具滿

        if (itemAmountFull != null && _itemData != null)
        {
            // The marker shows when the bag already holds at least the item's limit; for example,
            // 99 held against a limit of 99 shows it.
            var dataModel = TeldatiaModuleManager.dataModule;
            var bagData = dataModel.bagService.FindByItemId(_itemData.id);

            itemAmountFull.SetActive(bagData.amount >= _itemData.limit);
        }

    }

    /// <summary>
    /// A disabled slot drops both bonus markers so that the next bonus starts from a clean state.
    /// </summary>
    private void OnDisable()
    {
        if (this.designationTypeBonus != null)
        {
            this.designationTypeBonus.SetActive(false);
        }

        if (this.extraDrop != null)
        {
            this.extraDrop.SetActive(false);
        }
    }

}
