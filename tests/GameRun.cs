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
    /// Runs frames until the condition holds; fails after 600 frames.
    /// </summary>
    public static void Until(Func<bool> condition)
    {
        for (int frame = 0; frame < 600; frame++)
        {
            if (condition())
                return;
            PlayerLoop.RunFrame();
        }
        Assert.True(condition(), "condition not reached in 600 frames");
    }
}
