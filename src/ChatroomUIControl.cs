/*
 * Drives the chat window. Tab buttons pick a channel (private, league or global) or a panel
 * (settings with the blacklist, or player search), and each tab calls SetNormal before showing
 * only its own parts. All chat state lives in the shared chatroomModule. Update polls the module's
 * flags every frame and clears each one as it reacts, so module code signals this UI only by
 * setting flags. Message and player lists are rebuilt into NGUI grids by coroutines that first
 * empty the grid and wait until the destroyed children are gone. Search results and the blacklist
 * share one grid and are told apart by PlayerListType on each cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ChatroomUIControl : MonoBehaviour
{
    [Tooltip("關閉視窗")]
    public UIButton BtnClose;
    [Tooltip("聊天室View")]
    public GameObject chatroomView;
    [Tooltip("聊天室頁籤組")]
    public UIButton[] chatroomButtons;
    [Tooltip("私密頻道新訊息")]
    public GameObject PrivateChatNewTeg;
    [Tooltip("私密聊天目前對象")]
    public GameObject chatWithWho;
    [Tooltip("私密聊天目前對象Icon")]
    public UITexture chatWithHeroIcon;
    [Tooltip("私密聊天對象列表")]
    public GameObject chatWithFriendsList;
    [Tooltip("私密聊天對象列表")]
    public UIGrid chatWithFriendsListGrid;
    [Tooltip("私密聊天對象列表元素")]
    public GameObject FriendsIconCellOriginal;
    [Tooltip("大聲公不足警告窗")]
    public GameObject noTicket;
    [Tooltip("系統設定")]
    public GameObject soundSetting;
    [Tooltip("名單列表")]
    public GameObject playerList;
    [Tooltip("搜尋相關GameObject")]
    public GameObject searchWindow;
    [Tooltip("搜尋輸入框")]
    public UIInput searchPlayerInput;
    [Tooltip("搜尋後的玩家列表標題/與黑名單共用")]
    public GameObject titleText;
    [Tooltip("搜尋後的玩家列表/與黑名單共用")]
    public UIGrid searchPlayersListGrid;
    [Tooltip("搜尋後的玩家列表元素/與黑名單共用")]
    public GameObject searchPlayersCellOriginal;
    [Tooltip("聊天內容視窗")]
    public GameObject chatInfoWindow;
    [Tooltip("玩家檢視")]
    public GameObject playerInfoWindow;
    [Tooltip("符號表情視窗")]
    public GameObject faceInfoWindow;
    [Tooltip("其他人的內容")]
    public GameObject chatBeauMessageCellOriginal;
    [Tooltip("自己的內容")]
    public GameObject chatMyMessageCellOriginal;
    [Tooltip("聊天內容列表")]
    public UIGrid chatMessageGrid;
    [Tooltip("聊天輸入框")]
    public UIInput chatMessageInput;
    [Tooltip("sound on")]
    public UIButton BtnSE_on;
    [Tooltip("sound off")]
    public UIButton BtnSE_off;
    [Tooltip("聊天列表最大長度(由prefab填入)")]
    public int chatMaxCount;
    [SerializeField]
    [Tooltip("收摺動畫")]
    private Animator chatWindowAnimator;
    /// <summary>
    /// Seconds BtnCloseWindowRoutine waits after starting the Close animation.
    /// </summary>
    [SerializeField]
    [Tooltip("聊天框關閉動畫時間")]
    private float closeAnimationTime;

    /// <summary>
    /// True while a chat channel tab is active. Update refreshes message grids only while it is
    /// set, and the Setting and Search tabs clear it.
    /// </summary>
    private bool isNeedUpdateChatMessage;
    private ChatroomModule chatroomModule;
    /// <summary>
    /// Values are used as indexes into chatroomButtons and buttonState, so the order must match the
    /// button order set in the inspector.
    /// </summary>
    private enum ChatroomButtonType
    {
        BtnPrivate, BtnLeague, BtnGlobal, BtnSetting, BtnSearch,
    }
    /// <summary>
    /// Holds two sprite names per tab in ChatroomButtonType order: index i*2 is the normal look and
    /// i*2+1 the active look. For example, BtnGlobal (2) uses entries 4 and 5.
    /// </summary>
    private string[] buttonState = new string[]
    {
        "BtnPrivateNormal","BtnPrivateActive",
        "BtnGuildNormal","BtnGuildActive",
        "BtnWorldNormal","BtnWorldActive",
        "BtnSettingNormal","BtnSettingActive",
        "BtnSearchNormal","BtnSearchActive",
    };

    /// <summary>
    /// Stored on each search-list cell so one cell prefab can serve both search results and the
    /// blacklist.
    /// </summary>
    public enum PlayerListType
    {
        Search, Black
    }
    // Use this for initialization
    void Start()
    {
        this.chatroomModule = TeldatiaModuleManager.chatroomModule;
#region 檢查初始頻道
        // Reopens the last channel stored in the module. If the player has no league (LeagueId 0),
        // the league tab is disabled and grayed in every state, and the channel falls back to
        // GLOBAL.
        Packet.ChatChannelType type = this.chatroomModule.chatChannelType;
        ILeagueService leagueService = TeldatiaModuleManager.dataModule.leagueService;
        if (leagueService.LeagueId == 0)
        {
            UIButton LeagueButton = this.chatroomButtons[(int)ChatroomButtonType.BtnLeague];

            LeagueButton.isEnabled = false;
            LeagueButton.defaultColor = Color.gray;
            LeagueButton.disabledColor = Color.gray;
            LeagueButton.hover = Color.gray;
            LeagueButton.pressed = Color.gray;

            type = Packet.ChatChannelType.GLOBAL;
        }

        // Each case calls the tab handler, which also writes chatChannelType back to the module.
        // Any other value opens no tab.
        switch (type)
        {
            case Packet.ChatChannelType.LEAGUE:
                OnClick_BtnAssociation(); break;
            case Packet.ChatChannelType.GLOBAL:
                OnClick_BtnGlobal(); break;
            case Packet.ChatChannelType.PRIVATE:
                OnClick_BtnPrivate(); break;
        }
#endregion
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared before it is acted on, so one set by the module triggers a single
        // reaction. The sound plays only when isPlaySE is on.
        if (this.chatroomModule.isPrivateChatMessageShowNewTeg)
        {
            this.chatroomModule.isPrivateChatMessageShowNewTeg = false;
            this.PrivateChatNewTeg.SetActive(true);
            if (this.chatroomModule.isPlaySE)
            {
                TeldatiaModuleManager.audioMoule.PlaySE("se_comm_traveler");
            }
        }
        // A blacklist change rebuilds the shared player grid even while it is showing search
        // results.
        if (this.chatroomModule.isBlackListNeedUpdata)
        {
            this.chatroomModule.isBlackListNeedUpdata = false;
            StartCoroutine(SetBlackList());
        }
        if (this.chatroomModule.isShowNoTicketWindow)
        {
            this.chatroomModule.isShowNoTicketWindow = false;
            this.noTicket.SetActive(true);
        }
        if (!this.isNeedUpdateChatMessage)
        {
            return;
        }

        // Global and league redraw only when their hasNewMessage flag is set, and the flag is
        // reset first.
        switch (chatroomModule.chatChannelType)
        {
            case Packet.ChatChannelType.GLOBAL:
                {
                    if (this.chatroomModule.globalChatMessage.hasNewMessage)
                    {
                        this.chatroomModule.globalChatMessage.hasNewMessage = false;
                        StartCoroutine(SetChatMessage(this.chatroomModule.globalChatMessage.chatMessages));
                    }
                } break;
            case Packet.ChatChannelType.LEAGUE:
                {
                    if (this.chatroomModule.associationChatMessage.hasNewMessage)
                    {
                        this.chatroomModule.associationChatMessage.hasNewMessage = false;
                        StartCoroutine(SetChatMessage(this.chatroomModule.associationChatMessage.chatMessages));
                    }
                } break;
            case Packet.ChatChannelType.PRIVATE:
                {
                    // For the private channel one flag drives both the partner list and the
                    // message grid. With no current partner, the header is hidden and the grid
                    // emptied. Otherwise a positive speakTime is saved under playerPrefs_key
                    // followed by the partner's playerId, and then the messages are redrawn.
                    if (this.chatroomModule.isPrivateChatMessageNeedUpdata)
                    {
                        this.chatroomModule.isPrivateChatMessageNeedUpdata = false;
                        SetPrivateChatWithFriendsList();
                        if (this.chatroomModule.privateChatPlayer == null)
                        {
                            this.chatWithWho.SetActive(false);
                            StartCoroutine(DestroyUIGrid(this.chatMessageGrid));
                        }
                        else
                        {
                            if (this.chatroomModule.privateChatPlayer.speakTime > 0)
                            {
                                TeldatiaModuleManager.playerPrefsModule.SetLong(this.chatroomModule.playerPrefs_key + this.chatroomModule.privateChatPlayer.chatMember.playerId, this.chatroomModule.privateChatPlayer.speakTime, true);
                            }
                            StartCoroutine(SetChatMessage(GetPrivateChatWithWho(this.chatroomModule.privateChatPlayer.chatMember)));
                        }
                    }
                } break;
            default:
                break;
        }
    }

    #region Self Func
    #region UI Set
    /// <summary>
    /// Resets every tab sprite and hides all panels. Each tab handler calls this first and then
    /// turns on only its own parts, so a new panel must be hidden here to disappear on a tab
    /// change.
    /// </summary>
    private void SetNormal()
    {
        this.SetChatroomButtonsStateNormal();
        this.chatWithWho.SetActive(false);
        this.chatWithFriendsList.SetActive(false);
        this.soundSetting.SetActive(false);
        this.playerList.SetActive(false);
        this.searchWindow.SetActive(false);
        this.chatInfoWindow.SetActive(false);
        this.playerInfoWindow.SetActive(false);
        this.faceInfoWindow.SetActive(false);
    }
    /// <summary>
    /// chatroomButtons may hold at most as many buttons as buttonState has pairs (five), since
    /// index i*2 is read for each button.
    /// </summary>
    private void SetChatroomButtonsStateNormal()
    {
        for (int i = 0; i < chatroomButtons.Length; i++)
        {
            UIButton result = this.chatroomButtons[i].GetComponent<UIButton>();
            result.normalSprite = this.buttonState[i * 2];
            result.hoverSprite = this.buttonState[i * 2];
            result.pressedSprite = this.buttonState[i * 2];
            result.disabledSprite = this.buttonState[i * 2];
        }
    }
    /// <summary>
    /// All four sprite states get the same name, so the button keeps that look while hovered,
    /// pressed or disabled.
    /// </summary>
    private void SetChatroomButtonPressed(UIButton button,string buttonSprite_Pressed)
    {
        button.normalSprite = buttonSprite_Pressed;
        button.hoverSprite = buttonSprite_Pressed;
        button.pressedSprite = buttonSprite_Pressed;
        button.disabledSprite = buttonSprite_Pressed;
    }
    /// <summary>
    /// Refills existing grid cells in order, instantiates more when players outnumber them, and
    /// destroys the surplus. With 3 players and 5 cells, cells 0-2 are refilled and cells 3-4
    /// removed. The panel is shown only when the list is non-empty.
    /// </summary>
    private void SetPrivateChatWithFriendsList()
    {
        List<ChatMemberListStructure> players = this.chatroomModule.privateChatMessagePlayers;
        this.chatWithFriendsList.SetActive(players.Count > 0);

        List<Transform> children = this.chatWithFriendsListGrid.GetChildList();
        for (int i = 0; i < players.Count; i++)
        {
            ChatMessageHereIcon_ListCell uiCell = null;
            if (i < children.Count)
            {
                uiCell = children[i].GetComponent<ChatMessageHereIcon_ListCell>();
            }
            else
            {
                uiCell = ((GameObject)Instantiate(this.FriendsIconCellOriginal)).GetComponent<ChatMessageHereIcon_ListCell>();
                uiCell.transform.parent = this.chatWithFriendsListGrid.transform;
                uiCell.transform.localScale = Vector3.one;
            }
            uiCell.gameObject.SetActive(true);
            uiCell.chatMemberStructure = players[i];
            uiCell.Init();
            // The new-message marker is only turned on here. The private tab and friend-click
            // handlers turn it off.
            if (players[i].hasNewMessage)
            {
                this.PrivateChatNewTeg.SetActive(true);
            }
        }
        for (int i = players.Count; i < children.Count; i++)
        {
            this.chatWithFriendsListGrid.RemoveChild(children[i]);
            Destroy(children[i].gameObject);
        }
        this.chatWithFriendsListGrid.Reposition();
        // Expects the grid's parent to carry a UIScrollView. Scrolling returns to the start after
        // each rebuild.
        this.chatWithFriendsListGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    private List<Packet.ChatMessage> GetPrivateChatWithWho(Packet.ChatMember iChatMember)
    {
        // A partner with no stored conversation yields a new empty list, so trimming in
        // SetChatMessage does not touch module data in that case.
        return chatroomModule.privateChatMessageCollect.ContainsKey(iChatMember.playerId) ? chatroomModule.privateChatMessageCollect[iChatMember.playerId].chatMessages : new List<Packet.ChatMessage>();
    }
    /// <summary>
    /// Requires chatroomModule.privateChatPlayer to be set. The header icon comes from the partner
    /// data for that member's leaderPartnerId.
    /// </summary>
    private void SetPrivateIconAndChatMessages()
    {
        this.chatWithWho.SetActive(true);
        PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(this.chatroomModule.privateChatPlayer.chatMember.leaderPartnerId);
        GUIModule.SetTexture(this.chatWithHeroIcon, partnerData.icon);
        StartCoroutine(SetChatMessage(GetPrivateChatWithWho(this.chatroomModule.privateChatPlayer.chatMember)));
    }

    /// <summary>
    /// Trims the passed list in place, so when the list belongs to the module, the stored history
    /// is capped at chatMaxCount too. For example, 55 messages with a max of 50 lose the first
    /// five. A reversed copy is drawn, so the list's last message lands in the first grid cell.
    /// </summary>
    private IEnumerator SetChatMessage(List<Packet.ChatMessage> iChatMessages)
    {
        while (iChatMessages.Count > this.chatMaxCount)
        {
            iChatMessages.Remove(iChatMessages[0]);
        }
        List<Packet.ChatMessage> chatMessages = new List<Packet.ChatMessage>(iChatMessages);
        chatMessages.Reverse();

        yield return StartCoroutine(DestroyUIGrid(chatMessageGrid));

        // The grid was just emptied, so children is normally empty. Each message then gets a new
        // cell whose prefab depends on whether the speaker is the local player.
        List<Transform> children = this.chatMessageGrid.GetChildList();
        for (int i = 0; i < chatMessages.Count; i++)
        {
            ChatMessage_ListCell cellui = null;
            if (i < children.Count)
            {
                cellui = children[i].GetComponent<ChatMessage_ListCell>();
            }
            else
            {
                if (chatMessages[i].speaker.playerId == TeldatiaModuleManager.dataModule.playerService.playerId)
                {
                    cellui = ((GameObject)Instantiate(this.chatMyMessageCellOriginal)).GetComponent<ChatMessage_ListCell>();
                }
                else
                {
                    cellui = ((GameObject)Instantiate(this.chatBeauMessageCellOriginal)).GetComponent<ChatMessage_ListCell>();
                }
                cellui.transform.parent = this.chatMessageGrid.transform;
                cellui.transform.localScale = Vector3.one;
            }
            cellui.gameObject.SetActive(true);
            cellui.chatMember = chatMessages[i].speaker;
            cellui.Init();
            cellui.message.text = chatMessages[i].message;
        }
        this.chatMessageGrid.Reposition();
        this.chatMessageGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// 刪除Grid內的所有元素並等待刪除結束
    /// </summary>
    /// <returns></returns>
    private IEnumerator DestroyUIGrid(UIGrid iUiGrid)
    {
        // Unity's Destroy takes effect at the end of the frame, so the loop below yields frames
        // until the grid lists no child. Callers wait on this before refilling.
        List<Transform> children = iUiGrid.GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            iUiGrid.RemoveChild(children[i]);
            Destroy(children[i].gameObject);
        }
        while (iUiGrid.GetChildList().Count > 0)
        {
            yield return null;
        }
    }
    private IEnumerator SetPlayersListBySearch(string iKeyWord)
    {
        // The module's search coroutine runs to completion first. Then the old results are cleared
        // and chatMemberSearchByKeyWord is shown.
        yield return StartCoroutine(chatroomModule.SyncChatSearchPlayer(iKeyWord));

        yield return StartCoroutine(DestroyUIGrid(this.searchPlayersListGrid));
        SetPlayersList(PlayerListType.Search, this.chatroomModule.chatMemberSearchByKeyWord);
    }
    /// <summary>
    /// Fills cells from the front and adds more as needed, but never removes extra cells, so
    /// callers empty the grid first.
    /// </summary>
    private void SetPlayersList(PlayerListType iListType, List<Packet.ChatMember> iChatMember)
    {
        List<Transform> children = this.searchPlayersListGrid.GetChildList();
        for (int i = 0; i < iChatMember.Count; i++)
        {
            ChatSearchPlayersList_ListCell uiCell = null;
            if (i < children.Count)
            {
                uiCell = children[i].GetComponent<ChatSearchPlayersList_ListCell>();
            }
            else
            {
                uiCell = ((GameObject)Instantiate(this.searchPlayersCellOriginal)).GetComponent<ChatSearchPlayersList_ListCell>();
                uiCell.transform.parent = this.searchPlayersListGrid.transform;
                uiCell.transform.localScale = Vector3.one;
            }
            uiCell.gameObject.SetActive(true);
            uiCell.chatMember = iChatMember[i];
            uiCell.cellType = iListType;
            uiCell.Init();
        }
        this.searchPlayersListGrid.Reposition();
        this.searchPlayersListGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    private IEnumerator SetBlackList()
    {
        yield return StartCoroutine(DestroyUIGrid(this.searchPlayersListGrid));
        SetPlayersList(PlayerListType.Black, this.chatroomModule.chatBlacklist);
    }
    private void ShowPlayerInfoWindow(Packet.ChatMember iChatMember)
    {
        // A blacklisted player gets a notice dialog instead of the info window.
        if (chatroomModule.isPlayerIDInBlackList(iChatMember.playerId))
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, string.Format("此玩家已在黑名單中，請解鎖後方可查詢資料"), null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
        }
        else
        {
            this.playerInfoWindow.SetActive(true);
            // The info window's controller must have chatMember set before Init, which builds its
            // view from it.
            HeroInfoUIControl uiController = this.playerInfoWindow.GetComponent<HeroInfoUIControl>();
            uiController.chatMember = iChatMember;
            uiController.Init();
        }
    }
    #endregion
    #region button
    public void OnClick_BtnCloseWindow()
    {
        StartCoroutine(BtnCloseWindowRoutine());
    }

    /// <summary>
    /// Starts the Close animation, then waits closeAnimationTime seconds.
    /// </summary>
    private IEnumerator BtnCloseWindowRoutine()
    {
        PlayCloseAnim();
        yield return new WaitForSeconds(this.closeAnimationTime);
        
    }

    /// <summary>
    /// 私訊
    /// </summary>
    public void OnClick_BtnPrivate()
    {
        // Opening the private tab clears the new-message marker. With no partner chosen, the first
        // entry of privateChatMessagePlayers is selected. If there is none, the grid is emptied by
        // drawing an empty list.
        PrivateChatNewTeg.SetActive(false);
        this.isNeedUpdateChatMessage = true;
        this.chatroomModule.chatChannelType = Packet.ChatChannelType.PRIVATE;
        this.SetNormal();
        SetChatroomButtonPressed(this.chatroomButtons[(int)ChatroomButtonType.BtnPrivate], this.buttonState[1]);
        this.chatInfoWindow.SetActive(true);
        if (chatroomModule.privateChatPlayer == null)
        {
            if (chatroomModule.privateChatMessagePlayers.Count > 0)
            {
                chatroomModule.SetPrivateChatMember(chatroomModule.privateChatMessagePlayers[0].chatMember);
                this.SetPrivateIconAndChatMessages();
            }
            else
            {
                StartCoroutine(SetChatMessage(new List<Packet.ChatMessage>()));
            }
        }
        else
        {
            this.SetPrivateIconAndChatMessages();
        }
        // With no partners the friend list stays hidden, as SetNormal left it.
        if (chatroomModule.privateChatMessagePlayers.Count > 0)
        {
            SetPrivateChatWithFriendsList();
        }
    }
    /// <summary>
    /// 公會
    /// </summary>
    public void OnClick_BtnAssociation()
    {
        // League and global tabs draw the module's stored list at once. Messages that arrive later
        // come in through Update via hasNewMessage.
        this.isNeedUpdateChatMessage = true;
        this.chatroomModule.chatChannelType = Packet.ChatChannelType.LEAGUE;
        this.SetNormal();
        SetChatroomButtonPressed(this.chatroomButtons[(int)ChatroomButtonType.BtnLeague], this.buttonState[3]);
        this.chatInfoWindow.SetActive(true);
        StartCoroutine(SetChatMessage(this.chatroomModule.associationChatMessage.chatMessages));
    }
    /// <summary>
    /// 全球
    /// </summary>
    public void OnClick_BtnGlobal()
    {
        this.isNeedUpdateChatMessage = true;
        this.chatroomModule.chatChannelType = Packet.ChatChannelType.GLOBAL;
        this.SetNormal();
        SetChatroomButtonPressed(this.chatroomButtons[(int)ChatroomButtonType.BtnGlobal], this.buttonState[5]);
        this.chatInfoWindow.SetActive(true);
        StartCoroutine(SetChatMessage(this.chatroomModule.globalChatMessage.chatMessages));
    }
    /// <summary>
    /// 設定
    /// </summary>
    public void OnClick_BtnSetting()
    {
        // Stops Update's message refresh while this panel is open.
        this.isNeedUpdateChatMessage = false;
        this.SetNormal();
        SetChatroomButtonPressed(this.chatroomButtons[(int)ChatroomButtonType.BtnSetting], this.buttonState[7]);
        this.soundSetting.SetActive(true);
        this.playerList.SetActive(true);
        this.titleText.SetActive(true);
        StartCoroutine(this.SetBlackList());

        // Calling the sound handlers re-applies the toggle sprites for the stored isPlaySE. They
        // also write the same value back to the module.
        if (this.chatroomModule.isPlaySE)
        {
            this.OnClick_BtnSE_on();
        }
        else
        {
            this.OnClick_BtnSE_off();
        }
    }
    /// <summary>
    /// 搜尋
    /// </summary>
    public void OnClick_BtnSearch()
    {
        this.isNeedUpdateChatMessage = false;
        this.SetNormal();
        SetChatroomButtonPressed(this.chatroomButtons[(int)ChatroomButtonType.BtnSearch], this.buttonState[9]);
        this.playerList.SetActive(true);
        this.searchWindow.SetActive(true);
        this.titleText.SetActive(false);
        // Previous search results are cleared each time the tab opens.
        StartCoroutine(DestroyUIGrid(this.searchPlayersListGrid));
    }
    /// <summary>
    /// 符號表情
    /// </summary>
    public void OnClick_BtnShowEmotionSymbol()
    {
        this.faceInfoWindow.SetActive(true);
    }
    /// <summary>
    /// 發送訊息
    /// </summary>
    public void OnClick_BtnSendMessage()
    {
        string message = this.chatMessageInput.value;
        // The input is cleared before the empty check, and nothing is sent for an empty string.
        this.chatMessageInput.value = string.Empty;
        if (message == string.Empty)
        {
            return;
        }
        // The target id passed to the module is 0 for global, the LeagueId for league, and the
        // partner's playerId for private.
        switch (this.chatroomModule.chatChannelType)
        {
            case Packet.ChatChannelType.GLOBAL:
                {
                    // Global messages need at least one LP_ITEM_ID item in the bag. Otherwise the
                    // warning window opens and nothing is sent.
                    if (TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.LP_ITEM_ID).amount <= 0)
                    {
                        this.noTicket.SetActive(true);
                    }
                    else
                    {
                        this.chatroomModule.CkeckMessageAndSend(this.chatroomModule.chatChannelType, 0, message);
                    }
                } break;
            case Packet.ChatChannelType.LEAGUE:
                {
                    this.chatroomModule.CkeckMessageAndSend(this.chatroomModule.chatChannelType, TeldatiaModuleManager.dataModule.leagueService.LeagueId, message);
                } break;
            case Packet.ChatChannelType.PRIVATE:
                {
                    // A private send is dropped without notice when no partner is selected.
                    if (this.chatroomModule.privateChatPlayer == null)
                    {
                        return;
                    }
                    this.chatroomModule.CkeckMessageAndSend(this.chatroomModule.chatChannelType, this.chatroomModule.privateChatPlayer.chatMember.playerId, message);
                } break;
            default:
                break;
        }
    }
    /// <summary>
    /// 傳送私訊
    /// </summary>
    public void OnClick_BtnChatWithFriend(ChatMessageHereIcon_ListCell iCell)
    {
        PrivateChatNewTeg.SetActive(false);
        // The clicked cell's position in the grid is used as an index into
        // privateChatMessagePlayers. This relies on SetPrivateChatWithFriendsList having built the
        // cells in that list's order.
        int index = this.chatWithFriendsListGrid.GetChildList().IndexOf(iCell.transform);
        this.chatroomModule.SetPrivateChatMember(this.chatroomModule.privateChatMessagePlayers[index].chatMember);
        SetPrivateIconAndChatMessages();
        SetPrivateChatWithFriendsList();
    }
    /// <summary>
    /// 顯示玩家資訊
    /// </summary>
    public void OnClick_BtnShowPlayerInfo(ChatMessage_ListCell iCell)
    {
        ShowPlayerInfoWindow(iCell.chatMember);
    }
    /// <summary>
    /// 搜尋列表顯示玩家資訊
    /// </summary>
    public void OnClick_BtnShowPlayerInfoSearch(ChatSearchPlayersList_ListCell iCell)
    {
        ShowPlayerInfoWindow(iCell.chatMember);
    }
    /// <summary>
    /// PlayerInfoWindow中發送私訊
    /// </summary>
    public void OnClick_BtnPrivateChat()
    {
        // Takes the member shown in the info window as the new private partner. OnClick_BtnPrivate
        // then opens that conversation because privateChatPlayer is set.
        HeroInfoUIControl uiController = this.playerInfoWindow.GetComponent<HeroInfoUIControl>();
        this.chatroomModule.SetPrivateChatMember(uiController.chatMember);
        this.OnClick_BtnPrivate();
    }
    /// <summary>
    /// 搜尋
    /// </summary>
    public void OnClick_BtnSearchPlayerEnter()
    {
        // An empty keyword is ignored, and the input is cleared either way.
        string word = this.searchPlayerInput.value;
        this.searchPlayerInput.value = string.Empty;
        if (word == string.Empty)
        {
            return;
        }
        StartCoroutine(SetPlayersListBySearch(word));
    }
    /// <summary>
    /// The two sound buttons act as a pair. Each handler stores isPlaySE in the module, which
    /// Update reads before playing the private-message sound.
    /// </summary>
    public void OnClick_BtnSE_on()
    {
        this.chatroomModule.isPlaySE = true;
        SetChatroomButtonPressed(this.BtnSE_on, "BtnNoActive");
        SetChatroomButtonPressed(this.BtnSE_off, "BtnYesNormal");
    }
    public void OnClick_BtnSE_off()
    {
        this.chatroomModule.isPlaySE = false;
        SetChatroomButtonPressed(this.BtnSE_on, "BtnNoNormal");
        SetChatroomButtonPressed(this.BtnSE_off, "BtnYesActive");
    }
    /// <summary>
    /// The chatWindowAnimator's controller must hold states named Open and Close.
    /// </summary>
    public void PlayOpenAnim()
    {
        chatWindowAnimator.Play("Open");
    }

    public void PlayCloseAnim()
    {
        chatWindowAnimator.Play("Close");
    }
    #endregion
    #endregion
}
