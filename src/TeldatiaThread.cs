using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour (services, the offline server), on one
/// object that lives for the whole game.
/// </summary>
public static class TeldatiaThread
{
    public static MonoBehaviour inst { get; private set; }

    /// <summary>
    /// Creates the runner once; later calls keep the one that exists.
    /// </summary>
    public static void Initialize()
    {
        if (inst != null)
            return;

        GameObject go = new GameObject("TeldatiaThread");
        Object.DontDestroyOnLoad(go);
        inst = go.AddComponent<Runner>();
    }

    public static Coroutine Start(IEnumerator routine)
    {
        return inst.StartCoroutine(routine);
    }

    public static void Stop(IEnumerator routine)
    {
        inst.StopCoroutine(routine);
    }

    class Runner : MonoBehaviour
    {
    }
}
