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
        GameRun.Until(() => ViewManager.Inst.CurrentView is HomepageView && ViewManager.Inst.CurrentView != before
            && ((HomepageView)ViewManager.Inst.CurrentView).VipNickName.text != "");
        return (HomepageView)ViewManager.Inst.CurrentView;
    }

    static HomepageView OpenHomepage()
    {
        GameRun.LogIn();
        return Shown();
    }

    [Fact]
    public void AfterLoginTheHomepageShowsThePlayerItsOpenSystemsAndItsHints()
    {
        HomepageView view = OpenHomepage();
        DataModule data = TeldatiaModuleManager.dataModule;

        Assert.Equal(data.playerService.vipData.className, Homepage("VipNickName").GetComponent<UILabel>().text);
        Assert.Equal("銅騎士", Homepage("VipNickName").GetComponent<UILabel>().text);
        Assert.Equal(data.playerService.Nickname, Homepage("HomepagePlayerInfoPane/nickname").GetComponent<UILabel>().text);
        Assert.True(Homepage("MissionPanel").activeSelf && Homepage("PvpPanel").activeSelf && Homepage("KachaPanel").activeSelf);
        Assert.False(view.HintMailSystem.activeSelf);
        // The login's 900 pieces of partner 2101000001 reach its next star rank (20).
        Assert.True(view.HintPartnerSystem.activeSelf);
        GameRun.Until(() => data.storeService.StoreList != null);
        Assert.Equal(data.storeService.StoreList.Exists(data.storeService.IsStoreRemind), view.HintStore.activeSelf);
        Assert.NotNull(GameObject.Find(Constants.HomepageSceneName));
    }

    [Fact]
    public void TappingTheMailBagPartnerAndKachaButtonsChangesTheView()
    {
        OpenHomepage();
        string[,] buttons = { { "MailButton", "MailView" }, { "BagButton", "Bag_new" }, { "PartnerButton", "PartnerSystemVer3" }, { "KachaPanel", "KachaSystem" } };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            string target = "UI Root/" + buttons[i, 1];
            UICamera.Notify(Homepage(buttons[i, 0]), "OnClick", null);
            GameRun.Until(() => GameObject.Find(target) != null && GameObject.Find("UI Root/Homepage") == null);

            TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
            GameRun.Until(() => Homepage(buttons[i, 0]) != null && GameObject.Find(target) == null);
        }
    }

    [Fact]
    public void AGlobalMessageFromTheHomepageChatComesBackWithItsBannedWordsStarred()
    {
        OpenHomepage();
        ChatroomModule chat = TeldatiaModuleManager.chatroomModule;
        UICamera.Notify(Homepage("ChatButton"), "OnClick", null);
        GameRun.Until(() => Homepage("ChatView(Clone)") != null);
        int before = chat.globalChatMessage.chatMessages.Count;

        chat.CkeckMessageAndSend(Packet.ChatChannelType.GLOBAL, 0, "你是笨蛋嗎");
        GameRun.Until(() => chat.globalChatMessage.chatMessages.Count > before);

        Packet.ChatMessage message = chat.globalChatMessage.chatMessages[before];
        Assert.Equal("你是**嗎", message.message);
        Assert.Equal(TeldatiaModuleManager.dataModule.playerService.playerId, message.speaker.playerId);
        GameRun.Until(() => Homepage("ChatView(Clone)/chatMessageGrid").transform.childCount == before + 1);
    }

    [Fact]
    public void TheMarqueeShowsTheLoginsDefaultMarqueeOnceItsTimeHasCome()
    {
        OpenHomepage();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        time.SetServerTime(time.ConvertToServerTime(time.Now.AddSeconds(61)));

        GameRun.Until(() => Array.Exists(Homepage("Marquee").GetComponentsInChildren<UILabel>(), label => label.text.StartsWith("時間設定1")));
    }

    [Fact]
    public void AHolyTreasureGainedLightsTheTreasureHintUntilItsListIsSeen()
    {
        HomepageView view = OpenHomepage();
        Assert.False(view.HintTreasureSystem.activeSelf);

        IHolyTreasureService holyTreasures = TeldatiaModuleManager.dataModule.holyTreasureService;
        holyTreasures.AddNewHolyTreasure(new Packet.HolyTreasure() { id = 1, holyTreasureId = 1 });
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        view = Shown(view);
        Assert.True(view.HintTreasureSystem.activeSelf);

        holyTreasures.HolyTreasures[holyTreasures.HolyTreasures.Count - 1].IsNew = false;
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        Assert.False(Shown(view).HintTreasureSystem.activeSelf);
    }
}
