/*
 * Counter registry: add and remove BaseCounter entries, and get a list of them by type parameter
 * T.
 */
using System.Collections.Generic;

public interface ICounterModule
{
	List<BaseCounter> GetCounters<T>();

	void AddCounter(BaseCounter counter);

	void RemoveCounter(BaseCounter counter);
}
