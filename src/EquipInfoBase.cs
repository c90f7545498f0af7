/*
 * Fills an equipment panel from a Packet.Equipment and its ItemData. OpenEquipInfo stores the
 * partner, equipment and close callback, and when a partner is given it snapshots that partner's
 * total abilities and battle power from the moment of opening. It then shows the panel and calls
 * UpdateContent, which ends in the virtual UpdateButton for subclasses. CloseEquipInfo clears
 * every label, hides the panel and calls the callback. The protected SendPacketToServer forwards
 * requests to View with true as the last argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One equipment's panel: name, icon, forge level, stars, power and abilities at its star rank.
/// Opening it keeps the partner's abilities of that moment, the base of the upgrade animation.
/// </summary>
public class EquipInfoBase : MonoBehaviour
{
    [SerializeField]
    protected UILabel equipName;
    [SerializeField]
    protected UITexture equipIcon;
    [SerializeField]
    protected UILabel forgeLevel;
    [SerializeField]
    protected UILabel powerLevel;
    [SerializeField]
    protected List<UISprite> starIcons = new List<UISprite>();
    [SerializeField]
    protected List<UILabel> abilityNames = new List<UILabel>();
    [SerializeField]
    protected List<UILabel> abilityValues = new List<UILabel>();
    [SerializeField]
    protected UIButton closeButton;

    protected Packet.Partner partner;
    protected Packet.Equipment equipment;
    /// <summary>
    /// prevPartnerAbilities and prevBattlePower are filled only by OpenEquipInfo, and only when a
    /// partner is given; the new ones are never set in this class.
    /// </summary>
    protected Dictionary<int, int> prevPartnerAbilities;
    protected Dictionary<int, int> newPartnerAbilities;
    protected int prevBattlePower;
    protected int newBattlePower;
    private Action closeFunc;

    void Awake()
    {
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
    }

    public void OpenEquipInfo(Packet.Partner partner_, Packet.Equipment equipment_, Action closeFunc_)
    {
        partner = partner_;
        equipment = equipment_;
        closeFunc = closeFunc_;
        if (partner != null)
        {
            PartnerTotalAbility ability_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
            prevBattlePower = ability_.battlePower;
            prevPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(ability_);
        }
        gameObject.SetActive(true);
        UpdateContent();
    }

    public void UpdateContent()
    {
        // Without equipment the previous texts stay and UpdateButton is not called.
        if (equipment == null)
            return;
        ItemData equipData_ = equipment.detail;
        equipName.text = equipData_.name;
        GUIModule.SetTexture(equipIcon, equipData_.spriteName);
        // A suffix of "-1" leaves the label empty; any other suffix is shown as it is.
        forgeLevel.text = equipData_.suffix == "-1" ? string.Empty : equipData_.suffix;
        powerLevel.text = equipData_.powerLevel.ToString();
        for (int i = 0; i < starIcons.Count; i++)
        {
            // Only the first starRank icons are shown; with five icons, starRank 3 lights icons 0
            // to 2.
            starIcons[i].gameObject.SetActive(i < equipment.starRank);
        }
        int index_ = 0;
        foreach (KeyValuePair<int, int> ability_ in TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(equipData_, equipment.starRank))
        {
            // Abilities beyond the slot count are dropped, and the shorter of the two label lists
            // sets that limit.
            if (index_ >= abilityNames.Count || index_ >= abilityValues.Count)
                break;
            abilityNames[index_].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(ability_.Key);
            abilityValues[index_].text = ability_.Value.ToString();
            index_++;
        }
        // Clears slots left over from an equipment with more abilities, starting where the loop
        // above stopped.
        for (; index_ < abilityNames.Count && index_ < abilityValues.Count; index_++)
        {
            abilityNames[index_].text = string.Empty;
            abilityValues[index_].text = string.Empty;
        }
        UpdateButton();
    }

    public virtual void UpdateButton()
    {
    }

    public void ClearEquipInfoUI()
    {
        equipName.text = string.Empty;
        equipIcon.mainTexture = null;
        forgeLevel.text = string.Empty;
        powerLevel.text = string.Empty;
        for (int i = 0; i < starIcons.Count; i++)
        {
            starIcons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < abilityNames.Count && i < abilityValues.Count; i++)
        {
            abilityNames[i].text = string.Empty;
            abilityValues[i].text = string.Empty;
        }
    }

    public void CloseEquipInfo()
    {
        ClearEquipInfoUI();
        gameObject.SetActive(false);
        if (closeFunc != null)
            closeFunc();
    }

    protected void SendPacketToServer<T>(object packet_, Action<T> responceEvent_)
    {
        View.SendPacketToServer<T>(packet_, responceEvent_, true);
    }

    void OnCloseButtonClickedToDo()
    {
        CloseEquipInfo();
    }
}
