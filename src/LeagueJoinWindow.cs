/*
 * Lists leagues the player can apply to, in two modes. The default list loads on Start and puts
 * leagues already applied to ahead of the rest. The search mode filters by the input field. Both
 * modes load pages by offset, and the offset is always leagueList.Count. Update watches the loop
 * scroll view's first visible index and asks for the next page when it nears the end. isSearching
 * and isDefaulting mark the active mode and are false while a request is pending, which stops
 * duplicate requests. noMoreLeagues stops all paging after an empty page. Inst points to the live
 * window between Awake and OnDestroy.
 */
using Packet;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeagueJoinWindow : MonoBehaviour
{
    /// <summary>
    /// 取得加入聯盟視窗的Instance
    /// </summary>
    [NonSerialized]
    public static LeagueJoinWindow Inst;

    /// <summary>
    /// 關閉按鈕
    /// </summary>
    [Tooltip("關閉按鈕")]
    public UIButton BtnClose;
    /// <summary>
    /// 搜尋按鈕
    /// </summary>
    [Tooltip("搜尋按鈕")]
    public UIButton BtnSearch;
    /// <summary>
    /// 搜尋用的輸入框
    /// </summary>
    [Tooltip("輸入框")]
    public UIInput SearchInput;

    /// <summary>
    /// 顯示物件數量
    /// </summary>
    [Tooltip("畫面顯示數量")]
    public int ShowCount = 3;

    /// <summary>
    /// 加入聯盟物件列表用的Grid
    /// </summary>
    [Tooltip("列表用Grid")]
    public UIGrid ListGrid;

    /// <summary>
    /// 加入聯盟的物件
    /// </summary>
    [Tooltip("列表內項目")]
    public GameObject DefaultObj;

    /// <summary>
    /// 沒搜尋到聯盟時顯示的文字
    /// </summary>
    [Tooltip("空白列表顯示文字")]
    public UILabel DefaultMessage;

    /// <summary>
    /// 循環的物件
    /// </summary>
    [Tooltip("循環列表")]
    public LoopScrollView loopScrollView;

    /// <summary>
    /// Only fetched leagues go here, not applications, because its Count is the offset for the next
    /// page in both modes.
    /// </summary>
    private List<LeagueInfo> leagueList = new List<LeagueInfo>();  //所有可以加入的聯盟列表(沒搜尋過)
    /// <summary>
    /// Filled only from the first default-list reply. Paging replies do not change it.
    /// </summary>
    private List<LeagueInfo> askLeagueList = new List<LeagueInfo>();  //目前申請的清單

    /// <summary>
    /// True only after a search reply has been shown. It is cleared before each request, so Update
    /// cannot send a second request while one is pending.
    /// </summary>
    private bool isSearching = false;  //是否搜尋過
    private bool isDefaulting = false;  //是否正在做預設排序的自動更新
    /// <summary>
    /// Set by an empty paging reply in either mode. It is cleared only when a new search or default
    /// list returns results.
    /// </summary>
    private bool noMoreLeagues = false;  //代表正在做自動更新，但沒有新的聯盟可以加入了
    private int index = 0;  //申請加入時列表項目的編號

    /// <summary>
    /// 未加入聯盟時的警示訊息
    /// </summary>
    [Tooltip("未加入聯盟時的提示訊息")]
    public GameObject leagueYetWindow;

    private void Awake()
    {
        Inst = this;
    }

    public void OnDestroy()
    {
        Inst = null;
    }

    private void Start()
    {
        GetDefaultList();
    }

    private void Update()
    {
        // One flag stops both modes, so after an empty page no more paging happens until the list
        // is reloaded.
        if (noMoreLeagues)
        {
            return;
        }

        // For example, with 10 leagues loaded and ShowCount 3, the next page is requested once
        // firstDataIndex reaches 7.
        if (isSearching && loopScrollView.firstDataIndex >= leagueList.Count - ShowCount)
        {
            AutoSearch();
        }

        if (isDefaulting && loopScrollView.firstDataIndex >= leagueList.Count - ShowCount)
        {
            AutoDefualtList();
        }
    }

    /// <summary>
    /// 搜尋按鈕的事件
    /// </summary>
    public void OnSearchClick()
    {
        // Both modes are switched off so Update does no paging while the new search is pending.
        // OnSearchReturn turns the search mode on.
        isSearching = false;
        isDefaulting = false;
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        // Offset 0 starts the search from its first page.
        TeldatiaModuleManager.dataModule.leagueService.GetSearchJoinList(SearchInput.value, 0, OnSearchReturn);
    }

    #region Private Function

    /// <summary>
    /// 搜尋回呼
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="infoList"></param>
    public void OnSearchReturn(int errorCode, List<LeagueInfo> infoList)
    {
        if (errorCode == 0) //完全正確
        {
            // A successful search replaces the list. If the result is empty, the view is cleared
            // and isSearching stays false, so no paging follows.
            leagueList.Clear();
            if (infoList.Count > 0)
            {
                leagueList.AddRange(infoList);
                loopScrollView.Show(DefaultObj, ShowCount, leagueList, scrollItem =>
                {
                    //項目的OnClick事件
                }, string.Empty);
                LoadingAnimation.Close();
                isSearching = true;

                // This clears an end-of-list state left over from an earlier query.
                noMoreLeagues = false;

                GUIModule.SetupText(DefaultMessage, string.Empty);
            }
            else  //找不到請求的聯盟
            {
                loopScrollView.ClearContent();
                LoadingAnimation.Close();
                GUIModule.SetupText(DefaultMessage, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_SEARCH_ERROR));
            }
        }
        else
        {
            // On error isSearching stays false, so no paging runs while the dialog leads back to
            // the homepage.
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), 
                errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
            LoadingAnimation.Close();
        }
    }

    /// <summary>
    /// 自動加載下個列表
    /// </summary>
    private void AutoSearch()
    {
        // Cleared before the request so that Update, which runs every frame, does not send the
        // same page again before the reply arrives.
        isSearching = false;
        // For example, with 20 leagues loaded the request starts at offset 20. The field's current
        // text is read here, so text edited without pressing search changes the paged query.
        TeldatiaModuleManager.dataModule.leagueService.GetSearchJoinList(SearchInput.value, leagueList.Count, OnAutoSearchReturn);
    }

    /// <summary>
    /// 自動加載回呼
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="infoList"></param>
    private void OnAutoSearchReturn(int errorCode, List<LeagueInfo> infoList)
    {
        if (errorCode == 0)
        {
            // An empty page marks the end. isSearching is still set to true below, but
            // noMoreLeagues now makes Update return early.
            if (infoList.Count == 0) //沒有其他項目
            {
                noMoreLeagues = true;
            }
            else
            {
                foreach (var info in infoList)
                {
                    // Leagues already listed, matched by id, are skipped, so pages that overlap do
                    // not add duplicates.
                    if(leagueList.FirstOrDefault(x => x.id == info.id) == null)
                    {
                        leagueList.Add(info);
                    }
                }
                loopScrollView.UpdateData(leagueList);
            }

            isSearching = true;
        }
        else
        {
            // On error isSearching stays false, which stops search paging.
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
        }
    }
    #endregion

    /// <summary>
    /// 取得預設列表
    /// </summary>
    private void GetDefaultList()
    {
        // Both flags are cleared while the first page loads. In this window the method is called
        // only from Start.
        isDefaulting = false;
        isSearching = false;
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        TeldatiaModuleManager.dataModule.leagueService.GetDefaultJoinList(0, OnGetDefaultListReturn);
    }

    #region Private Function

    /// <summary>
    /// 預設列表回呼
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="infoList"></param>
    /// <param name="alreadyAsks"></param>
    private void OnGetDefaultListReturn(int errorCode, List<LeagueInfo> infoList, List<LeagueInfo> alreadyAsks)
    {
        if (errorCode == 0)
        {
            // The alreadyAsks list is taken only from this first reply. OnAutoDefaultListReturn
            // ignores its alreadyAsks argument.
            askLeagueList.Clear();
            askLeagueList.AddRange(alreadyAsks);

            leagueList.Clear();
            // The list shows if either part has entries. For example, no open leagues but one
            // application still shows that one entry.
            if (infoList.Count > 0 || askLeagueList.Count > 0)
            {
                noMoreLeagues = false;

                leagueList.AddRange(infoList);

                // A separate list is built with applications first. This keeps leagueList holding
                // only paged leagues for the offset count.
                var totalLeagues = new List<LeagueInfo>();
                totalLeagues.AddRange(askLeagueList);
                totalLeagues.AddRange(leagueList);

                loopScrollView.Show(DefaultObj, ShowCount, totalLeagues, scrollItem =>
                {
                    //項目的OnClick事件
                }, string.Empty);
                LoadingAnimation.Close();
                isDefaulting = true;
                GUIModule.SetupText(DefaultMessage, string.Empty);
            }
            else
            {
                LoadingAnimation.Close();
                GUIModule.SetupText(DefaultMessage, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_SEARCH_ERROR));
            }
        }
        else
        {
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), 
                errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
            LoadingAnimation.Close();
        }
    }

    /// <summary>
    /// 自動下個列表
    /// </summary>
    private void AutoDefualtList()
    {
        isDefaulting = false;
        // The offset counts only paged leagues, not applications. For example, 2 applications and
        // 15 leagues give offset 15.
        TeldatiaModuleManager.dataModule.leagueService.GetDefaultJoinList(leagueList.Count, OnAutoDefaultListReturn);
    }

    /// <summary>
    /// 自動下個列表回呼
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="infoList"></param>
    /// <param name="alreadyAsks"></param>
    private void OnAutoDefaultListReturn(int errorCode, List<LeagueInfo> infoList, List<LeagueInfo> alreadyAsks)
    {
        if (errorCode == 0)
        {
            // This check uses only this reply's page. An empty page stops auto-loading, whether
            // or not any application is stored.
            if (infoList.Count == 0)  //沒有其他項目
            {
                //不須再更新
                noMoreLeagues = true;
            }
            else
            {
                foreach (var league in infoList)
                {
                    // A league already shown as an application, or already paged in, is not added
                    // again.
                    if(askLeagueList.FirstOrDefault(x => x.id == league.id) == null && leagueList.FirstOrDefault(x => x.id == league.id) == null)
                    {
                        leagueList.Add(league);
                    }
                }

                var totalLeagues = new List<LeagueInfo>();

                totalLeagues.AddRange(askLeagueList);
                totalLeagues.AddRange(leagueList);

                loopScrollView.UpdateData(totalLeagues);
            }

            // Set again after a successful reply, whether or not the page was empty, so Update can
            // page again unless noMoreLeagues is set.
            isDefaulting = true;
        }
        else
        {
            // On error isDefaulting stays false, which stops default-list paging.
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
                errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
        }
    }
    #endregion

    /// <summary>
    /// 關閉按鈕的事件
    /// </summary>
    public void OnCloseClick()
    {
        // Closing shows the not-yet-in-a-league notice, then hides this window.
        leagueYetWindow.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 設定按鈕事件
    /// </summary>
    [ContextMenu("建立連結")]
    public void SetupInspector()
    {
        // Unlike the apply window's helper, this one logs an error when a button is missing.
        System.Action<UIButton, EventDelegate.Callback> SetBtnClickEvent = (UIButton btn, EventDelegate.Callback clickEvent) =>
        {
            if (btn == null)
            {
                TeldatiaDebug.LogError("Button miss ");
                return;
            }
            btn.onClick.Clear();
            EventDelegate.Add(btn.onClick, clickEvent);
        };

        // Buttons are found by child name. A missing child makes the chained GetComponent call
        // throw.
        BtnSearch = transform.FindChild("BtnSearch").gameObject.GetComponent<UIButton>();
        BtnClose = transform.FindChild("BtnClose").gameObject.GetComponent<UIButton>();

        SetBtnClickEvent(BtnClose, OnCloseClick);
        SetBtnClickEvent(BtnSearch, OnSearchClick);

        SearchInput = transform.FindChild("NameFrameImg").gameObject.GetComponent<UIInput>();
        ListGrid = transform.FindChild("Scroll View").transform.FindChild("UIGrid").gameObject.GetComponent<UIGrid>();

        DefaultObj = transform.FindChild("List").gameObject;

        // The template gets a LeagueInfoScrollItem and a ScrollItem if it lacks them, and the info
        // item links its own fields.
        var leagueInfo = DefaultObj.gameObject.GetComponent<LeagueInfoScrollItem>();
        if (leagueInfo == null)
        {
            leagueInfo = DefaultObj.gameObject.AddComponent<LeagueInfoScrollItem>();
        }

        leagueInfo.SetupInspector();

        if (leagueInfo.gameObject.GetComponent<ScrollItem>() == null)
        {
            leagueInfo.gameObject.AddComponent<ScrollItem>();
        }

        DefaultMessage = transform.FindChild("Text").gameObject.GetComponent<UILabel>();

        loopScrollView = transform.FindChild("Scroll View").gameObject.GetComponent<LoopScrollView>();
    }
}
