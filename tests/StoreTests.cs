/*
 * Logs in to the homepage and waits for the IAP product list, then drives the store, IAP store and
 * VIP window through taps and service coroutines. Find here waits until an active object is at the
 * path before returning it, and Tap sends OnClick, then runs 20 frames. Purchases are checked
 * against bag, diamond, money and VIP values read beforehand; server answers are caught by
 * one-time packet handlers registered before the request.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static DataModule OpenHomepage()
    {
        GameRun.LogInToHomepage();
        // Homepage setup counts as done only once the IAP module lists at least one product.
        GameRun.Until(() => TeldatiaModuleManager.iapSdkModule.SellItemList.Count > 0);
        return TeldatiaModuleManager.dataModule;
    }

    static GameObject Find(string path)
    {
        // GameObject.Find only sees active objects, so this waits until the object at the path is
        // both present and shown.
        GameRun.Until(() => GameObject.Find(path) != null);
        return GameObject.Find(path);
    }

    static void Tap(string path)
    {
        UICamera.Notify(Find(path), "OnClick", null);
        // A window's buttons take no tap for half a second after one.
        for (int i = 0; i < 20; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    [Fact]
    public void TheStoreListsAStoresGoodsSellsOneForItsMoneyAndRefreshesTheListForDiamonds()
    {
        DataModule data = OpenHomepage();
        IStoreService stores = data.storeService;
        Tap("UI Root/Homepage/StorePanel");
        GameRun.Until(() => ViewManager.Inst.CurrentView is StoreSystem);
        // The offline server makes up its stores, and some lists hold no open one.
        for (int i = 0; i < 20 && (stores.StoreList == null || stores.StoreList.Count == 0); i++)
        {
            GameRun.Run(stores.UpdateStoreData());
        }
        Store store = stores.StoreList[0];

        GameRun.Run(stores.UpdateGoodsData(store));
        StoreGoods goods = stores.GetGoodsPacket(store).storeGoodsList[0];
        // A negative special offer means there is none, so the sell price is charged.
        int cost = goods.specialOffer < 0 ? goods.sellPrice : goods.specialOffer;
        // Adds exactly the price in the goods' own money so the buy does not fail for lack of it.
        data.bagService.AddItem(goods.useMoney, cost);
        Dictionary<long, int> held = GameRun.BagAmounts();
        BuyGoodsPacketRes bought = null;
        // Added with no count, so the handler catches only this answer; bought then carries the
        // packs the server gave.
        TeldatiaModuleManager.networkModule.AddPacketHandler<BuyGoodsPacketRes>(res => bought = res);
        GameRun.Run(stores.BuyGoods(store, goods));

        Assert.True(stores.GetResponse());
        // The price is taken, then the goods come in.
        GameRun.AssertAddedToBag(held, new[] { new Pack() { itemId = goods.useMoney, amount = -cost }, bought.item.packs[0] });

        // Refresh tickets the goods gave are dropped, so that the refresh is paid in diamonds.
        data.bagService.AddItem(Constants.ItemId.STORE_REFRESH_TICKET, -data.bagService.FindByItemId(Constants.ItemId.STORE_REFRESH_TICKET).amount);
        RefreshGoodsPacketRes before = stores.GetGoodsPacket(store);
        // The diamond cost is read from the goods packet before the refresh changes it.
        int refreshCost = stores.GetRefreshCostShopCoin(before);
        int diamonds = data.playerService.ECoin;
        RefreshGoodsPacketRes refreshed = null;
        TeldatiaModuleManager.networkModule.AddPacketHandler<RefreshGoodsPacketRes>(res => refreshed = res);
        GameRun.Run(stores.RefreshGoodsData(store));

        Assert.True(stores.GetResponse());
        Assert.Equal(diamonds - refreshCost, data.playerService.ECoin);
        // Ids are compared after sorting, so the service's stored list must hold the same goods as
        // the server's answer, whatever their order.
        Assert.Equal(refreshed.storeGoodsList.Select(x => x.id).OrderBy(x => x), stores.GetGoodsPacket(store).storeGoodsList.Select(x => x.id).OrderBy(x => x));
    }

    [Fact]
    public void TheIapStoreListsItsProductsButTheBillingTakesNoPaymentSoBuyingOneLeavesDiamondsAndVipAsTheyWere()
    {
        DataModule data = OpenHomepage();
        IIapSdkModule iap = TeldatiaModuleManager.iapSdkModule;
        TeldatiaModuleManager.guiModule.ChangeViewToIapStore();
        Find("UI Root/" + Constants.ViewAssetID.IAP_STORE_VIEW);

        int? listed = null;
        iap.GetVersion(errorCode => listed = errorCode);
        GameRun.Until(() => listed != null);

        // GetVersion answers with CannotPaymentErrorCode, yet the product list is still filled
        // with six products.
        Assert.Equal(IapSdkModule.CannotPaymentErrorCode, listed);
        Assert.Equal(6, iap.SellItemList.Count);
        Assert.Contains(iap.SellItemList, x => x.name == "600鑽石" && x.costAmount == 30);

        int diamonds = data.playerService.ECoin;
        int vipLevel = data.playerService.vipLevel;
        int vipExp = data.playerService.vipExp;
        long? bought = null;
        iap.BuyOneProduct(iap.SellItemList[0].product_Id, result => bought = result);
        GameRun.Until(() => bought != null);

        Assert.Equal(-1, bought);
        Assert.Equal(diamonds, data.playerService.ECoin);
        Assert.Equal(vipLevel, data.playerService.vipLevel);
        Assert.Equal(vipExp, data.playerService.vipExp);
    }

    [Fact]
    public void TheVipWindowShowsTheLevelItsPrivilegesAndRewardsAndSellsTheRewardPackForDiamondsOnce()
    {
        DataModule data = OpenHomepage();
        TeldatiaModuleManager.guiModule.ChangeViewToVIP();
        string window = "UI Root/Homepage/IAPStoreVIPWindow(Clone)/";
        // Waits until the first reward slot is both built and shown.
        GameRun.Until(() => GameObject.Find(window + "reward0") != null && GameObject.Find(window + "reward0").activeSelf);
        VipData vip = data.playerService.vipData;
        // The reward pack is indexed by the player's current VIP level.
        VipRewardData pack = data.vipService.GetVipRewardData()[vip.vipLevel];

        Assert.Contains(vip.className, Find(window + "vipContentTitleBigLabel").GetComponent<UILabel>().text);
        // The grid holds one child per line of the VIP content text.
        Assert.Equal(vip.vipContent.Split('\n').Length, Find(window + "vipGrid").transform.childCount);
        Assert.Equal(pack.itemAmount_1.ToString(), Find(window + "reward0/itemObject/itemAmountText").GetComponent<UILabel>().text);
        Assert.False(GameObject.Find(window + "reward2") != null);

        int diamonds = data.playerService.ECoin;
        int money = data.playerService.Money;
        Tap(window + "Btn_VipBuy");
        Tap(window + "vipMessageWindow/buyButton");
        UIButton confirm = Find("UI Root/Homepage/RewardWindow(Clone)/confirmButton").GetComponent<UIButton>();
        // Waits for the reward window's confirm button to become enabled before tapping it.
        GameRun.Until(() => confirm.isEnabled);
        Tap("UI Root/Homepage/RewardWindow(Clone)/confirmButton");

        // Diamonds drop by the price and rise by the pack's first item amount, while money rises
        // by the second.
        Assert.Equal(diamonds - pack.sellPrice + pack.itemAmount_1, data.playerService.ECoin);
        Assert.Equal(money + pack.itemAmount_2, data.playerService.Money);
        Assert.True(Find(window + "soldout").activeSelf && Find(window + "mask").activeSelf);

        Tap(window + "closeButton");
        // Reopening builds the window again; soldout still showing means the sale is remembered
        // past this window.
        TeldatiaModuleManager.guiModule.ChangeViewToVIP();
        GameRun.Until(() => GameObject.Find(window + "reward0") != null);
        Assert.True(Find(window + "soldout").activeSelf);
    }
}
