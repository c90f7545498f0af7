/*
 * Renders one league entry in a scrollable list and lets the player apply to join it or withdraw
 * an application. Show fills the labels from the LeagueInfo passed in and keeps it in infoData. It
 * picks the apply or cancel button from whether the service already records an application to that
 * league id. The apply and cancel handlers call the service with that same id and, on success,
 * rerun Show on the kept data so the buttons follow the new state. Errors open messages that may
 * patch the member count, close the join window or go to the homepage.
 */
using System;
using Packet;
using UnityEngine;

public class LeagueInfoScrollItem : ScrollItem
{
    [Tooltip("聯盟等級")]
    public UILabel Level;
    [Tooltip("名稱")]
    public UILabel Name;
    [Tooltip("ID")]
    public UILabel ID;
    [Tooltip("人數")]
    public UILabel Amount;

    [Tooltip("盟主名")]
    public UILabel PresidentName;
    [Tooltip("盟主等級")]
    public UILabel PresidentLevel;
    [Tooltip("簡介")]
    public UILabel Description;
    [Tooltip("申請按鈕")]
    public UIButton AskJoin;
    [Tooltip("取消按鈕")]
    public UIButton CancelJoin;
    [Tooltip("申請中特效")]
    public GameObject Asking;

    private GameObject title;
    private GameObject info;

    /// <summary>
    /// The entry last passed to Show; the click handlers read its id, level and member count, so
    /// Show must run before any click.
    /// </summary>
    private Packet.LeagueInfo infoData;

    protected override void Show(object obj)
    {
        DataModule dataModule = TeldatiaModuleManager.dataModule;
        // The object passed in must be a Packet.LeagueInfo, or the cast throws.
        infoData = (Packet.LeagueInfo)obj;
        GUIModule.SetupText(Level,dataModule.GetGameText(GameTextEnum.LEAGUE_LEVEL_FORMAT , infoData.lv));
        GUIModule.SetupText(Name, infoData.name);
        GUIModule.SetupText(ID, dataModule.GetGameText(GameTextEnum.LEAGUE_ID_FORMAT, infoData.id));
        LeagueLevelData data = dataModule.leagueService.GetLevelData(infoData.lv);
        // The member label takes the current count and the cap that the level data for the
        // league's lv gives.
        GUIModule.SetupText(Amount, dataModule.GetGameText(GameTextEnum.LEAGUE_MEMBER_COUNT, infoData.memberCount, data.members));
        GUIModule.SetupText(PresidentName, infoData.presidentName);
        GUIModule.SetupText(PresidentLevel, dataModule.GetGameText(GameTextEnum.LEAGUE_MEMBER_RANK, infoData.presidentLv));
        GUIModule.SetupText(Description, infoData.description);

        // Exactly one of the apply and cancel buttons shows, and the applying marker goes with
        // cancel.
        bool isAsking = TeldatiaModuleManager.dataModule.leagueService.IsAlreadyAskJoin(infoData.id);
        AskJoin.gameObject.SetActive(!isAsking);
        CancelJoin.gameObject.SetActive(isAsking);
        Asking.SetActive(isAsking);
    }

    public void OnApplyClick()
    {
        LeagueLevelData data = TeldatiaModuleManager.dataModule.leagueService.GetLevelData(infoData.lv);
        // A league already at its level cap is rejected here by feeding Leag_MemberMax into the
        // same handler a server reply uses, so no request is sent and the same message appears.
        if (infoData.memberCount == data.members)
        {
            OnApplyReturn((int)ErrorCodeEnum.Leag_MemberMax);
            return;
        }
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        TeldatiaModuleManager.dataModule.leagueService.AskForJoin(infoData.id, OnApplyReturn);
    }

    private void OnApplyReturn(int errorCode)
    {
        if (errorCode == (int)ErrorCodeEnum.NoError)
        {
            // Show runs again on the kept data so the buttons reflect the application just made.
            Show(infoData);
            LoadingAnimation.Close();
        }
        else
        {
            DataModule dataModule = TeldatiaModuleManager.dataModule;
            switch (errorCode)
            {
                case (int)ErrorCodeEnum.Leag_ApplyMax:  // 可以申請的聯盟上限
                    FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.LEAGUE_ASK_JOIN_MAX));
                    break;
                case (int)ErrorCodeEnum.Leag_AlreadyJoin: // 已加入聯盟
                    NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), dataModule.GetGameText(GameTextEnum.LEAGUE_ALREADY_JOIN), false,()=>{TeldatiaModuleManager.guiModule.ChangeViewToHomepage();},"確  定",false);
                    break;
                case (int)ErrorCodeEnum.Leag_MemberMax: // 聯盟人數到上限
                    // On confirm the local count is set to the cap and the member label is
                    // redrawn; with a cap of 30 the count becomes 30, so the next apply click
                    // stops at the local check.
                    NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), dataModule.GetGameText(GameTextEnum.LEAGUE_JOIN_MEMBER_MAX), false, () => 
                    { 
                        LeagueLevelData data = dataModule.leagueService.GetLevelData(infoData.lv);
                        infoData.memberCount = data.members;
                        GUIModule.SetupText(Amount, dataModule.GetGameText(GameTextEnum.LEAGUE_MEMBER_COUNT, infoData.memberCount, data.members));
                    }, "確  定", false);
                    break;
                case (int)ErrorCodeEnum.Leag_IdError: // 聯盟不存在
                    // A league that no longer exists closes the join window on confirm.
                    NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), dataModule.GetGameText(GameTextEnum.LEAGUE_NOT_EXIST), false,()=>{LeagueJoinWindow.Inst.OnCloseClick();},"確  定",false);
                    break;
                default:
                    NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),errorCode,false,()=>{TeldatiaModuleManager.guiModule.ChangeViewToHomepage();},"確  定",false);
                    break;
            }
            // Closed for every error case.
            LoadingAnimation.Close();
        }
    }

    public void OnCancelClick()
    {
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        TeldatiaModuleManager.dataModule.leagueService.CancelForJoin(infoData.id,OnCancelReturn);
    }

    private void OnCancelReturn(int errorCode)
    {
        if (errorCode == (int)ErrorCodeEnum.NoError)
        {
            Show(infoData);
            LoadingAnimation.Close();
        }
        else
        {
            // Only the no-application error gets a message; any other error just closes the
            // overlay and leaves the buttons as they were.
            if (errorCode == (int)ErrorCodeEnum.Leag_no_apply)
            {
                NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_NOT_EXIST), false, () => { LeagueJoinWindow.Inst.OnCloseClick(); }, "確  定", false);
           
            }
            LoadingAnimation.Close();
        }
    }

    /// <summary>
    /// Editor helper that finds the labels under the Title and Info children by name and wires the
    /// apply and cancel buttons; title and info are only used here.
    /// </summary>
    [ContextMenu("建立連結")]
    public void SetupInspector()
    {
        title = transform.FindChild("Title").gameObject;
        Level = title.transform.FindChild("LvText").GetComponent<UILabel>();
        Name = title.transform.FindChild("NameText").GetComponent<UILabel>();
        ID = title.transform.FindChild("IDText").GetComponent<UILabel>();
        Amount = title.transform.FindChild("NumberText").GetComponent<UILabel>();
        info = transform.FindChild("Info").gameObject;
        PresidentName = info.transform.FindChild("NameText").GetComponent<UILabel>();
        PresidentLevel = info.transform.FindChild("LvText").GetComponent<UILabel>();
        Description = info.transform.FindChild("InfoText").GetComponent<UILabel>();
        AskJoin = info.transform.FindChild("BtnApply").GetComponent<UIButton>();
        CancelJoin = info.transform.FindChild("BtnNo").GetComponent<UIButton>();
        Asking = info.transform.FindChild("ApplyImg").gameObject;
        // Logs and skips a null button, and clears the click list first so rerunning the helper
        // does not add duplicate handlers.
        Action<UIButton, EventDelegate.Callback> ChangeEvent = (btn,clickEvent) =>
            {
                if (btn == null)
                {
                    TeldatiaDebug.LogError("Button miss ");
                    return;
                }
                btn.onClick.Clear();
                EventDelegate.Add(btn.onClick, clickEvent);
            };
        ChangeEvent(AskJoin, OnApplyClick);
        ChangeEvent(CancelJoin, OnCancelClick);
    }
}
