/*
 * Drives the friend screen through its UI, as a player would. Each test logs in, switches to the
 * friend view and waits until the row for 20004 shows a nickname. It then taps widgets by their
 * scene paths and runs frames with GameRun.Until until the friend service or the widgets reflect
 * the result. The tests cover the list and its count label, searching and inviting, accepting an
 * invitation, sending and receiving gifts, and the delete limit. The ids, names and counts
 * asserted all come from the data the login returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendSystemTests
{
    /// <summary>
    /// Every widget path in this class is built on this prefix, so the friend UI must sit under
    /// this root for any lookup to succeed.
    /// </summary>
    const string View = "UI Root/FriendSystemUI/";

    /// <summary>
    /// Taps the button once its handler is set (a row sets it when it starts).
    /// </summary>
    static void Click(string path)
    {
        // The object alone is not enough, because a button can exist before its handler is
        // attached. A Notify sent then would do nothing, so the wait requires a non-empty onClick
        // list first.
        GameRun.Until(() => GameObject.Find(path) != null && GameObject.Find(path).GetComponent<UIButton>().onClick.Count > 0);
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    static void Click(Component row, string child)
    {
        // There is no wait here, because callers pass a row taken from a grid that is already
        // filled. Transform.Find returns null for a missing child, and the .gameObject access
        // would then throw.
        UICamera.Notify(row.transform.Find(child).gameObject, "OnClick", null);
    }

    static IFriendService OpenFriends()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToFriendSystem();
        // The list counts as ready only when this row's label has text. An empty label means the
        // row exists but its data is not filled in yet.
        GameRun.Until(() => GameObject.Find(View + "friendListController/friendGrid/Friend20004/friendNickNameText") != null
            && GameObject.Find(View + "friendListController/friendGrid/Friend20004/friendNickNameText").GetComponent<UILabel>().text != "");
        return TeldatiaModuleManager.dataModule.friendService;
    }

    [Fact]
    public void TheListShowsAPlayerFoundIsInvitedAndAnInvitationIsAccepted()
    {
        IFriendService friends = OpenFriends();
        // The count label reads current friends over the player's limit, and the login gives four
        // friends.
        Assert.Equal("4/" + TeldatiaModuleManager.dataModule.playerService.FriendsLimit, GameObject.Find(View + "friendCountText").GetComponent<UILabel>().text);
        Assert.Equal("艾莉絲", GameObject.Find(View + "friendListController/friendGrid/Friend20001/friendNickNameText").GetComponent<UILabel>().text);

        Click(View + "searchFriendButton");
        GameObject.Find(View + "searchFriendController/inputArea").GetComponent<UIInput>().value = "法蘭克";
        Click(View + "searchFriendController/keyWordSearchButton");
        Transform grid = GameObject.Find(View + "searchFriendController/sendInvitationListGrid").transform;
        // Search results arrive after a request, so the wait asks for exactly one row before the
        // test reads it.
        GameRun.Until(() => grid.GetComponentsInChildren<SingleSendFriendInvitationUIControl>().Length == 1);
        SingleSendFriendInvitationUIControl found = grid.GetComponentsInChildren<SingleSendFriendInvitationUIControl>()[0];
        Assert.Equal(20006, found.FRIEND.id);
        Click(found, "sendInvitationButton");
        // The test waits for the service to record the invitation before checking that the row's
        // send button was disabled.
        GameRun.Until(() => friends.CheckIsThisFriendInviting(20006));
        Assert.False(found.transform.Find("sendInvitationButton").GetComponent<UIButton>().isEnabled);

        Click(View + "friendInvitationButton");
        GameRun.Until(() => GameObject.Find(View + "friendInvitationController/invitationGrid/Invitation20005") != null);
        Click(View + "friendInvitationController/invitationGrid/Invitation20005/acceptButton");
        GameRun.Until(() => friends.GetMyFriendDataByIDX(20005) != null);
        // Accepting moves 20005 from the invitations into the friends, so the invitation list is
        // left empty and the count goes from 4 to 5.
        Assert.Empty(friends.InviteMeFriends);
        GameRun.Until(() => GameObject.Find(View + "friendListController/friendGrid/Friend20005") != null);
        Assert.StartsWith("5/", GameObject.Find(View + "friendCountText").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AGiftIsSentOneReceivedAndTheRestTakenAtOnce()
    {
        IFriendService friends = OpenFriends();
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        // The starting balance is kept so that gains can be checked as differences.
        int points = player.FriendPoint;

        // Outside delete mode the interact button sends a gift: that friend's isSend becomes 1 and
        // SendGiftCount counts it.
        Click(View + "friendListController/friendGrid/Friend20003/friendInteractButton");
        GameRun.Until(() => friends.GetMyFriendDataByIDX(20003).isSend == 1);
        Assert.Equal(1, player.SendGiftCount);

        Click(View + "friendGiftButton");
        Transform grid = GameObject.Find(View + "receiveFriendGiftController/giftGrid").transform;
        // The login leaves two gifts waiting, one of them from 20001.
        GameRun.Until(() => grid.GetComponentsInChildren<SingleFriendGiftUIControl>().Length == 2);
        Click(grid.GetComponentsInChildren<SingleFriendGiftUIControl>().First(x => x.FRIEND_IDX == 20001), "bgButton");
        GameRun.Until(() => !friends.GiftFriendIDXs.Contains(20001));
        // Receiving one gift adds 10 points, and it also sends a gift back: 20001's isSend becomes
        // 1 and SendGiftCount goes from 1 to 2.
        Assert.Equal(points + 10, player.FriendPoint);
        Assert.Equal(1, friends.GetMyFriendDataByIDX(20001).isSend);
        Assert.Equal(2, player.SendGiftCount);

        // Receive-all takes the one remaining gift, so points reach +20 in all and SendGiftCount
        // reaches 3, one gift sent for each gift received.
        Click(View + "receiveFriendGiftController/receiveAllGiftButton");
        GameRun.Until(() => friends.GiftFriendIDXs.Count == 0);
        Assert.Equal(points + 20, player.FriendPoint);
        Assert.Equal(3, player.SendGiftCount);
    }

    [Fact]
    public void FriendsAreDeletedUpToTheLimitAndNoneAfter()
    {
        IFriendService friends = OpenFriends();
        Click(View + "friendListController/deleteModeButton");
        // Four deletes are tried in order; the first three succeed and the fourth meets the limit.
        foreach (int id in new[] { 20004, 20003, 20002, 20001 })
        {
            Click(View + "friendListController/friendGrid/Friend" + id + "/friendInteractButton");
            Click(View + "NewMessageWindow(Clone)/confirmButton");
            // The last delete is refused, so waiting for 20001 to vanish would never end.
            if (id != 20001)
                GameRun.Until(() => friends.GetMyFriendDataByIDX(id) == null && GameObject.Find(View + "friendListController/friendGrid/Friend" + id) == null);
        }
        // The refusal comes as a MessageWindow, a different window from the NewMessageWindow that
        // asked for confirmation.
        GameRun.Until(() => GameObject.Find(View + "MessageWindow(Clone)/message") != null);

        Assert.Equal(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_DELETE_LIMIT), GameObject.Find(View + "MessageWindow(Clone)/message").GetComponent<UILabel>().text);
        Assert.NotNull(friends.GetMyFriendDataByIDX(20001));
        // Three successful deletes are counted, and the refused one leaves 20001 in the list.
        Assert.Equal(3, TeldatiaModuleManager.dataModule.playerService.DeleteFriendCount);
    }
}
