/*
 * Fills one bonding group panel, treating the group's BondingData rows as its sections. The first
 * row supplies the three partners and the group id, the row count is the section total, and the
 * partner service sums the abilities. With no rows the panel hides itself and changes nothing
 * else.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// One bonding group of a partner: its partners, the section reached and the abilities the
/// reached sections add.
/// </summary>
public class SinglePartnerBondingInfoUI : MonoBehaviour
{
    [SerializeField]
    private SingleBondingPartnerUI bondingPartner_1;
    [SerializeField]
    private SingleBondingPartnerUI bondingPartner_2;
    [SerializeField]
    private SingleBondingPartnerUI bondingPartner_3;
    [SerializeField]
    private UILabel sectionText;
    [SerializeField]
    private UILabel abilityText;

    public void UpdateBondingInfo(Partner partner_, BondingData[] bondingDatas_)
    {
        if (bondingDatas_.Length == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        bondingPartner_1.SetBondingPartner(bondingDatas_[0].partner1);
        bondingPartner_2.SetBondingPartner(bondingDatas_[0].partner2);
        bondingPartner_3.SetBondingPartner(bondingDatas_[0].partner3);

        PartnerBondingDetail detail_ = partner_.bondingDetails.FirstOrDefault(x => x.bondingId == bondingDatas_[0].group);
        // A partner with no detail for this group counts as section 0. Example: a detail at
        // section 2 with three rows shows 2/3.
        int section_ = detail_ == null ? 0 : detail_.section;
        sectionText.text = section_ + "/" + bondingDatas_.Length;

        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        List<string> lines_ = new List<string>();
        foreach (var item in partnerService_.GetBondingGroupAbilities(partner_, bondingDatas_))
        {
            // Only abilities with a positive value are listed. Each gets its own line: the ability
            // type name, a space, then +value.
            if (item.Value > 0)
            {
                lines_.Add(partnerService_.GetPartnerAbilityTypeName(item.Key) + " +" + item.Value);
            }
        }
        abilityText.text = string.Join("\n", lines_.ToArray());
    }
}
