/*
 * Plays the arena through taps: the rivals list, a fight with the team editor's strongest team,
 * quitting a fight, free and paid rival refreshes, setting the defend team, and the class rewards
 * page. Tap, Find, Text, Frames and Data come in through the static using of PartnerTests. Fights
 * are followed through BattleManager and the arena service. ConfirmTeam is internal, so the
 * team-editor steps can be called from outside this class.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class ArenaTests
{
    const string VIEW = "ArenaView";
    const string TOP = VIEW + "/ArenaStartPage/";
    const string PAGE = VIEW + "/ArenaBattleNew/";
    const string TEAM = "TeamUpView/";

    /// <summary>
    /// Logs in and taps the homepage's arena, up to its rivals.
    /// </summary>
    static void OpenArena()
    {
        GameRun.LogIn();
        Tap("Homepage/PvpPanel");
        // The name label exists before it is filled, so the wait also needs it to be non-empty.
        GameRun.Until(() => Find(TOP + "rival0/PlayerName") != null && Text(TOP + "rival0/PlayerName") != "");
    }

    /// <summary>
    /// The team editor's strongest team, confirmed, then its button.
    /// </summary>
    internal static void ConfirmTeam(string button)
    {
        GameRun.Until(() => Find(TEAM + "editTeamUI/autoEditButton") != null);
        Frames(2);
        Tap(TEAM + "editTeamUI/autoEditButton");
        // Confirm is tapped only after auto-edit has enabled the button and put a partner in the
        // first slot.
        GameRun.Until(() => Find(TEAM + "editTeamUI/confirmEditButton").GetComponent<UIButton>().isEnabled
            && Find(TEAM + "editTeamUI/teamMember_1").GetComponent<SingleTeamMember>().PARTNER_ID > 0);
        Tap(TEAM + "editTeamUI/confirmEditButton");
        // With null nothing further is tapped, as when the defend team is set.
        if (button != null)
        {
            GameRun.Until(() => Find(button) != null);
            Tap(button);
        }
    }

    /// <summary>
    /// The first rival's fight, with the strongest team, up to the fight running.
    /// </summary>
    static void StartFight()
    {
        Tap(TOP + "rival0/Fight");
        ConfirmTeam(TEAM + "battleSetObject/battleStartButton");
        // Returns once the battle runs, not when it ends.
        GameRun.Until(() => BattleManager.Instance != null && BattleManager.stageManager.IsBattleRunning);
    }

    [Fact]
    public void ARivalBeatenGivesPointsAWinAndAHigherClass()
    {
        OpenArena();
        Assert.Equal("1200", Text(TOP + "pointLabel"));
        Assert.Equal("銀牌", Text(TOP + "className"));
        Assert.Equal("0", Text(TOP + "winCountLabel"));
        Assert.Equal("打不痛", Text(TOP + "rival0/PlayerName"));
        long money = Data.bagService.itemMoney.amount;

        StartFight();
        Assert.Equal("打不痛", Text(PAGE + "DefenderName"));
        // The first rival's defenders, with empty slots left out.
        Assert.Equal(new long[] { 2101000001, 2102000003 }, ((ArenaBattleActorManager)BattleManager.actorManager).Defenders.Where(x => x != null).Select(x => x.partner.id).ToArray());
        // The longer limit of 6000 lets the fight run to its end, when the result's click collider
        // appears.
        GameRun.Until(() => Find(PAGE + "ClickCollider") != null, 6000);

        Assert.True(Data.arenaService.IsPlayerWin);
        Assert.NotNull(Find(PAGE + "BattleEndController/victory"));
        // The win adds 100 points, 1200 to 1300, and the win count goes from 0 to 1.
        Assert.Equal("1200 → 1300 (+100)", Text(PAGE + "PTDivide"));
        Assert.Equal("1", Text(PAGE + "WinCount"));
        // The reward of the player's ranking.
        Assert.Equal(money + 1000, Data.bagService.itemMoney.amount);

        Tap(PAGE + "ClickCollider");
        // The start page's labels are read only after the result page is gone, since they are
        // updated after the tap.
        GameRun.Until(() => Find(VIEW + "/ArenaBattleNew") == null);
        GameRun.Until(() => Text(TOP + "pointLabel") == "1300" && Text(TOP + "winCountLabel") == "1");
        // At 1300 points the class label changes from the silver class shown at 1200.
        Assert.Equal("金牌", Text(TOP + "className"));
    }

    [Fact]
    public void LeavingAFightLosesItsPointsAndItsSpeedUp()
    {
        OpenArena();

        StartFight();
        // Frames(90) lets the fight get going before the speed button is tapped.
        Frames(90);
        // Without the VIP's third speed, the speed button goes to twice and back.
        Tap(PAGE + "SpeedTop");
        Assert.Equal(2f, Time.timeScale);
        Assert.NotNull(Find(PAGE + "speed1"));
        Tap(PAGE + "PauseBtn");
        Assert.Equal(0f, Time.timeScale);
        // OnClickQuitGame is called on the result component directly. Quitting counts as a loss of
        // 100 points, 1200 to 1100, and brings the time scale back to 1 from the pause's 0.
        Find(VIEW + "/ArenaBattleNew").GetComponent<ArenaBattleResult>().OnClickQuitGame();
        GameRun.Until(() => Find(PAGE + "ClickCollider") != null);

        Assert.False(Data.arenaService.IsPlayerWin);
        Assert.NotNull(Find(PAGE + "BattleEndController/lose"));
        Assert.Equal("1200 → 1100 (-100)", Text(PAGE + "PTDivide"));
        Assert.Equal("0", Text(PAGE + "WinCount"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheRivalsRefreshFreeOnceTheirTimeHasComeAndForDiamondsBefore()
    {
        OpenArena();
        long diamonds = Data.bagService.itemEcoin.amount;

        Tap(TOP + "refreshButton");
        // The first refresh costs no diamonds and brings a new fourth rival.
        GameRun.Until(() => Text(TOP + "rival3/PlayerName") == "賣哥安勒帕");
        Assert.Equal(diamonds, Data.bagService.itemEcoin.amount);
        Frames(1);
        // The timer restarts at ten minutes after a free refresh. The pattern allows up to ten
        // seconds to have passed by the time the label is read.
        Assert.Matches("^(10:00|09:5[0-9])$", Text(TOP + "refreshTimeLabel"));

        Tap(TOP + "refreshButton");
        GameRun.Until(() => Data.bagService.itemEcoin.amount != diamonds);
        // While the timer is still running, a refresh costs 20 diamonds.
        Assert.Equal(diamonds - 20, Data.bagService.itemEcoin.amount);
    }

    [Fact]
    public void APaidRefreshShortOfDiamondsOpensTheDiamondStoreAndTheBackButtonLeavesForTheHomepage()
    {
        OpenArena();
        Tap(TOP + "refreshButton");
        GameRun.Until(() => Text(TOP + "rival3/PlayerName") == "賣哥安勒帕");
        // Adds 19 minus the amount held (negative when more are held), leaving 19 diamonds, one
        // short of a paid refresh.
        Data.bagService.AddItem(Data.bagService.itemEcoin.itemId, 19 - Data.bagService.itemEcoin.amount);
        bool sent = false;
        // Flags any refresh answer, so the test can show that no refresh was sent.
        TeldatiaModuleManager.networkModule.AddPacketHandler<Packet.ArenaRefreshMatchListPacketRes>(res => sent = true);

        Tap(TOP + "refreshButton");
        GameRun.Until(() => UnityEngine.Object.FindObjectOfType<BuyDiamondWindow>() != null);
        Frames(30);
        // After Frames(30), no refresh answer has come, and the diamonds are untouched.
        Assert.False(sent);
        Assert.Equal(19, Data.bagService.itemEcoin.amount);

        Tap(VIEW + "/backButton");
        GameRun.Until(() => Find("Homepage") != null);
    }

    [Fact]
    public void TheDefendTeamIsSetThroughTheArena()
    {
        OpenArena();

        Tap(TOP + "defendTeamButton");
        ConfirmTeam(null);
        // Confirming the team returns to the start page with its rivals.
        GameRun.Until(() => Find(TOP + "rival0/PlayerName") != null && Text(TOP + "rival0/PlayerName") != "");

        long[] team = Data.arenaService.GetDefendTeamSelf();
        // The auto-edited team fills three slots. The service's defend team lists the same partner
        // ids in the same order.
        Assert.Equal(3, team.Count(x => x > 0));
        Assert.Equal(team, Data.arenaService.GetDefendTeam().Select(x => x.id).ToArray());
        GameRun.Until(() => Find(VIEW + "/FloatingMessage(Clone)/floatingMessageText") != null);
        Assert.Equal("防守隊伍設定完成", Text(VIEW + "/FloatingMessage(Clone)/floatingMessageText"));
    }

    [Fact]
    public void AnEmptyDefendTeamIsNotSetAndSaysSo()
    {
        OpenArena();
        Tap(TOP + "defendTeamButton");
        GameRun.Until(() => Find(TEAM + "editTeamUI/confirmEditButton") != null);
        Frames(2);
        // Confirming without auto-edit sends an empty team, which is refused with a message and
        // leaves no partner set.
        Tap(TEAM + "editTeamUI/confirmEditButton");
        GameRun.Until(() => Find(TEAM + "MessageWindow(Clone)/message") != null);
        Assert.Equal("防守隊伍至少需要一名夥伴", Text(TEAM + "MessageWindow(Clone)/message"));
        Assert.Equal(0, Data.arenaService.GetDefendTeamSelf().Count(x => x > 0));
    }

    [Fact]
    public void TheClassesPageShowsTheRewardsOfThePlayersClassAndEachClasssLeastPoints()
    {
        OpenArena();
        string page = TOP + "classBonusPage/";

        Tap(TOP + "classBonusButton");
        GameRun.Until(() => Find(page + "bonus0") != null);

        // 1200 points: the silver class (2), whose one reward shows.
        Assert.NotNull(Find(page + "nowRank2"));
        Assert.Null(Find(page + "bonus1"));
        Assert.Equal("800 PT", Text(page + "pt2"));
        // The third class shows two rewards, bonus0 and bonus1, and no third.
        Tap(page + "ClassThree");
        Assert.NotNull(Find(page + "bonus1"));
        Assert.Null(Find(page + "bonus2"));
    }
}
