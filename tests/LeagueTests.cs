/*
 * Drives the league view with clicks against the league that the offline login gives, checking
 * both the UI labels and the league service after each step. Tests for a player with no league
 * start with OpenWithoutLeague, which leaves that league first; the others use OpenInLeague.
 * League and Diamonds read the services again on every access, so a value captured before a click
 * can be compared with one read afterwards. Replies arrive over frames, so each step polls with
 * GameRun.Until before it asserts anything.
 */
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class LeagueTests
{
    /// <summary>
    /// Resolved through the module manager on each access rather than cached.
    /// </summary>
    static ILeagueService League { get { return TeldatiaModuleManager.dataModule.leagueService; } }

    /// <summary>
    /// Current diamond balance, read from the bag's ecoin item.
    /// </summary>
    static int Diamonds { get { return TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount; } }

    static void Click(string path)
    {
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    /// <summary>
    /// Logs in, leaves the league the login gives, and opens the league view.
    /// </summary>
    static void OpenWithoutLeague()
    {
        GameRun.LogIn();
        bool left = false;
        // left is set only for error code 0, so a failed exit leaves it false and the wait below
        // does not finish.
        League.ExitLeague(errorCode => left = errorCode == 0);
        GameRun.Until(() => left);
        TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
        // leagueYetWindow is the prompt shown to a player with no league; its presence confirms
        // the exit took effect.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/leagueYetWindow") != null);
    }

    [Fact]
    public void APlayerWithNoLeagueCreatesOneAndItsInformationIsShown()
    {
        OpenWithoutLeague();
        Click("UI Root/LeagueView/leagueYetWindow/BtnCreate");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/createWindow") != null);
        // Sets the input's value directly instead of typing into it.
        GameObject.Find("UI Root/LeagueView/createWindow/InputName").GetComponent<UIInput>().value = "新聯盟";
        // Captured just before confirming, so the difference afterwards is the creation cost
        // alone.
        int diamonds = Diamonds;
        Click("UI Root/LeagueView/createWindow/BtnYes");

        // The name label changes only once the create reply has been applied, so it serves as the
        // completion signal.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/NameText").GetComponent<UILabel>().text == "新聯盟");
        Assert.True(League.IsAlreadyJoin());
        Assert.Null(GameObject.Find("UI Root/LeagueView/createWindow"));
        Assert.Equal("Lv.1", GameObject.Find("UI Root/LeagueView/LevelText").GetComponent<UILabel>().text);
        Assert.Equal(diamonds - (int)ParameterData.Find(ParameterEnum.LEAGUE_CREAT_COST), Diamonds);
    }

    [Fact]
    public void ClosingTheCreateOrTheJoinWindowBringsBackTheLeaguePrompt()
    {
        OpenWithoutLeague();
        // Each row pairs the prompt button that opens a window with the button inside that window
        // that closes it.
        string[,] windows = { { "BtnCreate", "createWindow/BtnNo" }, { "BtnJoin", "joinWindow/BtnClose" } };
        for (int i = 0; i < windows.GetLength(0); i++)
        {
            Click("UI Root/LeagueView/leagueYetWindow/" + windows[i, 0]);
            // The prompt is hidden while either window is open.
            GameRun.Until(() => GameObject.Find("UI Root/LeagueView/leagueYetWindow") == null);
            Click("UI Root/LeagueView/" + windows[i, 1]);
            // Waits on the opening button itself, so the next round's click finds it.
            GameRun.Until(() => GameObject.Find("UI Root/LeagueView/leagueYetWindow/" + windows[i, 0]) != null);
        }
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndTheWindowStaysOpen()
    {
        OpenWithoutLeague();
        Click("UI Root/LeagueView/leagueYetWindow/BtnCreate");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/createWindow") != null);
        // Confirms with the name input left empty.
        Click("UI Root/LeagueView/createWindow/BtnYes");

        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/NewMessageWindow(Clone)") != null);
        Assert.Equal("請輸入聯盟名稱", GameObject.Find("UI Root/LeagueView/NewMessageWindow(Clone)/message").GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find("UI Root/LeagueView/createWindow"));
        // The refusal leaves the player without a league and the create window still open.
        Assert.False(League.IsAlreadyJoin());
    }

    [Fact]
    public void APlayerSearchesAsksToJoinAndCancels()
    {
        OpenWithoutLeague();
        Click("UI Root/LeagueView/leagueYetWindow/BtnJoin");
        // Waits for the first row of the default list before searching, so the search result can
        // be seen to replace it.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/joinWindow/loopScrollView/DefaultObj0") != null);
        GameObject.Find("UI Root/LeagueView/joinWindow/SearchInput").GetComponent<UIInput>().value = "龍";
        Click("UI Root/LeagueView/joinWindow/BtnSearch");
        // Polls until the first row's name ends with the search text followed by 0, which shows
        // the results have arrived.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/joinWindow/loopScrollView/DefaultObj0/Name").GetComponent<UILabel>().text.EndsWith("龍0"));
        LeagueInfoScrollItem row = GameObject.Find("UI Root/LeagueView/joinWindow/loopScrollView/DefaultObj0").GetComponent<LeagueInfoScrollItem>();
        // The league id comes from the row's bound data, so the ask request can be checked in the
        // service.
        int leagueId = ((LeagueInfo)row.Data).id;

        Click("UI Root/LeagueView/joinWindow/loopScrollView/DefaultObj0/AskJoin");
        GameRun.Until(() => League.IsAlreadyAskJoin(leagueId));
        // After asking, the row shows CancelJoin in place of AskJoin; cancelling swaps them back.
        Assert.True(row.CancelJoin.gameObject.activeSelf);
        Assert.False(row.AskJoin.gameObject.activeSelf);

        Click("UI Root/LeagueView/joinWindow/loopScrollView/DefaultObj0/CancelJoin");
        GameRun.Until(() => !League.IsAlreadyAskJoin(leagueId));
        Assert.True(row.AskJoin.gameObject.activeSelf);
    }

    /// <summary>
    /// Logs in and opens the view of the league the login gives.
    /// </summary>
    static void OpenInLeague()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
        // Also waits for the level data, which later steps read.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/NameText") != null && League.GetLevelDataNow() != null);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void ThePresidentAppointsAViceRemovesAMemberAndEditsTheDescriptionAndTheEventLogTellsIt()
    {
        OpenInLeague();
        Click("UI Root/LeagueView/BtnMember");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/memberWindow") != null);
        Assert.Equal(LeagueMemberInfo.LeagueMemberClass.PRESIDENT, League.SelfClass);
        // The member list label holds 9 non-empty lines, one per member.
        Assert.Equal(9, Text("UI Root/LeagueView/MemberListText").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);

        LeagueMemberInfo vice = null, removed = null;
        // Takes the second and third members; the test waits on vice, which the callback sets
        // together with removed.
        League.GetMemberList((errorCode, members) => { vice = members[1]; removed = members[2]; });
        GameRun.Until(() => vice != null);
        int done = 0;
        // All three requests go out without waiting; each adds to done only on code 0, so reaching
        // 3 needs all three to succeed.
        League.AppointVicePresident(vice.playerId, errorCode => done += errorCode == 0 ? 1 : 0);
        League.RemoveMember(removed.playerId, errorCode => done += errorCode == 0 ? 1 : 0);
        League.SendEditDescriptionPacket("一起變強", errorCode => done += errorCode == 0 ? 1 : 0);
        GameRun.Until(() => done == 3);
        Assert.Equal(LeagueMemberInfo.LeagueMemberClass.VICE_PRESIDENT, vice.leagueMemberClass);
        // Removing one member takes the count from 9 to 8.
        Assert.Equal(8, League.MemberCount);

        // Leaving and reopening the view makes it show the description as reloaded.
        Click("UI Root/LeagueView/BtnHome");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView") == null);
        TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/DescriptionText") != null && Text("UI Root/LeagueView/DescriptionText") == "一起變強");
        // The particle marks unread log entries; opening the log clears HasNewEventLog.
        Assert.True(GameObject.Find("UI Root/LeagueView/EventParticle") != null);
        Click("UI Root/LeagueView/BtnEvent");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/eventView") != null);
        // Collects the text of every event row in the log view.
        string[] events = GameObject.Find("UI Root/LeagueView/eventView").GetComponentsInChildren<LeagueScrollInfo>()
            .Select(x => x.transform.Find("EventTextLabel").GetComponent<UILabel>().text).ToArray();
        Assert.Contains("任命玩家" + vice.playerId + "為副盟主", events);
        Assert.Contains("把玩家" + removed.playerId + "踢出聯盟", events);
        Assert.Contains("修改了聯盟簡介：一起變強", events);
        Assert.False(League.HasNewEventLog);
    }

    [Fact]
    public void TasksFeastAndWorshipChangeTheFoundationAndContributionAsAnswered()
    {
        OpenInLeague();
        int foundation = League.Foundation;
        long contribution = League.TotalContribution;

        Click("UI Root/LeagueView/BtnMission");
        // The task label starts empty and is filled once the task data arrives.
        GameRun.Until(() => Text("UI Root/LeagueView/missionView/ItemText_01") != string.Empty);
        Assert.Equal("繳交5個經驗道具1", Text("UI Root/LeagueView/missionView/ItemText_01"));
        int times = League.getRemainTaskTimes;
        Click("UI Root/LeagueView/missionView/BtnSubmit_01");
        GameRun.Until(() => League.getRemainTaskTimes == times - 1);
        // The task adds 100 to the foundation and 10 to the contribution.
        GameRun.Until(() => League.Foundation == foundation + 100);
        Assert.Equal(contribution + 10, League.TotalContribution);
        Assert.Equal(94, TeldatiaModuleManager.dataModule.bagService.FindByItemId(1700002001).amount);

        Click("UI Root/LeagueView/BtnGoddess");
        // Waits for the third goddess slot, index 2, to show its title.
        GameRun.Until(() => Text("UI Root/LeagueView/goddessView/2/Title") == "鑽石膜拜");
        int diamonds = Diamonds;
        Click("UI Root/LeagueView/goddessView/2/BtnWorship");
        // The view's foundation label reads 300 after the worship; in the service the total is
        // foundation + 100 from the task + 300 from the worship = foundation + 400, at a cost of
        // 20 diamonds.
        GameRun.Until(() => Text("UI Root/LeagueView/goddessView/FoundationNumberText") == "300");
        Assert.Equal(diamonds - 20, Diamonds);
        Assert.Equal(foundation + 400, League.Foundation);
        // Worship is once only: the check turns false, the button is removed, and a direct request
        // is refused with Leag_noMoreTimes without taking diamonds.
        Assert.False(League.CanWorship());
        Assert.Equal("30", Text("UI Root/LeagueView/goddessView/LeagueCoinNumberText"));
        Assert.Null(GameObject.Find("UI Root/LeagueView/goddessView/2/BtnWorship"));
        int refused = 0;
        League.WorshipGoddess(2, errorCode => refused = errorCode);
        GameRun.Until(() => refused != 0);
        Assert.Equal((int)ErrorCodeEnum.Leag_noMoreTimes, refused);
        Assert.Equal(diamonds - 20, Diamonds);

        ITimeModule time = TeldatiaModuleManager.timeModule;
        // Sets server time to noon of the current day, the time these tests use for the feast to
        // be open.
        time.SetServerTime(time.ConvertToServerTime(time.Now.Date.AddHours(12)));
        Click("UI Root/LeagueView/BtnFeast");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView/Open_BtnYes").GetComponent<UIButton>().onClick.Count > 0);
        // Opening the feast costs 1000, which the foundation then shows: foundation + 400 - 1000.
        Assert.Equal("1000", Text("UI Root/LeagueView/foodView/Open_NumberText"));
        Click("UI Root/LeagueView/foodView/Open_BtnYes");
        GameRun.Until(() => !League.IsFeastTimeClosed);
        Assert.Equal(foundation + 400 - 1000, League.Foundation);
        int ap = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.ACTION_POINT).amount;
        Click("UI Root/LeagueView/BtnFeast");
        // Reopening the feast view now offers the receive button instead of the open button.
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView/Receive_BtnYes") != null && GameObject.Find("UI Root/LeagueView/foodView/Receive_BtnYes").GetComponent<UIButton>().onClick.Count > 0);
        Click("UI Root/LeagueView/foodView/Receive_BtnYes");
        GameRun.Until(() => League.HadFinishedEating);
        // Eating gives 30 action points.
        Assert.Equal(ap + 30, TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.ACTION_POINT).amount);
    }

    [Fact]
    public void TheFeastReopenedBeforeEatingShowsItsFiveRowsOnce()
    {
        OpenInLeague();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        time.SetServerTime(time.ConvertToServerTime(time.Now.Date.AddHours(12)));
        Click("UI Root/LeagueView/BtnFeast");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView/Open_BtnYes").GetComponent<UIButton>().onClick.Count > 0);
        Click("UI Root/LeagueView/foodView/Open_BtnYes");
        GameRun.Until(() => !League.IsFeastTimeClosed);
        // Opens the receive side of the feast and closes it without eating, then opens it again.
        Click("UI Root/LeagueView/BtnFeast");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView/Receive_BtnClose") != null && GameObject.Find("UI Root/LeagueView/foodView/Receive_BtnClose").GetComponent<UIButton>().onClick.Count > 0);
        Click("UI Root/LeagueView/foodView/Receive_BtnClose");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView") == null);

        Click("UI Root/LeagueView/BtnFeast");
        GameRun.Until(() => GameObject.Find("UI Root/LeagueView/foodView/Receive_BtnYes") != null);
        // One more frame lets the rows be built before they are counted.
        PlayerLoop.RunFrame();
        // Includes inactive children and keeps only instantiated (Clone) rows, so a leftover
        // hidden row or a duplicate set would change the count of 5.
        LeagueFoodScrollInfo[] rows = GameObject.Find("UI Root/LeagueView/foodView").GetComponentsInChildren<LeagueFoodScrollInfo>(true)
            .Where(x => x.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(5, rows.Length);
        Assert.All(rows, x => Assert.True(x.gameObject.activeInHierarchy));
    }

    [Fact]
    public void AWorshipShortOfItsCostIsRefusedAndOpensThePurchase()
    {
        OpenInLeague();
        // Adds 10 minus the balance, which brings the balance to exactly 10 whatever it was; for a
        // balance of 30 that adds -20.
        TeldatiaModuleManager.dataModule.bagService.AddItem(Constants.ItemId.SHOP_COIN, 10 - Diamonds);
        Click("UI Root/LeagueView/BtnGoddess");
        GameRun.Until(() => Text("UI Root/LeagueView/goddessView/2/Title") == "鑽石膜拜");
        Click("UI Root/LeagueView/goddessView/2/BtnWorship");
        // Short of the 20-diamond cost, the worship opens the diamond purchase window instead.
        GameRun.Until(() => Object.FindObjectOfType<BuyDiamondWindow>() != null);
        // Nothing is spent: worship stays possible and the balance stays 10.
        Assert.True(League.CanWorship());
        Assert.Equal(10, Diamonds);
    }

    [Fact]
    public void TheLeaderOpensAResearchAndStudiesItFromTheLeagueView()
    {
        OpenInLeague();
        int foundation = League.Foundation;
        int diamonds = Diamonds;
        string study = "UI Root/LeagueView/studyWindow/";
        Click("UI Root/LeagueView/BtnStudy");
        GameRun.Until(() => GameObject.Find(study + "studyGrid/Study4") != null);
        // The first research shows its experience bar as current over required.
        Assert.Equal("193499/200000", Text(study + "studyGrid/Study1/ListOpenBarExText"));
        Assert.Equal("火屬性經驗加成", Text(study + "studyGrid/Study4/ListCloseTitleText"));

        // Two clicks in a row: choosing research 4 opens the leader's window, and buying there
        // opens the research for 1000 foundation.
        Click(study + "studyGrid/Study4/BtnStudy");
        Click(study + "studyView/StudyLeaderInfoWindow/BtnBuy");
        GameRun.Until(() => GameObject.Find(study + "studyView/StudySelectWindow") != null);
        Assert.Equal(foundation - 1000, League.Foundation);
        Assert.Equal("20", Text(study + "studyView/StudySelectWindow/2/Cost"));
        // Slot 2 costs 20 diamonds; it gives research 4 300 exp and adds 300 back to the
        // foundation: foundation - 1000 + 300.
        Click(study + "studyView/StudySelectWindow/2/BtnStudy");
        GameRun.Until(() => GameObject.Find(study + "studyView/StudyOverWindow") != null);
        Assert.Equal(300, League.getLeagueResearchList().First(x => x.researchType == 4).exp);
        Assert.Equal(foundation - 1000 + 300, League.Foundation);
        Assert.Equal(diamonds - 20, Diamonds);
        // Research is spent for now once one study is done.
        Assert.False(League.CanResearch());

        Click("UI Root/LeagueView/BtnStudy");
        GameRun.Until(() => GameObject.Find(study + "studyGrid/Study4/ListOpen") != null);
        // Reopening shows the newly opened research at 300 of 1000.
        Assert.Equal("300/1000", Text(study + "studyGrid/Study4/ListOpenBarExText"));
    }
}
