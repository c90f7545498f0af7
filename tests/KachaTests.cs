/*
 * Drives the kacha screen. Each test logs in to the homepage, waits for the IAP goods, opens the
 * first machine's page, then draws through its buttons and confirm windows. Draw registers a
 * handler that captures the server's KachaPacketRes, and it reads the cost shown in the window.
 * Tests can then check the diamond balance as the start minus the cost plus the diamonds won. They
 * also check that partners, items and holy treasures reach their services and the result panes.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class KachaTests
{
    const string Machine = "UI Root/KachaSystem/kachaList/KachaObject0/kachaObjectShopCoinType/";

    /// <summary>
    /// Logs in and, once the homepage is shown, taps its kacha button, up to the first machine's
    /// page.
    /// </summary>
    static DataModule OpenKacha()
    {
        GameRun.LogInToHomepage();
        // The homepage asks for the IAP store's list; it is in once its goods are.
        GameRun.Until(() => TeldatiaModuleManager.iapSdkModule.SellItemList.Count > 0);
        Tap("UI Root/Homepage/KachaPanel");
        GameRun.Until(() => GameObject.Find(Machine + "singleKachaButton") != null);
        return TeldatiaModuleManager.dataModule;
    }

    static void Tap(string path)
    {
        GameRun.Until(() => GameObject.Find(path) != null);
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
    }

    /// <summary>
    /// Taps a draw button, then the confirm button of the window it opens; returns the cost the
    /// window asked for, and the server's answer once the draw is shown.
    /// </summary>
    static KachaPacketRes Draw(string button, string window, out int cost)
    {
        KachaPacketRes answer = null;
        // The handler is registered before the tap so that the answer cannot arrive unseen; answer
        // stays null until it does.
        TeldatiaModuleManager.networkModule.AddPacketHandler<KachaPacketRes>(res => answer = res);
        Tap(Machine + button);
        GameRun.Until(() => GameObject.Find("UI Root/KachaSystem/" + window + "/confirmButton") != null);
        // The free draw's window has no cost label, so the null-conditional gives null and the
        // cost is 0.
        UILabel costLabel = GameObject.Find("UI Root/KachaSystem/" + window + "/consumeWindow/costAmount")?.GetComponent<UILabel>();
        // int.Parse throws if the label text is not a plain integer.
        cost = costLabel != null ? int.Parse(costLabel.text) : 0;
        Tap("UI Root/KachaSystem/" + window + "/confirmButton");
        GameRun.Until(() => answer != null);
        // The draw buttons take no tap for half a second after one.
        PartnerTests.Frames(20);
        return answer;
    }

    static int Diamonds(IEnumerable<KachaResult> results)
    {
        // Only results with an acquisition count. Their packs are flattened and only SHOP_COIN
        // amounts are summed, so packs of 50 and 20 diamonds plus one other item give 70.
        return results.Where(x => x.acquisition != null).SelectMany(x => x.acquisition.packs).Where(x => x.itemId == Constants.ItemId.SHOP_COIN).Sum(x => x.amount);
    }

    [Fact]
    public void ASingleDrawIsFreeOnceThenTakesItsDiamondsAndShowsTheHolyTreasureItGives()
    {
        DataModule data = OpenKacha();
        int diamonds = data.playerService.ECoin;
        int holyTreasures = data.holyTreasureService.HolyTreasures.Count;

        int cost;
        // The first single draw is free, so it opens NewMessageWindow rather than the cost window.
        KachaPacketRes free = Draw("singleKachaButton", "NewMessageWindow(Clone)", out cost);

        Assert.Equal(diamonds + Diamonds(free.kachaResultList), data.playerService.ECoin);
        Assert.Equal(holyTreasures + 1, data.holyTreasureService.HolyTreasures.Count);
        Assert.Equal(free.kachaResultList[0].itemAmount.item.name, GameObject.Find("UI Root/KachaSystem/itemResult/itemNameText").GetComponent<UILabel>().text);
        // After the free draw the next free time lies in the future, so the second single draw
        // goes through the cost window.
        Assert.True(data.kachaService.GetKachaList()[0].NextFreeTime > TeldatiaModuleManager.timeModule.Now);

        diamonds = data.playerService.ECoin;
        KachaPacketRes paid = Draw("singleKachaButton", "CostWindow(Clone)", out cost);

        Assert.True(cost > 0);
        Assert.Equal(diamonds - cost + Diamonds(paid.kachaResultList), data.playerService.ECoin);
        Assert.Equal(holyTreasures + 2, data.holyTreasureService.HolyTreasures.Count);
    }

    [Fact]
    public void ATenDrawTakesItsDiamondsAndItsPartnersItemsAndHolyTreasureLandInTheServicesAndTheResultPane()
    {
        DataModule data = OpenKacha();
        // Clearing the partners means GetMyPartnerByID can only find partners that the draw itself
        // added.
        data.partnerService.partners = new Partner[0];
        int diamonds = data.playerService.ECoin;
        int holyTreasures = data.holyTreasureService.HolyTreasures.Count;
        Dictionary<long, int> bag = GameRun.BagAmounts();

        int cost;
        KachaPacketRes answer = Draw("tenKachaButton", "CostWindow(Clone)", out cost);

        Assert.Equal(10, answer.kachaResultList.Count);
        Assert.Equal(diamonds - cost + Diamonds(answer.kachaResultList), data.playerService.ECoin);
        foreach (KachaResult result in answer.kachaResultList.Where(x => x.partner != null))
        {
            Assert.NotNull(data.partnerService.GetMyPartnerByID(result.partner.id));
        }
        // Diamonds are left out of the bag check because they go to ECoin instead.
        GameRun.AssertAddedToBag(bag, answer.kachaResultList.Where(x => x.acquisition != null).SelectMany(x => x.acquisition.packs).Where(x => x.itemId != Constants.ItemId.SHOP_COIN));
        Assert.Equal(holyTreasures + 1, data.holyTreasureService.HolyTreasures.Count);
        // With this data the first result is a partner and the tenth is an item, shown in rows
        // item0 and item9.
        Assert.Equal(answer.kachaResultList[0].partner.detail.name, GameObject.Find("UI Root/KachaSystem/tenResult/kachaItemsGrid/item0/nameText").GetComponent<UILabel>().text);
        Assert.Equal(answer.kachaResultList[9].itemAmount.item.name, GameObject.Find("UI Root/KachaSystem/tenResult/kachaItemsGrid/item9/nameText").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ADrawWithoutEnoughDiamondsIsNotSentAndOffersTheDiamondPacksInstead()
    {
        DataModule data = OpenKacha();
        // 30 diamonds is below the ten-draw cost.
        data.playerService.ECoin = 30;
        bool sent = false;
        // sent turns true if any KachaPacketRes arrives, which would mean a request was sent.
        TeldatiaModuleManager.networkModule.AddPacketHandler<KachaPacketRes>(res => sent = true);

        Tap(Machine + "tenKachaButton");
        Tap("UI Root/KachaSystem/CostWindow(Clone)/confirmButton");
        // Without enough diamonds, the confirm opens the buy-diamond window instead of sending the
        // draw.
        GameRun.Until(() => GameObject.Find("UI Root/KachaSystem/BuyDiamondWindow(Clone)/itemGrid/item0") != null);

        Assert.False(sent);
        Assert.Equal(30, data.playerService.ECoin);
        // The first row of the buy-diamond window must match the first entry that
        // GoodECoinList(1000) returns.
        Assert.Equal(TeldatiaModuleManager.iapSdkModule.GoodECoinList(1000)[0].name, GameObject.Find("UI Root/KachaSystem/BuyDiamondWindow(Clone)/itemGrid/item0/title").GetComponent<UILabel>().text);
    }
}
