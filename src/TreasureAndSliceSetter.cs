/*
 * Fills the panel for treasures and treasure fragments. After the base fields, it finds the
 * treasure data (by value for a treasure, by fragment id for a fragment). It then loads the
 * exclusive partner's portrait, or a fallback texture, asynchronously and shows the first buff
 * group's text. Finally it shows either the treasure tips or the fragment tips, depending on
 * whether the item is a fragment.
 */
using UnityEngine;

/// <summary>
/// 專武和碎片的Setter
/// </summary>
public class TreasureAndSliceSetter : ItemDetailWinSetter
{
    [Tooltip("持有者頭像")]
    public UITexture heroIcon;
    [Tooltip("專武能力")]
    public UILabel contentText;
    [Tooltip("專武提示")]
    public GameObject TreasureTips;
    [Tooltip("碎片提示")]
    public GameObject SliceTips;

    public override void SetInfo(ItemData data)
    {
        base.SetInfo(data);

        #region Icon
        heroIcon.gameObject.SetActive(true);
        // 持有者圖示
        string partnerIconName = "ImgHeroIcon_000";
        // This stays an empty instance for any other item type.
        TreasureData treasureData = new TreasureData();

        if (data.type == ItemID.TREASURE)
        {
            treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(data.value);
        }
        else if (data.type == ItemID.TREASURE_SLICE)
        {
            treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureDataBySliceID(data.id);
        }

        PartnerData partnerData = treasureData.exclusivePartner;
        if (partnerData != null)
        {
            partnerIconName = partnerData.icon;
        }
        // The portrait loads through a coroutine on ViewManager.Inst, so it can appear after
        // SetInfo returns.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(partnerIconName, (tex_) =>
        {
            heroIcon.mainTexture = tex_;
        }));
        #endregion

        TreasureBuffGroupData buffData = treasureData.exclusiveBuffGroup[0];
        contentText.text = (buffData != null) ? buffData.description + buffData.buffId.description : string.Empty;

        // Exactly one of the two tip objects is shown, chosen by the same fragment check.
        TreasureTips.SetActive(!data.IsSlice());
        SliceTips.SetActive(data.IsSlice());
    }

    public override void CleanAllUI()
    {
        base.CleanAllUI();

        heroIcon.gameObject.SetActive(false);
        contentText.text = string.Empty;

        TreasureTips.gameObject.SetActive(false);
        SliceTips.gameObject.SetActive(false);
    }

}
