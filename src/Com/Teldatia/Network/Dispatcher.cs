using System;
using System.Collections.Generic;

namespace Com.Teldatia.Network
{
	/// <summary>
	/// Hands each incoming packet to the hooks whose filter takes it. A hook runs count times and is
	/// then dropped; a negative count keeps it for good.
	/// </summary>
	public class Dispatcher
	{
		public class Hook
		{
			public IFilter filter;
			public Action<object> callback;
			public int count;
		}

		List<Hook> hooks = new List<Hook>();

		public void AddHook<T>(IFilter filter, Action<T> callback, int count = 1)
		{
			hooks.Add(new Hook() { filter = filter, callback = (obj) => callback((T)obj), count = count });
		}

		/// <summary>
		/// Removes every hook whose filter key is the given one.
		/// </summary>
		public void Remove(string key)
		{
			hooks.RemoveAll(hook => hook.filter.Key == key);
		}

		public void Dispatch(object obj)
		{
			// A callback may add or remove hooks, so the matching ones are taken first.
			foreach (Hook hook in hooks.FindAll(h => h.filter.DoFilter(obj)))
			{
				if (hook.count > 0 && --hook.count == 0)
				{
					hooks.Remove(hook);
				}
				hook.callback(obj);
			}
		}

		public List<Hook> GetAllHooks()
		{
			return new List<Hook>(hooks);
		}
	}
}
