/*
 * Checks the homepage after login: what it shows, which buttons switch views, the side menu and
 * tips window, chat, the marquee and the treasure hint. The helpers look objects up under the
 * homepage root and wait for a HomepageView whose VIP label is filled. OpenChat builds on
 * OpenHomepage and opens the chat view. Tests that depend on time move the server clock forward
 * with SetServerTime instead of waiting, then run frames until the expected label appears.
 */
using System;
using UnityEngine;
using Xunit;

public class HomepageTests
{
    static GameObject Homepage(string child)
    {
        return GameObject.Find("UI Root/Homepage/" + child);
    }

    /// <summary>
    /// Runs frames until a homepage other than the given one has been shown (its VIP label is set).
    /// </summary>
    static HomepageView Shown(HomepageView before = null)
    {
        // Passing the previous view makes the wait skip it, so only a view built later counts;
        // with null, any homepage counts. An empty VIP label means the view exists but is not
        // filled yet.
        GameRun.Until(() => ViewManager.Inst.CurrentView is HomepageView && ViewManager.Inst.CurrentView != before
            && ((HomepageView)ViewManager.Inst.CurrentView).VipNickName.text != "");
        return (HomepageView)ViewManager.Inst.CurrentView;
    }

    static HomepageView OpenHomepage()
    {
        GameRun.LogIn();
        return Shown();
    }

    static ChatroomModule OpenChat()
    {
        OpenHomepage();
        UICamera.Notify(Homepage("ChatButton"), "OnClick", null);
        GameRun.Until(() => Homepage("ChatView(Clone)") != null);
        return TeldatiaModuleManager.chatroomModule;
    }

    [Fact]
    public void AfterLoginTheHomepageShowsThePlayerItsOpenSystemsAndItsHints()
    {
        HomepageView view = OpenHomepage();
        DataModule data = TeldatiaModuleManager.dataModule;

        // The VIP label must match both the service's class name and the rank text the login data
        // gives.
        Assert.Equal(data.playerService.vipData.className, Homepage("VipNickName").GetComponent<UILabel>().text);
        Assert.Equal("銅騎士", Homepage("VipNickName").GetComponent<UILabel>().text);
        Assert.Equal(data.playerService.Nickname, Homepage("HomepagePlayerInfoPane/nickname").GetComponent<UILabel>().text);
        Assert.True(Homepage("MissionPanel").activeSelf && Homepage("PvpPanel").activeSelf && Homepage("KachaPanel").activeSelf);
        Assert.False(view.HintMailSystem.activeSelf);
        // The login's 900 pieces of partner 2101000001 reach its next star rank (20).
        Assert.True(view.HintPartnerSystem.activeSelf);
        // The store list arrives after the homepage does, so the wait comes first. The hint must
        // then be lit exactly when some store passes IsStoreRemind.
        GameRun.Until(() => data.storeService.StoreList != null);
        Assert.Equal(data.storeService.StoreList.Exists(data.storeService.IsStoreRemind), view.HintStore.activeSelf);
        Assert.NotNull(GameObject.Find(Constants.HomepageSceneName));
    }

    [Fact]
    public void TappingTheMailBagPartnerAndKachaButtonsChangesTheView()
    {
        OpenHomepage();
        // Each pair gives a homepage button and the root object that its view creates under UI
        // Root.
        string[,] buttons = { { "MailButton", "MailView" }, { "BagButton", "Bag_new" }, { "PartnerButton", "PartnerSystemVer3" }, { "KachaPanel", "KachaSystem" } };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            string target = "UI Root/" + buttons[i, 1];
            UICamera.Notify(Homepage(buttons[i, 0]), "OnClick", null);
            // Both conditions must hold, so the switch is finished: the target view exists and the
            // homepage is gone.
            GameRun.Until(() => GameObject.Find(target) != null && GameObject.Find("UI Root/Homepage") == null);

            TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
            // buttons[i, 0] is read each time the condition runs, so this relies on the wait
            // ending before the loop moves i on.
            GameRun.Until(() => Homepage(buttons[i, 0]) != null && GameObject.Find(target) == null);
        }
    }

    [Fact]
    public void TheMenuOpensAndClosesAndTheTipsWindowListsTheSystemsWithSomethingWaiting()
    {
        HomepageView view = OpenHomepage();
        HomepageManager manager = view.GetComponent<HomepageManager>();
        Animator menu = view.MenuTop.GetComponent<Animator>();

        UICamera.Notify(Homepage("MenuButton"), "OnClick", null);
        // The first tap puts the menu animator into the opening state at once, and the second tap,
        // made after CanClick, puts it into the closing state.
        Assert.Equal("AnimaRightMenu1".GetHashCode(), menu.GetCurrentAnimatorStateInfo(0).fullPathHash);
        // Each further tap waits for CanClick, so it is not sent while the menu is still moving.
        GameRun.Until(manager.CanClick);
        UICamera.Notify(Homepage("MenuButton"), "OnClick", null);
        Assert.Equal("AnimaRightMenu2".GetHashCode(), menu.GetCurrentAnimatorStateInfo(0).fullPathHash);

        GameRun.Until(manager.CanClick);
        UICamera.Notify(Homepage("SystemTipButton"), "OnClick", null);
        GameRun.Until(() => Homepage("SystemTipWindow(Clone)/systemNames") != null);
        // The partner system's hint is lit at login.
        Assert.Contains("角色", Homepage("SystemTipWindow(Clone)/systemNames").GetComponent<UILabel>().text.Split('\n'));
    }

    [Fact]
    public void AChatSpeakersInfoShowsThemAndTheyCanBeInvitedAndBlacklisted()
    {
        ChatroomModule chat = OpenChat();
        // A player of the offline server's whom the player doesn't know speaks on the global channel.
        Packet.ChatMember stranger = new Packet.ChatMember() { playerId = 20006, nickname = "法蘭克", lv = 15, leaderPartnerId = 2101000001, inviteCode = "B000000006" };
        // TestChatMessage hands the module a message as if it had arrived, so the grid gains
        // exactly one row.
        chat.TestChatMessage(new Packet.ChatMessage() { chatChannelType = Packet.ChatChannelType.GLOBAL, speaker = stranger, message = "hi" });
        GameRun.Until(() => Homepage("ChatView(Clone)/chatMessageGrid").transform.childCount == 1);

        // Tapping the message row opens the speaker's info window, filled from the ChatMember
        // fields set above.
        UICamera.Notify(Homepage("ChatView(Clone)/chatMessageGrid").transform.GetChild(0).gameObject, "OnClick", null);
        string info = "ChatView(Clone)/playerInfoWindow/";
        Assert.Equal("法蘭克", Homepage(info + "nickname").GetComponent<UILabel>().text);
        Assert.Equal("B000000006", Homepage(info + "inviteCode").GetComponent<UILabel>().text);

        UICamera.Notify(Homepage(info + "BtnAddFriend"), "OnClick", null);
        GameRun.Until(() => TeldatiaModuleManager.dataModule.friendService.CheckIsThisFriendInviting(20006));
        // Blacklisting goes through a confirm window. Once the player is on the blacklist, the
        // info window is closed.
        UICamera.Notify(Homepage(info + "BtnAddBlack"), "OnClick", null);
        GameRun.Until(() => Homepage("MessageWindow(Clone)/confirmButton") != null);
        UICamera.Notify(Homepage("MessageWindow(Clone)/confirmButton"), "OnClick", null);
        GameRun.Until(() => chat.isPlayerIDInBlackList(20006));
        Assert.Null(Homepage("ChatView(Clone)/playerInfoWindow"));
    }

    [Fact]
    public void AGlobalMessageFromTheHomepageChatComesBackWithItsBannedWordsStarred()
    {
        ChatroomModule chat = OpenChat();
        // The global channel may already hold messages, so the new one is looked up at the old
        // count.
        int before = chat.globalChatMessage.chatMessages.Count;

        chat.CkeckMessageAndSend(Packet.ChatChannelType.GLOBAL, 0, "你是笨蛋嗎");
        GameRun.Until(() => chat.globalChatMessage.chatMessages.Count > before);

        Packet.ChatMessage message = chat.globalChatMessage.chatMessages[before];
        // The banned two-character word is replaced by two asterisks, one for each character, and
        // the rest of the text is kept.
        Assert.Equal("你是**嗎", message.message);
        Assert.Equal(TeldatiaModuleManager.dataModule.playerService.playerId, message.speaker.playerId);
        // The grid holds one row per message, so it grows by exactly one.
        GameRun.Until(() => Homepage("ChatView(Clone)/chatMessageGrid").transform.childCount == before + 1);
    }

    [Fact]
    public void TheMarqueeShowsTheLoginsDefaultMarqueeOnceItsTimeHasCome()
    {
        OpenHomepage();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        // Moving the server clock 61 seconds ahead is enough for the login's default marquee to
        // come due.
        time.SetServerTime(time.ConvertToServerTime(time.Now.AddSeconds(61)));

        // Every label under the marquee is searched, because the running text is not at a fixed
        // path.
        GameRun.Until(() => Array.Exists(Homepage("Marquee").GetComponentsInChildren<UILabel>(), label => label.text.StartsWith("時間設定1")));
    }

    [Fact]
    public void AMarqueeSetForASpecificTimeShowsWhenThatTimeComes()
    {
        OpenHomepage();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        // The marquee is limited to a window from now until ten minutes on. It also has one
        // specific time set at five minutes on.
        Packet.Marquee marquee = new Packet.Marquee() { sid = 2, type = Packet.Marquee.MarqueeType.DEFAULT, message = "定時公告", isTimeLimit = true, isSpecificTime = true,
            startTime = time.ConvertToServerTime(time.Now), endTime = time.ConvertToServerTime(time.Now.AddMinutes(10)), inervalTime = 10, repeat = 1 };
        marquee.SpecificTime.Add(time.Now.AddMinutes(5));
        TeldatiaModuleManager.FindModule<IMarqueeModule>().AddMarquees(new[] { marquee });
        // Setting the clock one second past the specific time, and still inside the window, should
        // bring the marquee up.
        time.SetServerTime(time.ConvertToServerTime(time.Now.AddMinutes(5).AddSeconds(1)));

        GameRun.Until(() => Array.Exists(Homepage("Marquee").GetComponentsInChildren<UILabel>(), label => label.text.StartsWith("定時公告")));
    }

    [Fact]
    public void AHolyTreasureGainedLightsTheTreasureHintUntilItsListIsSeen()
    {
        HomepageView view = OpenHomepage();
        // The login data gives no new treasure, so the hint starts dark.
        Assert.False(view.HintTreasureSystem.activeSelf);

        IHolyTreasureService holyTreasures = TeldatiaModuleManager.dataModule.holyTreasureService;
        holyTreasures.AddNewHolyTreasure(new Packet.HolyTreasure() { id = 1, holyTreasureId = 1 });
        // The hint is read when a homepage is built, so the view is changed again and the new view
        // is waited for.
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        view = Shown(view);
        Assert.True(view.HintTreasureSystem.activeSelf);

        // Clearing IsNew on the treasure just added turns the hint off on the next homepage.
        holyTreasures.HolyTreasures[holyTreasures.HolyTreasures.Count - 1].IsNew = false;
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        Assert.False(Shown(view).HintTreasureSystem.activeSelf);
    }
}
