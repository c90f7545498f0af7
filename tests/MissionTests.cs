/*
 * Plays the mission screens of the running game against the offline server: the country map's
 * nodes, the activity and daily lists, battles up to their report, stories and the tutorial step,
 * battle helpers, and the mission service's progress rules. The UI is steered by finding
 * GameObjects under UI Root and sending OnClick through UICamera, and every wait is a
 * GameRun.Until on labels, sprites or service flags. FightToReport and TakeReport are the shared
 * battle path: start through the mission service, wait for the result packet, take any reward
 * window and stop once the report's NextButton shows. Win and RunToEnd skip the battle, filling
 * the battle service by hand and running UpdateProgress's coroutine synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class MissionTests
{
    /// <summary>
    /// Partner ids used as one-man teams; the tests rely on STRONG winning ACTIVITY_EXPLORE, a
    /// mission id, and on WEAK losing it.
    /// </summary>
    const long STRONG = 2101000011;
    const long WEAK = 2101000001;
    const long ACTIVITY_EXPLORE = 1300000301;

    /// <summary>
    /// Being a member of this class, this Tap is the one the class's calls bind to, over any
    /// imported by the static using; it fails with the path when nothing is there.
    /// </summary>
    static void Tap(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "nothing to tap at " + path);
        UICamera.Notify(go, "OnClick", null);
    }

    static string Label(string path)
    {
        // Throws if the object or its label is missing, which is why callers wait for the object
        // before reading it.
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Sprite(string path)
    {
        return GameObject.Find(path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// The activity board, then its activity's mission list.
    /// </summary>
    static void OpenActivityList()
    {
        TeldatiaModuleManager.guiModule.ChangeViewToActivityMission();
        // Waits for the board's first activity before tapping it.
        GameRun.Until(() => GameObject.Find("UI Root/MissionActivityView/activityList/ActivityObject0") != null);
        Tap("UI Root/MissionActivityView/activityList/ActivityObject0");
        // Waits for the second row, so rows 0 and 1, which the tests read, are both laid out.
        GameRun.Until(() => GameObject.Find("UI Root/MissionActivityView/MissionList/missionGrid/missionObject1") != null);
    }

    /// <summary>
    /// Fights the mission with the team, up to the report's buttons, taking its rewards on the way.
    /// </summary>
    static void FightToReport(long missionId, params long[] team)
    {
        // The -1 passes no battle helper; the helper tests pass a helper's id in its place.
        Data.missionService.ChangeViewToBattle(Data.missionService.GetMissionData(missionId), team.ToList(), -1);
        TakeReport();
    }

    static void TakeReport()
    {
        // The battle itself runs here, so this wait gets the larger limit of 3000.
        GameRun.Until(() => Data.battleService.IsBattleResultPacketReceived(), 3000);
        // The report hides its buttons, then shows them once the rewards are taken.
        GameRun.Until(() => GameObject.Find("UI Root/BattleReportView/NextButton") == null);
        // Either the buttons come back at once or the reward window comes first.
        GameRun.Until(() => GameObject.Find("UI Root/BattleReportView/NextButton") != null || GameObject.Find("UI Root/BattleReportView/PackageWindow(Clone)/confirmButton") != null);
        GameObject confirm = GameObject.Find("UI Root/BattleReportView/PackageWindow(Clone)/confirmButton");
        if (confirm != null)
        {
            // The confirm button must be enabled before the tap is sent, or the window stays.
            GameRun.Until(() => confirm.GetComponent<UIButton>().isEnabled);
            UICamera.Notify(confirm, "OnClick", null);
        }
        // Returns only once the buttons show, whichever way they came.
        GameRun.Until(() => GameObject.Find("UI Root/BattleReportView/NextButton") != null);
    }

    /// <summary>
    /// The player's exp counted from level 1 (each level takes 100 a level, PlayerLevelData).
    /// </summary>
    static int TotalExp()
    {
        IPlayerService player = Data.playerService;
        // Sums the cap of every level below the current one and adds the exp held within it; at
        // level 3 with 40 exp that is GetPlayerExpMax(1) + GetPlayerExpMax(2) + 40. At level 1 the
        // range is empty and the total is just Exp.
        return Enumerable.Range(1, player.Level - 1).Sum(x => player.GetPlayerExpMax(x)) + player.Exp;
    }

    /// <summary>
    /// The homepage, up to the end of its update: its name plate shows the VIP class.
    /// </summary>
    static void BackToHomepage()
    {
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        // Both the object and its text are checked, since Label throws while the plate is missing.
        GameRun.Until(() => GameObject.Find("UI Root/Homepage/VipNickName") != null && Label("UI Root/Homepage/VipNickName") == Data.playerService.vipData.className);
    }

    const string NODE = "UI Root/MissionCountryView/missionMap/gridsParent/Node_0";

    /// <summary>
    /// The mission map's first node, up to its lists.
    /// </summary>
    static void OpenFirstNode()
    {
        // Tapping waits until the view's static page reads Country, not only until the collider
        // exists.
        GameRun.Until(() => GameObject.Find(NODE + "/mainCollider") != null && MissionCountryView.Page == MissionCountryView.MissionPage.Country);
        Tap(NODE + "/mainCollider");
        // The third row; waiting for it means rows 0 to 2, read by the tests, exist.
        GameRun.Until(() => GameObject.Find("UI Root/MissionCountryView/nodeGrid/mainMissionObject2") != null);
    }

    /// <summary>
    /// Logs in and opens the mission map at its country, up to its first node's lists.
    /// </summary>
    static void OpenMap()
    {
        GameRun.LogInToHomeScene();
        // The static page is set to Kingdom before opening, and OpenFirstNode then waits for it to
        // read Country.
        MissionCountryView.Page = MissionCountryView.MissionPage.Kingdom;
        TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem();
        OpenFirstNode();
    }

    [Fact]
    public void ANodesMissionListShowsItsMissionsWithTheirStarsAndLocksFromTheServersProgress()
    {
        OpenMap();
        string row = "UI Root/MissionCountryView/nodeGrid/mainMissionObject";

        // Row 0 is open and unfought at 0/3 with no mask, row 1 shows an unlit first star, and row
        // 2 carries the lock mask.
        Assert.Equal("第一章", Label("UI Root/MissionCountryView/zoomInNodeName"));
        Assert.Equal("啟程", Label(row + "0/missionName"));
        Assert.Equal("0/3", Label(row + "0/missionProgress"));
        Assert.Null(GameObject.Find(row + "0/missionMask"));
        Assert.Equal("草原", Label(row + "1/missionName"));
        Assert.Equal("ImgClearingStarNormal", Sprite(row + "1/star0"));
        Assert.Equal("約定", Label(row + "2/missionName"));
        Assert.NotNull(GameObject.Find(row + "2/missionMask"));
    }

    [Fact]
    public void OnceTheFirstMissionIsWonItsListSlidesToTheNextWhichOpensFromTheList()
    {
        OpenMap();
        string row = "UI Root/MissionCountryView/nodeGrid/mainMissionObject0";
        Assert.Equal("啟程", Label(row + "/missionName"));

        // Wins the first mission with the strong partner; row 0 then turns to the next mission.
        FightToReport(1300000001, STRONG);
        Tap("UI Root/BattleReportView/NextButton");
        OpenFirstNode();
        GameRun.Until(() => Label(row + "/missionName") == "森林");
        // The won mission's card slides out, then the next one's slides in and can be tapped.
        PartnerTests.Frames(120);
        // Tapping the new row 0 opens the stage page.
        Tap(row);
        GameRun.Until(() => MissionCountryView.Page == MissionCountryView.MissionPage.Stage);

        // The stage's team setup holds the next mission, 1300000002.
        Assert.Equal(1300000002, Data.teamService.CurrentBattleAdjustMissionData.id);
    }

    [Fact]
    public void TheActivityListShowsEachListsMissionWithItsStarsAndLock()
    {
        GameRun.LogInToHomeScene();

        OpenActivityList();

        string row = "UI Root/MissionActivityView/MissionList/missionGrid/missionObject";
        // Row 0 is open with an unlit first star; row 1 is still locked at 0/2.
        Assert.Equal("祭典一", Label(row + "0/missionName"));
        Assert.Equal("ImgClearingStarNormal", Sprite(row + "0/star0"));
        Assert.Null(GameObject.Find(row + "0/missionMask"));
        Assert.Equal("祭典二", Label(row + "1/missionName"));
        Assert.Equal("0/2", Label(row + "1/missionProgress"));
        Assert.NotNull(GameObject.Find(row + "1/missionMask"));
    }

    [Fact]
    public void AMissionWonShowsItsStarsAndRewardsThenUnlocksTheNextList()
    {
        GameRun.LogInToHomeScene();
        OpenActivityList();
        int exp = TotalExp();
        int money = Data.playerService.Money;
        Partner partner = Data.partnerService.GetMyPartnerByID(STRONG);
        // The partner's exp is folded with its level at 1000 a level, so the check below sees a
        // change even across a level-up.
        int partnerExp = partner.exp + partner.lv * 1000;

        // The mission's stage, then the team editor with the saved team, confirmed, and the fight.
        TeldatiaModuleManager.playerPrefsModule.SetLongArray("MissionTeam", true, new[] { STRONG, -1L, -1L });
        Tap("UI Root/MissionActivityView/MissionList/missionGrid/missionObject0");
        GameRun.Until(() => GameObject.Find("UI Root/MissionActivityView/Stage/battleButton") != null);
        Tap("UI Root/MissionActivityView/Stage/battleButton");
        GameRun.Until(() => GameObject.Find("UI Root/TeamUpView/editTeamUI/teamMember_1/partnerLv") != null && Label("UI Root/TeamUpView/editTeamUI/teamMember_1/partnerLv") != "");
        PartnerTests.Frames(2);
        // Confirming the loaded team leads to the battle settings and their start button.
        Tap("UI Root/TeamUpView/editTeamUI/confirmEditButton");
        GameRun.Until(() => GameObject.Find("UI Root/TeamUpView/battleSetObject/battleStartButton") != null);
        Tap("UI Root/TeamUpView/battleSetObject/battleStartButton");
        TakeReport();

        // The sent packet carries the activity mission and the one-partner team from the editor.
        Assert.Equal(ACTIVITY_EXPLORE, Data.battleService.mBattlePacket.missionId);
        Assert.Equal(new List<long> { STRONG }, Data.battleService.mBattlePacket.partnerIds);
        BattleResultPacketRes res = Data.battleService.mBattleResultPacketRes;
        // Won with no partner down and two monsters killed of the three the third star asks for.
        Assert.Equal(3, Data.battleService.mBattleRank);
        // The report lights star1 and leaves the third star, darkStar2, dark.
        Assert.NotNull(GameObject.Find("UI Root/BattleReportView/star1"));
        Assert.NotNull(GameObject.Find("UI Root/BattleReportView/darkStar2"));
        // Exp is compared as a total so that a level-up from the reward is counted.
        Assert.Equal(exp + res.exp, TotalExp());
        Assert.Equal(money + res.money.amount, Data.playerService.Money);
        Assert.NotEqual(partnerExp, partner.exp + partner.lv * 1000);
        // The win also gives one CD clear ticket and none of the null item.
        Assert.Equal(1, Data.bagService.FindByItemId(Constants.ItemId.CD_CLEAR_TICKET).amount);
        Assert.Equal(0, Data.bagService.FindByItemId(Constants.ItemId.NULLITEM).amount);

        Tap("UI Root/BattleReportView/NextButton");
        GameRun.Until(() => GameObject.Find("UI Root/MissionActivityView/activityList/ActivityObject0") != null);
        Tap("UI Root/MissionActivityView/activityList/ActivityObject0");
        GameRun.Until(() => GameObject.Find("UI Root/MissionActivityView/MissionList/missionGrid/missionObject1") != null);
        string row = "UI Root/MissionActivityView/MissionList/missionGrid/missionObject";
        // Back on the list, the won mission shows its second star lit and its third unlit, and row
        // 1 has lost its lock mask.
        Assert.Equal("ImgClearingStarActive", Sprite(row + "0/star1"));
        Assert.Equal("ImgClearingStarNormal", Sprite(row + "0/star2"));
        Assert.Null(GameObject.Find(row + "1/missionMask"));
    }

    [Fact]
    public void AWonBattlesDropsGoToTheBagAndTheHomepageThenShows()
    {
        GameRun.LogInToHomeScene();
        // The drops carry each item of the offline server's drop table.
        long[] drops = { 1700000003, 1700000006, 1703000008, 1705000055, 1705000057 };
        // Before the fight, a packet handler adds two of each drop to the result's acquisition
        // packs, so every listed item arrives.
        TeldatiaModuleManager.networkModule.AddPacketHandler<BattleResultPacketRes>(res => res.items.acquisition.packs.AddRange(drops.Select(id => new Pack() { itemId = id, amount = 2 })));
        FightToReport(ACTIVITY_EXPLORE, STRONG);
        foreach (long id in drops)
        {
            // An item may appear in several packs, so its packs are summed; the equality also
            // needs the bag to have held none of it before.
            Assert.Equal(Data.battleService.RewardItems.packs.Where(x => x.itemId == id).Sum(x => x.amount), Data.bagService.FindByItemId(id).amount);
        }

        // The homepage's hints take in the bag's items before its name plate shows the VIP class.
        BackToHomepage();
    }

    [Fact]
    public void AfterAWonBattleTheTravelMerchantsStoreOpensFromTheHomepage()
    {
        GameRun.LogInToHomeScene();
        FightToReport(ACTIVITY_EXPLORE, STRONG);
        // The offline server's store list is random: each one holds the travel store the battle opened.
        for (int i = 0; i < 10; i++)
        {
            // Fetches the store list ten times; every random list must still hold the travel
            // store.
            GameRun.Run(Data.storeService.UpdateStoreData());
            Assert.Contains(Data.storeService.StoreList, store => store.IsTravelStore());
        }
        // The homepage's update takes the travel store from the store list before the name plate.
        BackToHomepage();
        // The travel merchant's panel on the homepage opens the store system.
        Tap("UI Root/Homepage/BusinessManPanel");
        GameRun.Until(() => GameObject.Find("UI Root/StoreSystem") != null);
    }

    [Fact]
    public void AWeakTeamLosesAndTheListKeepsItsProgress()
    {
        GameRun.LogInToHomeScene();

        FightToReport(ACTIVITY_EXPLORE, WEAK);

        // The loss is shown in the report, and the list's progress entry stays null with rank 0.
        Assert.Equal(Constants.BattleResultType.Lose, Data.battleService.mBattleResultType);
        Assert.True(GameObject.Find("UI Root/BattleReportView").GetComponent<BattleReportView>().report);
        Assert.Null(Data.missionService.GetMissionListProgress(3200010001));
        Assert.Equal(0, Data.battleService.mBattleRank);
    }

    [Fact]
    public void DailyMissionsOpenNowAreListedWithTheirCountsAndOneFoughtCountsUp()
    {
        GameRun.LogInToHomeScene();
        TeldatiaModuleManager.guiModule.ChangeViewToDailyMission();
        string row = "UI Root/MissionDailyView/missionGrid/missionObject";
        // Waits for the first daily row before reading it.
        GameRun.Until(() => GameObject.Find(row + "0") != null);

        Assert.Equal("討伐一", Label(row + "0/missionName"));
        Assert.Equal("0/2", Label(row + "0/missionProgress"));
        // The other daily list's opening hours are long past.
        Assert.Null(GameObject.Find(row + "1"));

        // Fighting 1300000201 moves row 0 on to the next mission and its count from 0/2 to 1/2.
        FightToReport(1300000201, STRONG);
        Tap("UI Root/BattleReportView/NextButton");
        // The next mission's name marks that the list has been rebuilt.
        GameRun.Until(() => GameObject.Find(row + "0/missionName") != null && Label(row + "0/missionName") == "討伐二");
        // The fought mission's card has slid out, once, for the next one.
        PartnerTests.Frames(120);

        Assert.Equal("討伐二", Label(row + "0/missionName"));
        Assert.Equal("1/2", Label(row + "0/missionProgress"));
    }

    [Fact]
    public void AStoryPlaysItsLinesThenOpensTheMissionsStageAndSavesTheTutorialStep()
    {
        GameRun.LogInToHomeScene();
        // At step 10, the end of the story stores step 20 both in the service and in PlayerPrefs.
        Data.tutorialService.progress = 10;
        MissionCountryView.Page = MissionCountryView.MissionPage.Kingdom;
        MissionData mission = Data.missionService.GetMissionData(1300000001);

        TeldatiaModuleManager.guiModule.ChangeViewToStory(mission);
        string text = "UI Root/StorySystem/storyTextManager/storyText/text";
        // The story's first line; each tap on the full screen moves it on.
        GameRun.Until(() => GameObject.Find(text) != null && Label(text) == "這裡是哪裡……");
        Tap("UI Root/StorySystem/fullScreen");
        GameRun.Until(() => Label(text) == "前面有魔物，準備戰鬥！");
        Tap("UI Root/StorySystem/fullScreen");
        GameRun.Until(() => MissionCountryView.Page == MissionCountryView.MissionPage.Stage);
        // The stored step is written separately from the page change, so it gets its own wait.
        GameRun.Until(() => PlayerPrefs.GetInt("tutorial_progress", 0) == 20);

        Assert.Equal(20, Data.tutorialService.progress);
        // Opening the stage also moves list 3000010001 to progress 1.
        Assert.Equal(1, Data.missionService.GetMissionListProgress(3000010001).progress);
    }

    [Fact]
    public void AStoryWatchedAgainPastTheFirstStoryKeepsTheTutorialStep()
    {
        GameRun.LogInToHomeScene();
        Data.tutorialService.progress = 100;
        // Waits until 100 is stored, so the final check cannot pass on an older stored value.
        GameRun.Until(() => PlayerPrefs.GetInt("tutorial_progress", 0) == 100);

        // WatchStory plays the story alone, with no mission stage after it; the test waits for
        // StorySystem to close.
        TeldatiaModuleManager.guiModule.WatchStory(Data.missionService.GetMissionData(1300000001).story);
        string text = "UI Root/StorySystem/storyTextManager/storyText/text";
        GameRun.Until(() => GameObject.Find(text) != null && Label(text) == "這裡是哪裡……");
        Tap("UI Root/StorySystem/fullScreen");
        GameRun.Until(() => Label(text) == "前面有魔物，準備戰鬥！");
        Tap("UI Root/StorySystem/fullScreen");
        GameRun.Until(() => GameObject.Find("UI Root/StorySystem") == null);
        // Twenty frames leave room for any late save before the step is checked.
        Frames(20);

        Assert.Equal(100, Data.tutorialService.progress);
        Assert.Equal(100, PlayerPrefs.GetInt("tutorial_progress", 0));
    }

    [Fact]
    public void OnceTheTutorialAllowsItALostBattleOpensTheGuideToTheSystemsThatMakeTheTeamStronger()
    {
        GameRun.LogInToHomeScene();
        // At step 201, the lost battle's Next opens the guide window.
        Data.tutorialService.progress = 201;

        FightToReport(ACTIVITY_EXPLORE, WEAK);
        Tap("UI Root/BattleReportView/NextButton");
        string window = "UI Root/MissionActivityView/GuideWindow(Clone)";
        GameRun.Until(() => GameObject.Find(window) != null);

        Assert.Equal("戰鬥失敗", Label(window + "/titleText"));
        // The guide lists exactly these three systems, in this order.
        Assert.Equal(new[] { SystemIdEnum.CHARACTER, SystemIdEnum.EQUIPMENT, SystemIdEnum.KACHA },
            GameObject.Find(window).GetComponentsInChildren<GuideObject>().Select(x => x.systemIdEnum).ToArray());
    }

    [Fact]
    public void AFallenHeroIsReplacedByTheNextWaitingOneAndTheWinLosesTheNoPartnerDownStar()
    {
        GameRun.LogInToHomeScene();

        // WEAK leads and falls; STRONG takes over and wins, so the rank is 1 and the
        // no-partner-down rule star is dark.
        FightToReport(ACTIVITY_EXPLORE, WEAK, STRONG);

        Assert.Equal(Constants.BattleResultType.Win, Data.battleService.mBattleResultType);
        Assert.Equal(1, Data.battleService.mBattleRank);
        Assert.NotNull(GameObject.Find("UI Root/BattleReportView/ruleDarkStar1"));
    }

    [Fact]
    public void TheTimeRunningOutLosesTheBattle()
    {
        GameRun.LogInToHomeScene();
        Data.missionService.ChangeViewToBattle(Data.missionService.GetMissionData(ACTIVITY_EXPLORE), new List<long> { WEAK }, -1);
        GameRun.Until(() => BattleManager.Instance != null && BattleManager.stageManager.IsBattleRunning);
        // The alarm starts at three minutes, compared to one decimal place.
        Assert.Equal(Constants.BattleTime.THREE_MINUTE, BattleManager.battleView.GetAlarm().RemainTime, 1);

        StageManager stage = BattleManager.stageManager;
        Hero hero = BattleManager.actorManager.heros[0];

        // Restarts the alarm at 0.1 with TimeUpGameOver as its end, so time runs out almost at
        // once.
        BattleManager.battleView.GetAlarm().InitAlarm(0.1f, stage.TimeUpGameOver);
        GameRun.Until(() => GameObject.Find("UI Root/BattleView/timeUp") != null);
        GameRun.Until(() => Data.battleService.IsBattleResultPacketReceived());

        Assert.True(stage.TimeUp);
        Assert.Equal(Constants.BattleResultType.Lose, Data.battleService.mBattleResultType);
        // The hero is still alive: the loss comes from the clock alone.
        Assert.True(hero.GetHP() > 0);
    }

    [Fact]
    public void TheBossEntersWithItsShowAndDiesWithItsShowBeforeTheWin()
    {
        GameRun.LogInToHomeScene();
        Data.missionService.ChangeViewToBattle(Data.missionService.GetMissionData(1300000003), new List<long> { STRONG }, -1);
        GameRun.Until(() => BattleManager.Instance != null && BattleManager.stageManager.IsBossShowing);

        // The boss is invincible while its entry show runs.
        Assert.True(BattleManager.buffManager.HasBuff(BattleManager.actorManager.monsters.OfType<Boss>().Single(), BuffManager.BuffType.Invincible));
        // The show ends before the boss's name is read; both boss waits take the long limit.
        GameRun.Until(() => !BattleManager.stageManager.IsBossShowing, 1200);
        Assert.Equal("魔王", Label("UI Root/BattleView/bossName"));
        GameRun.Until(() => BattleManager.stageManager.IsBossDeadShow, 1200);
        GameRun.Until(() => Data.battleService.IsBattleResultPacketReceived(), 1200);

        Assert.Equal(Constants.BattleResultType.Win, Data.battleService.mBattleResultType);
        // The time scale reads 1 once the win is in.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AStrangersHelperFightsBesideTheTeamAndTheReportOffersToInviteThem()
    {
        GameRun.LogInToHomeScene();
        // Asks the server for the helper list and hands the answer to the battle service.
        Data.battleService.OnReceiveGetBattleHelperListToDo(GameRun.Ask<GetBattleHelperListPacketRes>(new GetBattleHelperListPacket()));
        GameRun.Until(() => Data.battleService.BattleHelpers != null);
        BattleHelper helper = Data.battleService.BattleHelpers[0];
        // The first helper is not yet a friend.
        Assert.Equal(Constants.BattleAdjustSystemConstants.BattleHelperStatus_NotFriend, helper.state);
        int friendPoint = Data.playerService.FriendPoint;

        Data.missionService.ChangeViewToBattle(Data.missionService.GetMissionData(ACTIVITY_EXPLORE), new List<long> { STRONG }, helper.id);
        GameRun.Until(() => BattleManager.Instance != null && BattleManager.stageManager.IsBattleRunning);
        // The battle's friend hero carries the helper's partner.
        Assert.Equal(helper.partner, BattleManager.stageManager.friendHero.partner);
        GameRun.Until(() => Data.battleService.IsBattleResultPacketReceived(), 3000);
        // The invite comes once the rewards, if any, are taken.
        string window = "UI Root/BattleReportView/BattleReportInviteFriendWindow(Clone)";
        string confirm = "UI Root/BattleReportView/PackageWindow(Clone)/confirmButton";
        GameRun.Until(() => GameObject.Find(window) != null || GameObject.Find(confirm) != null);
        if (GameObject.Find(confirm) != null)
        {
            GameRun.Until(() => GameObject.Find(confirm).GetComponent<UIButton>().isEnabled);
            Tap(confirm);
        }
        GameRun.Until(() => GameObject.Find(window) != null);
        Assert.Equal(helper.playerId.ToString(), Label(window + "/playerLabel"));
        // Fighting beside a stranger adds the stranger's friend points.
        Assert.Equal(friendPoint + ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_STRANGER), Data.playerService.FriendPoint);
        // Cleared so the wait below can see the helper list fetched again after the invite window
        // closes.
        Data.battleService.BattleHelpers = null;
        Tap(window + "/closeButton");
        GameRun.Until(() => GameObject.Find("UI Root/BattleReportView/NextButton") != null && Data.battleService.BattleHelpers != null);
    }

    [Fact]
    public void ALevelUpWithAnAlreadyInvitedHelperShowsTheButtonsOnlyOnceItsEffectHasPlayed()
    {
        GameRun.LogInToHomeScene();
        Data.battleService.OnReceiveGetBattleHelperListToDo(GameRun.Ask<GetBattleHelperListPacketRes>(new GetBattleHelperListPacket()));
        GameRun.Until(() => Data.battleService.BattleHelpers != null);
        BattleHelper helper = Data.battleService.BattleHelpers[0];
        // Marked as already invited, so the report offers no invite.
        Data.friendService.AddInvitingFriend(new Friend() { id = helper.playerId });
        // One exp short of the next level, so the battle's exp levels the player up.
        Data.playerService.Exp = Data.playerService.MaxExp - 1;
        // The music's source, whose volume the level-up effect changes.
        AudioSource bgm = ((AudioModule)TeldatiaModuleManager.audioMoule).GetComponent<AudioSource>();

        Data.missionService.ChangeViewToBattle(Data.missionService.GetMissionData(ACTIVITY_EXPLORE), new List<long> { STRONG }, helper.id);
        GameRun.Until(() => Data.battleService.IsBattleResultPacketReceived(), 3000);
        string next = "UI Root/BattleReportView/NextButton";
        string confirm = "UI Root/BattleReportView/PackageWindow(Clone)/confirmButton";
        GameRun.Until(() => GameObject.Find(next) == null);
        // Any of three ends the wait: the buttons, the reward window, or the music lowered to 0.5.
        GameRun.Until(() => GameObject.Find(next) != null || GameObject.Find(confirm) != null || bgm.volume == 0.5f);
        if (GameObject.Find(confirm) != null)
        {
            GameRun.Until(() => GameObject.Find(confirm).GetComponent<UIButton>().isEnabled);
            Tap(confirm);
        }
        // The level-up effect lowers the music; the buttons wait for its end, which restores it.
        GameRun.Until(() => GameObject.Find(next) != null || bgm.volume == 0.5f);
        // While the music is lowered, the buttons must still be hidden.
        Assert.Null(GameObject.Find(next));
        GameRun.Until(() => GameObject.Find(next) != null);
        // Once the buttons show, the volume is back at 1.
        Assert.Equal(1f, bgm.volume);
    }

    [Fact]
    public void AWinMovesAListOnOneMissionUpToItsEndAndAddsTheStarsAndALossChangesNothing()
    {
        GameRun.LogInToHomeScene();
        IMissionService missions = Data.missionService;
        MissionListData master = missions.GetMissionListData(3000010001);
        MissionListData explore = missions.GetMissionListData(3003010001);

        // Two wins move the master list to progress 2 with 1300000003 next; the third mission won
        // twice only reaches 3, the list's end.
        Win(master.missionGroup[0], 0);
        Win(master.missionGroup[1], 0);
        Assert.Equal(2, master.MissionList().progress);
        Assert.Equal(1300000003, master.MissionList().mission.missionId);
        Win(master.missionGroup[2], 0);
        Win(master.missionGroup[2], 0);
        Assert.Equal(3, master.MissionList().progress);
        Assert.True(master.IsMissionComplete());

        // Two wins of the explore list's one mission leave its progress at 1; after them the first
        // two stars are held and the third is not.
        Win(explore.missionGroup[0], 1);
        Win(explore.missionGroup[0], 2);
        Assert.Equal(1, explore.MissionList().progress);
        Assert.Equal(new[] { true, true, false }, explore.missionGroup[0].MissionRank().Cast<bool>().ToArray());

        Data.battleService.mBattleResultType = Constants.BattleResultType.Lose;
        // After the two wins and this loss, completeTimes is 2: the loss adds nothing.
        RunToEnd(missions.UpdateProgress(explore, true));
        Assert.Equal(2, explore.MissionList().completeTimes);
    }

    /// <summary>
    /// A won battle of the mission that killed this many monsters, with no partner down.
    /// </summary>
    static void Win(MissionData mission, int deadMonsters)
    {
        IBattleService battle = Data.battleService;
        // Cleared first, so nothing from an earlier Win carries over.
        battle.ClearData();
        battle.mMissionData = mission;
        battle.mBattleResultType = Constants.BattleResultType.Win;
        battle.mBattleResultPacketRes = new BattleResultPacketRes();
        // The dead monsters are bare GameObjects with a Monster component, only counted.
        battle.SetupDeadMonsters(Enumerable.Range(0, deadMonsters).Select(x => new GameObject("Dead").AddComponent<Monster>()).ToList());
        // The mission's belong is the list whose progress the coroutine moves.
        RunToEnd(Data.missionService.UpdateProgress(mission.belong, false));
    }

    static void RunToEnd(System.Collections.IEnumerator routine)
    {
        // Drives the coroutine to its end on this thread, with no frames between its steps;
        // yielded values are ignored.
        while (routine.MoveNext())
        {
        }
    }

    [Fact]
    public void ACountryFetchedAgainTakesTheListsTheServerHoldsAndKeepsTheOthers()
    {
        GameRun.LogInToHomeScene();
        IMissionService missions = Data.missionService;
        // A local win, giving list 3003010001 progress 1 before the fetch.
        Win(missions.GetMissionData(1300000114), 0);

        System.Collections.IEnumerator fetch = missions.GetCountryPacket(1100000001, 0);
        // Steps the fetch coroutine once per check until it finishes.
        GameRun.Until(() => !fetch.MoveNext());

        // The server answers list 3000010001 at progress 0 or 2 and leaves the explore list out.
        Assert.Contains(missions.GetMissionListProgress(3000010001).progress, new[] { 0, 2 });
        Assert.Equal(1, missions.GetMissionListProgress(3003010001).progress);
    }
}
