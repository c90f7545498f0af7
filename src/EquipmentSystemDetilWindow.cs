/*
 * Shows one equipment item in a single shared detail window. The static openers either reuse the
 * live instance held in inst or request a new one through GetFrontView. OpenByScene then clears
 * every widget, opens the view, and fills the name, icon, power, stars, suffix and abilities. It
 * also starts a coroutine that fills the hole slots and sets the job icon. Awake stores the
 * instance and OnDestroy clears it, so inst is non-null only while a window exists and Close does
 * nothing otherwise. Hole icons load asynchronously and can arrive after OpenByScene and the
 * caller's callback have returned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 裝備資訊視窗
/// </summary>
public class EquipmentSystemDetilWindow : FrontView
{
    /// <summary>
    /// 裝備視窗Singleton
    /// </summary>
    private static EquipmentSystemDetilWindow inst;

    /// <summary>
    /// Init leaves this with an empty sprite name, and it is set only for equipment locked to a
    /// job.
    /// </summary>
    [SerializeField]
    UISprite jobIcon;

    [SerializeField]
    UILabel equipName;

    [SerializeField]
    UITexture equipIcon;

    [SerializeField]
    UILabel powerValue;

    /// <summary>
    /// Star objects in display order; SetEquip lights a leading run of them according to the star
    /// rank.
    /// </summary>
    [SerializeField]
    GameObject[] StarList;

    [SerializeField]
    UILabel suffixValue;
    /// <summary>
    /// Ability rows. SetEquip bounds the row index by this array only, so equipAbilityValue needs
    /// at least as many entries.
    /// </summary>
    [SerializeField]
    UILabel[] equipAbilityName;
    [SerializeField]
    UILabel[] equipAbilityValue;


    [SerializeField]
    GameObject unidentifiedObject;

    [SerializeField]
    GameObject holyObject;

    /// <summary>
    /// Hole slot textures. holeNotPunchHint is indexed in parallel and needs at least as many
    /// entries.
    /// </summary>
    [SerializeField]
    UITexture[] holyIcon;

    [SerializeField]
    GameObject[] holeNotPunchHint;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Registering the instance here lets later OpenByResources calls reuse this window instead
        // of requesting another.
        inst = this;
    }

    #region - Open By Resources -
    
    /// <summary>
    /// 開啟裝備視窗（Prefab版本）
    /// </summary>
    /// <param name="_equipment">Equipment data.</param>
    public static void OpenByResources(Packet.Equipment _equipment, 
                                       Transform parent = null, 
                                       Vector3? localPosition = null, 
                                       Action<EquipmentSystemDetilWindow> resFunc = null)
    {
        // The identification state is taken from the equipment itself; the other overload lets a
        // caller pass it explicitly.
        if (_equipment == null) { return; }
        OpenByResources(_equipment, _equipment.IsIdentify(), parent, localPosition, resFunc);
    }

    /// <summary>
    /// 開啟裝備視窗（Prefab版本）
    /// </summary>
    /// <param name="equipmentData">Equipment data.</param>
    /// <param name="isIdentify">If set to <c>true</c> is identify.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="localPosition">Local position.</param>
    /// <param name="resFunc">Res func.</param>
    public static void OpenByResources(Packet.Equipment equipmentData, 
                                       bool isIdentify,
                                       Transform parent = null, 
                                       Vector3? localPosition = null,
                                       Action<EquipmentSystemDetilWindow> resFunc = null)
    {
        if (equipmentData == null) { return; }
        // With no live window, GetFrontView supplies one through its callback, so the fill and
        // resFunc run there rather than before this method returns.
        if (inst == null)
        {
            GetFrontView<EquipmentSystemDetilWindow>((equipmentDetailWin) =>
                {
                    equipmentDetailWin.OpenByScene(equipmentData, isIdentify, parent, localPosition);
                    if (resFunc != null)
                    {
                        resFunc(equipmentDetailWin);
                    }
                });
        }
        else
        {
            // resFunc runs after the synchronous fill, but hole icons may still be loading at that
            // point.
            inst.OpenByScene(equipmentData, isIdentify, parent, localPosition);
            if (resFunc != null)
            {
                resFunc(inst);
            }
        }
    }

    /// <summary>
    /// 場景開啟
    /// </summary>
    void OpenByScene(Packet.Equipment equipmentData, 
                     bool isIdentify, 
                     Transform parent = null, 
                     Vector3? localPosition = null)
    {
        // Init must run first so that fields this item doesn't set, such as the job icon, stars
        // beyond its rank or unused ability rows, don't keep values from the previous item.
        Init();
        Open(parent, localPosition);
        SetEquip(equipmentData);
        // This is started on ViewManager.Inst rather than on this window, and SetDownInfo loads
        // the slots one by one inside it.
        ViewManager.Inst.StartCoroutine(SetDownInfo(equipmentData));
        SetJobIcon(equipmentData.detail);
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        jobIcon.spriteName = string.Empty;
        equipName.text = string.Empty;
        equipIcon.mainTexture = null;
        powerValue.text = string.Empty;
        for (int i = 0; i < StarList.Length; i++)
        {
            StarList[i].SetActive(false);
        }
        suffixValue.text = string.Empty;
        foreach (var item in equipAbilityName)
        {
            item.text = string.Empty;
        }
        foreach (var item in equipAbilityValue)
        {
            item.text = string.Empty;
        }
        
        // Both hole panels start hidden, and SetDownInfo then shows exactly one of them according
        // to the identification state.
        unidentifiedObject.SetActive(false);

        holyObject.SetActive(false);
        for (int i = 0; i < holyIcon.Length; i++)
        {
            holyIcon[i].mainTexture = null;
        }
    }

    /// <summary>
    /// 設置裝備
    /// </summary>
    void SetEquip(Packet.Equipment data)
    {
        equipName.text = data.detail.name;
        GUIModule.SetTexture(equipIcon, data.detail.spriteName);
        powerValue.text = data.detail.powerLevel.ToString();
        for (int i = 0; i < StarList.Length; i++)
        {
            // Star i is shown when starRank exceeds i. For example, rank 3 with five stars shows
            // stars 0 to 2 and hides 3 and 4.
            StarList[i].SetActive(data.starRank > i);
        }
        // A suffix of "-1" marks no suffix and is shown as empty text; any other value is shown as
        // it is.
        suffixValue.text = data.detail.suffix == "-1" ? string.Empty : data.detail.suffix.ToString();
        // Abilities come from the equipment service as name/value pairs and fill the rows in
        // enumeration order.
        var abilityDict = TeldatiaModuleManager.dataModule.equipService.GetEquipAbilityNameAndValueDic(data.detail, 1);
        int index = 0;
        foreach (var item in abilityDict)
        {
            if (index < equipAbilityName.Length)
            {
                equipAbilityName[index].text = item.Key;
                equipAbilityValue[index].text = item.Value.ToString();
                ++index;
            }
            else
            {
                // Abilities beyond the row count are logged but not shown. For example, five
                // abilities with four rows log one warning.
                TeldatiaDebug.LogWarning("EquipmentDetailWindow.SetEquip()：裝備能力超出容許顯示數量！能力type = " + item.Key + " ,能力值 = " + item.Value + "！");
            }
        }
    }

    /// <summary>
    /// 顯示職業圖示，如果有的話
    /// </summary>
    private void SetJobIcon(ItemData itemData)
    {
        // A lockType of 0 means no job restriction, so the icon keeps the empty sprite name set by
        // Init.
        if (itemData.lockType != 0)
        {
            var jobData = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(itemData.lockType);
            // An unknown job id logs a warning and leaves the icon blank instead of failing.
            if (jobData == null) { TeldatiaDebug.LogWarning("EquipmentDetailWindow.SetJobIcon()：裝備道具「" + itemData.id + "」找不到對應的JobData！"); return; }
            jobIcon.spriteName = jobData.icon;
            jobIcon.enabled = true;
        }
    }

    /// <summary>
    /// 設置孔洞資訊
    /// </summary>
    IEnumerator SetDownInfo(Packet.Equipment data)
    {
        // Unidentified equipment shows the unidentified panel and identified equipment shows the
        // hole panel; both come from the same flag, so they never show together.
        unidentifiedObject.SetActive(!data.IsIdentify());
        holyObject.SetActive(data.IsIdentify());

        for (int i = 0; i < holyIcon.Length; i++)
        {
            // Slot i is visible only when the rarity-based hole count exceeds i. For example, a
            // count of 2 shows slots 0 and 1 and hides the rest.
            holyIcon[i].gameObject.SetActive(GetHolyCount(data) > i);
            // Every slot starts with the not-punched hint on, and it is turned off only for slots
            // that have a hole entry.
            holeNotPunchHint[i].SetActive(true);

            // This fallback texture name is used for slots without a hole entry or without known
            // gem data.
            string textName = "ImgIcon_000";
            if (data.holes.Count > i)
            {
                // Hole indices in the data are one-based, so slot i is matched with holeIndex i+1;
                // slot 0 uses holeIndex 1.
                Packet.EquipmentHole _equipmentHole = data.holes.FirstOrDefault(x => x.holeIndex == i+1);
                GemAbilityData _gemAbilityData = TeldatiaModuleManager.dataModule.equipService.GetGemAbilityData(_equipmentHole.gemAbilityId);
                holeNotPunchHint[i].SetActive(false);

                // A hole whose gem ability data is not found keeps the fallback icon but still
                // hides the hint.
                if (_gemAbilityData != null){
                    textName = _gemAbilityData.gemIcon;
                }
            }

            // Yielding on the nested load makes the slots load one after another, and the callback
            // puts each loaded texture on holyIcon.
            yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(textName, (tex_) =>
                {
                    holyIcon[i].mainTexture = tex_;
                }));
        }        
    }

    /// <summary>
    /// Maps rarity 1 to 6 to the hole count stored in the matching parameter entry, converted to
    /// int; any other rarity gives 0 holes, so no slot is shown.
    /// </summary>
    int GetHolyCount(Packet.Equipment data)
    {
        
        int count = 0;
        switch (data.detail.rare)
        {
            case 1:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE1));

                break;
            case 2:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE2));

                break;
            case 3:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE3));

                break;
            case 4:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE4));

                break;
            case 5:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE5));

                break;
            case 6:
                count = System.Convert.ToInt32(ParameterData.Find(ParameterEnum.EMBEDDED_AMOUNT_RARE6));
                break;
            default:
                count = 0;
                break;
        }

        return count;
    }

    /// <summary>
    /// 關閉
    /// </summary>
    public static void Close()
    {
        // Closing when no window exists does nothing.
        if (inst == null) { return; }
        inst.OnClose();
    }

    /// <summary>
    /// 當Destroy時，釋放inst
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing inst makes the next OpenByResources request a new window instead of using a
        // destroyed one.
        inst = null;
    }
}
