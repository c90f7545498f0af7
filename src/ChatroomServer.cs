/*
 * Answers chat requests locally. SendPacket checks the packet's type and queues a response on the
 * VirtualServer, with errorCode 0 in every case except self-blacklisting. Messages from every
 * channel sit in one list and are filtered by channel on read, and each sent message also queues a
 * new-message broadcast after its response. Player search and blacklist entries draw on the
 * speakers of stored messages. Self rebuilds the current player's member record from the player
 * service on each call.
 */
using System.Collections.Generic;
using Packet;

/// <summary>
/// The offline server's chat room: keeps the messages said in each channel and the player's
/// blacklist, and answers the chat packets (names starting with "Chat").
/// </summary>
public class ChatroomServer
{
	VirtualServer server;
	List<ChatMessage> messages = new List<ChatMessage>();
	List<ChatMember> blacklist = new List<ChatMember>();

	public ChatroomServer(VirtualServer server)
	{
		this.server = server;
	}

	public void SendPacket(object packet)
	{
		if (packet is ChatGetMessagePacket)
		{
			ChatGetMessagePacketRes res = new ChatGetMessagePacketRes() { errorCode = 0 };
			// Only messages of the requested channel are returned, in the order they were said.
			res.messages.AddRange(messages.FindAll(m => m.chatChannelType == ((ChatGetMessagePacket)packet).chatChannelType));
			server.AddPacket(res);
		}
		else if (packet is ChatSendMessagePacket)
		{
			ChatSendMessagePacket request = (ChatSendMessagePacket)packet;
			ChatMessage message = new ChatMessage()
			{
				chatChannelType = request.chatChannelType,
				speaker = Self(),
				speakTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now),
				targetId = request.targetId,
				message = request.message
			};
			messages.Add(message);
			// The response is added before the broadcast, so it is queued ahead of it.
			server.AddPacket(new ChatSendMessagePacketRes() { errorCode = 0 });
			server.AddPacket(new ChatNewMessagePacketBc() { message = message });
		}
		else if (packet is ChatSearchPlayerPacket)
		{
			string keyword = ((ChatSearchPlayerPacket)packet).keyword;
			ChatSearchPlayerPacketRes res = new ChatSearchPlayerPacketRes() { errorCode = 0 };
			foreach (ChatMessage message in messages)
			{
				// Matching is a case-sensitive substring test on nicknames, so an empty keyword
				// matches every speaker; each player is listed once however often he spoke.
				if (message.speaker.nickname.Contains(keyword) && !res.players.Exists(p => p.playerId == message.speaker.playerId))
					res.players.Add(message.speaker);
			}
			server.AddPacket(res);
		}
		else if (packet is ChatAddBlacklistPacket)
		{
			int playerId = ((ChatAddBlacklistPacket)packet).playerId;
			// The player can't blacklist himself (-350901).
			if (playerId == Self().playerId)
			{
				server.AddPacket(new ChatAddBlacklistPacketRes() { errorCode = -350901 });
				return;
			}
			// The player's first stored message supplies his full details; a player who never
			// spoke gets a record with only the id.
			ChatMessage said = messages.Find(m => m.speaker.playerId == playerId);
			blacklist.Add(said != null ? said.speaker : new ChatMember() { playerId = playerId });
			server.AddPacket(new ChatAddBlacklistPacketRes() { errorCode = 0 });
		}
		else if (packet is ChatRemoveBlacklistPacket)
		{
			int playerId = ((ChatRemoveBlacklistPacket)packet).playerId;
			// RemoveAll drops every entry with this id, and an id not on the list still answers 0.
			blacklist.RemoveAll(m => m.playerId == playerId);
			server.AddPacket(new ChatRemoveBlacklistPacketRes() { errorCode = 0 });
		}
		else if (packet is ChatGetBlacklistPacket)
		{
			ChatGetBlacklistPacketRes res = new ChatGetBlacklistPacketRes() { errorCode = 0 };
			res.blackPlayers.AddRange(blacklist);
			server.AddPacket(res);
		}
	}

	ChatMember Self()
	{
		IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
		return new ChatMember() { playerId = player.playerId, nickname = player.Nickname, lv = player.Level, leaderPartnerId = player.playerIconID, inviteCode = player.inviteCode };
	}
}
