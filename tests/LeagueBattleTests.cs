/*
 * Drives the league battle view through an offline server by sending clicks to UI objects and
 * polling the battle state machine until it reaches the state each step expects. Control is looked
 * up again on every access, and UntilState tolerates its absence, so polling can begin before the
 * view exists. Every test starts with OpenBattle. Joining and then calling Wait(66) moves the
 * battle from pairing into the fight. Another Wait(181) ends the fight, and the tests then read
 * the outcome from the UI, from the controller's model or from packets they ask for directly.
 */
using System.Linq;
using Assets.Scripts.LeagueBattle;
using Assets.Scripts.LeagueBattle.Controller;
using Assets.Scripts.LeagueBattle.Controller.FSM;
using Assets.Scripts.LeagueBattle.Model;
using Packet;
using Script.LeagueBattle.Model;
using UnityEngine;
using Xunit;

public class LeagueBattleTests
{
    /// <summary>
    /// Root of the battle view's hierarchy; every UI path in these tests is built on it.
    /// </summary>
    const string Battle = "UI Root/LeagueBattleView/LeagueBattle";

    /// <summary>
    /// FindObjectOfType runs on each access, so this is null until a LeagueBattleControl is in the
    /// scene.
    /// </summary>
    static LeagueBattleControl Control { get { return Object.FindObjectOfType<LeagueBattleControl>(); } }

    /// <summary>
    /// Delivers OnClick straight to the object at the path without going through input;
    /// GameObject.Find returns null for inactive or absent objects, so callers wait for the path to
    /// exist first.
    /// </summary>
    static void Click(string path)
    {
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// The null checks let the poll start before the controller or its fsm has been created.
    /// </summary>
    static void UntilState(StateID state)
    {
        GameRun.Until(() => Control != null && Control.fsm != null && Control.fsm.CurrentStateID == state);
    }

    /// <summary>
    /// The offline server's clock and the game's move on by that many seconds.
    /// </summary>
    static void Wait(int seconds)
    {
        // Shifts local now by the seconds, converts it to server time and sets it, so timers
        // driven by server time see that much time pass at once.
        ITimeModule time = TeldatiaModuleManager.timeModule;
        time.SetServerTime(time.ConvertToServerTime(time.Now.AddSeconds(seconds)));
    }

    /// <summary>
    /// Logs in and opens the battle view, then waits for the join screen state that the other steps
    /// begin from.
    /// </summary>
    static void OpenBattle()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToLeagueBattleSystem();
        UntilState(StateID.ReadyWaitJoinState);
    }

    [Fact]
    public void TheLeagueJoinsFightsForGridsAndSeesTheRankingAtTheEnd()
    {
        OpenBattle();
        Click(Battle + "/2D/FightReadyUI/buttonOk");
        UntilState(StateID.ReadyPairingState);
        // The tests depend on 66 seconds after joining being enough to end pairing and start the
        // fight.
        Wait(66);
        UntilState(StateID.FightNormalState);
        // The enemy name fills in after the state change, so it is polled rather than asserted at
        // once.
        GameRun.Until(() => Text(Battle + "/2D/FightUI/labelEnemyName") == "敵方聯盟");
        Assert.Equal("10/10", Text(Battle + "/2D/FightUI/labelActionAcount"));
        Assert.Equal(GridItemModel.State.Enemy, Control.GetModel().GetGridItemModel(4).gridState);

        // Grid 3 is unoccupied, so tapping it leads to the no-body state, where it can be
        // occupied.
        Click(Battle + "/gridMapView/GridItem3/buttonGrid");
        UntilState(StateID.FightNoBodyState);
        Assert.Equal("無人佔領的平原", Text(Battle + "/2D/FightEnemyReadyUI/labelMessage"));
        Click(Battle + "/2D/FightEnemyReadyUI/buttonOccupied");
        GameRun.Until(() => Control.GetModel().GetGridItemModel(3).gridState == GridItemModel.State.Self);
        UntilState(StateID.FightNormalState);

        Click(Battle + "/gridMapView/GridItem4/buttonGrid");
        UntilState(StateID.FightEnemyReadyState);
        Assert.Equal("敵方4", Text(Battle + "/2D/FightEnemyReadyUI/Team0/labelName"));
        // The fight button's handler is attached after the panel shows, so the test waits for
        // onClick to hold one before clicking.
        GameRun.Until(() => GameObject.Find(Battle + "/2D/FightEnemyReadyUI/Team0/buttonFight").GetComponent<UIButton>().onClick.Count > 0);
        Click(Battle + "/2D/FightEnemyReadyUI/Team0/buttonFight");
        GameRun.Until(() => Control.GetModel().GetGridItemModel(4).gridState == GridItemModel.State.Self);
        GameRun.Until(() => Text(Battle + "/2D/FightUI/labelMyScore") == "400" && Text(Battle + "/2D/FightUI/labelEnemyResource") == "300");
        // Two actions, occupying grid 3 and winning grid 4, took the count from 10/10 to 8/10, one
        // point each.
        Assert.Equal("8/10", Text(Battle + "/2D/FightUI/labelActionAcount"));
        Assert.NotNull(GameObject.Find(Battle + "/gridMapView/GridItem4/gbGridSelf"));
        // One event was logged for each captured grid.
        Assert.Equal(2, Control.GetModel().eventList.Count);

        // Sets the flag by packet without the UI, with an empty reply handler; the model is polled
        // until it holds the flag.
        BaseApp.SendPackOnece<LeagueBattleSetFlagPacketRes>(new LeagueBattleSetFlagPacket() { flagIndex = 0, gridIndex = 4 }, res => { });
        GameRun.Until(() => Control.GetModel().GetFightState().flagDatas.Any(x => x.flagIndex == 0 && x.gridIndex == 4));

        Wait(181);
        UntilState(StateID.FightOverAnimationState);
        // Lets the end animation run for 120 frames before the tap that moves on to the fight-over
        // screen.
        PartnerTests.Frames(120);
        Click(Battle + "/2D/FightUI");
        UntilState(StateID.FightOverState);
        Click(Battle + "/2D/FightOverUI/view0/buttonRank");
        UntilState(StateID.FightRankState);
        GameRun.Until(() => GameObject.Find(Battle + "/2D/FightRankUI/gridView/gbPlayer(Clone)") != null);
        // The ranking repeats the 400 score seen on the fight screen.
        Assert.Equal("400", Text(Battle + "/2D/FightRankUI/gridView/gbPlayer(Clone)/labelScore"));
        Assert.Equal("1", Text(Battle + "/2D/FightRankUI/myResult/labelWin"));
        Assert.Equal(LeagueBattleGetRankingPacketRes.FinalResult.WIN, Control.GetModel().GetRankData().finalResult);
    }

    [Fact]
    public void ARoundWithFewerGridsThanTheEnemyHoldsIsLostAndJoiningTakesTheLeaguesFunds()
    {
        OpenBattle();
        ILeagueService league = TeldatiaModuleManager.dataModule.leagueService;
        int done = 0;
        // Each completed info request adds one to done; the same counter is reused below, so the
        // second wait is for 2.
        league.GetInfoReady(errorCode => done++);
        GameRun.Until(() => done == 1);
        // Funds are read before joining, so the comparison at the end measures only what joining
        // takes.
        int funds = league.Foundation;
        Assert.Equal(funds.ToString(), Text(Battle + "/2D/FightReadyUI/labelLeagueMoney"));
        Click(Battle + "/2D/FightReadyUI/buttonOk");
        UntilState(StateID.ReadyPairingState);
        Wait(66);
        UntilState(StateID.FightNormalState);
        // Occupies grid 3 by packet; code 0 means accepted, and the round is still lost on grid
        // count.
        Assert.Equal(0, GameRun.Ask<LeagueBattleSetGridAtkPacketRes>(new LeagueBattleSetGridAtkPacket() { gridIndex = 3 }).errorCode);

        Wait(181);
        UntilState(StateID.FightOverAnimationState);
        LeagueBattleGetRankingPacketRes ranking = GameRun.Ask<LeagueBattleGetRankingPacketRes>(new LeagueBattleGetRankingPacket());
        Assert.Equal(LeagueBattleGetRankingPacketRes.FinalResult.LOSE, ranking.finalResult);
        Assert.Equal(1, ranking.myLeagueData.leagueLose);
        league.GetInfoReady(errorCode => done++);
        GameRun.Until(() => done == 2);
        // Expected result: funds before joining minus the configured join cost.
        Assert.Equal(funds - (int)ParameterData.Find(ParameterEnum.LEAGUE_JOIN_TERRITORY_WAR_COST), league.Foundation);
    }

    [Fact]
    public void ATapBeforeTheResultBannerComesLeavesNoBannerOverTheFightOverScreen()
    {
        OpenBattle();
        Click(Battle + "/2D/FightReadyUI/buttonOk");
        UntilState(StateID.ReadyPairingState);
        Wait(66);
        UntilState(StateID.FightNormalState);
        Wait(181);
        UntilState(StateID.FightOverAnimationState);

        // Taps immediately on reaching the animation state, without waiting any frames, to skip
        // ahead before the banner appears.
        Click(Battle + "/2D/FightUI");
        UntilState(StateID.FightOverState);
        // Gives any late banner 150 frames to appear before checking that none of the three is
        // present.
        PartnerTests.Frames(150);

        Assert.Equal(StateID.FightOverState, Control.fsm.CurrentStateID);
        Assert.Null(GameObject.Find(Battle + "/2D/Victory"));
        Assert.Null(GameObject.Find(Battle + "/2D/Defeat"));
        Assert.Null(GameObject.Find(Battle + "/2D/Draw"));
    }

    [Fact]
    public void GameManager2sSceneStartsItsModulesAndLogsInToTheLeagueBattleView()
    {
        // Resets the loop and loads the scene without GameRun.LogIn, so the scene's own components
        // must start the modules and log in.
        PlayerLoop.Reset();
        PlayerLoop.LoadScene("LeagueBattleScene");
        GameObject scene = GameObject.Find("GameManager2");

        UntilState(StateID.ReadyWaitJoinState);
        Assert.Equal(1, TeldatiaModuleManager.dataModule.leagueService.LeagueId);
        Assert.IsType<LeagueBattleView2>(ViewManager.Inst.CurrentView);
        // The scene's TestLogin component is expected to be enabled.
        Assert.True(scene.GetComponent<TestLogin>().enabled);
    }

    [Fact]
    public void ALeagueThatDidNotJoinWatchesTheFightAndItsAttacksAreRefused()
    {
        // Never taps join, so after the same 66 seconds the fight opens in the watch-only state.
        OpenBattle();
        Wait(66);
        UntilState(StateID.FightNoJoinState);
        Assert.NotNull(GameObject.Find(Battle + "/2D/FightNoJoinUI"));

        // The server refuses the attack with this code for a league that did not join.
        Assert.Equal(-420103, GameRun.Ask<LeagueBattleSetGridAtkPacketRes>(new LeagueBattleSetGridAtkPacket() { gridIndex = 3 }).errorCode);
    }

    [Fact]
    public void AGridNotBesideOursCannotBeAttackedAndCostsNoActionPoints()
    {
        OpenBattle();
        Click(Battle + "/2D/FightReadyUI/buttonOk");
        UntilState(StateID.ReadyPairingState);
        Wait(66);
        UntilState(StateID.FightNormalState);

        // Grid 6 is not next to any grid of ours, so the attack is refused with this code.
        Assert.Equal(-420107, GameRun.Ask<LeagueBattleSetGridAtkPacketRes>(new LeagueBattleSetGridAtkPacket() { gridIndex = 6 }).errorCode);
        LeagueBattleGetFightStatePacketRes state = GameRun.Ask<LeagueBattleGetFightStatePacketRes>(new LeagueBattleGetFightStatePacket());
        // Action points stay at the starting 10, and grid 6 still belongs to the other team.
        Assert.Equal(10, state.score.actionPoint);
        Assert.Equal((int)LeagueBattleGetGridStatePacketRes.GridState.OtherTeam, state.gridDatas[6].state);
    }
}
