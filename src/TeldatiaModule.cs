using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the modules that TeldatiaModuleManager adds to its object. Initialize runs once, right
/// after the module is added; Remove runs when the module is taken off.
/// </summary>
public abstract class TeldatiaModule : MonoBehaviour
{
    public virtual IEnumerator Initialize()
    {
        yield break;
    }

    public virtual void Remove()
    {
    }
}
