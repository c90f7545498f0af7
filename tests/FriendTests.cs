/*
 * Feeds the friend service three broadcast packets directly, with no UI involved. An agree moves
 * the friend from the inviting list into the friends, and a gift adds their id to the gift list. A
 * delete then removes both the friend and that friend's waiting gift.
 */
using Packet;
using Xunit;

public class FriendTests
{
    [Fact]
    public void AFriendWhoAgreesLeavesTheInvitingListAndADeleteTakesTheirGiftToo()
    {
        GameRun.Start();
        IFriendService friends = TeldatiaModuleManager.dataModule.friendService;
        Friend friend = new Friend() { id = 7 };
        friends.AddInvitingFriend(friend);

        friends.ReceiveAddNewFriendBroadcastToDo(new FriendAgreeBroadcastPacket() { friend = friend });
        friends.ReceiveAddNewGiftBroadcastToDo(new FriendGiftBroadcastPacket() { id = 7 });

        Assert.Contains(friend, friends.Friends);
        Assert.Empty(friends.InvitingFriends);
        Assert.Contains(7, friends.GiftFriendIDXs);

        friends.ReceiveDeleteFriendBroadcastToDo(new DeleteFriendBroadcastPacket() { id = 7 });

        Assert.Empty(friends.Friends);
        Assert.Empty(friends.GiftFriendIDXs);
    }
}
