/// <summary>
/// Event hub: handlers are registered per event type, removed by type or by id, and broadcast.
/// </summary>
public interface ITeldatiaEventModule
{
	/// <summary>
	/// count is 1 when omitted, and the returned int has the same type as the id that RemoveHandler
	/// takes.
	/// </summary>
	int RegisterHandler(TeldatiaEventType type, System.Action<object[]> handler, int count = 1);

	void RemoveHandler(TeldatiaEventType type);

	void RemoveHandler(int id);

	void Boardcast(TeldatiaEventType type, params object[] args);
}
