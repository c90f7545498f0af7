/*
 * Hosts the friend screen, where four tab buttons switch among the list, search, gift and
 * invitation sub-controllers, one open at a time. On first entry it requests the friend list from
 * the server and sorts each returned entry into the friend service. Later entries reuse that
 * cached data. The landing tab is the list when friends exist and search otherwise. The gift and
 * invitation tabs start disabled; UpdateFunctionButton or a server broadcast enables them and
 * lights their new-item hints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using UnityEngine;


public class FriendSystemUIControl : View
{
	public enum FriendFunctionTagEnum
	{
		preset,
		friendList,
		searchFriend,
		friendGift,
		friendInvitation,
	}

	/// <summary>
	/// Starts at preset, the enum's first value, so the first SwitchFriendFunction call has nothing
	/// to close.
	/// </summary>
	FriendFunctionTagEnum currentFunctionTagEnum;
	
	[SerializeField] UILabel friendCountText;
	
	[SerializeField] UIButton backButton;
	
	[SerializeField] UIButton homeButton;
	
	[SerializeField] GameObject newGiftHint;
	[SerializeField] GameObject newInvitationHint;
	
	[SerializeField] UIButton friendListButton;
	[SerializeField] GameObject friendListButtonSelectedHint;
	[SerializeField] UIButton searchFriendButton;
	[SerializeField] GameObject searchFriendButtonSelectedHint;
	[SerializeField] UIButton friendGiftButton;
	[SerializeField] GameObject friendGiftButtonSelectedHint;
	[SerializeField] UIButton friendInvitationButton;
	[SerializeField] GameObject friendInvitationButtonSelectedHint;
	
	[SerializeField] FriendListController friendListController;
	[SerializeField] SearchFriendController searchFriendController;
	[SerializeField] ReceiveFriendGiftController receiveFriendGiftController;
	[SerializeField] FriendInvitationController friendInvitationController;

	void Awake()
	{
		// Written into the shared friend service on load; the information popup compares the
		// delete count against this value.
		TeldatiaModuleManager.dataModule.friendService.deleteLimit = 3;
	}
	
	protected override IEnumerator OnStart(object param)
	{
		EventDelegate.Set(backButton.onClick, OnBackButtonClickedToDo);
		EventDelegate.Set(homeButton.onClick, OnBackButtonClickedToDo);

		EventDelegate.Set(friendListButton.onClick, OnFriendListButtonClickedToDo);
		EventDelegate.Set(searchFriendButton.onClick, OnSearchFriendButtonClickedToDo);
		EventDelegate.Set(friendGiftButton.onClick, OnFriendGiftButtonClickedToDo);
		EventDelegate.Set(friendInvitationButton.onClick, OnFriendInvitationButtonClickedToDo);

		yield return null;
	}

	public override IEnumerator Initialize(object param)
	{
		yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));
		
		// Stay disabled until UpdateFunctionButton or a broadcast finds gifts or invitations.
		friendGiftButton.isEnabled = false;
		friendInvitationButton.isEnabled = false;
		
		// Only the first entry queries the server. After that, the cached lists decide the landing
		// tab and the hints directly.
		if (!TeldatiaModuleManager.dataModule.friendService.hasRequestedFriendList)
		{
			var packet_ = new FriendGetListPacket();
	        
			SendPacketToServer<FriendGetListPacketRes>(packet_, OnReceiveGetFriendListPacketToDo);
		}
		else
		{
			LoadingAnimation.Close();
			
			OpenHome();
			
			var friendService = TeldatiaModuleManager.dataModule.friendService;
			
			if (friendService.Friends == null || friendService.Friends.Count <= 0)
			{
				OnSearchFriendButtonClickedToDo();
			}
			else
			{
				OnFriendListButtonClickedToDo();
			}
			
			if (friendService.InviteMeFriends != null && friendService.InviteMeFriends.Count > 0)
			{
				newInvitationHint.SetActive(true);
			}
			else
			{
				newInvitationHint.SetActive(false);
			}
			
			if (friendService.GiftFriendIDXs != null && friendService.GiftFriendIDXs.Count > 0)
			{
				newGiftHint.SetActive(true);
			}
			else
			{
				newGiftHint.SetActive(false);
			}
		}
	}
	
	public override void OnEndRefresh()
	{
		// Clears every friend's isSend flag, treating a null list as empty, then redraws only the
		// list tab if it is the one open.
		foreach (var friend in TeldatiaModuleManager.dataModule.friendService.Friends ?? new List<Packet.Friend>())
		{
			friend.isSend = 0;
		}
		
		if (currentFunctionTagEnum == FriendFunctionTagEnum.friendList)
		{
			friendListController.UpdateFriendList();
		}                
	}

	public void UpdateTitleInfos()
	{
		if (TeldatiaModuleManager.dataModule.friendService.Friends == null)
		{
			// A null friend list shows as zero, e.g. "0/50" when the limit is 50.
			friendCountText.text = 0 + "/" + TeldatiaModuleManager.dataModule.playerService.FriendsLimit;
		}
		else
		{
			friendCountText.text = TeldatiaModuleManager.dataModule.friendService.Friends.Count  + "/" + TeldatiaModuleManager.dataModule.playerService.FriendsLimit;
		}
	}
	
	public void SwitchFriendFunction(FriendFunctionTagEnum tag_)
	{
		// Reselecting the open tab does nothing, so its controller is not closed and reopened.
		if (currentFunctionTagEnum == tag_) return;
		
		// 關掉原本的東西 
		switch (currentFunctionTagEnum)
		{
		case FriendFunctionTagEnum.friendList:
			friendListController.CloseFriendList();
			friendListButtonSelectedHint.SetActive(false);
			break;
		case FriendFunctionTagEnum.searchFriend:
			searchFriendController.CloseSearchFriend();
			searchFriendButtonSelectedHint.SetActive(false);
			break;
		case FriendFunctionTagEnum.friendGift:
			receiveFriendGiftController.CloseReceiveFriendGift();
			friendGiftButtonSelectedHint.SetActive(false);
			break;
		case FriendFunctionTagEnum.friendInvitation:
			friendInvitationController.CloseFriendInvitation();
			friendInvitationButtonSelectedHint.SetActive(false);
			break;
		}

		// 開啟新的東西
		currentFunctionTagEnum = tag_;
		// Only the list and search tabs refresh the gift and invitation buttons; opening the gift
		// or invitation tab leaves them as they were.
		switch (currentFunctionTagEnum)
		{
		case FriendFunctionTagEnum.friendList:
			friendListController.OpenFriendList();
			friendListButtonSelectedHint.SetActive(true);
			UpdateFunctionButton();
			break;
		case FriendFunctionTagEnum.searchFriend:
			searchFriendController.OpenSearchFriend();
			searchFriendButtonSelectedHint.SetActive(true);
			UpdateFunctionButton();
			break;
		case FriendFunctionTagEnum.friendGift:
			receiveFriendGiftController.OpenReceiveFriendGift();
			friendGiftButtonSelectedHint.SetActive(true);
			break;
		case FriendFunctionTagEnum.friendInvitation:
			friendInvitationController.OpenFriendInvitation();
			friendInvitationButtonSelectedHint.SetActive(true);
			break;
		}
	}

	void UpdateFunctionButton()
	{
		IFriendService friendService = TeldatiaModuleManager.dataModule.friendService;
		
		// 好友贈禮開啟判斷
		if (friendService.GiftFriendIDXs == null || friendService.GiftFriendIDXs.Count <= 0)
		{
			friendGiftButton.isEnabled = false;
			newGiftHint.SetActive(false);
		}
		else
		{
			friendGiftButton.isEnabled = true;
			newGiftHint.SetActive(true);
		}
		
		// 好友邀請開啟判斷
		if (friendService.InviteMeFriends == null || friendService.InviteMeFriends.Count <= 0)
		{
			friendInvitationButton.isEnabled = false;
			newInvitationHint.SetActive(false);
		}
		else
		{
			friendInvitationButton.isEnabled = true;
			newInvitationHint.SetActive(true);
		}
	}
	

	void OnBackButtonClickedToDo()
	{
		List<Packet.Friend> friends = TeldatiaModuleManager.dataModule.friendService.Friends;
		// Stores the current friend list under "PrevFriendList" before leaving for the homepage.
		TeldatiaModuleManager.playerPrefsModule.SetObject("PrevFriendList", friends);
		
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}
	void OnFriendListButtonClickedToDo()
	{
		SwitchFriendFunction(FriendFunctionTagEnum.friendList);
	}
	void OnSearchFriendButtonClickedToDo()
	{
		SwitchFriendFunction(FriendFunctionTagEnum.searchFriend);
	}
	void OnFriendGiftButtonClickedToDo()
	{
		SwitchFriendFunction(FriendFunctionTagEnum.friendGift);
	}
	void OnFriendInvitationButtonClickedToDo()
	{
		SwitchFriendFunction(FriendFunctionTagEnum.friendInvitation);
	}
	
	void OnReceiveGetFriendListPacketToDo(FriendGetListPacketRes packetRes_)
	{
		var friendService = TeldatiaModuleManager.dataModule.friendService;
		
		// Routes each entry by status to the inviting, invite-me or friend list; an entry with any
		// other status is dropped.
		for (int i=0 ; i<packetRes_.friends.Count ; i++)
		{
			if (packetRes_.friends[i].status == Constants.FriendSystemConstant.FriendStatus_Inviting)
			{
				friendService.AddInvitingFriend(packetRes_.friends[i]);
			}
			else if (packetRes_.friends[i].status == Constants.FriendSystemConstant.FriendStatus_InviteMe)
			{
				friendService.AddFriendToInviteMeList(packetRes_.friends[i]);
			}
			else if (packetRes_.friends[i].status == Constants.FriendSystemConstant.FriendStatus_IsFriend)
			{
				friendService.AddNewFriendToList(packetRes_.friends[i]);
			}
		}

		// Adds each gift entry's friend index to the pending-gift list that the gift tab reads.
		for (int i=0 ; i<packetRes_.giftList.Count ; i++)
		{
			friendService.AddFriendIdxToGiftList(packetRes_.giftList[i]);
		}
		
		LoadingAnimation.Close();
		
		OpenHome();
		
		// Uses the same landing rule as a cached entry: search when there are no friends,
		// otherwise the list.
		if (friendService.Friends == null || friendService.Friends.Count <= 0)
		{
			OnSearchFriendButtonClickedToDo();
		}
		else
		{
			OnFriendListButtonClickedToDo();
		}
	}

	public void ReceiveNewFriendGiftBroadcast(FriendGiftBroadcastPacket packet_)
	{
		// 這只是為了解決問題1618
		if (this == null || gameObject == null)
		{
			return;
		}
		
		if (newGiftHint != null)
		{
			newGiftHint.SetActive(true);
		}

		friendGiftButton.isEnabled = true;
		// Registers this same method with the network module again after handling the broadcast.
		TeldatiaModuleManager.networkModule.AddPacketHandler<FriendGiftBroadcastPacket>(ReceiveNewFriendGiftBroadcast);
	}

	public void ReceiveNewInvitationBroadcast(AddFriendPacket packet_)
	{
		// 這只是為了解決問題1618
		if (this == null || gameObject == null)
		{
			return;
		}
		
		if (newInvitationHint != null)
		{
			newInvitationHint.SetActive(true);
		}

		friendInvitationButton.isEnabled = true;
		// Mirrors the gift broadcast: lights the invitation hint, enables its tab, then registers
		// this method again.
		TeldatiaModuleManager.networkModule.AddPacketHandler<AddFriendPacket>(ReceiveNewInvitationBroadcast);
	}
}
