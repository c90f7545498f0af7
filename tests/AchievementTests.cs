/*
 * Checks the achievement and activity screens after one friend gift. The gift goes straight to the
 * server through GameRun.Ask; the view is then opened and its list, labels and buttons are
 * compared with AchievementManager and the player service. Rewards are claimed through the view's
 * buttons, and a repeat claim is sent as a raw packet so the server's refusal can be checked.
 */
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    /// <summary>
    /// Logs in and sends a friend a gift, the action the first achievement and activity count.
    /// </summary>
    static void LogInAndSendAGift()
    {
        GameRun.LogIn();
        // An errorCode of 0 means the server accepted the gift.
        Assert.Equal(0, GameRun.Ask<GiftToFriendPacketRes>(new GiftToFriendPacket() { id = 20001 }).errorCode);
    }

    [Fact]
    public void TheDailyListShowsItsStatesAndAFinishedRewardIsTakenOnce()
    {
        LogInAndSendAGift();
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        int money = player.Money;
        const string view = "UI Root/AchievementSystem/";
        TeldatiaModuleManager.guiModule.ChangeViewToAchievementSystem();
        // The list must hold both entries and the first row's receive button must exist before the
        // rows are read by index.
        GameRun.Until(() => AchievementManager.Instance != null && AchievementManager.Instance.AchievementList.Count == 2
            && GameObject.Find(view + "achievementListScrollView/achievementPrefab0/buttenReceive") != null);
        Assert.Equal(new long[] { 1, 2 }, AchievementManager.Instance.AchievementList.Select(x => x.id));
        // Achievement 1, done by the gift, starts as type 1; achievement 2, at 0/3, is type 0.
        // After the claim below, achievement 1 becomes type 2.
        Assert.Equal(new[] { 1, 0 }, AchievementManager.Instance.AchievementList.Select(x => x.type));
        Assert.NotNull(GameObject.Find(view + "everyDayHint"));
        Assert.Equal("0/3", GameObject.Find(view + "achievementListScrollView/achievementPrefab1/progress").GetComponent<UILabel>().text);

        GameRun.Click(view + "achievementListScrollView/achievementPrefab0/buttenReceive");
        GameRun.Until(() => AchievementManager.Instance.AchievementList.Any(x => x.id == 1 && x.type == 2) && GameObject.Find(view + "everyDayHint") == null);
        Assert.Equal(money + 1000, player.Money);

        // Asking for the same reward again is refused with error -2, and the money stays at the
        // amount the first claim left.
        Assert.Equal(-2, GameRun.Ask<AchievementRewardPacketRes>(new AchievementRewardPacket() { type = 0, id = 1 }).errorCode);
        Assert.Equal(money + 1000, player.Money);

        GameRun.Click(view + "lifelongButton");
        // The lifelong tab lists one achievement, at progress 1 from the gift and type 0.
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
        // The hint flag is up while a finished activity reward waits, and goes down after the
        // claim below.
        Assert.True(TeldatiaModuleManager.dataModule.activityService.ActivityHint);

        GameRun.Click(view + "detailGrid/Detail1/receiveButten");
        // The receive button of the first detail goes away once its reward is taken.
        GameRun.Until(() => GameObject.Find(view + "detailGrid/Detail1/receiveButten") == null);
        Assert.Equal(money + 1000, player.Money);
        Assert.False(TeldatiaModuleManager.dataModule.activityService.ActivityHint);
    }
}
