using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    static void Click(string path)
    {
        GameRun.Until(() => GameObject.Find(path) != null);
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    /// <summary>
    /// Logs in and sends a friend a gift, the action the first achievement and activity count.
    /// </summary>
    static void LogInAndSendAGift()
    {
        GameRun.LogIn();
        bool sent = false;
        View.SendPacketToServer<GiftToFriendPacketRes>(new GiftToFriendPacket() { id = 20001 }, res => sent = res.errorCode == 0);
        GameRun.Until(() => sent);
    }

    [Fact]
    public void TheDailyListShowsItsStatesAndAFinishedRewardIsTakenOnce()
    {
        LogInAndSendAGift();
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        int money = player.Money;
        const string view = "UI Root/AchievementSystem/";
        TeldatiaModuleManager.guiModule.ChangeViewToAchievementSystem();
        GameRun.Until(() => AchievementManager.Instance != null && AchievementManager.Instance.AchievementList.Count == 2
            && GameObject.Find(view + "achievementListScrollView/achievementPrefab0/buttenReceive") != null);
        Assert.Equal(new long[] { 1, 2 }, AchievementManager.Instance.AchievementList.Select(x => x.id));
        Assert.Equal(new[] { 1, 0 }, AchievementManager.Instance.AchievementList.Select(x => x.type));
        Assert.NotNull(GameObject.Find(view + "everyDayHint"));
        Assert.Equal("0/3", GameObject.Find(view + "achievementListScrollView/achievementPrefab1/progress").GetComponent<UILabel>().text);

        Click(view + "achievementListScrollView/achievementPrefab0/buttenReceive");
        GameRun.Until(() => AchievementManager.Instance.AchievementList.Any(x => x.id == 1 && x.type == 2) && GameObject.Find(view + "everyDayHint") == null);
        Assert.Equal(money + 1000, player.Money);

        bool refused = false;
        View.SendPacketToServer<AchievementRewardPacketRes>(new AchievementRewardPacket() { type = 0, id = 1 }, res => refused = res.errorCode == -2);
        GameRun.Until(() => refused);
        Assert.Equal(money + 1000, player.Money);

        Click(view + "lifelongButton");
        GameRun.Until(() => AchievementManager.Instance.AchievementList.Count == 1);
        Assert.Equal(1, AchievementManager.Instance.AchievementList[0].progress);
        Assert.Equal(0, AchievementManager.Instance.AchievementList[0].type);
    }

    [Fact]
    public void AnActivityShowsItsDetailsAndGivesTheRewardOfAFinishedOne()
    {
        LogInAndSendAGift();
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        int money = player.Money;
        const string view = "UI Root/ActivitySystem/";
        TeldatiaModuleManager.guiModule.ChangeViewToActivitySystem();
        GameRun.Until(() => GameObject.Find(view + "detailGrid/Detail2/detailTitle") != null);

        Assert.Equal("好友週", GameObject.Find(view + "activityName").GetComponent<UILabel>().text);
        Assert.Equal("送出1次好友禮物", GameObject.Find(view + "detailGrid/Detail1/detailTitle").GetComponent<UILabel>().text);
        Assert.Equal("0/3", GameObject.Find(view + "detailGrid/Detail2/detailProgress").GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find(view + "detailGrid/Detail2/unfinishedButten"));
        Assert.True(TeldatiaModuleManager.dataModule.activityService.ActivityHint);

        Click(view + "detailGrid/Detail1/receiveButten");
        GameRun.Until(() => GameObject.Find(view + "detailGrid/Detail1/receiveButten") == null);
        Assert.Equal(money + 1000, player.Money);
        Assert.False(TeldatiaModuleManager.dataModule.activityService.ActivityHint);
    }
}
