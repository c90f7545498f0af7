/*
 * Shows a partner's name, level, stars, job and portrait from save data. That data is either a
 * Partner packet or a long partner id, which is looked up among the player's partners. Anything
 * else, or an id with no partner, clears the display. An inspector context menu rebuilds the star
 * array by finding child objects named from AutoSetStarName.
 */
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// 夥伴的UI呈現
/// </summary>
public class UIPartnerInfo : UIGetSaveData
{
    [Tooltip("名字")]
    public UILabel partnerName;
    [Tooltip("頭像")]
    public UITexture partnerIcon;
    [Tooltip("職業名稱")]
    public UILabel JobName;
    [Tooltip("職業圖示")]
    public UISprite JobIcon;
    [Tooltip("等級")]
    public UILabel partnerLv;
    [Tooltip("星星")]
    public GameObject[] starList;
    /// <summary>
    /// Formatted with a 1-based index, so the first star is looked for as StarImg_01.
    /// </summary>
    [Tooltip("自動設定用星等名稱")]
    public string AutoSetStarName = "StarImg_{0:00}";
    #region Cache
    /// <summary>
    /// Static, so every instance shares one cached data module.
    /// </summary>
    protected static DataModule dataModuleCache = null;
    protected static DataModule dataModule
    {
        get
        {
            if (dataModuleCache == null) dataModuleCache = TeldatiaModuleManager.dataModule;
            return dataModuleCache;
        }
    }
    #endregion

    /// <summary>
    /// 設定人名與星星
    /// </summary>
    /// <param name="name"></param>
    /// <param name="star"></param>
    public void SetNameAndStars(string name, int lv, int starValue)
    {
        GUIModule.SetupText(partnerName, name);
        GUIModule.SetupText(partnerLv, string.Format("LV.{0}", lv));

        for (var i = 0; i < starList.Length; i++)
        {
            if (starList[i] != null)
            {
                bool isOn = (i < starValue) ? true : false;
                starList[i].SetActive(isOn);
            }
        }
    }

    public override void ClearData()
    {
        GUIModule.SetupText(partnerName, string.Empty);
        GUIModule.SetupText(partnerLv, string.Empty);
        for (var i = 0; i < starList.Length; i++)
        {
            if (starList[i] != null)
            {
                starList[i].SetActive(false);
            }
        }

        GUIModule.SetupText(JobName, string.Empty);
        GUIModule.SetSprite(JobIcon, string.Empty, string.Empty);
        GUIModule.SetTexture(partnerIcon, string.Empty);
    }

    public override void UpdateData()
    {
        Packet.Partner partner = null;
        if (saveObj is Partner) partner = (Partner)saveObj;
        else if (saveObj is long) partner = dataModule.partnerService.GetMyPartnerByID((long) saveObj);

        if (partner == null)
        {
            ClearData();
            return;
        }

        SetNameAndStars(partner.detail.name, partner.lv, partner.starRank);
        GUIModule.SetupText(JobName, partner.detail.jobType.name);
        GUIModule.SetSprite(JobIcon, partner.detail.jobType.iconAtlas, partner.detail.jobIconSprite);
        GUIModule.SetTexture(partnerIcon, partner.detail.icon);
    }

    [ContextMenu("競技場用自動設定星等物件")]
    public void UIAutoSetupInArena()
    {
        // Keeps the current array length but drops the old references, so the length set in the
        // inspector decides how many stars are searched.
        starList = new GameObject[starList.Length];

        // Passing true includes inactive children, so hidden stars are found as well; the object's
        // own transform is in the list too.
        Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < starList.Length; i++)
        {
            var targetObj = transforms.FirstOrDefault(x => x.name == string.Format(AutoSetStarName, i + 1));
            if (targetObj == null)
            {
                // A missing star is logged and left null, which the star loops skip.
                TeldatiaDebug.LogError("Star not found..." + string.Format(AutoSetStarName, i + 1));
                continue;
            }
            starList[i] = targetObj.gameObject;
        }
    }
}
