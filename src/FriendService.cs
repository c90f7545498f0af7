using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the friend lists, the gifts waiting to be received and the invitations both ways. The
/// broadcast handlers keep them in step with the server.
/// </summary>
public class FriendService : ServiceBase, IFriendService {

    public enum eFriendListStatus {
        eNone,
    }

    public enum eSearchFriendType {
        eKeyWord,
        eCommend,
        eSocial,
    }

    private List<Friend> friends = new List<Friend>();
    private List<int> giftFriendIDXs = new List<int>();
    private List<Friend> inviteMeFriends = new List<Friend>();
    private List<Friend> invitingFriends = new List<Friend>();

    /// <summary>
    /// Returns the live list, not a copy. The controllers iterate it while rebuilding rows, so
    /// changes should go through the methods here.
    /// </summary>
    public List<Friend> Friends {
        get { return friends; }
    }

    public List<int> GiftFriendIDXs {
        get { return giftFriendIDXs; }
    }

    public List<Friend> InviteMeFriends {
        get { return inviteMeFriends; }
    }

    public List<Friend> InvitingFriends {
        get { return invitingFriends; }
    }

    public bool hasRequestedFriendList { get; set; }

    public int deleteLimit { get; set; }

    public eFriendListStatus friendListStatus { get; set; }

    public bool bIsPacketSending { get; set; }

    // 有新好友時亮起，首頁看過後清除
    public bool newHint { get; set; }

    public Friend GetMyFriendDataByIDX(int iFriendIdx_) {
        // Returns null when no friend has that id.
        return friends.FirstOrDefault(x => x.id == iFriendIdx_);
    }

    public void AddNewFriendToList(Friend newFriend_) {
        if (GetMyFriendDataByIDX(newFriend_.id) != null) {
            return;
        }

        friends.Add(newFriend_);
    }

    public void RemoveFriendFromList(int iFriendIDX_) {
        friends.RemoveAll(x => x.id == iFriendIDX_);
    }

    public void AddFriendIdxToGiftList(int iFriendIdx_) {
        if (giftFriendIDXs.Contains(iFriendIdx_)) {
            return;
        }

        giftFriendIDXs.Add(iFriendIdx_);
    }

    public void RemoveFriendFromGiftList(int iFriendIdx_) {
        // Removes one occurrence. Because AddFriendIdxToGiftList keeps at most one, this clears
        // that id.
        giftFriendIDXs.Remove(iFriendIdx_);
    }

    public void AddFriendToInviteMeList(Friend friend_) {
        if (GetInviteMeFriendByIdx(friend_.id) != null) {
            return;
        }

        inviteMeFriends.Add(friend_);
    }

    public void RemoveFriendFromInviteMeList(int iFriendIdx_) {
        inviteMeFriends.RemoveAll(x => x.id == iFriendIdx_);
    }

    public Friend GetInviteMeFriendByIdx(int iFriendIdx_) {
        return inviteMeFriends.FirstOrDefault(x => x.id == iFriendIdx_);
    }

    public bool CheckIsThisFriendInviting(int iFriendIdx_) {
        return invitingFriends.Any(x => x.id == iFriendIdx_);
    }

    public void AddInvitingFriend(Friend friend_) {
        if (CheckIsThisFriendInviting(friend_.id)) {
            return;
        }

        invitingFriends.Add(friend_);
    }

    public void RemoveInvitingFriend(int iFriendIdx_) {
        invitingFriends.RemoveAll(x => x.id == iFriendIdx_);
    }

    /// <summary>
    /// How long ago, in whole days, else hours, else minutes; empty for a time not yet past.
    /// </summary>
    public string GetFriendLastLoginInterval(System.DateTime LastLoginTime) {
        System.TimeSpan interval = TeldatiaModuleManager.timeModule.Now - LastLoginTime;
        // A last login later than the current time gives an empty string rather than a negative
        // count.
        if (interval < System.TimeSpan.Zero) {
            return string.Empty;
        }
        // Whole units are cut down, not rounded. For example, 1 day 23 hours shows as 1 day, 59
        // minutes fails the hours test and shows 59 minutes, and under a minute gives 0 minutes.
        if (interval.TotalDays >= 1) {
            return dataModule.GetGameText(GameTextEnum.FRIEND_LAST_LOGIN_DAYS, (int)interval.TotalDays);
        }
        if (interval.TotalHours >= 1) {
            return dataModule.GetGameText(GameTextEnum.FRIEND_LAST_LOGIN_HOURS, (int)interval.TotalHours);
        }
        return dataModule.GetGameText(GameTextEnum.FRIEND_LAST_LOGIN_MINUTES, (int)interval.TotalMinutes);
    }

    // 好友送來禮物
    public void ReceiveAddNewGiftBroadcastToDo(FriendGiftBroadcastPacket broadcastPacket_) {
        AddFriendIdxToGiftList(broadcastPacket_.id);
    }

    // 有人送出好友邀請
    public void ReceiveAddNewInvitationBroadcastToDo(AddFriendPacket broadcastPacket_) {
        AddFriendToInviteMeList(broadcastPacket_.friend);
    }

    // 對方同意了邀請，成為好友
    public void ReceiveAddNewFriendBroadcastToDo(FriendAgreeBroadcastPacket broadcastPacket_) {
        // The new friend is taken out of both invitation lists before being added, so after this
        // push it appears only in the friend list.
        RemoveInvitingFriend(broadcastPacket_.friend.id);
        RemoveFriendFromInviteMeList(broadcastPacket_.friend.id);
        AddNewFriendToList(broadcastPacket_.friend);
        newHint = true;
    }

    // 被對方刪除好友
    public void ReceiveDeleteFriendBroadcastToDo(DeleteFriendBroadcastPacket broadcastPacket_) {
        RemoveFriendFromList(broadcastPacket_.id);
        // Any gift waiting from that friend is dropped too, just as when the player deletes the
        // friend.
        RemoveFriendFromGiftList(broadcastPacket_.id);
    }

    // 邀請被拒絕或被取消
    public void ReceiveDeleteFriendInvitationBroadcastToDo(DeleteInvitePacket broadcastPacket_) {
        // One packet covers both directions, so the id is removed from both invitation lists.
        RemoveInvitingFriend(broadcastPacket_.id);
        RemoveFriendFromInviteMeList(broadcastPacket_.id);
    }
}
