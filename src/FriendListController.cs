/*
 * Builds the friend list tab from friendService.Friends and sends gift and delete requests for a
 * row. The row prefab is loaded once on first open. After that, every server reply calls
 * UpdateFriendList, which destroys all rows and makes them again, so row state always comes from
 * the service. The mode flag chosen by the two mode buttons is passed to each new row and pushed
 * to existing rows by SwitchMode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// Friend list tab: one row a friend, whose button sends a gift or, in delete mode, removes the
/// friend. Removals are capped by friendService.deleteLimit.
/// </summary>
public class FriendListController : MonoBehaviour
{
	GameObject singleFriendUIPrefab;

	[SerializeField] UIScrollView scrollView;
	[SerializeField] UIGrid friendGrid;
	[SerializeField] GameObject nothingHint;
	[SerializeField] UIButton sendGiftModeButton;
	[SerializeField] UIButton deleteModeButton;
	[SerializeField] UIButton informationButton;
	[SerializeField] FriendSystemUIControl friendSystem;

	List<SingleFriendUIControl> friendUIs = new List<SingleFriendUIControl>();
	/// <summary>
	/// Passed to every row that is built and to SwitchButton. Starts in gift mode and is kept
	/// across rebuilds.
	/// </summary>
	bool isSendGiftMode = true;

	void Start()
	{
		EventDelegate.Set(sendGiftModeButton.onClick, OnSendGiftModeClickedToDo);
		EventDelegate.Set(deleteModeButton.onClick, OnDeleteModeClickedToDo);
		EventDelegate.Set(informationButton.onClick, FriendSystemInformationUIControl.OpenByResources);
	}

	public void OpenFriendList()
	{
		// Started on ViewManager's coroutine host because this object is only activated inside
		// LoadUI.
		ViewManager.Inst.StartCoroutine(LoadUI());
	}

	IEnumerator LoadUI()
	{
		if (singleFriendUIPrefab == null)
		{
			yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleFriendUI", go_ => singleFriendUIPrefab = go_));
		}
		gameObject.SetActive(true);
		UpdateFriendList();
	}

	public void CloseFriendList()
	{
		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Rows are made again from friendService, named Friend and the friend's id.
	/// </summary>
	public void UpdateFriendList()
	{
		// A reply may arrive before the prefab has loaded. Then there is nothing to build from,
		// and the rows stay as they are.
		if (singleFriendUIPrefab == null)
			return;
		for (int i = 0; i < friendUIs.Count; i++)
		{
			// Destroyed immediately, not at frame end, so the grid's Reposition below sees only
			// the new rows.
			DestroyImmediate(friendUIs[i].gameObject);
		}
		friendUIs.Clear();

		List<Friend> friends = TeldatiaModuleManager.dataModule.friendService.Friends;
		foreach (Friend friend in friends)
		{
			GameObject go = Instantiate(singleFriendUIPrefab);
			go.name = "Friend" + friend.id;
			SingleFriendUIControl friendUI = go.GetComponent<SingleFriendUIControl>();
			friendUI.SetFriend(friend, isSendGiftMode, this);
			friendUIs.Add(friendUI);
			go.transform.parent = friendGrid.transform;
			go.transform.localScale = Vector3.one;
		}
		friendGrid.Reposition();
		nothingHint.SetActive(friends.Count <= 0);
		// Refreshes the counts in the tab titles after each rebuild.
		friendSystem.UpdateTitleInfos();
	}

	void OnSendGiftModeClickedToDo()
	{
		SwitchMode(true);
	}

	void OnDeleteModeClickedToDo()
	{
		SwitchMode(false);
	}

	void SwitchMode(bool isSendGift_)
	{
		isSendGiftMode = isSendGift_;
		foreach (SingleFriendUIControl friendUI in friendUIs)
		{
			friendUI.SwitchButton(isSendGiftMode);
		}
	}

	public void SendGiftToFriendPacket(int iFriendIdx_)
	{
		GiftToFriendPacket packet_ = new GiftToFriendPacket();
		packet_.id = iFriendIdx_;
		View.SendPacketToServer<GiftToFriendPacketRes>(packet_, packetRes_ =>
		{
			// Looked up before the switch because case -2 removes the friend from the list.
			Friend friend = TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(iFriendIdx_);
			switch (packetRes_.errorCode)
			{
			case 0:
				if (friend != null)
				{
					// Marks the gift as sent on the shared Friend object, so the rebuilt row is
					// built from the updated flag, and counts one more gift sent.
					friend.isSend = 1;
					TeldatiaModuleManager.dataModule.playerService.SendGiftCount++;
				}
				FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_SEND_GIFT_SUCCESS));
				break;
			case -2:
				TeldatiaModuleManager.dataModule.friendService.RemoveFriendFromList(iFriendIdx_);
				FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
				break;
			// The server reports a gift was already sent, so the local flag is set the same way
			// but the gift count is left alone.
			case -3:
				if (friend != null)
				{
					friend.isSend = 1;
				}
				FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_SEND_GIFT));
				break;
			default:
				FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR));
				break;
			}
			UpdateFriendList();
		}, true);
	}

	/// <summary>
	/// Past the day's delete limit the friend stays and nothing is sent.
	/// </summary>
	public void SendDeleteFriendPacket(int iFriendIdx_)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		// Example: a deleteLimit of 5 with DeleteFriendCount already at 5 stops here. The server's
		// own limit reply is code -4 below.
		if (dataModule.playerService.DeleteFriendCount >= dataModule.friendService.deleteLimit)
		{
			MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_DELETE_LIMIT), null);
			return;
		}

		DeleteFriendPacket packet_ = new DeleteFriendPacket();
		packet_.id = iFriendIdx_;
		View.SendPacketToServer<DeleteFriendPacketRes>(packet_, packetRes_ =>
		{
			switch (packetRes_.errorCode)
			{
			case 0:
				dataModule.friendService.RemoveFriendFromList(iFriendIdx_);
				// A deleted friend's pending gift is dropped too, and the delete count goes up by
				// one.
				dataModule.friendService.RemoveFriendFromGiftList(iFriendIdx_);
				dataModule.playerService.DeleteFriendCount++;
				break;
			case -2:
				dataModule.friendService.RemoveFriendFromList(iFriendIdx_);
				FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
				break;
			case -4:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_DELETE_LIMIT), null);
				break;
			default:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR), null);
				break;
			}
			UpdateFriendList();
		}, true);
	}
}
