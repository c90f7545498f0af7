/*
 * Tracks every object sent through DontDestroyOnLoad in a static list that is created on first
 * use. Clear destroys them all at once and resets the list to null, so the next registration
 * starts a fresh list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 需要跨場景保留的物件清單。
/// </summary>
public class Global
{
    static List<GameObject> cache;

    /// <summary>
    /// 用法取代Object.DontDestroyOnLoad。
    /// 可讓不需要dontdestroyOnLoad的物件藉由等同的Object.DontDestroyOnLoad方式掛在場景中，也可集中管理
    /// </summary>
    public static void DontDestroyOnLoad(GameObject go)
    {
        if (cache == null)
        {
            cache = new List<GameObject>();
        }
        cache.Add(go);
        GameObject.DontDestroyOnLoad(go);
    }

    public static void Clear()
    {
        if (cache == null)
            return;

        var go = cache.ToArray();
        for (int i = 0; i < go.Length; i++)
        {
            GameObject.Destroy(go[i]);
        }
        cache.Clear();
        cache = null;
    }
}
