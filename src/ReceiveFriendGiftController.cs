/*
 * Lists pending friend gifts as one row per friend index and lets the player claim one gift or all
 * of them through server requests. The row prefab is loaded once and cached, and UpdateList
 * rebuilds every row from the friend service's gift list each time. Responses add friend points
 * and remove claimed indices from the gift list. Successful exchanges also mark friends as sent to
 * and raise the sent-gift counter. An empty gift list sends the parent screen back to the friend
 * list tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;


public class ReceiveFriendGiftController : MonoBehaviour
{
	/// <summary>
	/// Loaded on the first open and reused afterwards.
	/// </summary>
	GameObject singleFriendGiftUIPrefab;
	
	[SerializeField] UIScrollView scrollView;

	[SerializeField] UIGrid giftGrid;

	[SerializeField] UIButton receiveAllGiftButton;
	
	[SerializeField] GameObject nothingHint;
	
	List<SingleFriendGiftUIControl> giftUIs = new List<SingleFriendGiftUIControl>();

	[SerializeField] FriendSystemUIControl friendSystem;

	/// <summary>
	/// Holds the friend index of the single-claim request in flight, so the response handler knows
	/// which entry it applies to.
	/// </summary>
	int thisTimeReceiveFriendIdx = -1;

	void Start()
	{
	    // 由於是多選按鈕，所以按下按鈕就立刻做收禮
		EventDelegate.Add(receiveAllGiftButton.onClick, SendReceiveAllGiftPacket);
	}

	public void OpenReceiveFriendGift()
	{
		ViewManager.Inst.StartCoroutine(LoadUI());
	}

	IEnumerator LoadUI()
	{
		if (singleFriendGiftUIPrefab == null)
		{
			// If the load returns null, the prefab stays unset and a message is logged.
			yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleFriendGiftUI", go_ =>
			{
				if (go_ == null)
				{
					TeldatiaDebug.Log("沒載到SingleFriendGiftUI");
					return;
				}
				singleFriendGiftUIPrefab = go_;
			}));
		}
		
		gameObject.SetActive(true);

		UpdateList();
	}

	void UpdateList()
	{
		// A null list returns here and leaves the existing rows untouched.
		var giftFriends_ = TeldatiaModuleManager.dataModule.friendService.GiftFriendIDXs;
		if (giftFriends_ == null)
		{
			return;
		}
		
		// 刪除好友禮物欄位
		for (int i=0 ; i<giftUIs.Count ; i++)
		{
			if (giftUIs[i] != null && giftUIs[i].gameObject != null)
			{
				// Destroyed immediately, so the old rows are already gone from the grid before
				// Reposition runs.
				DestroyImmediate(giftUIs[i].gameObject);
			}
		}
		giftUIs.Clear();
		
		// When no gifts remain, switching to the list tab closes this controller through the
		// parent. The rest of the method still runs, with zero rows.
		if ( giftFriends_.Count <= 0)
		{
			friendSystem.SwitchFriendFunction(FriendSystemUIControl.FriendFunctionTagEnum.friendList);
		}

		// 產生個別好友禮物欄位
		for (int idx_ = 0 ; idx_ < giftFriends_.Count ; idx_++)
		{
			// giftUIs was just cleared, so this check only skips indices repeated in the gift
			// list. For example, [5, 7, 5] builds rows for 5 and 7.
			var oneFriend = giftUIs.FirstOrDefault(x => x.FRIEND_IDX == giftFriends_[idx_]);
			
			if (oneFriend != null)
			{
				continue;
			}
			
			GameObject singleFriendGiftUI = Instantiate(singleFriendGiftUIPrefab);
			oneFriend = singleFriendGiftUI.GetComponent<SingleFriendGiftUIControl>();
	        
			// 設定好友禮物欄位
			oneFriend.SetFriendIDX(giftFriends_[idx_], this);
			
			giftUIs.Add(oneFriend);
	        
			// Parented under the grid, with scale reset to one so the row keeps its prefab size.
			singleFriendGiftUI.transform.parent = giftGrid.transform;
			singleFriendGiftUI.transform.localScale = Vector3.one;
		}

		giftGrid.Reposition();
		
		UpdateReceiveAllGiftButton();
	}

	public void CloseReceiveFriendGift()
	{
		// Returns the scroll view to its starting offset so the next open begins there.
		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}
    
	void UpdateReceiveAllGiftButton()
	{
		if (TeldatiaModuleManager.dataModule.friendService.GiftFriendIDXs == null || TeldatiaModuleManager.dataModule.friendService.GiftFriendIDXs.Count <= 0)
		{
			receiveAllGiftButton.isEnabled = false;
			
			nothingHint.SetActive(true);
		}
		else
		{
			receiveAllGiftButton.isEnabled = true;
			
			nothingHint.SetActive(false);
		}
	}
	
	// 按下總覽裡面的收禮圖示會送的封包
	public void SendReceiveFriendGiftPacket(int iFriendIdx_)
	{
		var dataModule = TeldatiaModuleManager.dataModule;
		
		// For an index that is no longer pending, shows a not-exist message and rebuilds the rows
		// from current data.
		if (!dataModule.friendService.GiftFriendIDXs.Contains(iFriendIdx_))    // 不含好友IDX
		{
	
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
			UpdateList();
			return;
		}
		
		Packet.Pack backPack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.COIN_ID_FRIENDSHIP));
		
		// 幸运点数已满时送出的提示
		if (TeldatiaModuleManager.dataModule.playerService.FriendPoint >= backPack.detail.limit)
		{
			string title = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_POINT_TITLE);
				
			string content = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_POINT_MESSAGE);
			
			NewMessageWindow.Basic(title, content, false, null, "確  定", false);

			return;
		}
		
		var packet_ = new ReceiveFriendGiftPacket();
        
		packet_.id = iFriendIdx_;
		
		thisTimeReceiveFriendIdx = iFriendIdx_;
		
		View.SendPacketToServer<ReceiveFriendGiftPacketRes>(packet_, ReceiveFriendGiftPacketRes);
	}

	public void ReceiveFriendGiftPacketRes(ReceiveFriendGiftPacketRes packetRes_)
	{
		switch (packetRes_.errorCode)
		{
		// Codes 0 and 1 both credit the gift points and drop the index from the gift list. Only 0
		// also marks the friend as sent to and counts one more sent gift.
		case  0:
		case  1:
			TeldatiaModuleManager.dataModule.playerService.FriendPoint += Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_GIFT));
			TeldatiaModuleManager.dataModule.friendService.RemoveFriendFromGiftList(thisTimeReceiveFriendIdx);
			
			if (packetRes_.errorCode == 0)
			{
				Packet.Friend friend = TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(thisTimeReceiveFriendIdx);
				
				if (friend != null)
				{
					friend.isSend = 1;
					
					TeldatiaModuleManager.dataModule.playerService.SendGiftCount++;
				}

				thisTimeReceiveFriendIdx = 0;
			}
			UpdateList();
			UpdateReceiveAllGiftButton();

			break;
		case -1:	// unknown
			TeldatiaModuleManager.guiModule.ShowPopupTextEffect(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR));
			UpdateList();
			break;
		case -2:	// idx error
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
			TeldatiaModuleManager.dataModule.friendService.RemoveFriendFromGiftList(thisTimeReceiveFriendIdx);
			UpdateList();
			break;
		case -3:	// hadReceived
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_RECEIVED_GIFT));
			UpdateList();
			break;
		case -4:	// nothing
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_OF_GIFT));
			UpdateList();
			break;
		// Friend points are full: this shows a message only and does not rebuild the rows.
		case -5:
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_FRIEND_POINT));
			break;
		}
		
		// Cleared after every response, whatever the code.
		thisTimeReceiveFriendIdx = 0;
	}

	// 一鍵收取的按鈕會送的Packet
	public void SendReceiveAllGiftPacket()
	{
		var dataModule = TeldatiaModuleManager.dataModule;
		
		ItemData itemData = dataModule.bagService.GetItemDataById(Constants.ItemId.FRIEND_POINT);
		
		// Checked against the friend-point item's limit before sending.
		if (TeldatiaModuleManager.dataModule.playerService.FriendPoint >= itemData.limit)
		{
			TeldatiaModuleManager.guiModule.ShowPopupTextEffect(dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_FRIEND_POINT));
			return;
		}
		
		var packet_ = new ReceiveAllGiftPacket();
		
		// Every pending index goes out in one request.
		packet_.ids.AddRange(dataModule.friendService.GiftFriendIDXs);

		View.SendPacketToServer<ReceiveAllGiftPacketRes>(packet_, OnReceiveAllGiftPacketToDo);
	}

	void OnReceiveAllGiftPacketToDo(ReceiveAllGiftPacketRes packetRes_)
	{
		switch (packetRes_.errorCode)
		{
		case 0://正常
			// Each received id adds the gift amount. For example, three ids with an amount of 10
			// raise friend points by 30.
			for (var i = 0; i < packetRes_.receiveIds.Count; i++) // 別人送你禮物 讓他哪些人成為可接受禮物狀態
			{
				TeldatiaModuleManager.dataModule.playerService.FriendPoint += Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_GIFT));
				TeldatiaModuleManager.dataModule.friendService.RemoveFriendFromGiftList(packetRes_.receiveIds[i]);
			}
			
			// Each id in sendIds marks that friend as sent to and adds one to the sent-gift count;
			// ids with no friend entry are skipped.
			for (var i = 0; i < packetRes_.sendIds.Count; i++) // 你送別人禮物 讓他哪些人成為不可送禮狀態
			{
				Packet.Friend friend = TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(packetRes_.sendIds[i]);
				
				if (friend != null)
				{
					friend.isSend = 1;
					
					TeldatiaModuleManager.dataModule.playerService.SendGiftCount++;
				}
			}
			
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_RECEIVE_ALL_GIFT));
			
			UpdateList();

			// If nothing is left pending, returns to the friend list tab.
			if (TeldatiaModuleManager.dataModule.friendService.GiftFriendIDXs == null || TeldatiaModuleManager.dataModule.friendService.GiftFriendIDXs.Count <= 0)
			{
				friendSystem.SwitchFriendFunction(FriendSystemUIControl.FriendFunctionTagEnum.friendList);
			}
			
			break;
		case -1:	// unknown
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR));
			UpdateList();
			break;
		case -2:	// full of friend point
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_FRIEND_POINT));
			break;
		case -3://沒有禮物可以收
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_OF_GIFT));
			UpdateList();
			break;
		case -4://已經收過禮物了
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_RECEIVED_GIFT));
			break;
		}
		// Runs after every response code, so the claim-all button and the empty hint match the
		// current list.
		UpdateReceiveAllGiftButton();
	}
}
