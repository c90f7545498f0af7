/*
 * Sends a friend gift to finish the first daily achievement, opens the achievement view, checks
 * that entry's labels and buttons, then takes its reward and waits for the money it pays.
 */
using Packet;
using UnityEngine;
using Xunit;
using static PartnerTests;

public class ChallengeTests
{
    [Fact]
    public void TheAchievementsFeatureTheFirstEveryDayOneWithItsProgressAndRewardThenTakeIt()
    {
        GameRun.LogIn();
        // Error code 0 means the server took the gift, which counts toward the achievement.
        Assert.Equal(0, GameRun.Ask<GiftToFriendPacketRes>(new GiftToFriendPacket() { id = 20001 }).errorCode);
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        int money = player.Money;
        const string challenge = "AchievementSystem/challengePrefab/";

        TeldatiaModuleManager.guiModule.ChangeViewToAchievementSystem();
        // The title object can exist before its label is filled, so the wait also needs non-empty
        // text.
        GameRun.Until(() => GameObject.Find("UI Root/" + challenge + "title") != null && Text(challenge + "title") != "");

        Assert.Equal("好友之禮", Text(challenge + "title"));
        Assert.Equal("1/1", Text(challenge + "progress"));
        Assert.Equal("1000", Text(challenge + "itemCount"));
        Assert.Equal("RANK EXP", Text(challenge + "titleExp"));
        Assert.Equal("10", Text(challenge + "bonusExp"));
        Assert.NotNull(GameObject.Find("UI Root/" + challenge + "buttenReceive"));
        Assert.Null(GameObject.Find("UI Root/" + challenge + "buttenGoto"));

        Tap(challenge + "buttenReceive");
        GameRun.Until(() => player.Money == money + 1000);
    }
}
