using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a fresh engine, and runs its frames.
/// </summary>
static class GameRun
{
    public static void Start()
    {
        PlayerLoop.Reset();
        PlayerLoop.LoadScene("GameMainScene");
        Until(() => ViewManager.Inst != null && ViewManager.Inst.CurrentView is LoginView);
    }

    /// <summary>
    /// Starts the game and taps the login view's button, as the player does, up to the homepage.
    /// </summary>
    public static void LogIn()
    {
        Start();
        UICamera.Notify(GameObject.Find("UI Root/LoginView/loginButton"), "OnClick", null);
        Until(() => GameObject.Find("UI Root/Homepage") != null);
    }

    /// <summary>
    /// Logs in, up to the homepage with its scene loaded.
    /// </summary>
    public static void LogInToHomeScene()
    {
        LogIn();
        Until(() => GameObject.Find("home_001") != null);
    }

    /// <summary>
    /// Logs in, up to the homepage shown with its VIP name plate set.
    /// </summary>
    public static void LogInToHomepage()
    {
        LogIn();
        Until(() => ViewManager.Inst.CurrentView is HomepageView && ((HomepageView)ViewManager.Inst.CurrentView).VipNickName.text != "");
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after the frames (600 unless given).
    /// </summary>
    public static void Until(Func<bool> condition, int frames = 600)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            if (condition())
                return;
            PlayerLoop.RunFrame();
        }
        Assert.True(condition(), "condition not reached in " + frames + " frames");
    }

    /// <summary>
    /// Starts the routine on the view manager, as the game's pages do, and runs frames until done holds.
    /// </summary>
    public static void Run(IEnumerator routine, Func<bool> done)
    {
        ViewManager.Inst.StartCoroutine(routine);
        Until(done);
    }

    /// <summary>
    /// Starts the routine on the view manager, as the game's pages do, and runs frames until it has ended.
    /// </summary>
    public static void Run(IEnumerator routine)
    {
        bool done = false;
        Run(Then(routine, () => done = true), () => done);
    }

    static IEnumerator Then(IEnumerator routine, Action end)
    {
        yield return ViewManager.Inst.StartCoroutine(routine);
        end();
    }

    /// <summary>
    /// Sends the packet to the server and runs frames until its answer comes.
    /// </summary>
    public static T Ask<T>(object packet) where T : class
    {
        T answer = null;
        View.SendPacketToServer<T>(packet, res => answer = res);
        Until(() => answer != null);
        return answer;
    }

    /// <summary>
    /// The amount of each item the bag holds, by item id.
    /// </summary>
    public static Dictionary<long, int> BagAmounts()
    {
        return TeldatiaModuleManager.dataModule.bagService.items.ToDictionary(x => x.itemId, x => x.amount);
    }

    /// <summary>
    /// Asserts that the bag holds, of each item the packs name, what it held before with the packs added
    /// in turn, each total capped at the item's limit as the bag caps it.
    /// </summary>
    public static void AssertAddedToBag(Dictionary<long, int> before, IEnumerable<Pack> packs)
    {
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        Dictionary<long, int> expected = new Dictionary<long, int>(before);
        foreach (Pack pack in packs)
        {
            int amount;
            expected.TryGetValue(pack.itemId, out amount);
            amount += pack.amount;
            ItemData data = bag.GetItemDataById(pack.itemId);
            expected[pack.itemId] = data != null && data.limit > 0 && amount > data.limit ? data.limit : amount;
        }
        Assert.All(packs, x => Assert.Equal(expected[x.itemId], bag.FindByItemId(x.itemId).amount));
    }

    /// <summary>
    /// Runs frames until the object at the full path is there, then taps it.
    /// </summary>
    public static void Click(string path)
    {
        Until(() => GameObject.Find(path) != null);
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }
}
