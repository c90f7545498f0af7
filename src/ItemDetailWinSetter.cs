/*
 * Base setter for the item detail panels. SetInfo fills the name and icon and, when the optional
 * job and fragment sprites are assigned, picks a job icon by item type and a fragment or talent
 * stone badge; CleanAllUI hides these again. Subclasses override both, call the base first and
 * then fill their own widgets. The window calls CleanAllUI on every setter before calling SetInfo
 * on one.
 */
using UnityEngine;

/// <summary>
/// 道具的Setter
/// </summary>
public class ItemDetailWinSetter : MonoBehaviour
{
    /// <summary>
    /// When this is left unassigned, SetInfo skips the job icon logic entirely.
    /// </summary>
    [Tooltip("職業圖示(非必要)")]
    public UISprite jobIcon;
    [Tooltip("道具名稱(必要)")]
    public UILabel ItemName;
    [Tooltip("道具icon(必要)")]
    public UITexture ItemIcon;
    [Tooltip("碎片icon(非必要)")]
    public UISprite sliceIcon;
    /// <summary>
    /// 設置道具物件
    /// </summary>
    /// <param name="data">Item data.</param>
    public virtual void SetInfo(ItemData data)
    {
        if (jobIcon != null)
        {
            SetJobIcon(data);
        }
        ItemName.text = data.name;
        // CleanAllUI hides the icon object, so it has to be shown again before the texture is set.
        ItemIcon.gameObject.SetActive(true);
        GUIModule.SetTexture(ItemIcon, data.spriteName);
        if (sliceIcon != null)
        {
            SetSliceIcon(data);
        }

    }

    /// <summary>
    /// 清除資料
    /// </summary>
    public virtual void CleanAllUI()
    {
        if (jobIcon != null)
        {
            jobIcon.gameObject.SetActive(false);
        }
        ItemName.text = string.Empty;
        ItemIcon.gameObject.SetActive(false);

        if (sliceIcon != null)
        {
            sliceIcon.gameObject.SetActive(false);
        }

    }

    #region 顯示職業圖示 & 碎片圖示
    /// <summary>
    /// 顯示職業圖示，如果有的話
    /// </summary>
    /// <param name="itemData">Item data.</param>
    private void SetJobIcon(ItemData itemData)
    {
        // The icon is shown up front, and branches without a job hide it again.
        jobIcon.gameObject.SetActive(true);

        switch (itemData.type)
        {
            // Partner fragments use the job icon stored on the partner found by the fragment's id.
            case ItemID.PartnerSlice:
                jobIcon.spriteName = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataBySliceID(itemData.id).jobIconSprite;
                break;
            // Equipment fragments take two lookups: the fragment id gives the equipment data,
            // whose lockType is then the job id.
            case ItemID.EQUIPMENT_SLICE:
                int equipJobID = TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(itemData.id).lockType;

                var jobData_Equ = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(equipJobID);
                jobIcon.spriteName = jobData_Equ.icon;
                break;
            // Whole equipment carries its job id directly in lockType.
            case ItemID.EQUIPMENT:
                var jobData = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(itemData.lockType);
                jobIcon.spriteName = jobData.icon;
                break;
            case ItemID.TREASURE_SLICE:
            case ItemID.TREASURE:
                // Treasures and their slices use the job of the exclusive partner. A slice is
                // looked up by item id and a whole treasure by data.value. A treasure open to
                // every job has no exclusive partner and shows no job icon.
                var treasureData = itemData.type == ItemID.TREASURE_SLICE ? TeldatiaModuleManager.dataModule.treasureService.GetTreasureDataBySliceID(itemData.id) : TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(itemData.value);
                if (treasureData.exclusivePartner != null)
                {
                    jobIcon.spriteName = treasureData.exclusivePartner.jobType.icon;
                }
                else
                {
                    jobIcon.gameObject.SetActive(false);
                }
                break;
            // Any other item type shows no job icon.
            default:
                jobIcon.gameObject.SetActive(false);
                break;
        }
    }

    private void SetSliceIcon(ItemData itemData)
    {
       
        // The fragment check comes first, so an item that passes both checks shows the fragment
        // badge.
        if (itemData.IsSlice())
        {
            sliceIcon.spriteName = "ImgFragmentIcon";
            sliceIcon.gameObject.SetActive(true);
        }
        else if (itemData.IsTalentCrystal())
        {
            sliceIcon.spriteName = "ImgTalentStoneIcon";
            sliceIcon.gameObject.SetActive(true);
        }
        else
        {
            sliceIcon.gameObject.SetActive(false);
        }
    }
    #endregion
}
