/*
 * Friend contract: friend, gift, invite-me and inviting lists keyed by int idx, request and
 * sending flags, and handlers for friend broadcast packets. The list properties have getters only,
 * and changes go through the Add and Remove methods.
 */
using System.Collections.Generic;
using Packet;

public interface IFriendService
{
	List<Packet.Friend> Friends { get; }

	List<int> GiftFriendIDXs { get; }

	List<Packet.Friend> InviteMeFriends { get; }

	List<Packet.Friend> InvitingFriends { get; }

	bool hasRequestedFriendList { get; set; }

	int deleteLimit { get; set; }

	FriendService.eFriendListStatus friendListStatus { get; set; }

	/// <summary>
	/// bIsPacketSending is settable from outside.
	/// </summary>
	bool bIsPacketSending { get; set; }

	bool newHint { get; set; }

	Packet.Friend GetMyFriendDataByIDX(int iFriendIdx_);

	void AddNewFriendToList(Packet.Friend newFriend_);

	void RemoveFriendFromList(int iFriendIDX_);

	void AddFriendIdxToGiftList(int iFriendIdx_);

	void RemoveFriendFromGiftList(int iFriendIdx_);

	void AddFriendToInviteMeList(Packet.Friend friend_);

	void RemoveFriendFromInviteMeList(int iFriendIdx_);

	Packet.Friend GetInviteMeFriendByIdx(int iFriendIdx_);

	bool CheckIsThisFriendInviting(int iFriendIdx_);

	void AddInvitingFriend(Packet.Friend friend_);

	void RemoveInvitingFriend(int iFriendIdx_);

	string GetFriendLastLoginInterval(System.DateTime LastLoginTime);

	/// <summary>
	/// Each broadcast packet type has its own handler.
	/// </summary>
	void ReceiveAddNewGiftBroadcastToDo(FriendGiftBroadcastPacket broadcastPacket_);

	void ReceiveAddNewInvitationBroadcastToDo(AddFriendPacket broadcastPacket_);

	void ReceiveAddNewFriendBroadcastToDo(FriendAgreeBroadcastPacket broadcastPacket_);

	void ReceiveDeleteFriendBroadcastToDo(DeleteFriendBroadcastPacket broadcastPacket_);

	void ReceiveDeleteFriendInvitationBroadcastToDo(DeleteInvitePacket broadcastPacket_);
}
