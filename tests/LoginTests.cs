/*
 * Checks how logging in through the offline server fills the data services. One test repeats the
 * connection to see that the bag is replaced rather than added to. Another skips login and feeds a
 * hand-built value package packet straight to the package service.
 */
using System;
using Packet;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void TappingLoginBringsThePlayersStateIntoTheServicesThenAsksForTheHomepage()
    {
        // Logs in through the offline server; every value below comes from the player state it
        // sends.
        GameRun.LogIn();

        DataModule data = TeldatiaModuleManager.dataModule;
        Assert.Equal(1000000, data.playerService.Money);
        Assert.Equal(1000000, data.bagService.itemMoney.amount);
        Assert.Equal(49, data.partnerService.partners.Length);
        // The partner's level is expected to equal the level set on CrossAreaConsole.
        Assert.Equal(CrossAreaConsole.Instance.charLv, data.partnerService.GetMyPartnerByID(2102000005).lv);
        Assert.Equal(15973, data.playerService.playerId);
        Assert.Equal("A123456789", data.playerService.inviteCode);
        Assert.Equal(1, data.leagueService.LeagueId);
        Assert.Equal(10, data.packageSystemService.BuyMaterialCount);
        // The login view is gone once login completes.
        Assert.Null(GameObject.Find("UI Root/LoginView"));
    }

    [Fact]
    public void LoggingInAgainReplacesTheBagRatherThanAddingToIt()
    {
        GameRun.LogIn();
        bool completed = false;
        // Connects a second time after a full login and waits for the completion callback.
        TeldatiaModuleManager.dataModule.loginService.Connect(() => completed = true);
        GameRun.Until(() => completed);

        // Money stays at 1000000 rather than doubling, so the second login replaced the bag.
        Assert.Equal(1000000, TeldatiaModuleManager.dataModule.playerService.Money);
    }

    [Fact]
    public void EachValuePackageIsTakenByItsTypeWithItsEndTime()
    {
        // Starts the game without logging in, so only the packet below fills the package service.
        GameRun.Start();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        IPackageSystemService packages = TeldatiaModuleManager.dataModule.packageSystemService;
        ValuePackageInitPacket init = new ValuePackageInitPacket() { materialBuyTimes = 3 };
        // The material package ends an hour from now and the god-of-wealth package ended an hour
        // ago, in server time.
        init.packages.Add(new ValuePackage() { type = ValuePackage.ValuePackageType.Material, id = 7, finishTime = time.ConvertToServerTime(time.Now.AddHours(1)) });
        init.packages.Add(new ValuePackage() { type = ValuePackage.ValuePackageType.GodofWealth, id = 8, finishTime = time.ConvertToServerTime(time.Now.AddHours(-1)) });

        packages.OnInitializePacket(init);

        Assert.Equal(7, packages.getMaterialGoodsPackageList());
        Assert.Equal(8, packages.getSmallMoneyGodGoodsPackageList());
        // Only the package whose end time has passed counts as over.
        Assert.False(packages.getMaterialPackageIsOver());
        Assert.True(packages.getSmallMoneyGodPackageIsOver());
        // No level-update package was sent, so its countdown is 0.
        Assert.Equal(0, packages.LevelUpdatePackageReciprocalTime);
        Assert.Equal(3, packages.BuyMaterialCount);
    }
}
