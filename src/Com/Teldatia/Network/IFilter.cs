/*
 * A keyed predicate: DoFilter tests an untyped object, and Key identifies the filter.
 */
namespace Com.Teldatia.Network
{
	public interface IFilter
	{
		string Key { get; }

		bool DoFilter(object obj);
	}
}
