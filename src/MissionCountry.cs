/*
 * Makes one country a clickable map node. A click first loads the country's data. If the country
 * has no node groups, or is locked, it shows a floating message; otherwise it passes the data to
 * the kingdom view. SetStatus tints the node with the lock color or white and sets up a reminder
 * badge that shows the country's prompt count. The country data, child widgets and button are each
 * looked up once and then cached.
 */
using UnityEngine;
using Holoville.HOTween;

[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIDragScrollView))]
public class MissionCountry : MonoBehaviour {
    public long CountryID;
    CountryData countryData;
    RemindObject remindObject;
    UIWidget[] widgets;
    UIButton button;

    void Start() {
        // Adds the drag-scroll component if it is missing, so dragging on this button still
        // scrolls the parent view.
        if (GetComponent<UIDragScrollView>() == null) {
            this.gameObject.AddComponent<UIDragScrollView>();
        }
    }

    void OnClick() {
        if (GetCountryData() == null) {
            TeldatiaDebug.LogWarning("MissionCountry.OnClick(): 找不到此國家資料，countryId = " + CountryID);
            return;
        }

        if(countryData.nodeGroup.Length < 1)
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CHAPTER_NOT_OPEN));
            return;
        }

        if (TeldatiaModuleManager.dataModule.missionService.IsCountryLock(CountryID)) {
            string message = string.Empty;
            // A locked country whose level the player already meets must be held by an unfinished
            // earlier mission; otherwise the message is formatted with the required level.
            if (TeldatiaModuleManager.dataModule.playerService.Level >= countryData.level)
            {
                message = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NOT_COMPLETED_FONT_MISSION));
            }
            else {
                message = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.COUNTRY_NOT_OPEN), countryData.level);
            }
            FloatingMessage.OpenByResources(message);
        }
        else {
            MissionCountryView.Inst.Kingdom.OnCountryClick(GetCountryData());
        }
    }

    public void SetStatus() {
        // Widgets are collected only on the first call, so children added later are not tinted.
        if (widgets == null) {
            widgets = GetComponentsInChildren<UIWidget>();
        }

        Color widgetColor = Color.white;
        if (TeldatiaModuleManager.dataModule.missionService.IsCountryLock(CountryID)) {
            widgetColor = MissionMap.LockNodeColor;
        }

        foreach (var item in widgets) {
            item.color = widgetColor;
        }

        if (button == null) {
            button = GetComponent<UIButton>();
        }

        // All three button states get the same color, so hovering or pressing does not override
        // the lock tint.
        button.defaultColor = button.hover = button.pressed = widgetColor;

        var remindCount = TeldatiaModuleManager.dataModule.missionService.GetCountryPromptCount(CountryID);
        var isNeedShowRemind = remindCount > 0;
        var isShowRemindEffect = false;
        // The animated reminder effect is only checked when there is at least one prompt.
        if (isNeedShowRemind)
        {
            isShowRemindEffect = MissionUnlockManager.IsCountryRemindDynamic(GetCountryData());
        }

        // The callback stores the remind object the helper passes back, so later calls hand it in
        // again.
        RemindObject.CheckAndSetupRemindObject(
            remindObject, 
            isNeedShowRemind, 
            remindCount.ToString(), 
            isShowRemindEffect, 
            transform, 
            new Vector3(80, 45, 0f),
            (remind) => 
            {
                remindObject = remind;
            });
    }

    public void ShowNewCountryEffect() {
        TeldatiaDebug.LogWarning("MissionCountry.ShowNewCountryEffect()：Country 「" + CountryID + "」尚未設定新公國動畫！");
    }

    CountryData GetCountryData() {
        // Only a found country is cached; a null result is looked up again, and warned about
        // again, on every call.
        if (countryData == null) {
            countryData = TeldatiaModuleManager.dataModule.missionService.GetCountryData(CountryID);
            if (countryData == null) {
                TeldatiaDebug.LogWarning("MissionCountry.SetStatus(): 找不到此國家資料，countryId = " + CountryID);
            }
        }

        return countryData;
    }
}
