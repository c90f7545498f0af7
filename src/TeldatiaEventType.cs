public enum TeldatiaEventType
{
	ReceiveServerMessagePacket,
}
