/*
 * Simulates server replies for cash goods, the infinite mode, the purify bingo board, Kacha draws
 * and machine listings, and league creation and browsing. Each handler is a coroutine that builds
 * a response packet from fixed values, Unity random numbers and data read through
 * TeldatiaModuleManager, usually waits half a second, and then passes the packet to AddPacket.
 * Class fields carry state between calls: totalRankPoint is reset when a battle starts, grows with
 * each half-battle result, and is reported by the half-battle and final-result replies. The league
 * handlers keep the player's league and role and cache the browse and search lists, and three
 * helpers turn random picks into comma-joined id strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Packet;
using System.Linq;

/// <summary>
/// 虛擬伺服器。
/// </summary>
public partial class VirtualServer : INetwork
{
    /// <summary>
    /// Builds a fixed 30-priced goods entry whose purchase grants 45 diamonds plus a 2500-diamond
    /// bonus. Both item ids are looked up from ParameterData, so they follow whatever
    /// COIN_ID_DIAMOND maps to.
    /// </summary>
    private CashGoods CreateCashGoodsActionTime()
    {
        CashGoods cash = new CashGoods()
        {
            goodId = 997,
            tag = 1,
            type = 2,
            sellPrice = 30,
            sellText = "[000000ff]30鑽 +[-] [0075ffff]45鑽石[-]",
            productId = "teldatia.app.eoa_30",
            SellTitle = "30鑽石",
            iconSprite = "ImgTreaChestIcon_03"
        };

        var time = TeldatiaModuleManager.timeModule;
        // The window runs from five hours before now to three hours after, both converted to
        // server time. Now therefore falls inside it.
        var actionTime = new CashGoodsDoubleTimes
        {
            goodId = cash.goodId,
            DoubleRatio = 150,
            startTime = time.ConvertToServerTime(time.Now.AddHours(-5)),
            EndTime = time.ConvertToServerTime(time.Now.AddHours(3))
        };
        cash.getItems.Add(new ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
        cash.bounusGet.Add(new ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 2500 });

        return cash;
    }

    /// <summary>
    /// Builds the month-card goods entry. It grants 450 diamonds at purchase and lists a bonus of 0
    /// diamonds.
    /// </summary>
    private CashGoods CreateMonthCashGoods()
    {
        CashGoods cash = new CashGoods()
        {
            goodId = 999,
            tag = 2,
            type = 3,
            sellPrice = 30,
            sellText = "[000000ff]月卡購買450，每日再返還[-][0075ffff]150[-]",
            productId = "teldatia.app.eoa_30",
            SellTitle = "450鑽石月卡",
            iconSprite = "ImgTreaChestIcon_02"
        };
        cash.getItems.Add(new ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 450 });
        cash.bounusGet.Add(new ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 0 });

        return cash;
    }

    /// <summary>
    /// Returns a fixed VIP level and purchase total after half a second, whatever the request
    /// holds.
    /// </summary>
    private IEnumerator OnCashInfoFromBackendToClientPacket()
    {
        CashInfoFromBackendToClientPacket resPacket = new CashInfoFromBackendToClientPacket()
        {
            vipLevel = 5,
            nowPurchaseMoney = 37755,
        };
        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Stores the bag's infinite-ticket item and a new serial id in class fields before replying,
    /// so later handlers see the same ticket object and serial id. The reply copies the ticket
    /// amount and sets the last ticket refill to one minute before now.
    /// </summary>
    private IEnumerator OnInfiniteInitPacket(InfiniteInitPacket packet)
    {
        infiniteTicket = TeldatiaModuleManager.dataModule.bagService.itemInfiniteTicket;
        serialId = GetRandomPackId();
        InfiniteInitPacketRes resPacket = new InfiniteInitPacketRes()
        {
            serverSerialId = serialId,
            lastAddTicketTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(-1)),
            buyTimes = 0,
            result = 0,
            ticketAmount = infiniteTicket.amount,
        };

        // TimeSpan(1, 10, 30) is 1 h 10 min 30 s, which is 4230 seconds. costTime therefore
        // carries 4230 × 10,000,000 = 42,300,000,000 ticks.
        TimeSpan costTime = new TimeSpan(1, 10, 30);
        resPacket.playerInfo = new InfinitePlayerInfo()
        {
            rank = 5,
            rankPoint = 100,
            maxRound = 10,
            costTime = costTime.Ticks,
        };

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    private IEnumerator OnInfiniteBuyTicketPacket(InfiniteBuyTiekctPacket packet)
    {
        // Looks up the purchase entry for packet.id. Its ticket count overwrites the amount on the
        // ticket object returned by CopyNewPack.
        InfiniteBuyData buyData = TeldatiaModuleManager.dataModule.buyItemService.GetBuyInfiniteTicketDataById(packet.id);
        var resPacket = new InfiniteBuyTiekctPacketRes()
        {
            errorCode = 0,
            lastAddTicketTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(-1)),
            ticket = TeldatiaModuleManager.dataModule.bagService.itemInfiniteTicket.CopyNewPack(),

        };

        resPacket.ticket.amount = buyData.ticket;

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Builds a chart with the caller at rank 5 and ten random entries ranked 1 to 10 in order.
    /// </summary>
    private IEnumerator OnInfiniteGetChartsPacket(InfiniteGetChartsPacket packet)
    {
        TimeSpan costTime = new TimeSpan(1, 10, 30);
        InfiniteGetChartsPacketRes resPacket = new InfiniteGetChartsPacketRes()
        {
            playerInfo = new InfinitePlayerInfo()
            {    
                rank = 5,
                rankPoint = 100,
                maxRound = 3,
                costTime = costTime.Ticks,
            }
        };
        for (int i = 0; i < 10; ++i)
        {
            resPacket.playerInfos.Add(CreateInfinitePlayerInfo(i + 1));
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Fills a chart row with random level, id, points and power. Unity's integer Random.Range
    /// excludes its upper bound, so the level falls in 1–19 and the points in 5–99.
    /// </summary>
    private ChartsPlayerInfo CreateInfinitePlayerInfo(int iRank)
    {
        var info = new ChartsPlayerInfo()
        {
            rank = iRank,
            playerLv = UnityEngine.Random.Range(1, 20),
            id = UnityEngine.Random.Range(0, 19999),
            nickname = "測試排行人員" + iRank + "號",
            rankPoint = UnityEngine.Random.Range(5, 100),
            power = UnityEngine.Random.Range(100, 10000),
        };

        int partnerCount = UnityEngine.Random.Range(1, 3);
        // The loop runs exactly three times, so every row gets three partner ids and three star
        // ranks, added in matching order.
        for (int i = 0; i < 3; ++ i)
        {
            var partner = GetVirtualPartner();
            info.partnerId.Add(partner.id);
            info.partnerStarRank.Add(partner.starRank);
        }


        return info;
    }



    private IEnumerator OnInfiniteBattlePacket(InfiniteBattlePacket packet)
    {
        // A new battle counts its rank points from none.
        totalRankPoint = 0;
        // The battle id comes from the same GetRandomPackId source used for the serial id. The
        // bonus amount falls in 5–9.
        InfiniteBattlePacketRes resPacket = new InfiniteBattlePacketRes()
        {
            battleId = GetRandomPackId(),
            bonusItemAmount = UnityEngine.Random.Range(5, 10)
        };

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Produces five rows ranked 1 to 5, and one of them is replaced with the real player's data.
    /// </summary>
    private IEnumerator OnInfiniteGetPlayerChartsPacket(InfiniteGetPlayerChartsPacket packet)
    {
        InfiniteGetPlayerChartsPacketRes resPacket = new InfiniteGetPlayerChartsPacketRes()
        {
            playerHistoryInfo = new InfinitePlayerInfo()
            {
                rank = 6,
                rankPoint = 300,
                maxRound = 99,
                costTime = new TimeSpan(2, 10, 30).Ticks,
            },
        };

        // The integer Range(1, 5) yields 1–4. The player can therefore take any row from 1 to 4
        // but never row 5.
        int playerIndex = UnityEngine.Random.Range(1, 5);
        for (int i = 1; i < 6; ++i)
        {
            var info = CreateInfinitePlayerInfo(i);
            if (playerIndex == i)
            {
                var playerService = TeldatiaModuleManager.dataModule.playerService;
                var infService = TeldatiaModuleManager.dataModule.infiniteService;

                info.id = playerService.playerId;
                info.nickname = playerService.Nickname;
                // The partner ids come from the arena defend team, while the star ranks are the
                // fixed list 3, 2, 1. The two lists only line up when that team holds three
                // partners.
                info.partnerId.AddRange(TeldatiaModuleManager.dataModule.arenaService.GetDefendTeamSelf());
                info.partnerStarRank.AddRange(new int[]{3, 2, 1 });
                info.playerLv = playerService.Level;
                info.power = 99999;
            }
            resPacket.playerInfos.Add(info);
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Replies with a single bingo board with id 0 and one link, whatever the request holds.
    /// </summary>
    public IEnumerator OnBingoInitPacket(InfinitePurifyInitPacket packet)
    {
        InfinitePurifyInitPacketRes resPacket = new InfinitePurifyInitPacketRes();

        var bingo = new InfiniteBingo()
        {
            id = 0,
            detail = 123456,
            linkCount = 1
        };

        resPacket.bingos.Add(bingo);

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Always reports success with one link and adds one random pack to the reward.
    /// </summary>
    public IEnumerator OnBingoPacket(InfinitePurifyPacket packet)
    {
        InfinitePurifyPacketRes resPacket = new InfinitePurifyPacketRes()
        {
            errorCode = 0,
            linkCount = 1,
            newRewardLink = 0,
        };
        resPacket.reward.packs.Add(GetVirtualPack());

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Adds this half's rank points plus the remaining time, truncated to an int, to the running
    /// total. For example, rankPoint 40 with remineTime 12.7 adds 40 + 12 = 52. Because the fields
    /// accumulate, the order of calls matters: the total only starts from zero after a new
    /// InfiniteBattlePacket.
    /// </summary>
    private IEnumerator OnInfiniteHalfBattleResultPacket(InfiniteHalfBattleResultPacket packet)
    {
        InfiniteHalfBattleResultPacketRes resPacket = new InfiniteHalfBattleResultPacketRes()
        {
            errorCode = 0
        };
        totalRankPoint += packet.rankPoint + (int)packet.remineTime;

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Reports the total collected so far without changing it, along with a random bonus of 5–9.
    /// </summary>
    private IEnumerator OnInfiniteBattlePacket(InfiniteHalfBattlePacket packet)
    {
        InfiniteHalfBattlePacketRes resPacket = new InfiniteHalfBattlePacketRes()
        {
            errorCode = 0,
            bonusItemAmount = UnityEngine.Random.Range(5, 10),
            totalRankPoint = this.totalRankPoint,
        };

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// The final result reports totalRankPoint as earned, and its ratio is random in 105–129.
    /// </summary>
    private IEnumerator OnInfiniteBattlePacket(InfiniteBattleResultPacket packet)
    {
        InfiniteBattleResultPacketRes resPacket = new InfiniteBattleResultPacketRes()
        {
            errorCode = 0,
            rankPoint = this.totalRankPoint,
            ratio = UnityEngine.Random.Range(105, 130),
            reward = GetVirtualPack(),

        };

        // The first three cards each get their own random ratio and random item.
        var card = new InfiniteCard()
        {
            ratio = UnityEngine.Random.Range(105, 130),
            item = GetVirtualItemAmount()
        };
        resPacket.cards.Add(card);
        card = new InfiniteCard()
        {
            ratio = UnityEngine.Random.Range(105, 130),
            item = GetVirtualItemAmount()
        };
        resPacket.cards.Add(card);

        card = new InfiniteCard()
        {
            ratio = UnityEngine.Random.Range(105, 130),
            item = GetVirtualItemAmount()
        };
        resPacket.cards.Add(card);

        // The fourth card repeats the reward's item and amount with the response's own ratio. This
        // keeps it matching the reward actually granted.
        var itemAmount = new ItemAmount() { 
            amount = resPacket.reward.amount, 
            itemId = resPacket.reward.itemId
        };
        card = new InfiniteCard()
        {
            ratio = resPacket.ratio,
            item = itemAmount
        };
        resPacket.cards.Add(card);
        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    private IEnumerator OnKachaPacket(KachaPacket packet)
    {
        KachaPacketRes kachaPacketRes = new KachaPacketRes();
        List<KachaResult> results = new List<KachaResult>();
        // A normal one-time request returns ten results. Results 0–4 are partners, 5–8 are items,
        // and 9 is a holy treasure. Any other type returns a single holy treasure.
        if (packet.type == (int)KachaType.TYPE_NORMAL_ONETIME)
        {
            for (int i = 0; i < 10; ++i)
            {
                KachaResult result = new KachaResult();
                if (i < 5)
                {
                    result.partner = GetVirtualPartner();
                }
                else if (i >= 5 && i < 9)
                {
                    result.acquisition = new Acquisition();
                    result.acquisition.packs.Add(GetVirtualPack());
                    result.itemAmount = GetVirtualItemAmount();
                    // For i = 5 to 8, the offset i − 4 runs 1 to 4, so the item ids become
                    // 1720000001 through 1720000004.
                    result.itemAmount.itemId = 1720000000 + (i - 4);
                }
                else
                {
                    result.acquisition = new Acquisition();
                    // Picks an index over holyIds with the max excluded, so every entry can be
                    // chosen. The treasure id comes from the matching item's value field, and the
                    // item itself is reported with amount 1.
                    int ranHoly = UnityEngine.Random.Range(0, holyIds.Length);
                    ItemData holyItem = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(holyIds[ranHoly]);
                    HolyTreasure holy = new HolyTreasure()
                    {
                        id = 12543,
                        holyTreasureId = holyItem.value
                    };
                    result.acquisition.holyTreasures.Add(holy);

                    result.itemAmount = new ItemAmount()
                    {
                        itemId = holyItem.id,
                        amount = 1
                    };
                }
                result.everGet = 1;
                results.Add(result);
            }
        } 
        else
        {
            KachaResult result = new KachaResult();
            result.acquisition = new Acquisition();
            int ranHoly = UnityEngine.Random.Range(0, holyIds.Length);
            ItemData holyItem = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(holyIds[ranHoly]);
            HolyTreasure holy = new HolyTreasure()
            {
                id = 12543,
                holyTreasureId = holyItem.value
            };
            result.acquisition.holyTreasures.Add(holy);
            result.itemAmount = new ItemAmount()
            {
                itemId = holyItem.id,
                amount = 1
            };
            result.everGet = 1;
            results.Add(result);
        }
        // The response is queued before the coroutine yields, so Kacha replies arrive without the
        // half-second delay the other handlers use.
        kachaPacketRes.kachaResultList.AddRange(results);
        kachaPacketRes.errorCode = 0;
        kachaPacketRes.nextFreeDrawTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(1d));
        kachaPacketRes.chartsRank = -1;
        kachaPacketRes.chartsRankPoint = -1;
        kachaPacketRes.saleKachaSingleCount = 1;
        kachaPacketRes.saleKachaTenCount = 1;
        AddPacket(kachaPacketRes);
        yield return null;
    }

    private IEnumerator OnKachaVerCheckPacket(KachaVerCheckPacket packet)
    {
        KachaVerCheckPacketRes kachaVerCheckPacketRes = new KachaVerCheckPacketRes();
        // The version is random on every call, so two checks in a row almost always report
        // different versions.
        kachaVerCheckPacketRes.version = UnityEngine.Random.Range(0, 1000000);
        kachaVerCheckPacketRes.chartsRank = -1;
        kachaVerCheckPacketRes.chartsRankPoint = -1;
        AddPacket(kachaVerCheckPacketRes);
        yield return null;
    }

    /// <summary>
    /// Describes the machines with windows from one day ago to five days ahead. Their partner and
    /// item lists are drawn at random on each call, so successive requests list different ids.
    /// </summary>
    private IEnumerator OnKachaGetDataPacket(KachaGetDataPacket packet)
    {
        KachaGetDataPacketRes kachaGetDataPacketRes = new KachaGetDataPacketRes();

        List<KachaDetail> details = new List<KachaDetail>();
        var eCoinKacha = new KachaDetail();
        eCoinKacha.id = 4200000001L;
        eCoinKacha.kachaName = "一般轉蛋機";
        eCoinKacha.kachaType = (int)KachaType.TYPE_NORMAL_ECOIN;
        eCoinKacha.costItemId = Constants.ItemId.SHOP_COIN;
        eCoinKacha.singleCost = 5;
        eCoinKacha.tenCost = 50;
        eCoinKacha.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        eCoinKacha.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
        eCoinKacha.showPartners = GetShowPartnerIds(1, 1);
        eCoinKacha.equipToShow = GetShowEquipmentIds(1, 1);
        eCoinKacha.allPartners = GetShowPartnerIds(1, 1);
        eCoinKacha.allEquips = GetShowItems(10, 20);
        // The free draw time is set one day in the past, so it has already passed when the reply
        // is read.
        eCoinKacha.nextFreeDrawTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        eCoinKacha.freeDrawInterval = 24;

        var eCoinKachaActivity = new KachaDetail();
        eCoinKachaActivity.id = 4200000005L;
        eCoinKachaActivity.kachaName = string.Empty;
        eCoinKachaActivity.kachaType = (int)KachaType.TYPE_NORMAL_ECOIN_NEW;
        eCoinKachaActivity.costItemId = Constants.ItemId.SHOP_COIN;
        eCoinKachaActivity.singleCost = 1;
        eCoinKachaActivity.tenCost = 5;
        eCoinKachaActivity.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        eCoinKachaActivity.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
        eCoinKachaActivity.showPartners = GetShowPartnerIds(1, 1);
        eCoinKachaActivity.equipToShow = GetShowEquipmentIds(1, 1);
        eCoinKachaActivity.allPartners = GetShowPartnerIds(1, 1);
        eCoinKachaActivity.allEquips = GetShowItems(10, 20);
        eCoinKachaActivity.nextFreeDrawTime = -1;
        eCoinKachaActivity.freeDrawInterval = 24;


        var activityKacha = new KachaDetail();
        activityKacha.id = 4200000003L;
        activityKacha.kachaName = "活動轉蛋機";
        activityKacha.kachaType = (int)KachaType.TYPE_ACTIVE_MONEY;
        activityKacha.costItemId = Constants.ItemId.MONEY;
        activityKacha.singleCost = 15;
        activityKacha.tenCost = 150;
        activityKacha.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        activityKacha.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
        activityKacha.showPartners = GetShowPartnerIds(3, 5);
        activityKacha.equipToShow = GetShowEquipmentIds(4, 10);
        activityKacha.allPartners = GetShowPartnerIds(6, 10);
        activityKacha.allEquips = GetShowItems(10, 20);
        activityKacha.nextFreeDrawTime = -1;
        activityKacha.freeDrawInterval = -1;

        var friendKacha = new KachaDetail();
        friendKacha.id = 4200000004L;
        friendKacha.kachaName = "友情轉蛋機";
        friendKacha.kachaType = (int)KachaType.TYPE_FRIEND;
        friendKacha.costItemId = Constants.ItemId.FRIEND_POINT;
        friendKacha.singleCost = 200;
        friendKacha.tenCost = -1;
        friendKacha.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        friendKacha.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
        friendKacha.showPartners = GetShowPartnerIds(1, 3);
        friendKacha.equipToShow = GetShowItems(10, 20);
        friendKacha.allPartners = GetShowPartnerIds(3, 5);
        friendKacha.allEquips = GetShowItems(20, 50);
        friendKacha.nextFreeDrawTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(10));
        friendKacha.freeDrawInterval = 12;

        var friendKachaActivity = new KachaDetail();
        friendKachaActivity.id = 4200000004L;
        friendKachaActivity.kachaName = "友情轉蛋機";
        friendKachaActivity.kachaType = (int)KachaType.TYPE_FRIEND_NEW;
        friendKachaActivity.costItemId = Constants.ItemId.FRIEND_POINT;
        friendKachaActivity.singleCost = 2000;
        friendKachaActivity.tenCost = 10;
        friendKachaActivity.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-1));
        friendKachaActivity.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
        friendKachaActivity.showPartners = GetShowPartnerIds(1, 3);
        friendKachaActivity.equipToShow = GetShowItems(10, 20);
        friendKachaActivity.allPartners = GetShowPartnerIds(3, 5);
        friendKachaActivity.allEquips = GetShowItems(20, 50);
        friendKachaActivity.nextFreeDrawTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(10));
        friendKachaActivity.freeDrawInterval = 12;

        // The reply lists the e-coin machine and the friend machine, in that order.
        details.Add(eCoinKacha);
        details.Add(friendKacha);
        kachaGetDataPacketRes.kachaDetail.AddRange(details);

        // This double activity applies only to TYPE_NORMAL_ECOIN_NEW.
        var doubleActivity = new KachaDoubleActivity() { 
            trulyType = 2,
            startTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddHours(10)),
            endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(40))
        };
        doubleActivity.kachaType.Add((int)KachaType.TYPE_NORMAL_ECOIN_NEW);
        kachaGetDataPacketRes.kachaDoubleActivity.Add(doubleActivity);

        // The sale runs from one hour ago to ten minutes ahead, so it is active at reply time. It
        // covers both e-coin types with a single cost entry of 100.
        var saleActivity = new KachaSaleActivity()
        {
            startTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddHours(-1)),
            endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(10)),
        };
        saleActivity.discount_type = 1;
        saleActivity.kachaType.Add((int)KachaType.TYPE_NORMAL_ECOIN);
        saleActivity.kachaType.Add((int)KachaType.TYPE_NORMAL_ECOIN_NEW);
        saleActivity.cost.AddRange(new int[] { 100 });

        kachaGetDataPacketRes.kachaSaleActivity.Add(saleActivity);

        AddPacket(kachaGetDataPacketRes);
        yield return null;
    }

    /// <summary>
    /// The size is inclusive because maxSize + 1 is passed to the integer Range; for example, (3,
    /// 5) yields 3, 4 or 5. The loop keeps drawing random partners until it holds that many
    /// distinct eligible ids. Eligible means the cgAssetId and model are not "-1" and the icon is
    /// not "0" or "-1". The table must therefore contain at least size such partners for the loop
    /// to finish.
    /// </summary>
    private string GetShowPartnerIds(int minSize, int maxSize)
    {
        List<PartnerData> partnerDatas = new List<PartnerData>(TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>());
        List<long> ids = new List<long>();
        int size = UnityEngine.Random.Range(minSize, maxSize + 1);
        while (ids.Count < size)
        {
            PartnerData partner = partnerDatas[UnityEngine.Random.Range(0, partnerDatas.Count)];
            if (partner.cgAssetId != "-1" && partner.model != "-1" && !ids.Contains(partner.id) && partner.icon != "0" && partner.icon != "-1")
            {
                ids.Add(partner.id);
            }
        }
        // The ids keep their draw order, so (1, 1) gives a single id with no comma.
        return string.Join(",", ids.ConvertAll<string>(x => x.ToString()).ToArray());
    }

    /// <summary>
    /// Each of the size picks first selects one of the three lockType groups (1, 2 or 3) with equal
    /// odds, then a random item inside that group. Every group must be non-empty, or indexing the
    /// empty list throws.
    /// </summary>
    private string GetShowEquipmentIds(int minSize, int maxSize)
    {
        List<ItemData> itemDatas = new List<ItemData>(TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>());
        List<ItemData> normalEquipments = itemDatas.Where(x => x.lockType == 1).ToList();
        List<ItemData> consumables = itemDatas.Where(x => x.lockType == 2).ToList();
        List<ItemData> skillMaterial = itemDatas.Where(x => x.lockType == 3).ToList();

        List<long> ids = new List<long>();
        int size = UnityEngine.Random.Range(minSize, maxSize + 1);
        for (int i = 0; i < size; ++i)
        {
            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                ids.Add(normalEquipments[UnityEngine.Random.Range(0, normalEquipments.Count)].id);
            }
            else if (rand == 1)
            {
                ids.Add(consumables[UnityEngine.Random.Range(0, consumables.Count)].id);
            }
            else
            {
                ids.Add(skillMaterial[UnityEngine.Random.Range(0, skillMaterial.Count)].id);
            }
        }
        // Six fixed ids are always appended. Distinct then drops repeats while keeping first-seen
        // order, so the result has at most size + 6 ids and can have fewer.
        ids.Add(1706001004L);
        ids.Add(1706001005L);
        ids.Add(1706001006L);
        ids.Add(1706001007L);
        ids.Add(1706001008L);
        ids.Add(1706001009L);
        ids = ids.Distinct().ToList();
        return string.Join(",", ids.ConvertAll<string>(x => x.ToString()).ToArray());
    }

    /// <summary>
    /// Draws only from items whose spriteName is not "0", picking with repetition. Two fixed ids
    /// are appended, and Distinct removes duplicates, so a draw of 10–20 yields at most 22 ids.
    /// </summary>
    private string GetShowItems(int minSize, int maxSize)
    {
        List<ItemData> itemDatas = new List<ItemData>(TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>()).Where(x => x.spriteName != "0").ToList();

        List<long> ids = new List<long>();
        int size = UnityEngine.Random.Range(minSize, maxSize + 1);
        for (int i = 0; i < size; ++i)
        {
           ids.Add(itemDatas[UnityEngine.Random.Range(0, itemDatas.Count)].id);
        }
        ids.Add(1706001006L);
        ids.Add(1706001009L);
        ids = ids.Distinct().ToList();
        return string.Join(",", ids.ConvertAll<string>(x => x.ToString()).ToArray());
    }

    private IEnumerator OnLeagueCreatePacket(LeagueCreatePacket packet)
    {
        LeagueCreatePacketRes resPacket = new LeagueCreatePacketRes()
        {
            errorCode = 0,
        };
        // The delay comes before validation, so error replies and success replies both arrive
        // after half a second.
        yield return new WaitForSeconds(0.5f);
        // An empty name or one over the parameter's length is refused.
        if (string.IsNullOrEmpty(packet.leagueName))
        {
            // Error replies use fresh packets. The prepared resPacket is sent only on success.
            AddPacket(new LeagueCreatePacketRes() { errorCode = -390101 });
            yield break;
        }
        if (packet.leagueName.Length > ParameterData.Find(ParameterEnum.LEAGUE_NAME_MAX_CHARACTER))
        {
            AddPacket(new LeagueCreatePacketRes() { errorCode = -390102 });
            yield break;
        }

        // The random league from CreateLeagueInfo keeps its generated level and president fields,
        // but its id, name and member count are overwritten. The caller becomes president, and the
        // creation is logged.
        selfLeague = CreateLeagueInfo();
        selfLeague.id = 300;
        selfLeague.name = packet.leagueName;
        selfLeague.memberCount = 1;
        selfClass = LeagueMemberInfo.LeagueMemberClass.PRESIDENT;
        AddLeagueLog("建立了聯盟" + packet.leagueName);

        AddPacket(resPacket);
    }

    private IEnumerator OnLeagueGetListPacket(LeagueGetListPacket packet)
    {
        LeagueGetListPacketRes resPacket = new LeagueGetListPacketRes
        {
            errorCode = 0,
        };
        // The twenty browse entries, with ids 1 to 20, are built only once. Later calls page
        // through the same cached list.
        if (defaultJoinList.Count == 0)
        {
            for (int i = 0; i < 20; ++i)
            {
                LeagueInfo league = CreateLeagueInfo();
                league.id = i + 1;
                defaultJoinList.Add(league);
            }
        }
        // Returns up to five leagues starting at nowCount. For example, nowCount 18 gives indices
        // 18 and 19 only, and nowCount 20 or more gives an empty page.
        for (int i = packet.nowCount; i < packet.nowCount + 5; ++i)
        {
            if (defaultJoinList.Count > i)
            {
                resPacket.leagues.Add(defaultJoinList[i]);
            }
        }
        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Draws an id in 1–198 and uses it to index the ban-word and second-name arrays. Those arrays
    /// need at least 199 entries.
    /// </summary>
    LeagueInfo CreateLeagueInfo()
    {
        var dataService = TeldatiaModuleManager.dataModule;
        string[] banWord = dataService.playerService.GetBanWord();
        string[] firstName = dataService.playerService.GetRandomFirstName();
        string[] secondName = dataService.playerService.GetRandomSecondName();
        LeagueInfo info = new LeagueInfo();
        info.id = UnityEngine.Random.Range(1, 199);
        info.name = banWord[info.id] + secondName[info.id];
        info.lv = 1;
        // With lv fixed at 1, integer division gives 1 / 10 = 0, so memberCount is 3. The
        // president's level becomes 0, and the president name always starts with firstName[1].
        info.memberCount = (info.lv / 10) + 3;
        info.presidentName = firstName[info.lv] + secondName[info.id];
        info.presidentLv = info.lv - 1;
        info.description = "id:" + info.id.ToString();
        return info;
    }

    private IEnumerator OnLeagueSearchListPacket(LeagueSearchPacket packet)
    {
        // The search list is rebuilt only when the keyword differs from the last one. Paging with
        // the same keyword therefore returns stable results, and each name gets the keyword and
        // its index 0–19 appended.
        if (searchString != packet.keyword)
        {
            searchJoinList.Clear();
            for (int i = 0; i < 20; ++i)
            {
                LeagueInfo league = CreateLeagueInfo();
                league.name += packet.keyword + i.ToString();
                searchJoinList.Add(league);
            }
            searchString = packet.keyword;
        }
        LeagueSearchPacketRes resPacket = new LeagueSearchPacketRes
        {
            errorCode = 0,
        };
        // Paging works as in the browse handler: five entries from nowCount, clipped at the list's
        // 20 entries.
        for (int i = packet.nowCount; i < packet.nowCount + 5; ++i)
        {
            if (searchJoinList.Count > i)
            {
                resPacket.leagues.Add(searchJoinList[i]);
            }
        }
        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }
}
