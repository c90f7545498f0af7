/*
 * Each test logs in, opens the matching view where one exists, then calls the service directly.
 * Its coroutines run to the end through GameRun.Run. Server answers are awaited with GameRun.Until
 * on a flag set in a callback, or requested outright with GameRun.Ask. Bag contents, diamonds
 * (ECoin), money and VIP level are read before each action and compared after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs whose views the game has not: charts, daily reward, album and value packages, run
/// through their services.
/// </summary>
public class ServiceJobTests
{
    [Fact]
    public void ChartsGiveTheActivitiesThePlayersStandingAndAnExchange()
    {
        GameRun.LogIn();
        IChartsService charts = TeldatiaModuleManager.dataModule.chartsService;
        // The view is opened and waited for before UpdateData runs, so the data are fetched while
        // the charts system exists.
        TeldatiaModuleManager.guiModule.ChangeViewToChartsSystem();
        GameRun.Until(() => GameObject.Find("UI Root/ChartsSystem") != null);
        GameRun.Run(charts.UpdateData());

        Assert.Equal(new[] { 1, 2, 3 }, charts.GetSortChartsActivityDetail().Select(x => x.activityId));
        ChartsMyActivityInfo info = charts.GetChartsMyActivityInfo(2);
        Assert.Equal(info.myRank, charts.GetRank(2));
        Assert.Equal(info.myContribution, charts.GetContribution(2));
        Assert.Equal("-", charts.GetRankToString(9));
        Assert.Equal("1,234,567", charts.GetThousands(1234567));

        // A snapshot of the bag, so AssertAddedToBag can check that the exchanged packs arrived on
        // top of it.
        Dictionary<long, int> before = GameRun.BagAmounts();
        Acquisition got = null;
        charts.ExchangePersonalReward(2, 1, items => got = items);
        GameRun.Until(() => got != null);
        GameRun.AssertAddedToBag(before, got.packs);
    }

    [Fact]
    public void TodaysSignInIsTakenOnceAndAMissedDayIsPaidFor()
    {
        GameRun.LogIn();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        DateTime now = time.Now;
        // Fixes the server clock to noon on the 15th, so that day 15 is today and day 14 is a
        // missed day.
        time.SetServerTime(time.ConvertToServerTime(new DateTime(now.Year, now.Month, 15, 12, 0, 0)));
        IDailyRewardService daily = TeldatiaModuleManager.dataModule.dailyRewardServive;
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        TeldatiaModuleManager.guiModule.ChangeViewToDailyRewardView();
        GameRun.Until(() => DailyRewardManager.Instance != null);
        daily.DailyRewardStateInit();
        // Waits until the first day's data has arrived from the service before it is counted and
        // read.
        GameRun.Until(() => daily.GetDailyRewardData(0) != null);
        Assert.Equal(1, daily.GetDailyRewardCount());
        Assert.False(daily.IsTodayReceived());

        int diamonds = player.ECoin;
        DailyRewardPacketRes taken = GameRun.Ask<DailyRewardPacketRes>(new DailyRewardPacket() { day = 15, type = 0 });
        // The service takes a zero-based index, 14 for day 15, and applies the answer to its own
        // state and the player's.
        daily.SetupReceiveDailyRewardItem(14, taken);
        Assert.True(daily.IsTodayReceived());
        Assert.Equal(diamonds + 20, player.ECoin);
        // A second claim for today is refused with -1.
        Assert.Equal(-1, GameRun.Ask<DailyRewardPacketRes>(new DailyRewardPacket() { day = 15, type = 0 }).errorCode);

        // A past day asked with type 0 is refused with -3; type 1 is the back-sign that pays for
        // the missed day.
        Assert.Equal(-3, GameRun.Ask<DailyRewardPacketRes>(new DailyRewardPacket() { day = 14, type = 0 }).errorCode);
        int money = player.Money;
        DailyRewardPacketRes backSigned = GameRun.Ask<DailyRewardPacketRes>(new DailyRewardPacket() { day = 14, type = 1 });
        daily.SetupBackSigngResPacket(13, backSigned);
        // The back-sign costs 50 diamonds and brings in 14000 money.
        Assert.Equal(diamonds + 20 - 50, player.ECoin);
        Assert.Equal(money + 14000, player.Money);
        Assert.Equal(1, daily.GetBackSignCount());
        Assert.Equal(100, DailyRewardManager.Instance.GetBackSignNeedItemAmount().amount);
    }

    [Fact]
    public void TheAlbumHoldsTheOpenedChaptersAndTheOwnedCharactersWithTheirStories()
    {
        GameRun.LogIn();
        IAlbumService album = TeldatiaModuleManager.dataModule.albumService;
        TeldatiaModuleManager.guiModule.ChangeViewToAlbum();
        // Each sync runs to the end before the lists are read, and the stories come from the
        // character last synced in detail.
        GameRun.Run(album.SyncChapterData());
        GameRun.Run(album.SyncFettersData());
        GameRun.Run(album.SyncCharacterData());
        GameRun.Run(album.SyncCharacterDetailData(2101000001));

        Assert.Equal(new long[] { 1, 2 }, album.chapterData.Select(x => x.id));
        Assert.Equal(new[] { 1 }, album.fettersData.Select(x => x.id));
        Assert.Equal(new long[] { 1, 2 }, album.characterData.Select(x => x.id));
        Assert.Equal(new long[] { 1501001011, 1501001012 }, album.stories.Select(x => x.id));

        GameRun.Run(album.SyncCharacterDetailData(2103000001));
        // 2103000001 has no stories, so syncing it replaces the earlier list with an empty one.
        Assert.Empty(album.stories);
    }

    [Fact]
    public void ValuePackagesAreBoughtWithDiamondsAndACashOneFailsUnpaid()
    {
        GameRun.LogIn();
        IPackageSystemService packages = TeldatiaModuleManager.dataModule.packageSystemService;
        IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
        // The small money-god list holds two goods, and the package reads as over until its open
        // time is sent.
        Assert.Equal(2, packages.getSmallMoneyGodGoodsPackageList());
        Assert.True(packages.getSmallMoneyGodPackageIsOver());

        ValuePackage moneyGod = new ValuePackage() { id = 2, type = ValuePackage.ValuePackageType.GodofWealth };
        int opened = 1;
        // opened starts at 1, so the wait only ends on the success code 0; the same holds for
        // bought below.
        packages.SendPackageOpenTimePacket(moneyGod, error => opened = error);
        GameRun.Until(() => opened == 0);
        Assert.False(packages.getSmallMoneyGodPackageIsOver());
        // Opening starts a window that ends more than 23 hours from now.
        Assert.True(packages.getSmallMoneyGodPackageReciprocalTime() > TeldatiaModuleManager.timeModule.Now.AddHours(23));

        int diamonds = player.ECoin;
        int bought = 1;
        packages.SendPackageBuyTypePacket(moneyGod, (error, items) => bought = error);
        GameRun.Until(() => bought == 0);
        // The package costs 100 diamonds and gives back between 120 and 150, the range the test
        // allows.
        Assert.InRange(player.ECoin, diamonds - 100 + 120, diamonds - 100 + 150);

        diamonds = player.ECoin;
        int materials = TeldatiaModuleManager.dataModule.bagService.FindByItemId(1701000001).amount;
        bought = 1;
        packages.SendPackageBuyTypePacket(new ValuePackage() { id = 1, type = ValuePackage.ValuePackageType.Material }, (error, items) => bought = error);
        GameRun.Until(() => bought == 0);
        Assert.Equal(materials + 10, TeldatiaModuleManager.dataModule.bagService.FindByItemId(1701000001).amount);
        // Ten materials for 30 diamonds, after which the buy count reads 11.
        Assert.Equal(diamonds - 30, player.ECoin);
        Assert.Equal(11, packages.BuyMaterialCount);

        diamonds = player.ECoin;
        int vip = player.vipLevel;
        int result = 1;
        // Cash product 6 goes through the IAP module, whose billing answers -1 and leaves diamonds
        // and VIP level unchanged.
        TeldatiaModuleManager.iapSdkModule.BuyOneProductForPackageSystem(6, (error, items, vipLevel, purchase) => result = error);
        GameRun.Until(() => result != 1);
        Assert.Equal(-1, result);
        Assert.Equal(diamonds, player.ECoin);
        Assert.Equal(vip, player.vipLevel);

        // Asked for as a diamond package instead, the same id 6 is refused with -2 and nothing is
        // taken.
        packages.SendPackageBuyTypePacket(new ValuePackage() { id = 6, type = ValuePackage.ValuePackageType.LevelUp }, (error, items) => result = error);
        GameRun.Until(() => result == -2);
        Assert.Equal(diamonds, player.ECoin);
    }
}
