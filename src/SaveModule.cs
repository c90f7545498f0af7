/*
 * Implements ISaveModule as a TeldatiaModule, but every member from Group through RemoveGroup
 * throws NotImplementedException. Any call made through the interface ends in that exception.
 */
using Util.Collections;

/// <summary>
/// The game's in-memory store for objects handed between views.
/// </summary>
public class SaveModule : TeldatiaModule, ISaveModule
{
    public ISafeCache Group(string groupName)
    {
        throw new NotImplementedException();
    }

    public string Put(object arg)
    {
        throw new NotImplementedException();
    }

    public string Put(string key, object arg)
    {
        throw new NotImplementedException();
    }

    public object Get(string key, bool isRemove = true)
    {
        throw new NotImplementedException();
    }

    public void RemoveGroup(string groupName)
    {
        throw new NotImplementedException();
    }
}
