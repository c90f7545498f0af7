/*
 * Tracks the player's equipment list and answers lookups and calculations about it: static
 * equipment, suit, gem, and job data are loaded lazily from the data module and cached in private
 * arrays, and the first method that needs a table fills it. Partner totals combine per-item stats
 * with suit tier bonuses, and star-rank stats scale item stats by a per-mille rank bonus. Forging
 * hammers and evolve costs are resolved from configurable parameters. Visible lists pass through a
 * tutorial-progress filter that hides one configured equipment until the player has progressed far
 * enough, while internal lookups use the unfiltered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

public class EquipService : ServiceBase, IEquipService
{
    /// <summary>
    /// Unfiltered backing list; lookups such as GetMyEquipment and GetEquipmentsByPartIndex read
    /// this directly, so a hidden tutorial equipment is still found by sid here.
    /// </summary>
    private List<Equipment> equipments = new List<Equipment>();
    /// <summary>
    /// Equipment-type rows only, shared by GetEquipData, GetSuitEquipDatas and
    /// GetEquipDataBySliceID; each reloads it when it is null or empty, so an empty source table is
    /// reloaded on every call.
    /// </summary>
    private ItemData[] equipDatas { get; set; }
    private SuitData[] suitDatas { get; set; }
    private GemAbilityData[] gemAbilityDatas { get; set; }

    /// <summary>
    /// The getter returns the filtered view: once the tutorial threshold is reached it returns the
    /// backing list itself, so callers that modify the result modify stored state; before that it
    /// returns a new list without the hidden equipment.
    /// </summary>
    public List<Equipment> Equipments
    {
        get
        {
            return FilterHideEquipment(equipments);
        }
        set
        {
            equipments = value;
        }
    }

    public JobData[] jobDatas { get; set; }

    /// <summary>
    /// 從裝備列表中找特定裝備
    /// </summary>
    /// <param name="equipSid_"></param>
    /// <returns></returns>
    public Equipment GetMyEquipment(int equipSid_)
    {
        // Matches on the per-player sid, not the item data id; returns null when no equipment has
        // that sid.
        return equipments.FirstOrDefault(x => x.sid == equipSid_);
    }

    /// <summary>
    /// 依據裝備ItemDataID取裝備資料
    /// </summary>
    /// <param name="equipItemID_"></param>
    /// <returns></returns>
    public ItemData GetEquipData(long equipItemID_)
    {
        if (equipDatas == null || equipDatas.Length == 0)
        {
            // Lazy load: the full item table is filtered down to equipment-type entries once and
            // kept until the array is empty.
            equipDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>().Where(x => x.type == Constants.ItemType.EQUIPMENT).ToArray();
        }
        return equipDatas.FirstOrDefault(x => x.id == equipItemID_);
    }
    /// <summary>
    /// 依據超夥伴ID，加總身上裝備與套裝的能力
    /// </summary>
    /// <param name="partnerId_"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetEquipTotalAbility(long partnerId_)
    {
        // Sums ability values into ability-type keys 1 to 12 (1 physicalAtk, 2 magicAtk, through
        // 12 resistant, in the order below), counting suit pieces on the way and then adding every
        // suit tier the counts reach.
        Dictionary<int, int> abilityDic = new Dictionary<int, int>();
        Dictionary<int, int> suitDic = new Dictionary<int, int>();
        Partner partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerId_);
        // Sids with no matching owned equipment, or whose item data is missing, are skipped rather
        // than failing the total.
        for (int i = 0; i < partner.equipmentSids.Count; i++)
        {
            Equipment equiped = GetMyEquipment(partner.equipmentSids[i]);            
            if (equiped == null)
                continue;
            ItemData equipItemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(equiped.equipId);
            if (equipItemData == null)
                continue;
            // Only positive stats are added, so an ability absent from every item never appears as
            // a key with value zero.
            if (equipItemData.physicalAtk > 0)
                ChackEquipAbility(ref abilityDic, 1, equipItemData.physicalAtk);
            if (equipItemData.magicAtk > 0)
                ChackEquipAbility(ref abilityDic, 2, equipItemData.magicAtk);
            if (equipItemData.physicalDef > 0)
                ChackEquipAbility(ref abilityDic, 3, equipItemData.physicalDef);
            if (equipItemData.magicDef > 0)
                ChackEquipAbility(ref abilityDic, 4, equipItemData.magicDef);
            if (equipItemData.cri > 0)
                ChackEquipAbility(ref abilityDic, 5, equipItemData.cri);
            if (equipItemData.atkSpeed > 0)
                ChackEquipAbility(ref abilityDic, 6, equipItemData.atkSpeed);
            if (equipItemData.hit > 0)
                ChackEquipAbility(ref abilityDic, 7, equipItemData.hit);
            if (equipItemData.dodge > 0)
                ChackEquipAbility(ref abilityDic, 8, equipItemData.dodge);
            if (equipItemData.hp > 0)
                ChackEquipAbility(ref abilityDic, 9, equipItemData.hp);
            if (equipItemData.spMax > 0)
                ChackEquipAbility(ref abilityDic, 10, equipItemData.spMax);
            if (equipItemData.moveSpeed > 0)
                ChackEquipAbility(ref abilityDic, 11, equipItemData.moveSpeed);
            if (equipItemData.resistant > 0)
                ChackEquipAbility(ref abilityDic, 12, equipItemData.resistant);
            // Only the first suit entry of an item counts toward its group, so an item contributes
            // to at most one suit group.
            if (equipItemData.suit != null && equipItemData.suit.Length > 0)
            {
                if (!suitDic.ContainsKey(equipItemData.suit[0].group))
                {
                    suitDic.Add(equipItemData.suit[0].group, 1);
                }
                else
                {
                    suitDic[equipItemData.suit[0].group] = suitDic[equipItemData.suit[0].group] + 1;
                }
            }     
        }
        // Each suit row whose equipCount is at or below the number of pieces worn applies, so
        // tiers stack: with rows at 2 and 4 pieces, wearing 3 adds only the 2-piece bonus, and
        // wearing 4 adds both.
        foreach (int key in suitDic.Keys)
        {
            // This local array holds only the rows for the current group and hides the cached
            // field of the same name inside the loop.
            SuitData[] suitDatas = GetSuitDatasByGroupID(key);
            if (suitDatas == null)
                continue;
            for (int i = 0; i < suitDatas.Length; i++)
            {
                if (suitDatas[i].equipCount <= suitDic[key])
                {
                    if (suitDatas[i].physicalAtk > 0)
                        ChackEquipAbility(ref abilityDic, 1, suitDatas[i].physicalAtk);
                    if (suitDatas[i].magicAtk > 0)
                        ChackEquipAbility(ref abilityDic, 2, suitDatas[i].magicAtk);
                    if (suitDatas[i].physicalDef > 0)
                        ChackEquipAbility(ref abilityDic, 3, suitDatas[i].physicalDef);
                    if (suitDatas[i].magicDef > 0)
                        ChackEquipAbility(ref abilityDic, 4, suitDatas[i].magicDef);
                    if (suitDatas[i].cri > 0)
                        ChackEquipAbility(ref abilityDic, 5, suitDatas[i].cri);
                    if (suitDatas[i].atkSpeed > 0)
                        ChackEquipAbility(ref abilityDic, 6, suitDatas[i].atkSpeed);
                    if (suitDatas[i].hit > 0)
                        ChackEquipAbility(ref abilityDic, 7, suitDatas[i].hit);
                    if (suitDatas[i].dodge > 0)
                        ChackEquipAbility(ref abilityDic, 8, suitDatas[i].dodge);
                    if (suitDatas[i].hp > 0)
                        ChackEquipAbility(ref abilityDic, 9, suitDatas[i].hp);
                    if (suitDatas[i].spMax > 0)
                        ChackEquipAbility(ref abilityDic, 10, suitDatas[i].spMax);
                    if (suitDatas[i].moveSpeed > 0)
                        ChackEquipAbility(ref abilityDic, 11, suitDatas[i].moveSpeed);
                    if (suitDatas[i].resistant > 0)
                        ChackEquipAbility(ref abilityDic, 12, suitDatas[i].resistant);
                }
            }
        }
        return abilityDic;
    }
    /// <summary>
    /// Adds the value to the existing total for the ability type, or creates the entry with that
    /// value.
    /// </summary>
    private void ChackEquipAbility(ref Dictionary<int, int> dic_, int abilityType_, int abilityValue_)
    {
        if (dic_.ContainsKey(abilityType_))
        {            
            dic_[abilityType_] = dic_[abilityType_] + abilityValue_;
        }
        else
        {
            dic_.Add(abilityType_, abilityValue_);
        }
    }
    /// <summary>
    /// 根據裝備稀有度，取得icon外框顏色名稱
    /// </summary>
    /// <param name="rare_"></param>
    /// <returns></returns>
    public string GetEquipOutlineByRare(int rare_)
    {
        // Rarities 5, 6 and 7 share one outline name; any rarity outside 1 to 7, including zero or
        // negatives, falls back to the rarity-1 outline.
        switch (rare_)
        {
            case 1:
                return "Icon_White";
            case 2:
                return "Icon_Green";
            case 3:
                return "Icon_Blue";
            case 4:
                return "Icon_Purple";
            case 5:
                return "Icon_Orange";
            case 6:
                return "Icon_Orange";
            case 7:
                return "Icon_Orange";
            default:
                return "Icon_White";
        }
    }

    /// <summary>
    /// 依據套裝類型ID找陣列
    /// </summary>
    /// <param name="groupID_">套裝類型ID</param>
    /// <returns></returns>
    public SuitData[] GetSuitDatasByGroupID(int groupID_)
    {
        // Loads the whole suit table once, then filters on each call; the result is a new array,
        // empty when no row has the group.
        if (suitDatas == null || suitDatas.Length <= 0)
        {
            suitDatas = TeldatiaModuleManager.dataModule.LoadSourceData<SuitData>();
        }
        return suitDatas.Where(x => x.group == groupID_).ToArray();
    }
    /// <summary>
    /// 依據套裝類型ID找該套裝的裝備資料
    /// </summary>
    /// <param name="groupID_">套裝類型ID</param>
    /// <returns></returns>
    public ItemData[] GetSuitEquipDatas(int groupID_)
    {
        // Same lazy load as GetEquipData; groups are matched only on each item's first suit entry.
        if (equipDatas == null || equipDatas.Length <= 0)
        {
            equipDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>().Where(x => x.type == Constants.ItemType.EQUIPMENT).ToArray();
        }
        List<ItemData> suitEquip_ = new List<ItemData>();
        for(int i=0;i< equipDatas.Length; i++)
        {
            if(equipDatas[i].suit!=null && equipDatas[i].suit.Length > 0 && equipDatas[i].suit[0].group== groupID_)
            {
                suitEquip_.Add(equipDatas[i]);
            }
        }
        return suitEquip_.ToArray();
    }

    /// <summary>
    /// 依據部位取得玩家裝備
    /// </summary>
    /// <param name="partIndex_"></param>
    /// <returns></returns>
    public List<Equipment> GetEquipmentsByPartIndex(int partIndex_)
    {
        // Returns null only when the backing list itself is null; an owned equipment with no item
        // data is skipped.
        if (equipments == null)
            return null;
        List<Equipment> equips_ = new List<Equipment>();        
        for (int i = 0; i < equipments.Count; i++)
        {
            ItemData data_ = GetEquipData(equipments[i].equipId);
            if (data_ == null)
                continue;
            if (data_.equipPart == partIndex_)
            {
                equips_.Add(equipments[i]);
            }
        }
        // Filtered like the Equipments property, so a hidden tutorial equipment is left out even
        // if it matches the part.
        return FilterHideEquipment(equips_);
    }

    /// <summary>
    /// 檢查這裝備是否有上超夥伴身上，回傳超夥伴
    /// </summary>
    /// <param name="equipSid_">玩家遊戲內裝備sid</param>
    /// <returns></returns>
    public Partner GetEquipmentUser(int equipSid_)
    {
        // Returns the first partner whose equipped sids include this sid, or null when the
        // equipment is unequipped.
        Partner[] partners = TeldatiaModuleManager.dataModule.partnerService.partners;
        for (int i = 0; i < partners.Length; i++)
        {
            if (partners[i].equipmentSids.Contains(equipSid_))
            {
                return partners[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根據寶石能力ID，取得資料
    /// </summary>
    /// <param name="gemAbilityID_"></param>
    /// <returns></returns>
    public GemAbilityData GetGemAbilityData(long gemAbilityID_)
    {
        if (gemAbilityDatas == null || gemAbilityDatas.Length <= 0)
        {
            // Cached like the other tables; reloaded while the array is empty.
            gemAbilityDatas = dataModule.LoadSourceData<GemAbilityData>();
        }
        return gemAbilityDatas.FirstOrDefault(x => x.id == gemAbilityID_);
    }

    /// <summary>
    /// 根據寶石能力ID，取得道具資料
    /// </summary>
    /// <param name="gemAbilityID_"></param>
    /// <returns></returns>
    public ItemData GetGemItemDataByAbilityDataId(long gemAbilityID_)
    {
        // Loads the item table on each call and keeps no copy; the gem item is the first gem-type
        // item whose value field equals the ability id, or null.
        ItemData[] itemDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>();
        return itemDatas.Where(x => x.type == Constants.ItemType.GEM).FirstOrDefault(x => x.value == gemAbilityID_);
    }

    /// <summary>
    /// 優先使用 1號錘，依照價格依次遞增
    /// </summary>
    /// <param name="equipID_"></param>
    /// <returns></returns>
    public long GetUsedHammer(long equipID_)      
    {
        // Hammers are tried in order 1, 2, 3: a hammer qualifies when the equipment's rarity is at
        // or under that hammer's configured rarity cap and the bag holds at least one of it.
        // Example: with caps 2, 4 and 6, rarity 3 skips hammer 1 and returns hammer 2 if owned,
        // otherwise hammer 3 if owned, otherwise -1.
        ItemData equipment_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipID_);
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER1_RARE_MAX)))
        {
            Pack hammer1 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER1)));
            // Both checks are needed: an id at or above zero marks a found bag entry, and the
            // amount rules out an entry with zero stock.
            if (hammer1.id >= 0 && hammer1.amount > 0)
            {
                return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER1));
            }
        }
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER2_RARE_MAX)))
        {
            Pack hammer2 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER2)));
            if (hammer2.id >= 0 && hammer2.amount > 0)
            {
                return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER2));
            }
        }
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER3_RARE_MAX)))
        {
            Pack hammer3 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER3)));
            if (hammer3.id >= 0 && hammer3.amount > 0)
            {
                return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER3));
            }
        }
        // -1 means no owned hammer can forge this rarity, either because none is held or because
        // the rarity exceeds every cap.
        return -1;
    }

    /// <summary>
    /// 這個裝備，顯示最低的可打造錘子
    /// </summary>
    /// <param name="equipID_"></param>
    /// <returns></returns>
    public long GetLowestHammer(long equipID_)
    {
        // Same cap order as GetUsedHammer but without the bag check, so it names the cheapest
        // hammer that could forge the item whether or not the player owns one.
        ItemData equipment_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipID_);
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER1_RARE_MAX)))
        {
            return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER1));
        }
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER2_RARE_MAX)))
        {
            return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER2));
        }
        if (equipment_.rare <= System.Convert.ToInt32(ParameterData.Find(ParameterEnum.HAMMER3_RARE_MAX)))
        {
            return Convert.ToInt32(ParameterData.Find(ParameterEnum.TICKET_ID_HAMMER3));
        }
        return -1;
    }

    /// <summary>
    /// 這裡只會改變玩家身上的裝備，不會崁入身上的寶石
    /// </summary>
    /// <param name="equipment_"></param>
    public void AddNewEquipment(Equipment equipment_)
    {
        // Duplicates are ignored by the list's equality check, so adding the same equipment twice
        // keeps one entry.
        if (equipments.Contains(equipment_))
            return;
        equipments.Add(equipment_);
    }

    /// <summary>
    /// 移除這個玩家身上指定的裝備
    /// </summary>
    /// <param name="equipment_"></param>
    public void RemoveEquipment(Equipment equipment_)
    {
        // Removing an equipment that is not in the list does nothing.
        if (!equipments.Contains(equipment_))
            return;
        equipments.Remove(equipment_);
    }

    /// <summary>
    /// 依據裝備碎片ID取裝備資料
    /// </summary>
    /// <param name="equipSliceID_"></param>
    /// <returns></returns>
    public ItemData GetEquipDataBySliceID(long equipSliceID_)
    {
        if (equipDatas == null || equipDatas.Length == 0)
        {
            equipDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>().Where(x => x.type == Constants.ItemType.EQUIPMENT).ToArray();
        }
        // Equipment rows without a slice item are skipped; returns the first equipment whose slice
        // item id matches, or null.
        return equipDatas.FirstOrDefault(x => x.sliceItem!=null && x.sliceItem.id == equipSliceID_);
    }

    public JobData GetJobDataByID(int jobID_)
    {
        // Job rows are cached on the public jobDatas property, so data assigned from outside is
        // used instead of loading while it is non-empty.
        if (jobDatas == null || jobDatas.Length <= 0)
        {
            jobDatas = TeldatiaModuleManager.dataModule.LoadSourceData<JobData>();
        }
        return jobDatas.FirstOrDefault(x => x.id == jobID_);
    }

    /// <summary>
    /// 回傳的Key是能力名稱，不是ID
    /// </summary>
    /// <param name="itemData"></param>
    /// <param name="equipStarRank"></param>
    /// <returns></returns>
    public Dictionary<string, int> GetEquipAbilityNameAndValueDic(ItemData itemData, int equipStarRank = 1)
    {
        // Converts the ID-keyed stats from GetEquipAvailableAbilityDic into display-name keys;
        // names must differ per ability ID, since Add throws on a repeated key.
        Dictionary<string, int> result_ = new Dictionary<string, int>();
        Dictionary<int, int> availableAbilityDic_ = GetEquipAvailableAbilityDic(itemData, equipStarRank);
        foreach (var item in availableAbilityDic_)
        {
            if (item.Value <= 0) continue;
            result_.Add(dataModule.partnerService.GetPartnerAbilityTypeName(item.Key), item.Value);
        }
        return result_;
    }

    /// <summary>
    /// 回傳的Key是能力ID，不是名稱
    /// 這步沒算寶石
    /// </summary>
    /// <param name="itemData"></param>
    /// <param name="equipStarRank"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetEquipAvailableAbilityDic(ItemData itemData, int equipStarRank = 1)
    {
        Dictionary<int, int> result_ = new Dictionary<int, int>();

        // An unknown star rank falls back to the rank-1 bonus row, so the stats below are always
        // scaled by some rank.
        PartnerRankData rank_ = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(equipStarRank);
        if (rank_ == null)
        {
            rank_ = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(1);
        }

        // Each stat is the item's base value times the rank bonus in thousandths, floored.
        // Example: base 250 with bonus 1150 gives 250 × 1150 / 1000 = 287.5, floored to 287; bonus
        // 1000 leaves the base unchanged.
        int physicalAtk_ = Mathf.FloorToInt((Convert.ToSingle(itemData.physicalAtk) * Convert.ToSingle(rank_.physicalAtk) / 1000f));
        int magicAtk_ = Mathf.FloorToInt((Convert.ToSingle(itemData.magicAtk) * Convert.ToSingle(rank_.magicAtk) / 1000f));
        int physicalDef_ = Mathf.FloorToInt((Convert.ToSingle(itemData.physicalDef) * Convert.ToSingle(rank_.physicalDef) / 1000f));
        int magicDef_ = Mathf.FloorToInt((Convert.ToSingle(itemData.magicDef) * Convert.ToSingle(rank_.magicDef) / 1000f));
        int cri_ = Mathf.FloorToInt((Convert.ToSingle(itemData.cri) * Convert.ToSingle(rank_.cri) / 1000f));
        int atkSpeed_ = Mathf.FloorToInt((Convert.ToSingle(itemData.atkSpeed) * Convert.ToSingle(rank_.atkSpeed) / 1000f));
        int hit_ = Mathf.FloorToInt((Convert.ToSingle(itemData.hit) * Convert.ToSingle(rank_.hit) / 1000f));
        int dodge_ = Mathf.FloorToInt((Convert.ToSingle(itemData.dodge) * Convert.ToSingle(rank_.dodge) / 1000f));
        int hp_ = Mathf.FloorToInt((Convert.ToSingle(itemData.hp) * Convert.ToSingle(rank_.hp) / 1000f));
        int spMax_ = Mathf.FloorToInt((Convert.ToSingle(itemData.spMax) * Convert.ToSingle(rank_.spMax) / 1000f));
        int moveSpeed_ = Mathf.FloorToInt((Convert.ToSingle(itemData.moveSpeed) * Convert.ToSingle(rank_.moveSpeed) / 1000f));
        int resistant_ = Mathf.FloorToInt((Convert.ToSingle(itemData.resistant) * Convert.ToSingle(rank_.resistant) / 1000f));

        // Keys use the same 1 to 12 ability-type numbering as GetEquipTotalAbility; stats that
        // floor to zero or below are left out.
        if (physicalAtk_ > 0) result_.Add(1, physicalAtk_);
        if (magicAtk_ > 0) result_.Add(2, magicAtk_);
        if (physicalDef_ > 0) result_.Add(3, physicalDef_);
        if (magicDef_ > 0) result_.Add(4, magicDef_);
        if (cri_ > 0) result_.Add(5, cri_);
        if (atkSpeed_ > 0) result_.Add(6, atkSpeed_);
        if (hit_ > 0) result_.Add(7, hit_);
        if (dodge_ > 0) result_.Add(8, dodge_);
        if (hp_ > 0) result_.Add(9, hp_);
        if (spMax_ > 0) result_.Add(10, spMax_);
        if (moveSpeed_ > 0) result_.Add(11, moveSpeed_);
        if (resistant_ > 0) result_.Add(12, resistant_);
        return result_;
    }

    /// <summary>
    /// 回傳裝備進化需要幾個複合錘
    /// </summary>
    /// <param name="starRank_"></param>
    /// <returns></returns>
    public int GetEquipEvolveMaterialCost(int starRank_)
    {
        // Current star rank 0 to 6 maps to the cost parameter for the next rank, 1 to 7; any other
        // rank, including the top rank or a negative one, returns -1.
        int amount_ = -1;
        switch (starRank_)
        {
            case 0:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK1));           
                break;
            case 1:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK2));
                break;
            case 2:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK3));
                break;
            case 3:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK4));
                break;
            case 4:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK5));
                break;
            case 5:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK6));
                break;
            case 6:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_EQUIPMENT_RANK7));
                break;
        }
        return amount_;
    }

    /// <summary>
    /// Money cost counterpart of GetEquipEvolveMaterialCost with the same rank-to-parameter mapping
    /// and the same -1 for ranks outside 0 to 6.
    /// </summary>
    public int GetEquipEvolveMoneyCost(int starRank_)
    {
        int amount_ = -1;
        switch (starRank_)
        {
            case 0:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK1));
                break;
            case 1:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK2));
                break;
            case 2:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK3));
                break;
            case 3:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK4));
                break;
            case 4:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK5));
                break;
            case 5:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK6));
                break;
            case 6:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.EVOLVE_COST_AMOUNT_EQUIPMENT_RANK7));
                break;
        }
        return amount_;
    }

    public bool IsShowHomepageHint() {
        // No hint before both the tutorial progress and the player level reach the homepage
        // equipment condition, whatever the player holds.
        if (TeldatiaModuleManager.dataModule.tutorialService.progress < TutorialManager.Inst.homepageEquipSystemCondition.progress
            || TeldatiaModuleManager.dataModule.playerService.Level < TutorialManager.Inst.homepageEquipSystemCondition.level) {
            return false;
        }

        // Reads the filtered Equipments property, so a hidden tutorial equipment cannot trigger
        // the hint through forging or evolving.
        if (Equipments != null && Equipments.Count > 0) {
            List<Equipment> equipmentList_ = Equipments.Where(x => x.IsCanForge() || x.IsCanEvolve() == true).ToList();

            if (equipmentList_.Count > 0) {
                return true;
            }
        }

        // Second route: equipment slices in the bag that could be composed into a rank-0 item,
        // which needs the rank-0 money cost, enough slices of one kind, and the separate compose
        // unlock condition.
        List<Pack> compositeList_ = TeldatiaModuleManager.dataModule.bagService.items.Where(x => x.detail.type == Constants.ItemType.SLICE_EQUIPMENT).ToList();
        // If the rank-0 money parameter is missing, the cost is -1 and this money check passes
        // whenever Money is zero or more.
        if (compositeList_ != null && compositeList_.Count > 0 && TeldatiaModuleManager.dataModule.playerService.Money >= TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMoneyCost(0)) {
            int compositeMatCost_ = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(0);
            // Each slice stack is checked on its own against the rank-0 material cost; slices of
            // different kinds are not pooled.
            List<Pack> enoughMaterialCompositeList_ = compositeList_.Where(x => x.amount >= compositeMatCost_).ToList();

            bool isUnlock_ = TeldatiaModuleManager.dataModule.tutorialService.progress >= TutorialManager.Inst.equipCompositeCondition.progress
                && TeldatiaModuleManager.dataModule.playerService.Level >= TutorialManager.Inst.equipCompositeCondition.level;

            if (enoughMaterialCompositeList_.Count > 0 && isUnlock_) {
                return true;
            }
        }

        return false;
    }

    private List<Equipment> FilterHideEquipment(List<Equipment> originalEquipmentList) {
        // Once tutorial progress reaches the hide threshold, the input list is returned as is and
        // nothing is copied.
        if (TeldatiaModuleManager.dataModule.tutorialService.progress >= TutorialManager.Inst.hide_equipment_progress) {
            return originalEquipmentList;
        }

        List<Equipment> filteredList = new List<Equipment>();
        // Removes every entry whose item data id equals the configured hidden id, not only the
        // first.
        filteredList.AddRange(originalEquipmentList.Where(x => x.detail.id != TutorialManager.Inst.hide_equipment_id).ToList());

        return filteredList;
    }
}
