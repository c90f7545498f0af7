/*
 * Shows the league join applications in a looping list and handles accepting or rejecting them.
 * Awake shows a loading overlay, hides the item template, subscribes to the service's
 * accept/reject event and requests the list. OnGetJoinMemberListReturn either fills the list or
 * shows a dialog that returns to the homepage or the login view. OnJoinAcceptRejectCallback
 * reloads the list after a successful accept or reject. When the league is full it opens a panel
 * whose buttons hand off to LeagueView. OnDestroy removes the event subscription, and
 * SetupInspector links fields and buttons by child name from the editor context menu.
 */
using Packet;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聯盟加入申請訊息視窗
/// </summary>
public class LeagueJoinApplyWindow : MonoBehaviour
{
    /// <summary>
    /// 關閉按鈕
    /// </summary>
    [Tooltip("關閉按鈕")]
    public UIButton BtnClose;
    
    /// <summary>
    /// 列表的ScrollView
    /// </summary>
    [Tooltip("列表的ScrollView")]
    public UIScrollView scrollView;
    /// <summary>
    /// 列表用的LoopScrollView
    /// </summary>
    [Tooltip("列表的LoopScrollView")]
    public LoopScrollView loopScrollView;

    /// <summary>
    /// 項目列表物件
    /// </summary>
    [Tooltip("列表項目")]
    public GameObject DefaultObject;

    /// <summary>
    /// 列表用的Grid
    /// </summary>
    [Tooltip("列表的Grid")]
    public UIGrid uiGrid;

    /// <summary>
    /// 已達成員數上限訊息視窗
    /// </summary>
    [Tooltip("成員已滿視窗")]
    public GameObject MemberMaxWindow;
    /// <summary>
    /// 跳轉管理成員按鈕
    /// </summary>
    [Tooltip("跳轉管理成員按鈕")]
    public UIButton GotoMemberBtn;
    /// <summary>
    /// 跳轉升級聯盟按鈕
    /// </summary>
    [Tooltip("跳轉升級聯盟按鈕")]
    public UIButton GotoInfoBtn;
    /// <summary>
    /// 已達成員數上限訊息視窗關閉按鈕
    /// </summary>
    [Tooltip("成員已滿關閉按鈕")]
    public UIButton MemberMaxClose;

    /// <summary>
    /// Every path out of OnGetJoinMemberListReturn closes this overlay, so it must open before the
    /// request is sent.
    /// </summary>
    private void Awake()
    {
        LoadingAnimation.Open(LoadingAnimationType.NoMask);

        // DefaultObject is the template handed to loopScrollView.Show, so the template itself
        // stays hidden.
        DefaultObject.SetActive(false);

        // This subscription is kept in step with RemoveJoinAcceptRejectEvent in OnDestroy, which
        // must name the same method.
        TeldatiaModuleManager.dataModule.leagueService.RegisterJoinAcceptRejectEvent(OnJoinAcceptRejectCallback);

        TeldatiaModuleManager.dataModule.leagueService.GetJoinMemberList(OnGetJoinMemberListReturn);
    }

    public void OnDestroy()
    {
        TeldatiaModuleManager.dataModule.leagueService.RemoveJoinAcceptRejectEvent(OnJoinAcceptRejectCallback);
    }

    #region Private Function

    /// <summary>
    /// 取得加入申請的玩家列表回呼
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="memberList"></param>
    private void OnGetJoinMemberListReturn(int errorCode, List<LeagueApplicantInfo> memberList)
    {
        // The flag is cleared on every reply, including error replies, once the list has been
        // requested here.
        TeldatiaModuleManager.dataModule.leagueService.HasNewAskJoin = false;

        if (errorCode == 0)
        {
            // The list is shown with no item click callback and an empty string for the last
            // argument.
            loopScrollView.Show(DefaultObject, 4, memberList, null, string.Empty);
            LoadingAnimation.Close();
        }
        else
        {
            DataModule data = TeldatiaModuleManager.dataModule;

            switch (errorCode)
            {
                // Both of these server codes show a text dialog that returns to the homepage,
                // while unknown codes use the error-code dialog and go to login.
                case -393102:
                    //權限不足
                    NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        data.GetGameText(GameTextEnum.LEAGUE_DISMISS_VICE_NO_POWER),
                        false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                    break;
                case -393101:
                    //沒有大聯盟
                    NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        data.GetGameText(GameTextEnum.LEAGUE_ALREADY_NOT_JOIN),
                        false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                    break;
                default:
                    //其他錯誤碼，斷線
                    NewMessageWindow.ErrorCode(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToLogin(); });
                    break;
            }
            // Each error branch only queues a dialog, so the overlay is closed once here for all
            // of them.
            LoadingAnimation.Close();
        }
    }
    #endregion

    /// <summary>
    /// 接受/拒絕加入的回呼
    /// </summary>
    /// <param name="errorCode"></param>
    public void OnJoinAcceptRejectCallback(int errorCode)
    {
        // After a successful accept or reject the whole list is requested again, so the window
        // shows the server's current state. The overlay is not reopened on this path.
        if (errorCode == 0)
        {
            TeldatiaModuleManager.dataModule.leagueService.GetJoinMemberList(OnGetJoinMemberListReturn);
        }
        else
        {
            DataModule data = TeldatiaModuleManager.dataModule;
            
            switch (errorCode)
            {
                case -393301:
                    //沒加入大聯盟
                    NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        data.GetGameText(GameTextEnum.LEAGUE_ALREADY_NOT_JOIN), 
                        false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                    break;
                case -393302:
                    //權限不足
                    NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        data.GetGameText(GameTextEnum.LEAGUE_DISMISS_VICE_NO_POWER),
                        false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                    break;
                // This is the one error that keeps the window open: confirming the dialog reopens
                // the overlay and reloads the list, and that reply closes the overlay again.
                case -393303:
                    //該玩家已不存在(已被接受或拒絕)
                    NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        data.GetGameText(GameTextEnum.LEAGUE_MEMBER_NOT_EXIST),
                        false, () =>
                        {
                            LoadingAnimation.Open(LoadingAnimationType.NoMask);
                            TeldatiaModuleManager.dataModule.leagueService.GetJoinMemberList(OnGetJoinMemberListReturn);
                        });
                    break;
                case -393304:
                    //對方已經加入別的聯盟
                    NewMessageWindow.ErrorCode(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToLogin(); });
                    break;
                // If MemberMaxWindow is assigned, its panel offers member management or a league
                // upgrade. Otherwise a plain dialog with no follow-up action is shown.
                case -393305:
                    //聯盟成員已滿
                    if (MemberMaxWindow != null)
                    {
                        MemberMaxWindow.SetActive(true);
                    }
                    else
                    {
                        NewMessageWindow.Basic(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                            data.GetGameText(GameTextEnum.LEAGUE_MEMBER_MAX), true);
                    }
                    break;
                default:
                    //其他錯誤碼
                    NewMessageWindow.ErrorCode(data.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                        errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToLogin(); });
                    break;
            }
            // This runs right after the dialog is queued. For -393303 the overlay opens again only
            // when that dialog is confirmed.
            LoadingAnimation.Close();
        }
    }

    /// <summary>
    /// 關閉按鈕事件
    /// </summary>
    public void OnCloseClick()
    {
        // Particle display in LeagueView is switched back on before this window hides. The window
        // is only deactivated, so OnDestroy and its unsubscribe do not run here.
        LeagueView.Inst.UpdateParticleState(true);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 成員管理按鈕事件
    /// </summary>
    public void OnGotoMemberClick()
    {
        // This window hides first, then LeagueView is asked to open member management.
        // OnGotoInfoClick follows the same order for the league manager view.
        this.gameObject.SetActive(false);
        LeagueView.Inst.OnMemberClick();
    }

    /// <summary>
    /// 升級按鈕事件
    /// </summary>
    public void OnGotoInfoClick()
    {
        this.gameObject.SetActive(false);
        LeagueView.Inst.OnLeagueManagerClick();
    }

    /// <summary>
    /// 成員已滿訊息窗的關閉按鈕事件
    /// </summary>
    public void OnMemberMaxCloseClick()
    {
        // The same null case as the fallback in OnJoinAcceptRejectCallback: with no panel assigned
        // there is nothing to close.
        if(MemberMaxWindow == null)
        {
            return;
        }

        MemberMaxWindow.SetActive(false);
    }

    /// <summary>
    /// 設定所有按鈕的事件
    /// </summary>
    [ContextMenu("設定按鈕事件")]
    public void SetupInspector()
    {
        // All lookups go by child name. A renamed or missing child makes FindChild return null,
        // and the chained GetComponent call then throws.
        BtnClose = transform.FindChild("BtnClose").GetComponent<UIButton>();
        scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        // The UIScrollView and the LoopScrollView are both taken from the same "Scroll View"
        // child.
        loopScrollView = transform.FindChild("Scroll View").GetComponent<LoopScrollView>();
        DefaultObject = transform.FindChild("List").gameObject;
        DefaultObject.SetActive(false);
        uiGrid = scrollView.transform.FindChild("UIGrid").GetComponent<UIGrid>();

        // The member-full panel and its three buttons are found under the "Window" child.
        MemberMaxWindow = transform.FindChild("Window").gameObject;
        MemberMaxClose = MemberMaxWindow.transform.FindChild("BtnClose").GetComponent<UIButton>();
        GotoMemberBtn = MemberMaxWindow.transform.FindChild("BtnManagement").GetComponent<UIButton>();
        GotoInfoBtn = MemberMaxWindow.transform.FindChild("BtnUp").GetComponent<UIButton>();

        // Existing onClick delegates are cleared before adding, so running the menu again does not
        // stack duplicate handlers. Unassigned buttons are skipped without a message.
        System.Action<UIButton, EventDelegate.Callback> SetBtnClickEvent = (UIButton btn, EventDelegate.Callback clickEvent) =>
        {
            if (btn == null)
            {
                return;
            }

            btn.onClick.Clear();
            EventDelegate.Add(btn.onClick, clickEvent);
        };

        SetBtnClickEvent(BtnClose, OnCloseClick);
        SetBtnClickEvent(MemberMaxClose, OnMemberMaxCloseClick);
        SetBtnClickEvent(GotoMemberBtn, OnGotoMemberClick);
        SetBtnClickEvent(GotoInfoBtn, OnGotoInfoClick);

        // The template gets a LeagueAskJoinScrollItem if it lacks one, then that item links its
        // own fields.
        var leagueScrollItem = DefaultObject.gameObject.GetComponent<LeagueAskJoinScrollItem>();
        if (leagueScrollItem == null)
        {
            leagueScrollItem = DefaultObject.AddComponent<LeagueAskJoinScrollItem>();
        }

        leagueScrollItem.SetupInspector();
    }
}
