/*
 * Keeps every game module as a component on one root object and looks modules up by type on
 * demand. Initialize creates the root, AddModule attaches a module and records it, and each
 * accessor property searches the list. Initialize must run before AddModule, because AddModule
 * adds components to root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's modules on one object and gives access to them by kind.
/// </summary>
public static class TeldatiaModuleManager
{
    static GameObject root;
    static List<TeldatiaModule> modules = new List<TeldatiaModule>();

    /// <summary>
    /// Starts an empty set of modules on a new object kept across scenes.
    /// </summary>
    public static void Initialize()
    {
        root = new GameObject("TeldatiaModuleManager");
        Global.DontDestroyOnLoad(root);
        modules = new List<TeldatiaModule>();
    }

    public static TeldatiaModule AddModule(Type type)
    {
        // type must derive from TeldatiaModule. Otherwise the cast fails after the component has
        // already been added to root.
        TeldatiaModule module = (TeldatiaModule)root.AddComponent(type);
        modules.Add(module);
        return module;
    }

    public static T FindModule<T>() where T : class
    {
        // Searches in the order modules were added, and the first module assignable to T wins. If
        // two modules share an interface, the earlier one is returned. If none matches, the result
        // is null.
        foreach (TeldatiaModule module in modules)
        {
            if (module is T)
                return module as T;
        }
        return null;
    }

    /// <summary>
    /// Each accessor runs the search again on every read. It returns null if that module was never
    /// added.
    /// </summary>
    public static DataModule dataModule { get { return FindModule<DataModule>(); } }

    public static ITimeModule timeModule { get { return FindModule<ITimeModule>(); } }

    public static IGUIModule guiModule { get { return FindModule<IGUIModule>(); } }

    public static IAssetModule assetModule { get { return FindModule<IAssetModule>(); } }

    public static IAudioModule audioMoule { get { return FindModule<IAudioModule>(); } }

    public static IPlayerPrefsModule playerPrefsModule { get { return FindModule<IPlayerPrefsModule>(); } }

    public static INetworkModule networkModule { get { return FindModule<INetworkModule>(); } }

    public static FingerGesturesModule fingerGesturesModule { get { return FindModule<FingerGesturesModule>(); } }

    public static ChatroomModule chatroomModule { get { return FindModule<ChatroomModule>(); } }

    public static ICounterModule counterModule { get { return FindModule<ICounterModule>(); } }

    public static IIapSdkModule iapSdkModule { get { return FindModule<IIapSdkModule>(); } }

    public static ITeldatiaEventModule eventModule { get { return FindModule<ITeldatiaEventModule>(); } }

    public static IApRecoverModule apRecoverModule { get { return FindModule<IApRecoverModule>(); } }
}
