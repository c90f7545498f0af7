using System;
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
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("CrossAreaConsole").AddComponent<CrossAreaConsole>();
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
}
