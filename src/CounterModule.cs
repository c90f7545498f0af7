using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the countdown timers and runs each one's TimeUp once the game clock reaches its target
/// time.
/// </summary>
public class CounterModule : TeldatiaModule, ICounterModule
{
	List<BaseCounter> counters = new List<BaseCounter>();

	public List<BaseCounter> GetCounters<T>()
	{
		return counters.FindAll(counter => counter is T);
	}

	public void AddCounter(BaseCounter counter)
	{
		counters.Add(counter);
	}

	public void RemoveCounter(BaseCounter counter)
	{
		counters.Remove(counter);
	}

	void Update()
	{
		long now = TeldatiaModuleManager.timeModule.Now.Ticks;
		foreach (BaseCounter counter in counters.FindAll(c => c.TargetTime.Ticks <= now))
		{
			counters.Remove(counter);
			StartCoroutine(counter.TimeUp());
		}
	}
}
