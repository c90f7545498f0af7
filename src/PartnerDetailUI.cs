/*
 * Fills the partner detail panel. OpenPartnerDetail writes the name, level, star row, job, attack
 * and throw descriptions, and style and race bonuses. It loads the icon asynchronously, then calls
 * UpdateSkill, UpdateSpecialEffect and UpdateBaseAbility, which all read the stored partner. Only
 * after that is the panel shown and its scroll view reset. UpdateSkill and UpdateSpecialEffect
 * look up talent data for each talent tree entry by current level and star rank, falling back to
 * level 1 and star 1. ClosePartnerDetail blanks the effect and ability labels and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//佣兵資訊開啟的小視窗
public class PartnerDetailUI : MonoBehaviour
{
    /// <summary>
    /// Set at the start of OpenPartnerDetail; the update methods read it, so they need that call
    /// first.
    /// </summary>
    private Packet.Partner partner;
    [SerializeField]//佣兵名稱
    private UILabel partnerName;
    [SerializeField]//佣兵圖片
    private UITexture partnerIcon;
    [SerializeField]//佣兵等級
    private UILabel partnerLV;
    [SerializeField]//佣兵類型(文字)
    private UILabel partnerJob;
    [SerializeField]//佣兵類型(圖示)
    private UISprite partnerJobIcon;
    [SerializeField]//佣兵星等的圖示
    private List<UISprite> starIcons = new List<UISprite>();
    [SerializeField]
    private UILabel specialEffectText;
    [SerializeField]
    private GameObject buffNotOpenHint;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UILabel physicalAtk;//武力值
    [SerializeField]
    private UILabel magicAtk;//魔力值
    [SerializeField]
    private UILabel physicalDef;//武防
    [SerializeField]
    private UILabel magicDef;//魔防
    [SerializeField]
    private UILabel cri;//暴擊
    [SerializeField]
    private UILabel atkSpeed;//攻速
    [SerializeField]
    private UILabel hit;//命中
    [SerializeField]
    private UILabel dodge;//迴避
    [SerializeField]
    private UILabel hp;//生命
    [SerializeField]
    private UILabel spMax;//最大sp
    [SerializeField]
    private UILabel moveSpeed;//移動力
    [SerializeField]
    private UILabel resistant;//狀態抗性
    [SerializeField]
    private UILabel battlePower;//戰力
    [SerializeField]
    private UILabel partnerPositionIntro;
    [SerializeField]
    private UILabel normalAtkTriggerBuffIntro;
    [SerializeField]
    private UILabel throwAtkTriggerBuffIntro;
    [SerializeField]
    private UILabel partnerAdvantageStyle;
    [SerializeField]
    private UILabel partnerStyleAdvantageInfo;
    [SerializeField]
    private UILabel partnerAdvantageRace;
    [SerializeField]
    private UILabel partnerRaceAdvantageInfo;
    [SerializeField]
    private List<SinglePartnerInfoSkill> partnerInfoSkillUIs = new List<SinglePartnerInfoSkill>();

    //開啟此ui並代入我方角色來進行資訊更新
    public void OpenPartnerDetail(Packet.Partner partner_)
    {
        partner = partner_;

        partnerName.text = partner.detail.name;
        // The panel is inactive until the end of this method, and Unity cannot start a coroutine
        // on an inactive GameObject, so the load runs on ViewManager and sets the texture when it
        // arrives.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(partner.detail.icon, tex_ =>
        {
            partnerIcon.mainTexture = tex_;
        }));
        partnerLV.text = partner.lv.ToString();
        int maxStarRank = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_STAR_RANK));

        // Icons past the maximum rank are hidden, and the rest use the active or normal sprite by
        // starRank. For example, with max 5, starRank 3 and six icons, 1 to 3 are active, 4 and 5
        // are normal, and 6 is hidden.
        for (int i = 0; i < starIcons.Count; i++)
        {
            if ((i + 1) > maxStarRank)
            {
                starIcons[i].gameObject.SetActive(false);
            }
            else
            {
                starIcons[i].gameObject.SetActive(true);
                if(partner.starRank >= (i + 1))
                {
                    starIcons[i].spriteName = "ImgClearingStarActive";
                }
                else
                {
                    starIcons[i].spriteName = "ImgClearingStarNormal";
                }
            }
        }

        //油油類型圖示
        GUIModule.SetSprite(partnerJobIcon, partner.detail.jobType.iconAtlas, partner.detail.jobIconSprite);
        //油油類型文字
        partnerJob.text = partner.detail.style.Name;
        //油油定位
        partnerPositionIntro.text = partner.detail.position;
        //傷害類型
        string parcletaeDamageType = partner.detail.paraclete.attackType == 1 ? TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_PHYSICAL_ATK) : TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_MAGIC_ATK);
        // With an attack buff the formatted trigger text is used; without one only the damage type
        // is shown, wrapped in NGUI color markup.
        if (partner.detail.paraclete.atkBuff != null)
        {
            normalAtkTriggerBuffIntro.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUFF_TRIGGER_DESCRIPTION, parcletaeDamageType, partner.detail.paraclete.atkBuff.name);
        }
        else
        {
            normalAtkTriggerBuffIntro.text = "[00FF00]" + parcletaeDamageType + "[-]";
        }

        //投擲傷害類型
        string throwDamageType = partner.detail.paraclete.thrownAttackType == 1 ? TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_PHYSICAL_ATK) : TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_MAGIC_ATK);
        // Joins the names of up to three buffs with "、", adding the separator only between present
        // names. For example, with no first thrown buff, a second called A and a residue buff
        // called B, the result is "A、B".
        string buffInfo = string.Empty;
        if (partner.detail.paraclete.thrownBuff1 != null)
        {
            buffInfo += partner.detail.paraclete.thrownBuff1.name;
        }
        if (partner.detail.paraclete.thrownBuff2 != null)
        {
            if (!string.IsNullOrEmpty(buffInfo))
            {
                buffInfo += "、";
            }
            buffInfo += partner.detail.paraclete.thrownBuff2.name;
        }
        if (partner.detail.paraclete.residueBuff != null)
        {
            if (!string.IsNullOrEmpty(buffInfo))
            {
                buffInfo += "、";
            }
            buffInfo += partner.detail.paraclete.residueBuff.name;
        }
        // An empty list means no throw buff, so only the colored damage type is shown.
        if (string.IsNullOrEmpty(buffInfo))
        {
            throwAtkTriggerBuffIntro.text = "[00FF00]" + throwDamageType + "[-]";
        }
        else
        {
            throwAtkTriggerBuffIntro.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUFF_TRIGGER_DESCRIPTION, throwDamageType, buffInfo);
        }

        //偏重類型說明
        partnerAdvantageStyle.text = partner.detail.styleKiller.Name;
        //對戰類型加成
        partnerStyleAdvantageInfo.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_RACE_DAMAGE_DESCRIPTION, partner.detail.styleKillerAddRate);
        //種族克制類型
        partnerAdvantageRace.text = partner.detail.raceKiller.raceName;
        //種族傷害加乘
        partnerRaceAdvantageInfo.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_RACE_DAMAGE_DESCRIPTION, partner.detail.raceKillerAddRate);

        UpdateParaclete();
        UpdateSkill();
        UpdateSpecialEffect();
        UpdateBaseAbility();

        // Shown only after every label is filled, then the scroll view is returned to its start.
        gameObject.SetActive(true);
        //scroll view reset start
        scrollView.panel.clipOffset = Vector2.zero;
        scrollView.transform.localPosition = Vector3.zero;
        //scroll view reset end
    }

    private void UpdateParaclete()
    {
    }

    //更新被動技能的顯示
    private void UpdateSkill()
    {
        //update all skill state
        for (int i = 0; i < partner.talentTrees.Count; i++)
        {
            // First tries the exact level and star rank, then level 1 and star 1; an entry with
            // neither is skipped.
            TalentData talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, partner.talentTrees[i].sequence, partner.talentTrees[i].lv, partner.talentTrees[i].starRank);
            if (talentData == null)
            {
                talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, partner.talentTrees[i].sequence, 1, 1);
                if (talentData == null)
                {
                    continue;
                }
            }
            // Only skill groups 1 to 3 map to a group list; a value of 0 or less means the talent
            // does not switch on a skill.
            if(talentData.skillGroupOn > 0)
            {
                List<SkillData> selectSkillGroup = new List<SkillData>();
                switch (talentData.skillGroupOn)
                {
                    case 1:
                        selectSkillGroup.AddRange(partner.detail.activeSkillGroup1.ToList());
                        break;
                    case 2:
                        selectSkillGroup.AddRange(partner.detail.activeSkillGroup2.ToList());
                        break;
                    case 3:
                        selectSkillGroup.AddRange(partner.detail.activeSkillGroup3.ToList());
                        break;
                }

                // Picks the skill in the group whose level equals the talent tree entry's star
                // rank.
                SkillData skillData = selectSkillGroup.FirstOrDefault(x => x.level == partner.talentTrees[i].starRank);
                int sp = skillData.spCost;
                // Displayed SP is the skill's base cost plus the talent's SP bonus, e.g. 20 plus 5
                // shows 25.
                sp += System.Convert.ToInt32(talentData.skillSPPlus);

                // Group n goes to UI slot n-1, so group 2 fills partnerInfoSkillUIs[1]; the flag
                // passed is whether the talent level is above zero.
                partnerInfoSkillUIs[talentData.skillGroupOn - 1].OpenSkillInfo(skillData, sp, partner.talentTrees[i].lv > 0, talentData.skillGroupOn);
            }
        }
    }

    //更新特殊效果的顯示
    public void UpdateSpecialEffect()
    {
        // Limits the display to the first talent entry whose talent data has a buff; entries
        // without one are skipped before this limit is checked.
        int count = 0;
        for (int i = 0; i < partner.talentTrees.Count; i++)
        {
            //未啟用：一定顯示該技能的內容
            TalentData talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, partner.talentTrees[i].sequence, partner.talentTrees[i].lv, partner.talentTrees[i].starRank);
            if(talentData == null)//沒升等過，抓一等的buff顯示來看
            {
                talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, partner.talentTrees[i].sequence, 1, 1);
            }
            if (talentData == null)
            {
                continue;
            }
            if(talentData.buffId == null)
            {
                continue;
            }

            //顯示第一個buff即可
            if (count >= 1)
            {
                break;
            }

            // A talent at level 0 is not yet unlocked, so the hint shows and the text turns gray;
            // otherwise it is white.
            buffNotOpenHint.SetActive(partner.talentTrees[i].lv == 0);
            if (partner.talentTrees[i].lv == 0)
            {
                specialEffectText.color = Color.gray;
            }
            else
            {
                specialEffectText.color = Color.white;
            }

            // The talent name is wrapped in a color tag, then a newline, then the talent and buff
            // descriptions joined with no separator. If no entry has a buff, the text keeps its
            // earlier value, which is empty after ClosePartnerDetail.
            specialEffectText.text = "[280000]" + talentData.name + "[-]" + "\n" + talentData.description + talentData.buffId.description;
            count++;
        }
    }

    //更新基礎能力的顯示
    public void UpdateBaseAbility()
    {
        // One service call returns all totals, and each is written as its plain ToString form.
        PartnerTotalAbility total = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        physicalAtk.text = total.physicalAtk.ToString();
        magicAtk.text = total.magicAtk.ToString();
        physicalDef.text = total.physicalDef.ToString();
        magicDef.text = total.magicDef.ToString();
        cri.text = total.cri.ToString();
        atkSpeed.text = total.atkSpeed.ToString();
        hit.text = total.hit.ToString();
        dodge.text = total.dodge.ToString();
        hp.text = total.hp.ToString();
        spMax.text = total.spMax.ToString();
        moveSpeed.text = total.moveSpeed.ToString();
        resistant.text = total.resistant.ToString();
        battlePower.text = total.battlePower.ToString();
    }

    private void UpdatePartnerStory()
    {

    }

    //關閉裡角色資訊小視窗ui
    public void ClosePartnerDetail()
    {
        // Only the effect and ability labels are blanked; name, stars and skill slots stay until
        // the next open overwrites them.
        specialEffectText.text = string.Empty;
        physicalAtk.text = string.Empty;
        magicAtk.text = string.Empty;
        physicalDef.text = string.Empty;
        magicDef.text = string.Empty;
        cri.text = string.Empty;
        atkSpeed.text = string.Empty;
        hit.text = string.Empty;
        dodge.text = string.Empty;
        hp.text = string.Empty;
        spMax.text = string.Empty;
        moveSpeed.text = string.Empty;
        resistant.text = string.Empty;
        battlePower.text = string.Empty;

        gameObject.SetActive(false);
    }
}
