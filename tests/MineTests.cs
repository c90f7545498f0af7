/*
 * Drives the treasure-pit screens of the angel eye through the running game, tapping UI paths and
 * reading labels, then checks them against the mine, bag and player services. OpenMines logs in
 * and opens the map, FindPit cleanses grids until one holds a pit, and OpenPage opens a menu page
 * and waits until its label is filled. The guard tests need a pit of the player's own, so FindPit
 * runs after OpenMines. The explore tests instead page through the pits offered for robbing until
 * one with, or without, guarders is shown. Tap, Find, Text and Frames come from PartnerTests
 * through the static using.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class MineTests
{
    /// <summary>
    /// UI paths under the mine system; GUARD and EXPLORE are its two pages, and the joined strings
    /// must match the scene hierarchy exactly.
    /// </summary>
    const string MINES = "MissionCountryView/angelEyeMap/mineSystem/";
    const string GUARD = MINES + "mineGuardPane/";
    const string EXPLORE = MINES + "mineExplorePane/";

    /// <summary>
    /// Logs in and opens the angel eye, whose map holds the treasure pits' pages.
    /// </summary>
    static void OpenMines()
    {
        GameRun.LogInToHomeScene();
        TeldatiaModuleManager.guiModule.ChangeViewToAngelEye();
        // Waits for both the service's opening flag and the guard button, so the first tap finds
        // the menu in place.
        GameRun.Until(() => Data.angelEyeService.IsOpeningAngelEye && Find(MINES + "menu/guardButton") != null);
    }

    /// <summary>
    /// The angel eye cleanses grids, each ended at once, until one hides a treasure pit.
    /// </summary>
    static void FindPit()
    {
        IAngelEyeService angelEye = Data.angelEyeService;
        // The country is selected first; the grid calls below act on its map.
        GameRun.Run(angelEye.SelectCountry(1100000001), angelEye.GetResponse);
        // The test reads grid i - 1, the one cleansed in the previous pass, so the first pass
        // looks at index -1. A null grid, or one whose type is outside 6 to 7, keeps the loop
        // going; if grid 3 has type 6, the loop stops with i = 4.
        for (int i = 0; angelEye.GetAngelEyeGrid(i - 1) == null || angelEye.GetAngelEyeGrid(i - 1).type < 6 || angelEye.GetAngelEyeGrid(i - 1).type > 7; i++)
        {
            // Each grid is started, sped up and finished, and every call runs to its response
            // before the next one and before the loop test.
            GameRun.Run(angelEye.StartCleansing(i, 2101000001), angelEye.GetResponse);
            GameRun.Run(angelEye.CleansingSpeedUp(i, 1, 0, () => { }), angelEye.GetResponse);
            GameRun.Run(angelEye.CleansingFinish(i, () => { }), angelEye.GetResponse);
        }
    }

    static void OpenPage(string button, string label)
    {
        Tap(MINES + "menu/" + button);
        // An empty label means the page has not been filled yet, so the wait needs text as well as
        // the object.
        GameRun.Until(() => Find(label) != null && Text(label) != "");
    }

    [Fact]
    public void APitTheAngelEyeFindsIsGuardedMinedAndGivesItsRewardAtItsEnd()
    {
        OpenMines();
        OpenPage("guardButton", GUARD + "mineName");
        // Before any pit is found, the guard page shows its no-pit name.
        Assert.Equal("尚未發現寶藏坑", Text(GUARD + "mineName"));

        FindPit();
        // Leaving and reopening the page is what makes it show the pit found meanwhile.
        Tap(GUARD + "backButton");
        OpenPage("guardButton", GUARD + "mineName");
        GameRun.Until(() => Text(GUARD + "mineName") != "尚未發現寶藏坑");
        // Single also asserts that the player owns exactly one pit.
        Mine mine = Data.mineService.GetMineListData().Single();
        Assert.Equal("「" + Data.playerService.Nickname + "」的寶藏坑" + mine.id, Text(GUARD + "mineName"));
        Assert.Null(Find(GUARD + "guarder0"));

        // Opens the guard team picker; its first candidate must be the player's first partner.
        Tap(GUARD + "guardLeftButton");
        GameRun.Until(() => Find(MINES + "mineGuardTeamPane/candidate0/partnerNameText") != null && Text(MINES + "mineGuardTeamPane/candidate0/partnerNameText") != "");
        Assert.Equal(Data.partnerService.partners[0].detail.name, Text(MINES + "mineGuardTeamPane/candidate0/partnerNameText"));
        Tap(MINES + "mineGuardTeamPane/candidate0");
        GameRun.Until(() => Find(GUARD + "guarder0") != null);
        Assert.Equal(Data.partnerService.partners[0].detail.name, Text(GUARD + "guarder0/partnerNameText"));

        Tap(GUARD + "miningButton");
        GameRun.Until(() => Text(GUARD + "mineState") != "");
        // State 1 once mining starts, against 0 for the unguarded pit in the next test.
        Assert.Equal(1, Data.mineService.GetMine(mine.id).state);

        // Mined for two minutes: asked before, the reward is refused.
        long money = Data.bagService.itemMoney.amount;
        long diamonds = Data.bagService.itemEcoin.amount;
        Tap(GUARD + "rewardButton");
        Frames(30);
        Assert.NotNull(Data.mineService.GetMine(mine.id));
        ITimeModule time = TeldatiaModuleManager.timeModule;
        // Moves the server clock three minutes ahead, past the two minutes, so the second tap is
        // granted and the page returns to its no-pit name.
        time.SetServerTime(time.ConvertToServerTime(time.Now.AddMinutes(3)));
        Tap(GUARD + "rewardButton");
        GameRun.Until(() => Text(GUARD + "mineName") == "尚未發現寶藏坑");
        // A type 0 pit pays 10000 money and a type 1 pit 100 ecoin; the other currency is
        // unchanged.
        Assert.Equal(mine.type == 0 ? money + 10000 : money, Data.bagService.itemMoney.amount);
        Assert.Equal(mine.type == 1 ? diamonds + 100 : diamonds, Data.bagService.itemEcoin.amount);
    }

    [Fact]
    public void APitWithNoGuarderIsNotMined()
    {
        OpenMines();
        FindPit();
        OpenPage("guardButton", GUARD + "mineName");
        // The found pit must be in the mine list before mining is tried.
        GameRun.Until(() => Data.mineService.GetMineListData().Count == 1);

        Tap(GUARD + "miningButton");
        // Thirty frames give a request time to land; the state stays 0 and the state label empty.
        Frames(30);

        Assert.Equal(0, Data.mineService.GetMineListData().Single().state);
        Assert.Equal("", Text(GUARD + "mineState"));
    }

    [Fact]
    public void AnExploredPitIsRobbedOfItsShareAndTheDiaryTellsIt()
    {
        OpenMines();
        OpenPage("exploreButton", EXPLORE + "mineName");
        long money = Data.bagService.itemMoney.amount;
        long tickets = Data.bagService.FindByItemId(Constants.ItemId.EXPAND_TICKET).amount;

        // Explored, for money each time, until a guarded pit is found.
        int explored = 0;
        // Explores while the shown pit has no guarders; each explore costs 1000 money.
        while (Data.mineService.GetRobMine().guarders.Count == 0)
        {
            Mine before = Data.mineService.GetRobMine();
            Tap(EXPLORE + "exploreButton");
            // Compares Mine objects by reference, so each tap's answer is awaited once.
            GameRun.Until(() => Data.mineService.GetRobMine() != before);
            explored++;
        }
        // For example, three explores take 3000 money.
        Assert.Equal(money - explored * 1000, Data.bagService.itemMoney.amount);
        Mine mine = Data.mineService.GetRobMine();
        GameRun.Until(() => Text(EXPLORE + "mineName") == "「" + mine.ownerName + "」的寶藏坑" + mine.id);

        Tap(EXPLORE + "robLeftButton");
        GameRun.Until(() => Find(MINES + "mineExploreTeamPane/member0/partnerNameText") != null && Text(MINES + "mineExploreTeamPane/member0/partnerNameText") != "");
        Tap(MINES + "mineExploreTeamPane/robButton");
        // Robbing a guarded pit takes one expand ticket.
        GameRun.Until(() => Data.bagService.FindByItemId(Constants.ItemId.EXPAND_TICKET).amount == tickets - 1);

        // The battle beats every guarder.
        List<PartnerHP> enemies = mine.guarders.Select(x => new PartnerHP() { partnerId = x.partner.id, HP = 0 }).ToList();
        // Ends the battle directly, with an empty own-side list and every guarder at 0 HP, instead
        // of fighting it.
        GameRun.Run(Data.mineService.RobBattleFinish(new List<PartnerHP>(), enemies), Data.mineService.GetResponse);
        Pack share = Data.mineService.GetRobMineReward().packs.Single();
        // The share is 2000 for a type 0 pit and 20 otherwise.
        Assert.Equal(mine.type == 0 ? 2000 : 20, share.amount);

        Tap(MINES + "mineExploreTeamPane/backButton");
        Tap(MINES + "mineDiaryButton");
        GameRun.Until(() => Find("MissionCountryView/MineDiaryWindow(Clone)/diary0") != null);
        Assert.Equal("您在「" + mine.ownerName + "」的寶藏坑中，搶奪了「" + Data.bagService.GetItemDataById(share.itemId).name + "」" + share.amount + "。", Text("MissionCountryView/MineDiaryWindow(Clone)/diary0"));
        // The rob writes exactly one diary entry.
        Assert.Null(Find("MissionCountryView/MineDiaryWindow(Clone)/diary1"));
    }

    [Fact]
    public void APitWithNoGuarderIsRobbedAtOnceForNoTicket()
    {
        OpenMines();
        OpenPage("exploreButton", EXPLORE + "mineName");
        // The opposite of the test above: explores until the shown pit has no guarders.
        while (Data.mineService.GetRobMine().guarders.Count > 0)
        {
            Mine before = Data.mineService.GetRobMine();
            Tap(EXPLORE + "exploreButton");
            GameRun.Until(() => Data.mineService.GetRobMine() != before);
        }
        // The bag before the free rob, which AssertAddedToBag compares against.
        Dictionary<long, int> held = GameRun.BagAmounts();

        Tap(EXPLORE + "freeRobButton");
        GameRun.Until(() => Data.mineService.GetRobMineReward() != null);

        Pack share = Data.mineService.GetRobMineReward().packs.Single();
        // No ticket is taken: the tickets change only by a share of them.
        GameRun.AssertAddedToBag(held, new[] { share, new Pack() { itemId = Constants.ItemId.EXPAND_TICKET, amount = 0 } });
    }
}
