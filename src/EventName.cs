/// <summary>
/// The events an actor sends its AI state machine, by name.
/// </summary>
public enum EventName
{
	DYING,
	DEAD,
	PAUSE,
	RESUME,
	ISCRIT,
	FALLDOWN,
}
