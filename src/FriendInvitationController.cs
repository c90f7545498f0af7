/*
 * Shows the invitations the friend service holds as rows and sends the player's answer to each.
 * Opening loads the row prefab once through the asset module, then activates the tab and rebuilds
 * the rows. Every server reply rebuilds them again from the service's InviteMeFriends list, so
 * that list, not the rows, is the state. When the last invitation is answered,
 * FriendSystemUIControl switches back to the friend list tab.
 */
using System.Collections;
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// Invitations tab: one row for each player who invited me, accepted or rejected by the row's
/// buttons.
/// </summary>
public class FriendInvitationController : MonoBehaviour
{
	/// <summary>
	/// Loaded on the first open and kept afterwards. UpdateList instantiates from it, so it must be
	/// set before the rows are built.
	/// </summary>
	GameObject singleConfirmFriendInvitationUIPrefab;

	[SerializeField] UIScrollView scrollView;
	[SerializeField] UIGrid invitationGrid;
	[SerializeField] GameObject nothingHint;
	[SerializeField] FriendSystemUIControl friendSystem;

	List<SingleConfirmFriendInvitationUIControl> invitationUIs = new List<SingleConfirmFriendInvitationUIControl>();

	public void OpenFriendInvitation()
	{
		// Runs on ViewManager's coroutine host rather than this object, because this tab may still
		// be inactive and an inactive object cannot start coroutines.
		ViewManager.Inst.StartCoroutine(LoadUI());
	}

	IEnumerator LoadUI()
	{
		if (singleConfirmFriendInvitationUIPrefab == null)
		{
			yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleConfirmFriendInvitationUI", go_ => singleConfirmFriendInvitationUIPrefab = go_));
		}
		gameObject.SetActive(true);
		UpdateList();
	}

	public void CloseFriendInvitation()
	{
		// Puts the scroll back at the top, so the next open starts at the first row.
		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Rows named Invitation and the player's id.
	/// </summary>
	void UpdateList()
	{
		for (int i = 0; i < invitationUIs.Count; i++)
		{
			invitationUIs[i].DestroyMe();
		}
		invitationUIs.Clear();

		List<Friend> inviteMeFriends = TeldatiaModuleManager.dataModule.friendService.InviteMeFriends;
		foreach (Friend friend in inviteMeFriends)
		{
			GameObject go = Instantiate(singleConfirmFriendInvitationUIPrefab);
			go.name = "Invitation" + friend.id;
			SingleConfirmFriendInvitationUIControl invitationUI = go.GetComponent<SingleConfirmFriendInvitationUIControl>();
			invitationUI.SetFriend(friend, this);
			invitationUIs.Add(invitationUI);
			go.transform.parent = invitationGrid.transform;
			go.transform.localScale = Vector3.one;
		}
		invitationGrid.Reposition();
		nothingHint.SetActive(inviteMeFriends.Count <= 0);
	}

	/// <summary>
	/// Accepting with a full friend list is refused before anything is sent.
	/// </summary>
	public void SendConfirmInvitePacket(int iFriendIdx_, bool isAccept_)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		// Example: with 50 friends and a limit of 50, accepting is stopped here, while rejecting
		// is still sent.
		if (isAccept_ && dataModule.friendService.Friends.Count >= dataModule.playerService.FriendsLimit)
		{
			MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_ME), null);
			return;
		}

		ConfirmInvitePacket packet_ = new ConfirmInvitePacket();
		packet_.id = iFriendIdx_;
		packet_.isAccept = isAccept_;
		View.SendPacketToServer<ConfirmInvitePacketRes>(packet_, packetRes_ =>
		{
			// Read before the removal below, because after RemoveFriendFromInviteMeList the entry
			// can no longer be found.
			Friend friend = dataModule.friendService.GetInviteMeFriendByIdx(iFriendIdx_);
			switch (packetRes_.errorCode)
			{
			case 0:
				dataModule.friendService.RemoveFriendFromInviteMeList(iFriendIdx_);
				if (isAccept_ && friend != null)
				{
					// The accepted player's own Friend object moves into the friend list.
					// AddNewFriendToList ignores an id that is already there.
					friend.status = 2;
					dataModule.friendService.AddNewFriendToList(friend);
				}
				break;
			// The inviter no longer exists, so the stale invitation is dropped locally as well.
			case -2:
				dataModule.friendService.RemoveFriendFromInviteMeList(iFriendIdx_);
				FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
				break;
			case -3:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_ME), null);
				break;
			case -4:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_OTHER), null);
				break;
			default:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR), null);
				break;
			}
			// Runs for every reply, errors included, so the rows and the title counts always
			// follow the service's lists.
			UpdateList();
			friendSystem.UpdateTitleInfos();
			if (dataModule.friendService.InviteMeFriends.Count <= 0)
			{
				friendSystem.SwitchFriendFunction(FriendSystemUIControl.FriendFunctionTagEnum.friendList);
			}
		}, true);
	}
}
