/*
 * Tests the mailbox in two ways. Through the UI after login, it reads, receives, takes everything
 * and deletes. On a fresh MailService, it checks merging and receiving rules directly, without the
 * UI. Find searches MailManager's list and returns null once a mail has been removed, which the UI
 * test uses to confirm deletion and removal. Rows in the mail grid are named by mail id, so the
 * paths follow the mail ids.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class MailTests
{
    static void Click(string path)
    {
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    static Mail Find(int id)
    {
        // FirstOrDefault yields null when no mail has that id.
        return MailManager.Instance.MailList.FirstOrDefault(x => x.id == id);
    }

    [Fact]
    public void TheMailboxReadsReceivesTakesEverythingAndDeletes()
    {
        GameRun.LogIn();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        TeldatiaModuleManager.guiModule.ChangeViewToMail();
        GameRun.Until(() => GameObject.Find("UI Root/MailView/mailGrid/Mail15") != null);
        // The login's mailbox holds 9 mails.
        Assert.Equal(9, MailManager.Instance.MailList.Count);

        Click("UI Root/MailView/mailGrid/Mail15");
        GameRun.Until(() => GameObject.Find("UI Root/MailView/titleLabel").GetComponent<UILabel>().text != "");
        Assert.Equal("領地徵收結算5！", GameObject.Find("UI Root/MailView/titleLabel").GetComponent<UILabel>().text);
        // Opening a mail marks it HadRead.
        Assert.Equal((int)MailConstant.HadRead, Find(15).state);

        int money = bag.itemMoney.amount;
        Click("UI Root/MailView/receiveButton");
        GameRun.Until(() => GameObject.Find("UI Root/MailView/itemsWindow") != null);
        // Mail 15 gives 1500 money and 15 of item 1700000007, then becomes HadReadReceived.
        Assert.Equal(money + 1500, bag.itemMoney.amount);
        Assert.Equal(15, bag.FindByItemId(1700000007L).amount);
        Assert.Equal((int)MailConstant.HadReadReceived, Find(15).state);
        Click("UI Root/MailView/itemsWindow/closeButton");

        int diamonds = bag.itemEcoin.amount;
        Click("UI Root/MailView/receiveAllButton");
        GameRun.Until(() => GameObject.Find("UI Root/MailView/itemsWindow") != null);
        // Taking everything adds 1 + 500 * 3 = 1501 diamonds.
        Assert.Equal(diamonds + 1 + 500 * 3, bag.itemEcoin.amount);
        // Mail 19 is removed once its attachments are taken, while the rest with attachments stay
        // as HadReadReceived.
        Assert.Null(Find(19));
        Assert.All(MailManager.Instance.MailList.Where(x => x.attachments.Count > 0), x => Assert.Equal((int)MailConstant.HadReadReceived, x.state));
        Click("UI Root/MailView/itemsWindow/closeButton");

        GameRun.Until(() => GameObject.Find("UI Root/MailView/mailGrid/Mail11") != null);
        Click("UI Root/MailView/mailGrid/Mail11");
        GameRun.Until(() => GameObject.Find("UI Root/MailView/titleLabel").GetComponent<UILabel>().text == "短內容");
        Click("UI Root/MailView/deleteButton");
        // Deleting removes the mail both from the manager's list and from the grid.
        GameRun.Until(() => Find(11) == null && GameObject.Find("UI Root/MailView/mailGrid/Mail11") == null);

        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        GameRun.Until(() => GameObject.Find("UI Root/MailView") == null);
        // Reopening the mail view checks that the deletion persists.
        TeldatiaModuleManager.guiModule.ChangeViewToMail();
        GameRun.Until(() => GameObject.Find("UI Root/MailView/mailGrid/Mail13") != null);
        Assert.Null(Find(11));
    }

    [Fact]
    public void NewMailReplacesTheStoredOneAndMailNotYetDueStaysHidden()
    {
        // A service of its own, outside the module manager, so the test controls all of its mail.
        MailService service = new MailService();
        service.Initialize();
        Mail stored = new Mail() { id = 1, time = 100, state = (int)MailConstant.NoRead };
        Mail later = new Mail() { id = 2, time = 900 };
        service.SetLocalMailList(new List<Mail>() { stored, later });
        Mail renewed = new Mail() { id = 1, time = 100, state = (int)MailConstant.HadRead };
        // renewed has the same id as stored, so the merge puts it in stored's place.
        service.MergedNewMail(new List<Mail>() { renewed });

        // With 500 as the limit, mail 2 at time 900 is left out and only the merged mail 1 is
        // returned.
        List<Mail> shown = service.GetNewAndLocalMailList(500);

        Assert.Equal(new[] { renewed }, shown);
        // The local count still includes the hidden later mail.
        Assert.Equal(2, service.GetLacalMailCount());
    }

    [Fact]
    public void ReceivingTakesASystemMailAwayAndKeepsAGameManagersMailAsReceived()
    {
        MailService service = new MailService();
        service.Initialize();
        Mail system = new Mail() { id = 1, from = (int)MailConstant.FromSystem, state = (int)MailConstant.HadRead };
        Mail gm = new Mail() { id = 2, from = (int)MailFrom.GameManager, state = (int)MailConstant.NoRead };
        Mail plain = new Mail() { id = 3, from = (int)MailFrom.GameManager, state = (int)MailConstant.NoRead };
        gm.attachments.Add(new MailAttachment() { itemId = 1, amount = 1 });
        system.attachments.Add(new MailAttachment() { itemId = 1, amount = 1 });
        service.SetLocalMailList(new List<Mail>() { system, gm, plain });

        // All three mails are sent to receive; only system and gm have attachments.
        service.OnAskGetAllMailAttachment(new List<Mail>() { system, gm, plain });

        // The system mail is removed, while gm stays and becomes HadReadReceived; plain, with
        // nothing attached, stays NoRead.
        Assert.Equal(new[] { gm, plain }, service.GetLocalMailList());
        Assert.Equal((int)MailConstant.HadReadReceived, gm.state);
        Assert.Equal((int)MailConstant.NoRead, plain.state);
    }
}
