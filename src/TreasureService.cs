/*
 * Answers treasure queries for the UI. It looks up static treasure definitions by full id,
 * fragment item id or exclusive partner, tracks the player's owned treasure instances, and finds
 * which partner has one equipped. The definition table and the per-ability maximum table are built
 * on first use and then cached in fields. It also grades an ability level into a display colour
 * and decides whether the homepage should hint that enough fragments are held to composite a
 * treasure.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

public class TreasureService : ServiceBase, ITreasureService {

    private List<Treasure> treasures = new List<Treasure>();
    private Dictionary<int, int> randomAbility_TypeToMaxValue = new Dictionary<int, int>();

    private TreasureData[] treasureDatas {
        get;
        set;
    }

    private RandomAbilityData[] randomAbilityDatas {
        get;
        set;
    }

    public List<Treasure> Treasures {
        get { return treasures; }
        set { treasures = value; }
    }

    /// <summary>
    /// 此方法給使用完整秘寶ID的場合。
    /// </summary>
    public TreasureData GetTreasureData(long treasureID_) {
        // Loaded on first use and shared with the other two lookups. An empty table counts as not
        // loaded, so it is reread on every call until rows appear.
        if (treasureDatas == null || treasureDatas.Length <= 0) {
            treasureDatas = dataModule.LoadSourceData<TreasureData>();
        }

        var data = treasureDatas.FirstOrDefault(x => x.id == treasureID_);

        return data;
    }

    /// <summary>
    /// 此方法給使用碎片ID來查詢資料庫的場合。
    /// </summary>
    public TreasureData GetTreasureDataBySliceID(long treasureSliceID_) {
        if (treasureDatas == null || treasureDatas.Length <= 0) {
            treasureDatas = dataModule.LoadSourceData<TreasureData>();
        }

        // Definitions without a fragment item are skipped, so a null sliceItem is never
        // dereferenced.
        var data = treasureDatas.FirstOrDefault(x => x.sliceItem != null && x.sliceItem.id == treasureSliceID_);

        return data;
    }

    /// <summary>
    /// 用partner ID來查詢秘寶資料。
    /// </summary>
    public TreasureData GetTreasureDataByPartnerID(long partnerID_) {
        if (treasureDatas == null || treasureDatas.Length <= 0) {
            treasureDatas = dataModule.LoadSourceData<TreasureData>();
        }

        // The same rule applies to exclusivePartner: a treasure not tied to a partner never
        // matches.
        var data = treasureDatas.FirstOrDefault(x => x.exclusivePartner != null && x.exclusivePartner.id == partnerID_);

        return data;
    }

    /// <summary>
    /// 藉由treasureSId來查詢玩家手上的秘寶資料，不是秘寶SliceId。
    /// </summary>
    public Treasure GetMyTreasure(int treasureSId_) {
        if (treasures == null) {
            return null;
        }

        // Matches the owned instance id, not the definition id that treasureId holds.
        var data = treasures.FirstOrDefault(x => x.id == treasureSId_);
        return data;
    }

    public Partner GetTreasureUser(int treasureSId_) {
        var partners = TeldatiaModuleManager.dataModule.partnerService.partners;
        if (partners == null) {
            return null;
        }

        var obtainedTreasure = GetMyTreasure(treasureSId_);
        var treasureData = obtainedTreasure != null ? GetTreasureData(obtainedTreasure.treasureId) : null;

        // Returns the first partner whose equipped treasureSid equals the argument. A sid of zero
        // or less means nothing is equipped and is skipped, so asking for sid 0 always yields
        // null.
        for (int i = 0; i < partners.Length; i++) {
            var tempTreasureSId = partners[i].treasureSid;
            if (tempTreasureSId <= 0) continue;

            if (tempTreasureSId == treasureSId_) {
                return partners[i];
            }
        }

        return null;
    }

    public void AddNewTreasure(Treasure newTreasure_) {
        // Skips an entry List.Contains already finds, so a repeated add keeps one copy; equality
        // is whatever Treasure's Equals defines.
        if (treasures.Contains(newTreasure_)) {
            return;
        }

        treasures.Add(newTreasure_);
    }

    public int GetRandomAbilityMaxValue(int abilityType_) {
        // The maximum table is built on the first call and reused. If no row yields a positive
        // stat, it stays empty and is rebuilt on every call.
        if (randomAbility_TypeToMaxValue.Count <= 0) {
            if (randomAbilityDatas == null || randomAbilityDatas.Length <= 0) {
                randomAbilityDatas = dataModule.LoadSourceData<RandomAbilityData>();
            }

            // Keeps only rows at or below the MAX_KNIGHT_LEVEL parameter and stores the filtered
            // array back into the cache. Example: physicalAtk 30 at level 10, 50 at level 20 and
            // 80 at level 90 with a cap of 60 gives a maximum of 50.
            randomAbilityDatas = randomAbilityDatas.Where(x => x.level <= ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL)).ToArray();

            for (int i = 0; i < randomAbilityDatas.Length; i++) {
                if (randomAbilityDatas[i].physicalAtk > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.PHYSICAL_ATK, randomAbilityDatas[i].physicalAtk);
                }

                if (randomAbilityDatas[i].magicAtk > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.MAGIC_ATK, randomAbilityDatas[i].magicAtk);
                }

                if (randomAbilityDatas[i].physicalDef > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.PHYSICAL_DEF, randomAbilityDatas[i].physicalDef);
                }

                if (randomAbilityDatas[i].magicDef > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.MAGIC_DEF, randomAbilityDatas[i].magicDef);
                }

                if (randomAbilityDatas[i].cri > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.CRI, randomAbilityDatas[i].cri);
                }

                if (randomAbilityDatas[i].atkSpeed > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.ATK_SPEED, randomAbilityDatas[i].atkSpeed);
                }

                if (randomAbilityDatas[i].hit > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.HIT, randomAbilityDatas[i].hit);
                }

                if (randomAbilityDatas[i].dodge > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.DODGE, randomAbilityDatas[i].dodge);
                }

                if (randomAbilityDatas[i].hp > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.HP, randomAbilityDatas[i].hp);
                }

                if (randomAbilityDatas[i].sp > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.SP, randomAbilityDatas[i].sp);
                }

                if (randomAbilityDatas[i].moveSpeed > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.MOVE_SPEED, randomAbilityDatas[i].moveSpeed);
                }

                if (randomAbilityDatas[i].resistant > 0) {
                    SetRandomAbilityDictionary((int)RandomAbilityType.RESISTANT, randomAbilityDatas[i].resistant);
                }
            }
        }

        // An ability type with no positive value in any kept row has no key, and the indexer then
        // throws KeyNotFoundException.
        return randomAbility_TypeToMaxValue[abilityType_];
    }

    private void SetRandomAbilityDictionary(int abilityType_, int value_) {
        // Keeps a running maximum: the first value for a type is stored as is, and a later one
        // replaces it only when larger.
        if (!randomAbility_TypeToMaxValue.ContainsKey(abilityType_)) {
            randomAbility_TypeToMaxValue.Add(abilityType_, value_);
            return;
        }

        if (value_ > randomAbility_TypeToMaxValue[abilityType_]) {
            randomAbility_TypeToMaxValue[abilityType_] = value_;
        }
    }

    public Color GetTreasureAbilityColor(int abilityLv_) {
        // The range up to 120 is split into six bands of 20: 0–20 white, 21–40 green, 41–60 cyan,
        // 61–80 magenta, 81–100 pink and 101–120 orange. Example: 45 is above 40 and at most 60,
        // so it is cyan. Negative values and values above 120 fall through to white.
        var maxAbilityLv = 120;
        var perDivisionLvRange = maxAbilityLv / 6;

        if (abilityLv_ >= 0 && abilityLv_ <= perDivisionLvRange) {
            return Color.white;
        }

        if (abilityLv_ > perDivisionLvRange && abilityLv_ <= perDivisionLvRange * 2) {
            return Color.green;
        }

        if (abilityLv_ > perDivisionLvRange * 2 && abilityLv_ <= perDivisionLvRange * 3) {
            return Color.cyan;
        }

        if (abilityLv_ > perDivisionLvRange * 3 && abilityLv_ <= perDivisionLvRange * 4) {
            // Unity Color channels run from 0 to 1, so each byte value is divided by 255.
            return new Color(255f / 255f, 0f / 255f, 255f / 255f, 255f / 255f);
        }

        if (abilityLv_ > perDivisionLvRange * 4 && abilityLv_ <= perDivisionLvRange * 5) {
            return new Color(255f / 255f, 128f / 255f, 128f / 255f, 255f / 255f);
        }

        if (abilityLv_ > perDivisionLvRange * 5 && abilityLv_ <= perDivisionLvRange * 6) {
            return new Color(255f / 255f, 128f / 255f, 0f / 255f, 255f / 255f);
        }

        return Color.white;
    }

    /// <summary>
    /// 檢查是否顯示提示圖示。
    /// </summary>
    public bool IsShowHomepageHint() {
        // No hint until both the tutorial progress and the level conditions for the treasure
        // system are met.
        if (dataModule.tutorialService.progress < TutorialManager.Inst.treasureSystemCondition.progress || dataModule.playerService.Level < TutorialManager.Inst.treasureSystemCondition.level) {
            return false;
        }

        // Hints when any treasure fragment stack in the bag holds at least the composite amount of
        // its treasure, for example 30 held against 30 required.
        var treasureList = dataModule.bagService.items
            .Where(x => x.detail.type == (int)ItemData.Type.TreasureDebris && x.amount >= GetTreasureDataBySliceID(x.itemId).compositeSliceItemAmount)
            .ToList();

        if (treasureList.Count > 0) {
            return true;
        }

        return false;
    }
}
