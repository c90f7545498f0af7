/// <summary>
/// String-keyed cache of objects with lookup, put, remove and clear.
/// </summary>
public interface ICache
{
	bool ContainsKey(string key);

	object Get(string key, object defaultValue = null);

	void Put(string key, object value);

	bool Remove(string key);

	void Clear();
}
