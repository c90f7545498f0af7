/*
 * Shows a partner's name, level text and star count on labels and star objects, filling them from
 * the Packet.Partner stored as save data when UpdateData runs.
 */
using UnityEngine;

/// <summary>
/// 設定姓名與星星數的類別
/// </summary>
[RequireComponent(typeof(UISaveData))]
public class SetNameAndStar : UIGetSaveData
{
    [Tooltip("名字")]
    public UILabel partnerName;
    [Tooltip("等級")]
    public UILabel partnerLv;
    [Tooltip("星星")]
    public GameObject[] starList;

    /// <summary>
    /// 設定人名與星星
    /// </summary>
    /// <param name="name"></param>
    /// <param name="star"></param>
    public void SetNameAndStars(string name, int lv, int starValue)
    {
        GUIModule.SetupText(this.partnerName, name);
        var mDataModule = TeldatiaModuleManager.dataModule;
        GUIModule.SetupText(this.partnerLv, mDataModule.GetGameText(GameTextEnum.ARENA_PARTNER_LV, lv));

        // Turns on the first starValue stars and off the rest, e.g. 3 of 5; null slots are skipped
        // and a value above the array length lights them all.
        for (int i = 0; i < this.starList.Length; i++)
        {
            if (this.starList[i] != null)
            {
                bool IsOn = (i < starValue) ? true : false;
                this.starList[i].SetActive(IsOn);
            }
        }
    }

    public override void ClearData()
    {
        GUIModule.SetupText(partnerName, string.Empty);
        GUIModule.SetupText(partnerLv, string.Empty);
        for (int i = 0; i < this.starList.Length; i++)
        {
            if (this.starList[i] != null)
            {
                this.starList[i].SetActive(false);
            }
        }
    }

    public override void UpdateData()
    {
        // The save object must be a Partner or null; null leads to ClearData, while any other type
        // makes the cast throw.
        Packet.Partner partner = (Packet.Partner)this.saveObj;
        if (partner == null)
        {
            ClearData();
            return;
        }
        SetNameAndStars(partner.detail.name, partner.lv, partner.starRank);

    }
}
