/*
 * Keeps the client-side chat state for the global, league and private channels and the chat
 * blacklist, and talks to the server in one request/response pattern: each Sync coroutine sets its
 * busy flag, registers a response handler on the network module, sends a packet and yields until
 * that handler clears the flag. Incoming broadcast messages go through AddNewMessage, which drops
 * blacklisted speakers and files the rest by channel, with private conversations keyed by the
 * other player's id. Public flags are raised here and left for the UI to read and reset. Last-read
 * speak times per private partner are saved in player prefs and compared with fetched times to
 * mark unread conversations. The live-message handler is registered only after a successful
 * private-channel fetch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Packet;
using System.Linq;


public class ChatroomModule : TeldatiaModule
{
	/// <summary>
	/// Runs as a field initializer, so the player service must already hold the player id when this
	/// module is constructed; stored keys become this prefix plus the partner's player id.
	/// </summary>
	public string playerPrefs_key = TeldatiaModuleManager.dataModule.playerService.playerId.ToString() + "_Chatroom_";
	
	/// <summary>
	/// Assigned in Initialize; every Sync coroutine uses it, so none may start before Initialize
	/// has run.
	/// </summary>
	private INetworkModule networkModule;
	
	/// <summary>
	/// One busy flag per request kind: the Sync coroutine sets it and the matching response handler
	/// clears it, which ends that coroutine's wait loop; with no response the coroutine keeps
	/// yielding.
	/// </summary>
	private bool isChatGetMessageSyncing = false;
	private bool isChatSeedMessageSyncing = false;
	private bool isChatSearchPlayerSyncing = false;
	private bool isChatAddBlacklistSyncing = false;
	private bool isChatRemoveBlacklistSyncing = false;
	private bool isChatGetBlacklistSyncing = false;
	/// <summary>
	/// Id of the player last asked to be removed from the blacklist, set by SyncChatRemoveBlacklist
	/// and read by OnChatRemoveBlacklistPacketRes to find the local entry.
	/// </summary>
	private int removeBlackPlayer = 0;
	
	/// <summary>
	/// Flags for UI code to poll. Initialize resets them; within this file only Show clears
	/// isChatGetNewMessage, and isPlaySE starts true.
	/// </summary>
	public bool isChatGetNewMessage {get;set;}
	public bool isPrivateGetInitializeMessage {get;set;}
	public bool isPrivateChatMessageShowNewTeg {get;set;}
	public bool isPrivateChatMessageNeedUpdata {get;set;}
	public bool isBlackListNeedUpdata {get;set;}
	public bool isShowNoTicketWindow {get;set;}
	public bool isPlaySE {get;set;}
	
	public ChatMessageListStructure globalChatMessage {get;set;}
	public ChatMessageListStructure associationChatMessage {get;set;}
	/// <summary>
	/// Keyed by the other party's player id for both sent and received messages; after a private
	/// fetch each list is in ascending speak time, and later messages are appended, so the last
	/// entry is the newest.
	/// </summary>
	public Dictionary<int,ChatMessageListStructure> privateChatMessageCollect {get;set;}
	public List<ChatMember> chatMemberSearchByKeyWord {get;set;}
	/// <summary>
	/// Private partners other than the open one (privateChatPlayer), kept newest speak time first.
	/// </summary>
	public List<ChatMemberListStructure> privateChatMessagePlayers {get;set;}
	/// <summary>
	/// The currently open private partner, or null; while open it is kept out of
	/// privateChatMessagePlayers.
	/// </summary>
	public ChatMemberListStructure privateChatPlayer {get;set;}
	public List<ChatMember> chatBlacklist {get;set;}
	/// <summary>
	/// The member that OnChatAddBlacklistPacketRes appends on success, so callers set it to the
	/// player being blacklisted before the response arrives.
	/// </summary>
	public ChatMember blackPlayer {get;set;}
	
	/// <summary>
	/// Channel of the last SyncChatGetMessage request; the response handler reads this, not the
	/// packet, to decide which list to fill.
	/// </summary>
	public ChatChannelType chatChannelType {get;set;}
	
	/// <summary>
	/// isShowing stops a second prefab load while one is running; chatroomCached holds the built
	/// view so later Show calls only reactivate it.
	/// </summary>
	private bool isShowing = false;
	GameObject chatroomCached = null;
	
	/// <summary>
	/// Waits one frame, then resets the flags and creates empty containers; AddNewMessage and the
	/// response handlers dereference these, so this must finish first.
	/// </summary>
	public override IEnumerator Initialize ()
	{
		yield return null;
		
		isChatGetNewMessage = false;
		isPrivateGetInitializeMessage = false;
		isPrivateChatMessageShowNewTeg = false;
		isPrivateChatMessageNeedUpdata = false;
		isBlackListNeedUpdata = false;
		isShowNoTicketWindow = false;
		isPlaySE = true;
		
		networkModule = TeldatiaModuleManager.networkModule;
		
		globalChatMessage = new ChatMessageListStructure();
		associationChatMessage = new ChatMessageListStructure();
		privateChatMessageCollect = new Dictionary<int,ChatMessageListStructure>();
		chatMemberSearchByKeyWord = new List<ChatMember>();
		privateChatMessagePlayers = new List<ChatMemberListStructure>();
		privateChatPlayer = null;
		chatBlacklist = new List<ChatMember>();
	}
	
	/// <summary>
	/// Unregisters only the live-message broadcast handler.
	/// </summary>
	public override void Remove()
	{
		INetworkModule module = TeldatiaModuleManager.networkModule;
		module.RemovePacketHandler<ChatNewMessagePacketBc>();
	}
	
#region Test
	/// <summary>
	/// Feeds a message through the same path as a server broadcast.
	/// </summary>
	public void TestChatMessage(ChatMessage iChatMessage)
	{
		AddNewMessage(iChatMessage);
	}
#endregion	
	
	#region Add New Message
	/// <summary>
	/// Files one broadcast message into its channel's state and raises the flags the UI polls.
	/// </summary>
	private void AddNewMessage(ChatMessage iChatMessage)
	{
		// Blacklisted speakers are dropped before any flag is raised, so they never mark anything
		// as new.
		if(isPlayerIDInBlackList(iChatMessage.speaker.playerId))
		{
			return;
		}
		
		isChatGetNewMessage = true;
		
		// A channel type other than these three changes nothing but isChatGetNewMessage.
		switch(iChatMessage.chatChannelType)
		{
		case ChatChannelType.GLOBAL:
			globalChatMessage.chatMessages.Add(iChatMessage);
			globalChatMessage.hasNewMessage = true;
			break;
		case ChatChannelType.LEAGUE:
			associationChatMessage.chatMessages.Add(iChatMessage);
			associationChatMessage.hasNewMessage = true;
			break;
		case ChatChannelType.PRIVATE:
			// Re-keys the message object itself so both directions share one key: with local id 7,
			// a message from 42 to 7 becomes target 42, and one from 7 to 42 keeps 42.
			if(iChatMessage.targetId == TeldatiaModuleManager.dataModule.playerService.playerId)
			{//送給自己的訊息
				iChatMessage.targetId = iChatMessage.speaker.playerId;
			}
			
			if(privateChatMessageCollect.ContainsKey(iChatMessage.targetId))
			{//有聊天對象
				privateChatMessageCollect[iChatMessage.targetId].chatMessages.Add(iChatMessage);
			}
			else
			{//沒有聊天對象
				privateChatMessageCollect.Add(iChatMessage.targetId,new ChatMessageListStructure());
				privateChatMessageCollect[iChatMessage.targetId].chatMessages.Add(iChatMessage);
			}
			
			// For the open conversation only its speak time is updated, plus the member info when
			// the partner spoke; the partner list is left as is.
			if( (privateChatPlayer != null) && ( iChatMessage.targetId == privateChatPlayer.chatMember.playerId) )
			{
				privateChatPlayer.speakTime = iChatMessage.speakTime;
				if(iChatMessage.speaker.playerId != TeldatiaModuleManager.dataModule.playerService.playerId)
				{
					privateChatPlayer.chatMember = iChatMessage.speaker;
				}
			}
			else
			{
				// Otherwise the partner entry is updated or added; an outgoing message to a
				// partner not yet listed adds nothing, because the speaker would be the local
				// player.
				ChatMemberListStructure structure = privateChatMessagePlayers.Find(x=>x.chatMember.playerId == iChatMessage.targetId);
				if(structure == null)
				{
					if(iChatMessage.speaker.playerId != TeldatiaModuleManager.dataModule.playerService.playerId)
					{
						privateChatMessagePlayers.Add(new ChatMemberListStructure(){chatMember = iChatMessage.speaker,speakTime = iChatMessage.speakTime,hasNewMessage = true});
					}					
				}
				else
				{
					structure.chatMember = iChatMessage.speaker;
					structure.speakTime = iChatMessage.speakTime;
					structure.hasNewMessage = true;
				}
				
				// Negating CompareTo sorts descending, so the newest conversation comes first.
				privateChatMessagePlayers.Sort((x , y)=> {return -x.speakTime.CompareTo(y.speakTime);});
			}
			// The key always exists here, having been added above if missing; this marks even the
			// open conversation.
			privateChatMessageCollect[iChatMessage.targetId].hasNewMessage = true;
			
			// The tab tag is raised only for an incoming message from someone other than the open
			// partner; once true it is not cleared in this file.
			if( !isPrivateChatMessageShowNewTeg)
			{//目前還沒勾選過
				if(iChatMessage.speaker.playerId != TeldatiaModuleManager.dataModule.playerService.playerId)
				{
					if(privateChatPlayer == null)
					{
						isPrivateChatMessageShowNewTeg = true;
					}
					else if(iChatMessage.speaker.playerId != privateChatPlayer.chatMember.playerId)
					{
						isPrivateChatMessageShowNewTeg = true;
					}
				}
			}
			
			isPrivateChatMessageNeedUpdata = true;
			break;
		}
	}
	
	/// <summary>
	/// Switches the open private conversation to iChatMember and saves its last-read time.
	/// </summary>
	public void SetPrivateChatMember(ChatMember iChatMember)
	{
		// The previous partner goes back into the list only if its speak time is above zero; a
		// partner opened without any messages is dropped.
		if( (privateChatPlayer != null) && (privateChatPlayer.speakTime > 0) )
		{
			privateChatMessagePlayers.Add(new ChatMemberListStructure(){chatMember = privateChatPlayer.chatMember,speakTime = privateChatPlayer.speakTime, hasNewMessage = privateChatPlayer.hasNewMessage});
		}
		
		privateChatPlayer = new ChatMemberListStructure(){chatMember = iChatMember,speakTime = 0,hasNewMessage = false};
		// Find yields null when the partner is not listed, and Contains then reports false, so the
		// listed speak time is taken only when an entry exists.
		ChatMemberListStructure structure = privateChatMessagePlayers.Find(x=>x.chatMember.playerId == privateChatPlayer.chatMember.playerId);
		if(privateChatMessagePlayers.Contains(structure))
		{
			privateChatPlayer.speakTime = structure.speakTime;
			
			// Removing the entry keeps the open partner from appearing twice.
			privateChatMessagePlayers.Remove(structure);
		}
		
		privateChatMessagePlayers.Sort((x , y)=> {return -x.speakTime.CompareTo(y.speakTime);});
		
		if(privateChatMessageCollect.ContainsKey(privateChatPlayer.chatMember.playerId))
		{
			var messages = privateChatMessageCollect[privateChatPlayer.chatMember.playerId];
			// Takes the last, and so newest, message of that conversation; every entry created in
			// this file starts with one message, so the list is not empty.
			privateChatPlayer.speakTime = messages.chatMessages[messages.chatMessages.Count - 1].speakTime;
			messages.hasNewMessage = false;
		}
		
		// Saves the newest speak time as last read; OnChatGetMessagePacketRes compares against it
		// to mark unread conversations.
		if(privateChatPlayer.speakTime > 0)
		{
			TeldatiaModuleManager.playerPrefsModule.SetLong(playerPrefs_key + privateChatPlayer.chatMember.playerId.ToString(),privateChatPlayer.speakTime , true);	
		}		
	}
	
	#endregion
	
	#region BlackList
	/// <summary>
	/// True when an entry with that id exists. The local variable hides the blackPlayer property,
	/// which is not changed here.
	/// </summary>
	public bool isPlayerIDInBlackList(int iPlayerID)
	{
		ChatMember blackPlayer = chatBlacklist.Find(x=>x.playerId == iPlayerID);
		return chatBlacklist.Contains(blackPlayer);
	}
	
	#endregion
	
	#region Chat Send
	/// <summary>
	/// Masks ban words first, then starts the send; the outcome comes back through
	/// OnChatSendMessagePacketRes.
	/// </summary>
	public void CkeckMessageAndSend(ChatChannelType iType ,int iTaID, string iMessage)
	{
		//MakeMessage
		string sendMessage = StarReplaceBanWords(iMessage);
		StartCoroutine(SyncChatSendMessage(iType ,iTaID , sendMessage));
	}
	#endregion
	
	#region Sync
#region Get Message
	public IEnumerator SyncChatGetMessage(ChatChannelType iType)
	{
		isChatGetMessageSyncing = true;
		chatChannelType = iType;
		// The handler is registered before sending so the response cannot arrive unhandled.
		networkModule.AddPacketHandler<ChatGetMessagePacketRes>(OnChatGetMessagePacketRes, 1);

		var packet = new ChatGetMessagePacket();
		packet.chatChannelType = iType;
		
		networkModule.SendPacket(packet, true);
		

		while(isChatGetMessageSyncing)
			yield return null;
	}
	
	/// <summary>
	/// Fills the requested channel on success; on any error nothing changes, but the busy flag is
	/// still cleared.
	/// </summary>
	void OnChatGetMessagePacketRes(ChatGetMessagePacketRes iPacket)
	{
		if(iPacket.errorCode == 0)
		{
			switch(chatChannelType)
			{
				case ChatChannelType.GLOBAL:
					// Global and league lists are replaced outright, with a null payload giving an
					// empty list, and sorted ascending so the newest is last.
					globalChatMessage.chatMessages = iPacket.messages ?? new List<ChatMessage>();
					globalChatMessage.chatMessages.Sort((x , y) => {return x.speakTime.CompareTo(y.speakTime);});
				break;
				case ChatChannelType.LEAGUE:
					associationChatMessage.chatMessages = iPacket.messages ?? new List<ChatMessage>();
					associationChatMessage.chatMessages.Sort((x , y) => {return x.speakTime.CompareTo(y.speakTime);});
				break;
				// Private messages are merged into existing conversations instead of replacing
				// them.
				case ChatChannelType.PRIVATE:
					if(iPacket.messages != null)
					{
						var privateMessages = iPacket.messages;
						// Sorted newest first, so the first message met for each partner sets its
						// entry's time: fetched times 300 (from 42), 200 (self to 42) and 100
						// (from 42) create key 42 with speak time 300, then append 200 and 100.
						privateMessages.Sort((x , y) => {return -x.speakTime.CompareTo(y.speakTime);});
						
						foreach(var message in privateMessages)
						{//分類訊息 依照ID分類
							if(message.targetId == TeldatiaModuleManager.dataModule.playerService.playerId)
							{//送給自己的訊息
								message.targetId = message.speaker.playerId;
							}
							
							if(privateChatMessageCollect.ContainsKey(message.targetId))
							{//有聊天對象
								privateChatMessageCollect[message.targetId].chatMessages.Add(message);
								// A partner is listed only from a message they spoke; the time
								// used is the first stored message of that conversation, which in
								// a new conversation is the newest fetched.
								if(message.speaker.playerId != TeldatiaModuleManager.dataModule.playerService.playerId && !privateChatMessagePlayers.Exists(x=>x.chatMember.playerId == message.targetId))
								{
									privateChatMessagePlayers.Add(new ChatMemberListStructure(){chatMember = message.speaker,speakTime = privateChatMessageCollect[message.targetId].chatMessages[0].speakTime, hasNewMessage = false});
								}
							}
							else
							{//沒有聊天對象
								privateChatMessageCollect.Add(message.targetId,new ChatMessageListStructure());
								privateChatMessageCollect[message.targetId].chatMessages.Add(message);
								if(message.speaker.playerId != TeldatiaModuleManager.dataModule.playerService.playerId)
								{
									privateChatMessagePlayers.Add(new ChatMemberListStructure(){chatMember = message.speaker,speakTime = message.speakTime, hasNewMessage = false});
								}
							}
						}
						
						// Re-sorts every conversation ascending, so the earlier example ends as
						// 100, 200, 300 and SetPrivateChatMember can read the newest from the end.
						foreach(var pcmc in privateChatMessageCollect)
						{
							pcmc.Value.chatMessages.Sort((x , y)=> {return x.speakTime.CompareTo(y.speakTime);});
						}
					}
					
					// Marks a partner unread when its speak time is newer than the saved last-read
					// time, e.g. 300 against a saved 250.
					foreach(var chatMemberChain in privateChatMessagePlayers)
					{
						long time = TeldatiaModuleManager.playerPrefsModule.GetLong(playerPrefs_key + chatMemberChain.chatMember.playerId.ToString(),true);
						if(chatMemberChain.speakTime > time)
						{
							chatMemberChain.hasNewMessage = true;
						}
					}
					
					// Live messages are handled only from here on, so they are processed only
					// after a private-channel fetch has succeeded.
					networkModule.AddPacketHandler<ChatNewMessagePacketBc>((_packet)=>{AddNewMessage(_packet.message);}, -1);
					break;
			}
		}
		
		isChatGetMessageSyncing = false;
	}
#endregion
	
#region Send Message
	/// <summary>
	/// Opens a loading animation that the response handler closes, then waits for the response.
	/// </summary>
	public IEnumerator SyncChatSendMessage(ChatChannelType iType ,int iTaID, string iMessage)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		isChatSeedMessageSyncing = true;
		networkModule.AddPacketHandler<ChatSendMessagePacketRes>(OnChatSendMessagePacketRes, 1);

		var packet = new ChatSendMessagePacket();
		packet.chatChannelType = iType;
		packet.targetId = iTaID;
		packet.message = iMessage;

		networkModule.SendPacket(packet, true);
		

		while(isChatSeedMessageSyncing)
			yield return null;
	}
	
	void OnChatSendMessagePacketRes(ChatSendMessagePacketRes iPacket)
	{
		switch(iPacket.errorCode)
		{
			case 0:
				// On success one item of Constants.ItemId.LP_ITEM_ID is taken from the local bag.
				TeldatiaModuleManager.dataModule.bagService.AddItem(Constants.ItemId.LP_ITEM_ID, -1);
				break;
			case -350301://Message length error
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CHAT_MESSAGE_TOO_LONG),null,"確  定",null,false,"取  消"," ");
				break;
			case -350302://No Ticket
				// Only sets the flag; showing the window is left to UI code polling
				// isShowNoTicketWindow.
				isShowNoTicketWindow = true;
				break;
			// Shows the private-channel-full text for this code; other unlisted codes show
			// nothing.
			case -350303:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CHAT_PRIVATE_CHANNEL_IS_FULL),null,"確  定",null,false,"取  消"," ");
				break;
		}
		
		isChatSeedMessageSyncing = false;
		LoadingAnimation.Close();
	}
#endregion
	
#region Search Player
	public IEnumerator SyncChatSearchPlayer(string iPlayerKeyWord)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		isChatSearchPlayerSyncing = true;
		networkModule.AddPacketHandler<ChatSearchPlayerPacketRes>(OnChatSearchPlayerPacketRes, 1);

		var packet = new ChatSearchPlayerPacket();
		packet.keyword = iPlayerKeyWord;
		
		networkModule.SendPacket(packet, true);
		

		while(isChatSearchPlayerSyncing)
			yield return null;
	}
	
	void OnChatSearchPlayerPacketRes(ChatSearchPlayerPacketRes iPacket)
	{
		// Replaces the search results with the packet's list as given, with no error-code check.
		chatMemberSearchByKeyWord = iPacket.players;
		isChatSearchPlayerSyncing = false;
		LoadingAnimation.Close();
	}
#endregion		
	
#region Add Blacklist
	/// <summary>
	/// The handler appends the blackPlayer property, not this id, so callers set blackPlayer to the
	/// matching member first.
	/// </summary>
	public IEnumerator SyncChatAddBlacklist(int iPlayerID)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		isChatAddBlacklistSyncing = true;
		networkModule.AddPacketHandler<ChatAddBlacklistPacketRes>(OnChatAddBlacklistPacketRes, 1);

		var packet = new ChatAddBlacklistPacket();
		packet.playerId = iPlayerID;
		
		networkModule.SendPacket(packet, true);
		

		while(isChatAddBlacklistSyncing)
			yield return null;
	}
	
	void OnChatAddBlacklistPacketRes(ChatAddBlacklistPacketRes iPacket)
	{
		switch(iPacket.errorCode)
		{
			case 0://Success
				chatBlacklist.Add(blackPlayer);
			
				// Also drops the player from the current search results so they cannot be picked
				// again.
				ChatMember chatMember = chatMemberSearchByKeyWord.Find(x=>x.playerId == blackPlayer.playerId);
				if(chatMember != null)
				{
					chatMemberSearchByKeyWord.Remove(chatMember);
				}
				
				//Remove Private Chat Player
				privateChatPlayer = null;
				
				isPrivateChatMessageNeedUpdata = true;
				break;
			case -350901://Can't add self to black list
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CAN_NOT_ADD_SELF_TO_BLACKLIST),null,"確  定",null,false,"取  消"," ");
				break;
			case -350902://black list is full
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BLACKLIST_ALREADY_FULL),null,"確  定",null,false,"取  消"," ");
				break;
			case -350903://no this palyer
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NO_THIS_PLAYER_TO_ADD_BLACKLIST),null,"確  定",null,false,"取  消"," ");
				break;
		}
		
		isChatAddBlacklistSyncing = false;
		LoadingAnimation.Close();
	}	
#endregion
	
#region Remove Blacklist
	public IEnumerator SyncChatRemoveBlacklist(int iPlayerID)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		isChatRemoveBlacklistSyncing = true;
		networkModule.AddPacketHandler<ChatRemoveBlacklistPacketRes>(OnChatRemoveBlacklistPacketRes, 1);

		var packet = new ChatRemoveBlacklistPacket();
		packet.playerId = iPlayerID;
		
		networkModule.SendPacket(packet, true);
		
		// Remembered for the response handler, which looks the entry up by this id.
		removeBlackPlayer = iPlayerID;
		while(isChatRemoveBlacklistSyncing)
			yield return null;
	}
	
	void OnChatRemoveBlacklistPacketRes(ChatRemoveBlacklistPacketRes iPacket)
	{
		switch(iPacket.errorCode)
		{
			case 0://Success
				// The local entry is removed, and the update flag raised, only when that player is
				// in the list.
				ChatMember chatMember = chatBlacklist.Find(x=>x.playerId == removeBlackPlayer);
				if(chatMember != null)
				{
					chatBlacklist.Remove(chatMember);
					isBlackListNeedUpdata = true;
				}
				break;
			case -351101:
				//Not In Blacklist
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PLAYER_NOT_IN_BLACKLIST_TO_REMOVE),null,"確  定",null,false,"取  消"," ");
				break;
		}
		
		isChatRemoveBlacklistSyncing = false;
		LoadingAnimation.Close();
	}	
#endregion

#region Get Blacklist
	public IEnumerator SyncChatGetBlacklist()
	{
		isChatGetBlacklistSyncing = true;
		networkModule.AddPacketHandler<ChatGetBlacklistPacketRes>(OnChatGetBlacklistPacketRes, 1);

		var packet = new ChatGetBlacklistPacket();
		
		networkModule.SendPacket(packet, true);

		while(isChatGetBlacklistSyncing)
			yield return null;
	}
	
	/// <summary>
	/// Replaces the whole local blacklist; a null list keeps the current one, and the error code is
	/// not checked.
	/// </summary>
	void OnChatGetBlacklistPacketRes(ChatGetBlacklistPacketRes iPacket)
	{
		if(iPacket.blackPlayers != null)
		{
			chatBlacklist = iPacket.blackPlayers;
		}
		isChatGetBlacklistSyncing = false;
	}	
#endregion
#endregion

	/// <summary>
	/// True when any ban word appears as a substring: with ban word "ab", "xaby" gives true; an
	/// empty word list gives false.
	/// </summary>
	public bool isNeedBan(string iMessage)
	{
		string[] BanWords = TeldatiaModuleManager.dataModule.playerService.GetBanWord();
		int length = BanWords.Length;
		if(length <= 0)
		{
			return false;
		}
		
		string result = BanWords.Where(x=> (iMessage.IndexOf(x)  != -1) ? true : false ).FirstOrDefault();
		if(result != null)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Replaces every occurrence of each ban word with "**", whatever its length, in array order,
	/// each pass working on the text already masked: with ["ab","b"], "abc" becomes "**c". Null
	/// entries are skipped.
	/// </summary>
	public string StarReplaceBanWords(string iMessage)
	{
		string[] BanWords = TeldatiaModuleManager.dataModule.playerService.GetBanWord();
		int length = BanWords.Length;
		if(length <= 0)
		{
			return iMessage;
		}
		
		string result = iMessage;
		foreach(var word in BanWords)
		{
			if(word == null)
				continue;
			
			result = result.Replace(word,"**");
		}

		return result;
	}
	
	
	#region Use Item
	/// <summary>
	/// Same busy-flag pattern as the chat requests, for using a bag item.
	/// </summary>
	public IEnumerator SyncChatUseItem(Pack iItem)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		isChatUseItemSyncing = true;
		networkModule.AddPacketHandler<UseItemPacketRes>(OnUseItemPacketRes, 1);

		var packet = new UseItemPacket();
		packet.item = iItem;
		
		networkModule.SendPacket(packet, true);

		
		while(isChatUseItemSyncing)
			yield return null;
	}
	
	private bool isChatUseItemSyncing = false;
	void OnUseItemPacketRes(UseItemPacketRes iPacket)
	{
		switch(iPacket.errorCode)
		{
			case 0:
				// Splits returned packs by sign: a negative amount was consumed, anything else was
				// gained.
				List<Pack> iItemList = iPacket.items.packs;
				List<Pack> useItemList = new List<Pack>();
				List<Pack> getItemList = new List<Pack>();
				// A null list logs and skips both the bag update and the message.
				if(iItemList == null)
				{
					Debug.Log("(iItemList == null)");
					break;
				}
				foreach(var item in iItemList)
				{
					if(item.amount < 0)
					{
						useItemList.Add(item);
					}
					else
					{
						getItemList.Add(item);
					}
				}
				BagService bagService = TeldatiaModuleManager.dataModule.bagService as BagService;
				// The message names only the first consumed and first gained item; an empty side
				// gives an empty name and amount 0.
				string uesItemName = useItemList.Count > 0 ? bagService.GetItemDataById(useItemList[0].itemId).name : string.Empty;
				string getItemName = getItemList.Count > 0 ? bagService.GetItemDataById(getItemList[0].itemId).name : string.Empty;
				int amount = getItemList.Count > 0 ? getItemList[0].amount : 0;
				
				// All returned packs are applied to the bag in one call.
				TeldatiaModuleManager.dataModule.bagService.AddItems(iItemList , true);
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_USED_MESSAGE,uesItemName,getItemName,amount),null,"確  定",null,false,"取  消"," ");				
				break;
			case -170201:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
	            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR),null,"確  定",null,false,"取  消"," ");
				break;
			case -170202:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
	            string.Format("物品不存在"),null,"確  定",null,false,"取  消"," ");
				break;
			case -170203:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
	            string.Format("無法使用"),null,"確  定",null,false,"取  消"," ");
				break;
			case -170204:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
	            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_NOT_ENOUGH_LVUP_ITEM_TITLE),null,"確  定",null,false,"取  消"," ");
				break;
			// Any other code shows a generic text that includes the error code.
			default:
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
	            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_USED_ERROR_MESSAGE,iPacket.errorCode),null,"確  定",null,false,"取  消"," ");
				break;
		}		
		
		isChatUseItemSyncing = false;
		LoadingAnimation.Close();
	}	
#endregion	
	
#region Invite Friend
	/// <summary>
	/// Returns false when an invite to this player is pending, when they are already a friend, or
	/// when the friend count has reached the limit: with a limit of 50 and 50 friends it refuses. A
	/// null friend list counts as zero friends.
	/// </summary>
	public bool CheckInviteFriend(int iPlayerlD)
	{
		//Check Is Inviting And Send Is Finished 
		//if this friend is sent and we can't sent again
		if(TeldatiaModuleManager.dataModule.friendService.CheckIsThisFriendInviting(iPlayerlD))
		{
			Debug.Log("好友邀請中");
			return false;
		}

		int friendCount = 0;
		if(TeldatiaModuleManager.dataModule.friendService.Friends != null)
		{
			var friends = TeldatiaModuleManager.dataModule.friendService.Friends;
			var isFriend = friends.FirstOrDefault(x=>x.id == iPlayerlD);
			if(isFriend != null)
			{
				Debug.Log("已是好友");
				return false;
			}
			friendCount = TeldatiaModuleManager.dataModule.friendService.Friends.Count;
		}
		
		if(friendCount >= TeldatiaModuleManager.dataModule.playerService.FriendsLimit)
		{
			Debug.Log("好友已滿");
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Opens a loading animation and sends the invite; the reply goes to
	/// ReceiveInviteFriendPacketRes together with the original friend object.
	/// </summary>
	public void SendInviteFriendPacket(Friend iFriend)
    {
		LoadingAnimation.Open( LoadingAnimationType.NoMask );
		InviteFriendPacket packet = new InviteFriendPacket()
        {
            id = iFriend.id,
        };  
		
        View.SendPacketToServer<InviteFriendPacketRes>( packet, (InviteFriendPacketRes resPacket) =>
		{
			ReceiveInviteFriendPacketRes(iFriend , resPacket);
		}, true);

    }
    
	public void ReceiveInviteFriendPacketRes( Friend iFriend , InviteFriendPacketRes iPacketRes)
    {
		// A null friend returns at once, before any message is shown.
		if(iFriend == null)
		{
			TeldatiaDebug.Log("暫存送出邀請好友沒資料");
			return;
		}
		
        switch (iPacketRes.errorCode) {
            case -150601://Sender is receiver
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_UNKNOWN_ERROR),null,"確  定",null,false,"取  消"," ");
                break;
            case -150602://Receiver already invited sender
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_BEEN_FRIEND),null,"確  定",null,false,"取  消"," ");
                break;
            case -150603://Sender friend list full
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_ME),null,"確  定",null,false,"取  消"," ");
                break;
            case -150604://Receiver friend list full
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_LISTFULL_OTHER),null,"確  定",null,false,"取  消"," ");
                break;
            case -150605://Already inviting
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_INVITING),null,"確  定",null,false,"取  消"," ");
                break;
            case 0://Success
                // On success a Packet.Friend copy is recorded as inviting, so CheckInviteFriend
                // will refuse a second invite.
                Packet.Friend friend = new Packet.Friend();
				friend.id = iFriend.id;
				friend.inviteCode = iFriend.inviteCode;
				friend.isSend = iFriend.isSend;
				friend.lastLoginTime = iFriend.lastLoginTime;
				friend.name = iFriend.name;
				friend.partnerId = iFriend.partnerId;
				friend.partnerLv = iFriend.partnerLv;
				friend.playerLv = iFriend.playerLv;
				friend.status = iFriend.status;
				friend.bindingType = iFriend.bindingType;
				
				TeldatiaModuleManager.dataModule.friendService.AddInvitingFriend(friend);
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_SEND_INVITATION_CONTENT));
                // Sets the status on the caller's own friend object.
                iFriend.status = 0;
                break;
        }
		LoadingAnimation.Close();
    }
#endregion	
	
	#region Show
	/// <summary>
	/// Clears the new-message flag, reactivates the cached view if there is one, or else starts a
	/// single load.
	/// </summary>
	public void Show(GameObject parent)
	{
		isChatGetNewMessage = false;
		
		// Unity's bool check on an object is false once the object has been destroyed, so a
		// destroyed view is loaded again.
		if(chatroomCached)
		{
			chatroomCached.SetActive(true);
			chatroomCached.GetComponent<ChatroomUIControl>().PlayOpenAnim();
		}
		else if(!isShowing)
		{
			isShowing = true;
			
			StartCoroutine(ShowChatViewRoutine(parent));
		}
	}
	
	/// <summary>
	/// Destroys the cached view when asked, letting the next Show rebuild it; otherwise only
	/// deactivates it.
	/// </summary>
	public void Hide(bool isDestroy = false)
	{
		if(isDestroy && chatroomCached != null)
		{
			Destroy(chatroomCached);
			chatroomCached = null;
		}
		else if(chatroomCached != null)
		{
			chatroomCached.SetActive(false);
		}		
	}
	
	/// <summary>
	/// Loads the view prefab and attaches it under parent only if parent still exists; isShowing is
	/// cleared either way, so a later Show can try again.
	/// </summary>
	IEnumerator ShowChatViewRoutine(GameObject parent)
	{
		IAssetModule assetModule = TeldatiaModuleManager.assetModule;
		
		yield return StartCoroutine(assetModule.LoadAsset("ChatView", 
			(GameObject prefab) => 
		{
			if(parent) 
			{
				chatroomCached = NGUITools.AddChild(parent, prefab);
			}
		}));
		
		isShowing = false;
	}
	#endregion
}
