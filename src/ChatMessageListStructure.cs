/*
 * Holds a chat's message list, which starts empty, and a flag marking new messages.
 */
using System.Collections.Generic;
using Packet;

public class ChatMessageListStructure
{
	public ChatMessageListStructure ()
	{
		chatMessages = new List<ChatMessage> ();
		hasNewMessage = false;
	}
	public List<ChatMessage> chatMessages { get; set; }
	public bool hasNewMessage { get; set; }
}
