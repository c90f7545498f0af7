using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events: handlers register for an event type and run on each broadcast of it, count
/// times (a negative count: for good).
/// </summary>
public class TeldatiaEventModule : TeldatiaModule, ITeldatiaEventModule
{
	class Handler
	{
		public int id;
		public TeldatiaEventType type;
		public Action<object[]> callback;
		public int count;
	}

	List<Handler> handlers = new List<Handler>();
	int lastId;

	public int RegisterHandler(TeldatiaEventType type, Action<object[]> handler, int count = 1)
	{
		handlers.Add(new Handler() { id = ++lastId, type = type, callback = handler, count = count });
		return lastId;
	}

	public void RemoveHandler(TeldatiaEventType type)
	{
		handlers.RemoveAll(h => h.type == type);
	}

	public void RemoveHandler(int id)
	{
		handlers.RemoveAll(h => h.id == id);
	}

	public void Boardcast(TeldatiaEventType type, params object[] args)
	{
		foreach (Handler handler in handlers.FindAll(h => h.type == type))
		{
			if (handler.count > 0 && --handler.count == 0)
			{
				handlers.Remove(handler);
			}
			handler.callback(args);
		}
	}
}
