/// <summary>
/// Event kinds for the event module. PlayerService.AddExp broadcasts PlayerLevelUp.
/// </summary>
public enum TeldatiaEventType
{
	ReceiveServerMessagePacket,
	PlayerLevelUp,
}
