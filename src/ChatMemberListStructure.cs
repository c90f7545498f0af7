/*
 * Holds one chat member entry with its new-message flag and speak time.
 */
using Packet;

public class ChatMemberListStructure
{
    public ChatMemberListStructure ()
    {
       
	}
    public ChatMember chatMember { get; set; }

    public bool hasNewMessage { get; set; }
    public long speakTime;
}
