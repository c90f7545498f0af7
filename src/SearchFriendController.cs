/*
 * Drives the friend search panel: each of three buttons sends a search request of its own type,
 * and the server reply rebuilds a scrollable list with one row per returned player. Rows come from
 * a prefab loaded on first open, and each row calls back into SendInviteFriendPacket. The invite
 * reply updates that row's button and the friend service. The last request type and keyword are
 * kept in fields so the reply handler knows how to sort and which empty-list hint to show. A flag
 * stops the recommend and social buttons from querying again until the list is marked stale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Packet;
using System.Linq;

public class SearchFriendController : MonoBehaviour
{
	

    /// <summary>
    /// Row prefab, cached after the first successful load in LoadUI; it stays null if that load
    /// fails.
    /// </summary>
    private GameObject singleSendFriendInvitationUIPrefab;

    /// <summary>
    /// Friend whose invite is awaiting a reply; only one is tracked, so a second invite sent before
    /// the first reply overwrites it.
    /// </summary>
    private Friend thisTimeInviteFriend;

    /// <summary>
    /// When false, recommend and social clicks do nothing. Set false after a non-keyword search
    /// reply; set true by a keyword search or by a successful invite from a non-keyword list. Both
    /// buttons share it, so after a recommend reply a social click is also ignored until it is
    /// reset.
    /// </summary>
    public bool isRecommendNeedToSearchAgain = true;

    [SerializeField]
    private UIButton keyWordSearchButton;//關鍵字搜尋

    [SerializeField]
    private UIButton recommendButton;//推薦好友

    [SerializeField]
    private UIButton socialFriendButton;//社群好友

    [SerializeField]
    private UIInput inputArea;

    [SerializeField]
    private GameObject searchNothingHint;

    [SerializeField]
    private UILabel nothingHintText;
    
    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private UIGrid sendInvitationListGrid;

    private FriendService.eSearchFriendType eCurrentSearchType;

    /// <summary>
    /// Set only by the keyword button and cleared at the end of each search reply, so only a
    /// keyword reply is reordered by name.
    /// </summary>
    private string strSearchKeyWord = string.Empty;

    private List<SingleSendFriendInvitationUIControl> sendInvitationUIs = new List<SingleSendFriendInvitationUIControl>();

    private void Start()
    {
        // Set replaces any delegates already on each onClick.
        EventDelegate.Set(keyWordSearchButton.onClick, OnKeyWordSearchButtonClickedToDo);
        EventDelegate.Set(recommendButton.onClick, OnRecommendButtonClickedToDo);
        EventDelegate.Set(socialFriendButton.onClick, OnSocialButtonClickedToDo);        
    }

    #region Basic
    public void OpenSearchFriend()
    {
        // Runs on ViewManager.Inst because Unity cannot start a coroutine on an inactive
        // GameObject, and this panel is only activated inside LoadUI.
        ViewManager.Inst.StartCoroutine(LoadUI());
    }
    IEnumerator LoadUI()
    {
        if (singleSendFriendInvitationUIPrefab == null)
        {
        // Waits for the load so the prefab is set before the panel shows; a null result is logged
        // and the panel still opens.
        yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleSendFriendInvitationUI", (GameObject go_) =>
            {
                if (go_ == null)
                {
                    TeldatiaDebug.Log("沒載到SingleSendFriendInvitationUI");
                    return;
                }
                singleSendFriendInvitationUIPrefab = go_;
            }));
        }

        this.gameObject.SetActive(true);

        scrollView.panel.clipOffset = Vector2.zero;
        scrollView.transform.localPosition = Vector3.zero;

        // With no friends yet, a recommend search starts at once; it still obeys
        // isRecommendNeedToSearchAgain.
        if (TeldatiaModuleManager.dataModule.friendService.Friends == null ||
            TeldatiaModuleManager.dataModule.friendService.Friends.Count <= 0)
        {
            OnRecommendButtonClickedToDo();
        }
    }

    public void CloseSearchFriend()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region Control
    private void OnKeyWordSearchButtonClickedToDo()
    {
        strSearchKeyWord = inputArea.value;

        // Null or empty input shows the preset prompt and sends nothing.
        if (string.IsNullOrEmpty(strSearchKeyWord))
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_TEXT_AREA_PRESET_STRING));
            return;
        }
        // Keyword results replace whatever the grid shows, so the next recommend or social click
        // must query again.
        isRecommendNeedToSearchAgain = true;
        SendSearchFriendPacket(strSearchKeyWord, FriendService.eSearchFriendType.eKeyWord);
    }
    
    private void OnRecommendButtonClickedToDo()
    {
        if (!isRecommendNeedToSearchAgain)
        {
            return;
        }
        SendSearchFriendPacket(string.Empty, FriendService.eSearchFriendType.eCommend);
    }

    private void OnSocialButtonClickedToDo()
    {
        if (!isRecommendNeedToSearchAgain)
        {
            return;
        }       
        SendSearchFriendPacket(string.Empty, FriendService.eSearchFriendType.eSocial);
    }

    public void SendSearchFriendPacket(string strKeyWord_, FriendService.eSearchFriendType eType_)
    {
        DataModule dataModule = TeldatiaModuleManager.dataModule;

        // Remembered for the reply handler, which picks the empty-list hint and decides whether to
        // clear isRecommendNeedToSearchAgain by this value.
        if (eCurrentSearchType != eType_)
        {
            eCurrentSearchType = eType_;
        }

        SearchFriendPacket packet = new SearchFriendPacket();

        packet.keyword = strKeyWord_;
        // The packet carries the enum's integer value.
        packet.type = System.Convert.ToInt32(eType_);

        View.SendPacketToServer<SearchFriendPacketRes>(packet, ReceiveSearchFriendPacketRes, true);
    }

    public void ReceiveSearchFriendPacketRes(SearchFriendPacketRes packetRes_)
    {
        List<Friend> totalList = new List<Friend>();
        if (string.IsNullOrEmpty(strSearchKeyWord))
        {
            totalList.AddRange(packetRes_.friendList);
        }
        else
        {
            // Exact, case-sensitive name matches go first, then the rest, each group in server
            // order. For example, the keyword "Ann" with results Anna, Ann, Bob gives Ann, Anna,
            // Bob.
            List<Friend> sortList1 = new List<Friend>();
            List<Friend> sortList2 = new List<Friend>();
            for (int i =0; i < packetRes_.friendList.Count; i++)
            {   
                if (packetRes_.friendList[i].name == strSearchKeyWord)
                {
                    sortList1.Add(packetRes_.friendList[i]);
                }
                else
                {
                    sortList2.Add(packetRes_.friendList[i]);
                }
            }
            totalList.AddRange(sortList1);
            totalList.AddRange(sortList2);
        }

        for (int i = 0; i < sendInvitationUIs.Count; i++)
        {
            // DestroyImmediate removes the rows now, so the Reposition below does not count rows
            // that Destroy would only remove at the end of the frame.
            DestroyImmediate(sendInvitationUIs[i].gameObject);
        }
        sendInvitationUIs.Clear();
        sendInvitationListGrid.Reposition();
        scrollView.DisableSpring();
        scrollView.panel.clipOffset = Vector2.zero;
        scrollView.transform.localPosition = Vector3.zero;

        if (totalList.Count <= 0)
        {
            // The hint follows the type of the last request sent; an unmatched type keeps the
            // previous text.
            switch (eCurrentSearchType)
            {
                case FriendService.eSearchFriendType.eKeyWord:
                    nothingHintText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_HINT_KEYWORD);
                    break;
                case FriendService.eSearchFriendType.eCommend:
                    nothingHintText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_HINT_RECOMMEND);
                    break;
                case FriendService.eSearchFriendType.eSocial:
                    nothingHintText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_HINT_SOCIAL);
                    break;
                default:
                    break;
            }
            searchNothingHint.SetActive(true);
        }
        else
        {
            searchNothingHint.SetActive(false);
            for (int i = 0; i < totalList.Count; i++)
            {
                var go = Instantiate<GameObject>(singleSendFriendInvitationUIPrefab);
                var script = go.GetComponent<SingleSendFriendInvitationUIControl>();
                script.SetFriend(totalList[i], this);
                sendInvitationUIs.Add(script);

                // Setting parent keeps the world transform, so local scale is reset to one.
                go.transform.parent = sendInvitationListGrid.transform;
                go.transform.localScale = Vector3.one;
            }

            sendInvitationListGrid.Reposition();
        }
        strSearchKeyWord = string.Empty;
        // A keyword list can be searched again at once, but a recommend or social list stays until
        // something marks it stale.
        if (eCurrentSearchType != FriendService.eSearchFriendType.eKeyWord)
        {
            isRecommendNeedToSearchAgain = false;
        }
    }

    public void SendInviteFriendPacket(Friend friend_)
    {
        InviteFriendPacket packet = new InviteFriendPacket();

        packet.id = friend_.id;

        thisTimeInviteFriend = friend_;

        View.SendPacketToServer<InviteFriendPacketRes>(packet, ReceiveInviteFriendPacketRes, true);
    }

    public void ReceiveInviteFriendPacketRes(InviteFriendPacketRes packetRes_)
    {
        // A reply with no pending invite is only logged.
        if (thisTimeInviteFriend== null)
        {
            TeldatiaDebug.Log("暫存送出邀請好友沒資料");
            return;
        }
        switch (packetRes_.errorCode)
        {
            case 0:
                // Success: a separate Friend with the same fields goes to the inviting list, so
                // the status change below touches only the search-result object.
                Friend newInvitingFriend = new Friend();
                newInvitingFriend.id = thisTimeInviteFriend.id;
                newInvitingFriend.inviteCode = thisTimeInviteFriend.inviteCode;
                newInvitingFriend.isSend = thisTimeInviteFriend.isSend;
                newInvitingFriend.lastLoginTime = thisTimeInviteFriend.lastLoginTime;
                newInvitingFriend.name = thisTimeInviteFriend.name;
                newInvitingFriend.partnerId = thisTimeInviteFriend.partnerId;
                newInvitingFriend.partnerLv = thisTimeInviteFriend.partnerLv;
                newInvitingFriend.playerLv = thisTimeInviteFriend.playerLv;
                newInvitingFriend.status = thisTimeInviteFriend.status;
                newInvitingFriend.bindingType = thisTimeInviteFriend.bindingType;
                TeldatiaModuleManager.dataModule.friendService.AddInvitingFriend(newInvitingFriend);
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_SEND_INVITATION_CONTENT));
                // The row passed its own Friend object to SendInviteFriendPacket, so status 0 here
                // makes that row's UpdateButton disable its invite button.
                thisTimeInviteFriend.status = 0;
                SingleSendFriendInvitationUIControl sendInvitationUI = sendInvitationUIs.FirstOrDefault(x => x.FRIEND.id == thisTimeInviteFriend.id);
                if (sendInvitationUI != null)
                {
                    sendInvitationUI.UpdateButton();
                }

                if (eCurrentSearchType != FriendService.eSearchFriendType.eKeyWord)
                {
                    isRecommendNeedToSearchAgain = true;
                }
                break;
            // Codes -1 to -4 each show a one-button message with their own text and leave the row
            // unchanged.
            case -1:
                string message = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, message, null);
                break;
            case -2:
                string message2 = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_BEEN_FRIEND);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, message2, null);
                break;
            case -3:
                string message3 = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_ME);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, message3, null);
                break;
            case -4:
                string message4 = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_OTHER);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, message4, null);
                break;
            case -5:
                // For -5 the row's button is refreshed from the friend's current status before the
                // message is shown.
                SingleSendFriendInvitationUIControl invitingUI = sendInvitationUIs.FirstOrDefault(x => x.FRIEND.id == thisTimeInviteFriend.id);
                if (invitingUI != null)
                {
                    invitingUI.UpdateButton();
                }
                string message5 = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_INVITING);
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, message5, null);
                break;
            default:
                break;
        }

        // Cleared after every reply that found a pending friend, including unknown codes.
        thisTimeInviteFriend = null;
    }
    #endregion
}
