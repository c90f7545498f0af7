using System;
using System.Collections;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class AngelEyeTests
{
    const long COUNTRY = 1100000001;
    const long PARTNER = 2101000001;

    static IAngelEyeService AngelEye
    {
        get { return TeldatiaModuleManager.dataModule.angelEyeService; }
    }

    /// <summary>
    /// Runs the service's request to its answer, as the angel eye's page does.
    /// </summary>
    static void Run(IEnumerator routine)
    {
        ViewManager.Inst.StartCoroutine(routine);
        GameRun.Until(() => AngelEye.GetResponse());
    }

    /// <summary>
    /// Logs in, opens the angel eye on the mission map and sends its eye to the first country.
    /// </summary>
    static void OpenAngelEye()
    {
        GameRun.LogIn();
        GameRun.Until(() => GameObject.Find("home_001") != null);
        TeldatiaModuleManager.guiModule.ChangeViewToAngelEye();
        GameRun.Until(() => AngelEye.IsOpeningAngelEye && MissionCountryView.Inst.AngelEyeMap.gameObject.activeSelf);
        Run(AngelEye.SelectCountry(COUNTRY));
    }

    /// <summary>
    /// A partner cleanses the grid, ended at once for diamonds, and the grid shows what it hid.
    /// </summary>
    static AngelEyeGrid Cleanse(int index)
    {
        Run(AngelEye.StartCleansing(index, PARTNER));
        Run(AngelEye.CleansingSpeedUp(index, 1, 10, () => { }));
        Run(AngelEye.CleansingFinish(index, () => { }));
        return AngelEye.GetAngelEyeGrid(index);
    }

    [Fact]
    public void AGridAPartnerCleansesShowsWhatItHidOnceEndedAndGivesItsReward()
    {
        OpenAngelEye();
        Assert.Equal(COUNTRY, AngelEye.GetSelectCountry());
        Assert.Equal(new[] { "艾爾國" }, AngelEye.GetOpenCountryrList().Select(x => x.name).ToArray());
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        long diamonds = bag.itemEcoin.amount;

        Run(AngelEye.StartCleansing(0, PARTNER));
        Assert.True(AngelEye.GetCleansingPartnerStatus(PARTNER));
        // Half a minute to go, fifteen seconds off leaves it cleansing.
        Run(AngelEye.CleansingSpeedUp(0, 0, 0, () => { }));
        Assert.Equal(0, AngelEye.FinishGridCount());
        Run(AngelEye.CleansingSpeedUp(0, 1, 10, () => { }));
        Assert.Equal(1, AngelEye.FinishGridCount());
        Assert.Equal(diamonds - 10, bag.itemEcoin.amount);

        Run(AngelEye.CleansingFinish(0, () => { }));
        Assert.False(AngelEye.GetCleansingPartnerStatus(PARTNER));
        Assert.Equal(0, AngelEye.FinishGridCount());
        Assert.InRange(AngelEye.GetAngelEyeGrid(0).type, 3, 8);

        Package reward = null;
        Run(AngelEye.GetCleansingReward(0, x => reward = x));
        Assert.All(reward.acquisition.packs, x => Assert.True(bag.FindByItemId(x.itemId).amount >= x.amount));
    }

    [Fact]
    public void ABossAGridFoundIsFoughtAndItsKillRewarded()
    {
        OpenAngelEye();
        int index = Enumerable.Range(0, 60).First(i => Cleanse(i).type == 5);
        MissionData mission = TeldatiaModuleManager.dataModule.missionService.GetMissionData(AngelEye.GetAngelEyeGrid(index).id);

        long hp = 0;
        Run(AngelEye.GetBossHP(index, x => hp = x));
        Assert.InRange(hp, 1, mission.battle.bossInfo.hp);

        Run(AngelEye.StartBossBattle(-1, new System.Collections.Generic.List<long> { PARTNER }));
        GameRun.Until(() => GameObject.Find("UI Root/AngelEyeBossBattleViewTop") != null);
        Assert.Equal(mission, TeldatiaModuleManager.dataModule.battleService.mMissionData);

        AngelEyeBossBattleResultPacketRes result = null;
        Run(AngelEye.BossBattleFinish(0, x => result = x));
        Assert.Equal(3, result.rank);
        Assert.Equal(3, result.rewards.acquisition.packs.Count);
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        Assert.All(result.rewards.acquisition.packs, x => Assert.True(bag.FindByItemId(x.itemId).amount >= x.amount));
    }

    [Fact]
    public void ABossLeftAliveGivesNothing()
    {
        OpenAngelEye();
        int index = Enumerable.Range(0, 60).First(i => Cleanse(i).type == 5);
        Run(AngelEye.GetBossHP(index, x => { }));
        Run(AngelEye.StartBossBattle(-1, new System.Collections.Generic.List<long> { PARTNER }));

        AngelEyeBossBattleResultPacketRes result = null;
        Run(AngelEye.BossBattleFinish(AngelEye.GetBossHP(), x => result = x));

        Assert.Equal(0, result.rank);
        Assert.Empty(result.rewards.acquisition.packs);
    }
}
