/*
 * Declares a string-keyed object cache; both Put overloads return a string, and Get's isRemove
 * flag defaults to true.
 */
namespace Util.Collections {
    public interface ISafeCache
    {
        void Clear();
        object Get(string key, bool isRemove = true);
        string Put(object arg);
        string Put(string key, object arg);
        void Remove(string key);
    }
}
