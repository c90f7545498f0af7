/*
 * Starts the game once and checks that every module is up, the data load has finished and its
 * loading pane is gone, and the login view is current.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartInitializesEveryModuleAndOpensTheLoginView()
    {
        GameRun.Start();

        Assert.True(TeldatiaModuleManager.dataModule.IsDone);
        Assert.NotNull(TeldatiaModuleManager.timeModule);
        Assert.NotNull(TeldatiaModuleManager.networkModule);
        Assert.NotNull(TeldatiaModuleManager.guiModule.UI_ROOT);
        Assert.NotNull(TeldatiaModuleManager.FindModule<NotificationModule>());
        Assert.NotNull(TeldatiaModuleManager.chatroomModule.globalChatMessage);
        Assert.NotNull(TeldatiaModuleManager.dataModule.vipService);
        Assert.NotNull(TutorialManager.Inst);
        Assert.Null(GameObject.Find("DataLoadingPane"));
        Assert.Equal("LoginView", ViewManager.Inst.CurrentView.name);
    }
}
