/*
 * Drives the account and invite-code screens in the running game. Each test logs in, opens a view
 * through the GUI module, waits with GameRun.Until on labels found by their hierarchy path, and
 * then checks them against the data module's services or the game's text table. Nickname changes
 * and invite codes go in through the view's input and buttons. The checks therefore wait on what
 * the answer changes, not on the click.
 */
using UnityEngine;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Gives null instead of throwing while the object at the path is absent, so it can be polled
    /// inside GameRun.Until before the view is built.
    /// </summary>
    static string Text(string path)
    {
        GameObject label = GameObject.Find(path);
        return label == null ? null : label.GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheAccountShowsThePlayerAndTakesOnlyANicknameWithinTheRules()
    {
        GameRun.LogIn();
        // The version entry the launch leaves.
        LoginData.versionInfo = new VersionInfo() { type = VersionInfo.Type.Normal };
        DataModule data = TeldatiaModuleManager.dataModule;
        const string view = "UI Root/AccountNewsView/";
        TeldatiaModuleManager.guiModule.ChangeViewToAccountInfo();
        // The other labels are asserted only after the league name has arrived, so the view has
        // had time to fill them.
        GameRun.Until(() => Text(view + "Label_LeagueName") == data.leagueService.LeagueName);

        Assert.Equal(data.playerService.Nickname, Text(view + "Label_NickName"));
        Assert.Equal("A123456789", Text(view + "Label_InviteCode"));
        Assert.Equal(data.playerService.ECoin.ToString(), Text(view + "Label_MallMoney"));
        Assert.Equal(data.playerService.vipData.className, Text(view + "Label_VIPLevel"));
        Assert.Equal(data.playerService.ArenaPoint + "/" + data.playerService.ArenaPointMax, Text(view + "Label_ArenaPoint"));

        // Each row pairs a refused nickname with the message text expected for it. The
        // nine-character name is the too-long case, and the other must be caught by the ban-word
        // check.
        string[,] refused = { { "一二三四五六七八九", data.GetGameText(GameTextEnum.NICKNAME_TOO_LONG) }, { "笨蛋王", data.GetGameText(GameTextEnum.NICKNAME_HAS_BAN_WORD) } };
        GameRun.Click(view + "Btn_ChangeNickname");
        for (int i = 0; i < refused.GetLength(0); i++)
        {
            GameObject.Find(view + "ChangeNicknameInput").GetComponent<UIInput>().value = refused[i, 0];
            GameRun.Click(view + "Btn_SendChangeNickname");
            // The lambda reads i, which does not change while Until polls within one pass of the
            // loop.
            GameRun.Until(() => Text(view + "NewMessageWindow(Clone)/message") == refused[i, 1]);
            GameRun.Click(view + "NewMessageWindow(Clone)/confirmButton");
        }
        // Neither refused name changes the nickname the login gave.
        Assert.Equal("暱稱", data.playerService.Nickname);

        GameObject.Find(view + "ChangeNicknameInput").GetComponent<UIInput>().value = "新名字";
        GameRun.Click(view + "Btn_SendChangeNickname");
        GameRun.Until(() => Text(view + "Label_NickName") == "新名字");
        Assert.Equal("新名字", data.playerService.Nickname);
        // An accepted name also closes the nickname window.
        Assert.Null(GameObject.Find(view + "NickNameWindow"));
    }

    [Fact]
    public void AnInviteCodeIsTakenOnceNotTheOwnAndAReachedRewardOnce()
    {
        GameRun.LogIn();
        IHomepageService homepage = TeldatiaModuleManager.dataModule.homepageService;
        const string view = "UI Root/InviteNumberView/";
        TeldatiaModuleManager.guiModule.ChangeViewToInviteCode();
        GameRun.Until(() => Text(view + "InviteCodeSelf") == "A123456789");

        // The player's own code is refused with the myself message, and no invite is recorded.
        GameObject.Find(view + "InviteEnter").GetComponent<UIInput>().value = "A123456789";
        GameRun.Click(view + "InviteButton");
        GameRun.Until(() => Text(view + "NewMessageWindow(Clone)/message") == TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.INVITE_IS_MYSELF));
        Assert.False(homepage.IsAlreadyInputSomeoneInvitedCode());

        PartnerTests.Frames(20);
        GameObject.Find(view + "InviteEnter").GetComponent<UIInput>().value = "B000000001";
        GameRun.Click(view + "InviteButton");
        GameRun.Until(() => Text(view + "InviteCodeOthers") == "B000000001");
        // After a code is taken, the button's collider is off and its click list is empty, so a
        // second code cannot be sent.
        Assert.False(GameObject.Find(view + "InviteButton").GetComponent<Collider>().enabled);
        Assert.Empty(GameObject.Find(view + "InviteButton").GetComponent<UIButton>().onClick);

        // The server counts one more invitee who made it each time it is asked.
        for (int count = 2; count <= 5; count++)
        {
            // The loop starts at 2, so the count stood at 1 before the first ask. Four asks bring
            // it to 5, the entry whose reward is claimed below.
            homepage.UpdateInvitedCount();
            GameRun.Until(() => homepage.InvitedAchievedCount == count);
        }
        TeldatiaModuleManager.guiModule.ChangeViewToInviteCode();
        // Entry 05, once reached, shows a get button, while entry 01 already shows as received.
        GameRun.Until(() => GameObject.Find(view + "InviteAchievedGrid/05/BTN_Get") != null);
        Assert.NotNull(GameObject.Find(view + "InviteAchievedGrid/01/BTN_Receive"));
        int diamonds = TeldatiaModuleManager.dataModule.playerService.ECoin;
        PartnerTests.Frames(20);
        GameRun.Click(view + "InviteAchievedGrid/05/BTN_Get");
        GameRun.Until(() => GameObject.Find(view + "InviteAchievedGrid/05/BTN_Receive") != null);
        // The fifth entry's reward adds 100 to ECoin and leaves no invite reward to take.
        Assert.Equal(diamonds + 100, TeldatiaModuleManager.dataModule.playerService.ECoin);
        Assert.False(homepage.IsInviteCodeRewardCanReceive());
    }
}
