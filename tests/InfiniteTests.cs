/*
 * Covers the endless battle mode. It opens the mode's page from the homepage and checks the weekly
 * record. It then runs a two-stage battle on a ticket through the service's packet calls, opens
 * the side pages and the rank list, claims a bingo reward and tries the closed event. Tap, Find,
 * Text, Frames and Data come from PartnerTests' static members. StartBattle is shared by the tests
 * and goes through the team editor, so a test sees the outcome of the ticket and event checks by
 * which view comes back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class InfiniteTests
{
    const string VIEW = "InfiniteView/";
    const string TEAM = "TeamUpView/";

    /// <summary>
    /// Logs in, up to the homepage's scene, and taps its endless battle, up to the week's record.
    /// </summary>
    static void OpenInfinite()
    {
        GameRun.LogInToHomeScene();
        Tap("Homepage/InfiniteBattlePanel");
        // The record label exists before its data arrives, so the wait also asks for text.
        GameRun.Until(() => Find(VIEW + "WeekRound") != null && Text(VIEW + "WeekRound") != "");
    }

    /// <summary>
    /// The battle's team editor, as the battle info page opens it: the strongest team, confirmed,
    /// then the battle's start.
    /// </summary>
    static void StartBattle()
    {
        TeldatiaModuleManager.guiModule.ChangeViewInfiniteViewToBattleAdjust();
        // The editor is usable only once the partner grid has rows, and two more frames are run
        // before the auto-edit tap.
        GameRun.Until(() => Find(TEAM + "editTeamUI/partnerListGrid") != null && Find(TEAM + "editTeamUI/partnerListGrid").transform.childCount > 0);
        Frames(2);
        Tap(TEAM + "editTeamUI/autoEditButton");
        // Confirm is tapped only after auto-edit has filled the first slot and the button is
        // enabled.
        GameRun.Until(() => Find(TEAM + "editTeamUI/confirmEditButton").GetComponent<UIButton>().isEnabled
            && Find(TEAM + "editTeamUI/teamMember_1").GetComponent<SingleTeamMember>().PARTNER_ID > 0);
        Tap(TEAM + "editTeamUI/confirmEditButton");
        GameRun.Until(() => Find(TEAM + "battleSetObject/battleStartButton") != null);
        Tap(TEAM + "battleSetObject/battleStartButton");
    }

    [Fact]
    public void TheEndlessBattleShowsTheWeeksRecordAndABattleClimbsItsStagesForATicket()
    {
        OpenInfinite();
        Assert.Equal("10", Text(VIEW + "WeekRound"));
        Assert.Equal("5", Text(VIEW + "WeekRank"));
        Assert.Equal("70:30", Text(VIEW + "WeekSpendTime"));
        GameRun.Until(() => Text(VIEW + "MonsterNameUI/monsterName") == "無限魔王");
        // The last stage's recommended partner.
        Assert.Equal("艾蜜莉", Text(VIEW + "charName0/name"));
        // Only one recommended partner is shown, so there is no second slot.
        Assert.Null(Find(VIEW + "charPos1"));
        Assert.Equal(1, Data.bagService.itemInfiniteTicket.amount);

        StartBattle();
        GameRun.Until(() => Find("InfiniteBattleViewTop") != null);
        // Starting the battle spends the single ticket.
        Assert.Equal(0, Data.bagService.itemInfiniteTicket.amount);
        Assert.Equal("無限第一關", Data.infiniteService.infiniteStageData.stageName);

        bool cleared = false;
        // With 12.8 seconds left and 60 points sent, the next round's rank point comes to 60 + 12
        // = 72, because the fraction is dropped.
        Data.infiniteService.battleRemainingTime = 12.8f;
        Data.infiniteService.SendBattleMidwayEndPacket(60, x => cleared = x);
        // The callback reports whether the stage was cleared, and the wait holds until it was.
        GameRun.Until(() => cleared);
        Data.infiniteService.SendBattleMidwayStartPacket();
        // Starting midway moves the battle to round 2 and loads the second stage's data.
        GameRun.Until(() => Data.infiniteService.currentMaxRound == 2);
        Assert.Equal("無限第二關", Data.infiniteService.infiniteStageData.stageName);
        // The round's points with the whole seconds left.
        Assert.Equal(72, Data.infiniteService.battleRankPoint);

        bool ended = false;
        // The bag is recorded before the end packet, so the reward can be checked as an addition.
        Dictionary<long, int> held = GameRun.BagAmounts();
        Data.infiniteService.SendBattleEndPacket(() => ended = true);
        GameRun.Until(() => ended);
        Packet.InfiniteBattleResultPacketRes result = Data.infiniteService.infiniteBattleResultPacketRes;
        Assert.Equal(72, result.rankPoint);
        // The reward must be one of the cards shown, with the matching ratio.
        Assert.Contains(result.cards, x => x.item.itemId == result.reward.itemId && x.ratio == result.ratio);
        GameRun.AssertAddedToBag(held, new[] { result.reward });
        // Tickets the reward gave are dropped, so that none is left.
        Data.bagService.AddItem(Constants.ItemId.INFINITE_TICKET, -Data.bagService.itemInfiniteTicket.amount);

        // No ticket left: the battle is not sent, and the endless battle's page comes back.
        StartBattle();
        // With no ticket, StartBattle ends back on the endless battle page and the count stays at
        // 0.
        GameRun.Until(() => Find(VIEW + "WeekRound") != null);
        Assert.Equal(0, Data.bagService.itemInfiniteTicket.amount);
    }

    [Fact]
    public void TheBattleRecordAndPurificationPagesOpenOverTheViewWhoseButtonsStillWork()
    {
        OpenInfinite();
        // Each pair gives a button and the page that it opens over the view; the view's buttons
        // keep working after each page opens.
        string[,] pages = { { "FightButton", "BattleInfo" }, { "SelfRecordButton", "MyRecordSystem" }, { "ClearButton", "ClearSystemNew" } };
        for (int i = 0; i < pages.GetLength(0); i++)
        {
            Frames(40);
            Tap(VIEW + pages[i, 0]);
            GameRun.Until(() => Find(VIEW + pages[i, 1]) != null);
        }
        // No loading animation is left after the three pages have opened.
        Assert.Null(Find("LoadingAnimation"));

        Frames(40);
        Tap(VIEW + "HomeButton");
        GameRun.Until(() => Find("Homepage") != null);
    }

    [Fact]
    public void TheHonourRollListsTheWeeksRankedPlayers()
    {
        OpenInfinite();
        Frames(20);

        Tap(VIEW + "RankButton");
        // Row 9 is the last of ten rows, so waiting for it means the whole list is filled.
        GameRun.Until(() => Find(VIEW + "InfiniteRankdView/rank9/PlayerName") != null);

        Assert.Equal("測試排行人員1號", Text(VIEW + "InfiniteRankdView/rank0/PlayerName"));
        // Rows are numbered from 0 and ranks from 1, so row 9 shows rank 10.
        Assert.Equal("10", Text(VIEW + "InfiniteRankdView/rank9/Rank"));
        Tap(VIEW + "InfiniteRankdView/closeButton");
        GameRun.Until(() => Find(VIEW + "InfiniteRankdView") == null);
    }

    [Fact]
    public void APurifiedBingoCardGivesItsRewardToTheBag()
    {
        OpenInfinite();
        Assert.Equal(0, Data.infiniteService.GetBingoData(0).id);

        int errorCode = -1;
        Dictionary<long, int> held = GameRun.BagAmounts();
        // The code starts at -1 so that the wait cannot pass before the callback runs; 0 means the
        // claim succeeded.
        Data.infiniteService.GetBingoReward(0, 1, (code, cells) => errorCode = code);
        GameRun.Until(() => errorCode == 0);

        GameRun.AssertAddedToBag(held, Data.infiniteService.newPurifyReward.packs);
        // Claiming the reward links one line on card 0.
        Assert.Equal(1, Data.infiniteService.GetBingoData(0).linkCount);
    }

    [Fact]
    public void OnceTheEventIsOverItsPageSaysItIsSettlingAndNoBattleStarts()
    {
        GameRun.LogInToHomeScene();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        // The clock is moved far past the event's end, so the page shows that it is settling.
        time.SetServerTime(time.ConvertToServerTime(new DateTime(2100, 1, 1)));

        Tap("Homepage/InfiniteBattlePanel");
        GameRun.Until(() => Find(VIEW + "CloseTime") != null && Text(VIEW + "CloseTime") == "結算中...");
        // No boss is made while the event is closed.
        Assert.Equal("", Text(VIEW + "MonsterNameUI/monsterName"));

        StartBattle();
        GameRun.Until(() => Find(VIEW + "CloseTime") != null);
        // The battle is refused while the event is closed, so the ticket is not spent.
        Assert.Equal(1, Data.bagService.itemInfiniteTicket.amount);
    }
}
