/*
 * Plays the angel eye map from the home scene. A country is picked, grids are cleansed by one
 * partner, and each cleansing is sped up and finished for diamonds. What a grid hid is then
 * claimed or, for a boss, fought. Every service call is passed to GameRun.Run together with
 * GetResponse, and rewards are checked by comparing GameRun.BagAmounts before the claim with what
 * was added.
 */
using System.Collections.Generic;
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
    /// Logs in, opens the angel eye on the mission map and sends its eye to the first country.
    /// </summary>
    static void OpenAngelEye()
    {
        GameRun.LogInToHomeScene();
        TeldatiaModuleManager.guiModule.ChangeViewToAngelEye();
        GameRun.Until(() => AngelEye.IsOpeningAngelEye && MissionCountryView.Inst.AngelEyeMap.gameObject.activeSelf);
        GameRun.Run(AngelEye.SelectCountry(COUNTRY), () => AngelEye.GetResponse());
    }

    /// <summary>
    /// A partner cleanses the grid, ended at once for diamonds, and the grid shows what it hid.
    /// </summary>
    static AngelEyeGrid Cleanse(int index)
    {
        GameRun.Run(AngelEye.StartCleansing(index, PARTNER), () => AngelEye.GetResponse());
        // The speed-up with 1 and 10 ends the cleansing at once, at a cost of 10 diamonds, as the
        // first test shows.
        GameRun.Run(AngelEye.CleansingSpeedUp(index, 1, 10, () => { }), () => AngelEye.GetResponse());
        GameRun.Run(AngelEye.CleansingFinish(index, () => { }), () => AngelEye.GetResponse());
        // The grid is read after the finish, when its type tells what the cleansing found.
        return AngelEye.GetAngelEyeGrid(index);
    }

    [Fact]
    public void AGridAPartnerCleansesShowsWhatItHidOnceEndedAndGivesItsReward()
    {
        OpenAngelEye();
        Assert.Equal(COUNTRY, AngelEye.GetSelectCountry());
        // Only the first country is open.
        Assert.Equal(new[] { "艾爾國" }, AngelEye.GetOpenCountryrList().Select(x => x.name).ToArray());
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        long diamonds = bag.itemEcoin.amount;

        GameRun.Run(AngelEye.StartCleansing(0, PARTNER), () => AngelEye.GetResponse());
        // The partner counts as cleansing until the grid is finished.
        Assert.True(AngelEye.GetCleansingPartnerStatus(PARTNER));
        // Half a minute to go, fifteen seconds off leaves it cleansing.
        GameRun.Run(AngelEye.CleansingSpeedUp(0, 0, 0, () => { }), () => AngelEye.GetResponse());
        Assert.Equal(0, AngelEye.FinishGridCount());
        GameRun.Run(AngelEye.CleansingSpeedUp(0, 1, 10, () => { }), () => AngelEye.GetResponse());
        // The paid speed-up finishes the grid: one grid counts as finished, and 10 diamonds are
        // taken.
        Assert.Equal(1, AngelEye.FinishGridCount());
        Assert.Equal(diamonds - 10, bag.itemEcoin.amount);

        GameRun.Run(AngelEye.CleansingFinish(0, () => { }), () => AngelEye.GetResponse());
        Assert.False(AngelEye.GetCleansingPartnerStatus(PARTNER));
        // Finishing frees the partner and takes the grid out of the finished count. Its type then
        // lies between 3 and 8.
        Assert.Equal(0, AngelEye.FinishGridCount());
        Assert.InRange(AngelEye.GetAngelEyeGrid(0).type, 3, 8);

        Package reward = null;
        Dictionary<long, int> held = GameRun.BagAmounts();
        GameRun.Run(AngelEye.GetCleansingReward(0, x => reward = x), () => AngelEye.GetResponse());
        // The reward packs the callback hands over must have been added to the amounts held before
        // the claim.
        GameRun.AssertAddedToBag(held, reward.acquisition.packs);
    }

    [Fact]
    public void ABossAGridFoundIsFoughtAndItsKillRewarded()
    {
        OpenAngelEye();
        // Cleanses grids from 0 upward and stops at the first of type 5, the boss these tests
        // fight. First throws if none of the 60 is.
        int index = Enumerable.Range(0, 60).First(i => Cleanse(i).type == 5);
        MissionData mission = TeldatiaModuleManager.dataModule.missionService.GetMissionData(AngelEye.GetAngelEyeGrid(index).id);

        long hp = 0;
        GameRun.Run(AngelEye.GetBossHP(index, x => hp = x), () => AngelEye.GetResponse());
        // The boss's remaining HP lies between 1 and the full HP of the grid's mission.
        Assert.InRange(hp, 1, mission.battle.bossInfo.hp);

        GameRun.Run(AngelEye.StartBossBattle(-1, new System.Collections.Generic.List<long> { PARTNER }), () => AngelEye.GetResponse());
        GameRun.Until(() => GameObject.Find("UI Root/AngelEyeBossBattleViewTop") != null);
        // The battle service runs the mission that belongs to the found grid.
        Assert.Equal(mission, TeldatiaModuleManager.dataModule.battleService.mMissionData);

        AngelEyeBossBattleResultPacketRes result = null;
        Dictionary<long, int> held = GameRun.BagAmounts();
        GameRun.Run(AngelEye.BossBattleFinish(0, x => result = x), () => AngelEye.GetResponse());
        // Finishing with 0 HP left gives rank 3 and three packs. Both these packs and the
        // three-star treasure are added to the bag.
        Assert.Equal(3, result.rank);
        Assert.Equal(3, result.rewards.acquisition.packs.Count);
        GameRun.AssertAddedToBag(held, result.rewards.acquisition.packs.Concat(result.threeStartTreasure.packs));
    }

    [Fact]
    public void ABossLeftAliveGivesNothing()
    {
        OpenAngelEye();
        int index = Enumerable.Range(0, 60).First(i => Cleanse(i).type == 5);
        GameRun.Run(AngelEye.GetBossHP(index, x => { }), () => AngelEye.GetResponse());
        GameRun.Run(AngelEye.StartBossBattle(-1, new System.Collections.Generic.List<long> { PARTNER }), () => AngelEye.GetResponse());

        AngelEyeBossBattleResultPacketRes result = null;
        // Finishing with the boss's HP as the service holds it, so the boss is left alive, gives
        // rank 0 and an empty pack list.
        GameRun.Run(AngelEye.BossBattleFinish(AngelEye.GetBossHP(), x => result = x), () => AngelEye.GetResponse());

        Assert.Equal(0, result.rank);
        Assert.Empty(result.rewards.acquisition.packs);
    }
}
