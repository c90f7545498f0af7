/*
 * Adds a rotating showcase to the banner view: a partner model with its job icon and rank stars,
 * and a page of equipment slots. After the base setup, SetKachaObject shows the current partner
 * and fades in the first equipment page. Update advances a shared timer and, every three seconds,
 * moves to the next partner and the next equipment page, unless a long press on an equipment slot
 * has paused it. Update also ticks the free-draw countdown and calls ShowKachaButton once the
 * countdown reaches zero. Init resets the page indices and the timer on every SetKachaObject call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using Packet;
using System;
using Stargazer.Gacha;

public class KachaObjectFriendType : KachaObjectBase
{
    /// <summary>
    /// Seconds between automatic page changes.
    /// </summary>
    private const float CHANGE_PAGE_PER_SEC = 3f;
    /// <summary>
    /// Length of each half of a swap, fade-out and then fade-in, in seconds.
    /// </summary>
    private const float EQUIPMENT_FADE_TIME = 0.5f;

    #region 成員

    [SerializeField]
    private UIWidget equipmentItemGroup;
    [SerializeField]
    private List<ItemObject> equipmentItemObjects;
    [SerializeField]
    private UISprite jobIcon;
    [SerializeField]
    private UIGrid starsParent;
    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private Transform partnerRef;

    private int partnerShowIndex;
    /// <summary>
    /// Index of the first equipment item on the current page; it steps by the number of slots.
    /// </summary>
    private int equipmentShowFirstIndex;
    private float changePageTimer;

    #endregion

    #region 初始化

    public override void SetKachaObject(KachaDetail newKachaDetail, KachaObject _kachaObject)
    {
        // The base call runs Init, which resets the indices to 0, before the model and equipment
        // are shown, so the first partner and page come first.
        base.SetKachaObject(newKachaDetail, _kachaObject);

        ShowModel();
        ShowEquipment();
    }

    protected override void Init()
    {
        base.Init();
        InitUI();

        partnerShowIndex = 0;
        equipmentShowFirstIndex = 0;
        changePageTimer = 0f;
        isShowDetailWindow = false;
    }

    private void InitUI()
    {
        // The group starts invisible, so the first StartEquipmentFade skips the fade-out and only
        // fades in.
        equipmentItemGroup.alpha = 0f;
        jobIcon.enabled = false;
        starsParent.gameObject.SetActive(false);
    }

    public override void ShowModel()
    {
        // The icon and stars are hidden first, so an empty list or a null entry leaves them
        // hidden.
        ShowCharDetail(null);

        // The previous model is cleared before any early return, so it does not linger when there
        // is nothing to show.
        KachaSystem.KachaCameraManager.Clear(kachaDetail.kachaType);

        if (showPartnerDatas.Count <= 0)
        {
            return;
        }

        var partnerData = showPartnerDatas[partnerShowIndex];
        if (partnerData == null)
        {
            TeldatiaDebug.LogWarning("KachaObjectFriendType.ShowModel()：顯示的角色為null！Page = " + partnerShowIndex);
            return;
        }
        ShowCharDetail(partnerData);
        KachaSystem.KachaCameraManager.ShowPartnerModel(kachaDetail.kachaType, partnerData, partnerRef, null);
    }

    private void ShowCharDetail(PartnerData partnerData)
    {
        if (partnerData == null)
        {
            jobIcon.enabled = false;
            starsParent.gameObject.SetActive(false);
            return;
        }

        jobIcon.enabled = true;
        TeldatiaModuleManager.guiModule.ChangeSprite(jobIcon, partnerData.jobType.iconAtlas, partnerData.jobIconSprite);

        starsParent.gameObject.SetActive(true);
        // Stars up to initialRank are lit; for example, initialRank 3 with five stars turns on the
        // first three.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < partnerData.initialRank);
        }
        starsParent.Reposition();
    }
    
    private void ShowEquipment()
    {
        if (showEquipmentDatas.Count <= 0)
        {
            return;
        }

        StartCoroutine(StartEquipmentFade());
    }

    /// <summary>
    /// 替換裝備淡入淡出
    /// </summary>
    private IEnumerator StartEquipmentFade()
    {
        // The fade-out runs only when the group is visible, but the wait below always lasts
        // EQUIPMENT_FADE_TIME, so the slots are refilled after the group has faded.
        if (equipmentItemGroup.alpha > 0f)
        {
            HOTween.To(equipmentItemGroup, EQUIPMENT_FADE_TIME, new TweenParms()
                .Prop("alpha", 0)
                .Ease(EaseType.EaseInQuad));
        }

        yield return new WaitForSeconds(EQUIPMENT_FADE_TIME);

        // Slot i shows item equipmentShowFirstIndex + i, and slots past the end are closed. For
        // example, with 4 slots, 6 items and first index 4, slots 0 and 1 show items 4 and 5, and
        // slots 2 and 3 close.
        for (int i = 0; i < equipmentItemObjects.Count; i++)
        {
            if (i + equipmentShowFirstIndex >= showEquipmentDatas.Count)
            {
                equipmentItemObjects[i].Close();
                continue;
            }

            equipmentItemObjects[i].SetItem(showEquipmentDatas[i + equipmentShowFirstIndex], 1);
            equipmentItemObjects[i].AddLongPressListener(OnEquipmentLongPress);
        }

        if (equipmentItemGroup.alpha < 1f)
        {
            HOTween.To(equipmentItemGroup, EQUIPMENT_FADE_TIME, new TweenParms()
                .Prop("alpha", 1)
                .Ease(EaseType.EaseOutQuad));
        }
    }

    #endregion

    #region 計時

    private void Update()
    {
        if (kachaDetail == null)
        {
            return;
        }

        // While a long press holds, the timer does not advance, and the countdown label is not
        // updated either.
        if (isShowDetailWindow)
        {
            return;
        }

        //自動切換角色和裝備介面
        changePageTimer += Time.deltaTime;
        if (changePageTimer >= CHANGE_PAGE_PER_SEC)
        {
            if (showPartnerDatas != null && showPartnerDatas.Count > 1)
            {
                NextPartner();
            }
            // Equipment pages only when there are more items than slots can show at once.
            if (showEquipmentDatas != null && showEquipmentDatas.Count > equipmentItemObjects.Count)
            {
                NextEquipment();
            }

            // The timer is reset to zero, so any overshoot past three seconds is dropped.
            changePageTimer = 0f;
        }

        //倒數下次免費抽剩下時間
        if (nextFreeTime.gameObject.activeInHierarchy)
        {
            TimeSpan freeTimeSpan = kachaDetail.NextFreeTime - TeldatiaModuleManager.timeModule.Now;
            if (freeTimeSpan.TotalMilliseconds <= 0)
            {
                ShowKachaButton();
            }
            else
            {
                int hour = freeTimeSpan.Days * 24 + freeTimeSpan.Hours;
                GUIModule.SetupText(nextFreeTime, string.Format("{0}:{1}:{2}", hour, freeTimeSpan.Minutes, freeTimeSpan.Seconds));
            }
        }
    }

    #endregion

    #region 角色圖和裝備圖輪流播放

    /// <summary>
    /// 輪播下個角色圖和裝備圖
    /// </summary>
    private void NextPartner()
    {
        // The index wraps to 0 after the last partner.
        if (partnerShowIndex == showPartnerDatas.Count - 1)
        {
            partnerShowIndex = 0;
        }
        else
        {
            partnerShowIndex += 1;
        }

        ShowModel();
    }

    /// <summary>
    /// 輪播下個裝備圖
    /// </summary>
    private void NextEquipment()
    {
        // With 4 slots and 10 items, the first index goes 0, 4, 8, then 12, which wraps to 0.
        equipmentShowFirstIndex += equipmentItemObjects.Count;
        if (equipmentShowFirstIndex >= showEquipmentDatas.Count)
        {
            equipmentShowFirstIndex = 0;
        }

        ShowEquipment();
    }
    
    #endregion

    #region 裝備道具按著不放

    private void OnEquipmentLongPress(GameObject button, bool isPress)
    {
        // Pressing sets the pause and releasing clears it, so the page timer resumes where it
        // stopped.
        isShowDetailWindow = isPress;
    }

    #endregion
}
