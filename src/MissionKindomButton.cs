/*
 * Kingdom button on the country map. SetStatus shows a country's name, a "!" remind marker and a
 * finger tip from MissionUnlockManager, and stores the country's kingdom for click handling.
 */
using System;
using UnityEngine;

/// <summary>
/// 掛上國地圖上的主線按鈕
/// </summary>
public class MissionKindomButton : MonoBehaviour
{
    private RemindObject remindObject;

    [SerializeField]
    private GameObject fingerTip;

    [SerializeField]
    private UILabel countryName;

    private KingdomData kingdomData;

    #region 內部功能
    /// <summary>
    /// 設定按鈕狀態
    /// </summary>
    /// <param name="countryData"></param>
    public void SetStatus(CountryData countryData)
    {
        kingdomData = countryData.belong;
        countryName.text = countryData == null ? String.Empty : countryData.name;
        
        bool showRemind = MissionUnlockManager.IsShowKingdomButtonRemind(countryData.id);
        // The remind object is created or updated at a fixed offset and handed back through the
        // callback, so later calls reuse it.
        RemindObject.CheckAndSetupRemindObject(remindObject, showRemind, "!", true, transform, new Vector3(-122, 4, 0), remind => { remindObject = remind; });

        fingerTip.gameObject.SetActive(MissionUnlockManager.IsShowFingerTip(countryData.id));
    }

    private void OnClick()
    {
        // Clicks do nothing until SetStatus has stored a kingdom.
        if (kingdomData == null)
        {
            return;
        }

        MissionCountryView.Inst.OnKindomButtonClick(kingdomData);
    }
    #endregion
}
