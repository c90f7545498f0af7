using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Constants;
using System;
using System.Linq;

public partial class VirtualServer : INetwork
{
	#region 商城
	private IEnumerator OnChartsGetExchangeListPacket(Packet.ChartsGetExchangeListPacket packet)
	{
		Packet.ChartsGetExchangeListPacketRes resPacket = new Packet.ChartsGetExchangeListPacketRes();
		
		List<Packet.ChartsExchangeReward> rewardList = new List<Packet.ChartsExchangeReward>();
		// Integer Range excludes its max, so this gives 0 to 9 rewards, and the list may be empty.
		int rewardCount = UnityEngine.Random.Range(0,10);
		for(int i=0; i<rewardCount; i++)
		{
			Packet.ChartsExchangeReward reward = new Packet.ChartsExchangeReward();
			
			reward.reward = GetVirtualPack();	
			// Gives 100 to 1000 in steps of 100.
			reward.requiredContribution = UnityEngine.Random.Range(1,11) * 100;
			// Type 0 can return state 0, 1 or 2; any other type only 0 or 1.
			if(packet.type == 0)
			{
				reward.rewardState = UnityEngine.Random.Range(0,3);
			}
			else
			{
				reward.rewardState = UnityEngine.Random.Range(0,2);		
			}
			rewardList.Add(reward);
		}
		resPacket.rewards.AddRange(rewardList);
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);
		
		// No delay here; the response is already queued before the first yield.
		yield return null;
	}
	
	private IEnumerator OnChartsExchangeRewardPacket(Packet.ChartsExchangeRewardPacket packet)
	{
		Packet.ChartsExchangeRewardPacketRes resPacket = new Packet.ChartsExchangeRewardPacketRes();
		
		resPacket.item.packs.Add(GetVirtualPack());
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);

		yield return null;
	}
	
	private IEnumerator OnGetChartsPacket(Packet.GetChartsPacket packet)
	{
		Packet.GetChartsPacketRes resPacket = new Packet.GetChartsPacketRes();
		
		List<Packet.ChartsPlayerInfo> playerInfoList = new List<Packet.ChartsPlayerInfo>();
		
		PartnerData[] partnerDataList = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>();
		
		// Gives 0 to 50 players, so an empty leaderboard is possible.
		int playerInfoCount = UnityEngine.Random.Range(0,51);
		for(int i=0; i<playerInfoCount; i++)
		{
			Packet.ChartsPlayerInfo playerInfo = new Packet.ChartsPlayerInfo();
			
			// Ranks are consecutive and start at 1, in list order.
			playerInfo.rank = i + 1;
			// Gives levels 1 to 99.
			playerInfo.playerLv = UnityEngine.Random.Range(1,100);
			// This needs at least one PartnerData row; with none, Range(0, 0) returns 0 and
			// indexing the empty array throws.
			playerInfo.partnerId.Add(partnerDataList[UnityEngine.Random.Range(0, partnerDataList.Length)].id);
			playerInfo.nickname = "測試排行人員" + (i+1) + "號";
			// Points fall by 100000 per rank, so rank 1 gets 2,000,000,000 and rank 50 gets
			// 1,995,100,000. They stay inside int range and descend in the same order as rank.
			playerInfo.rankPoint = (2000000000 - i*100000);
			playerInfoList.Add(playerInfo);
		}
		resPacket.players.AddRange(playerInfoList);
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);
		
		yield return null;
	}
	
	private IEnumerator OnChartsGetMyContributionPacket(Packet.ChartsGetMyContributionPacket packet)
	{
		Packet.ChartsGetMyContributionPacketRes resPacket = new Packet.ChartsGetMyContributionPacketRes();
		
		List<Packet.ChartsMyActivityInfo> infos = new List<Packet.ChartsMyActivityInfo>();
		
		// Always three activities, with ids 1, 2 and 3.
		for(int i=1; i<=3; i++)
		{
			Packet.ChartsMyActivityInfo info = new Packet.ChartsMyActivityInfo();
			
			info.activityId = i;
			// Gives ranks 1 to 50.
			info.myRank = UnityEngine.Random.Range(1,51);
			// Gives 100 to 2999.
			info.myContribution = UnityEngine.Random.Range(100,3000);
			// The integer Range excludes its max, so what remains is always in [0,
			// myContribution). For example, 500 contributed gives 0 to 499 remaining.
			info.myRemainContribution = UnityEngine.Random.Range(0, info.myContribution);
			// Global is never below this player's own contribution, and it stays under 100000
			// because my contribution is at most 2999.
			info.globalContribution = UnityEngine.Random.Range(info.myContribution,100000);
			// Gives 0 or 1.
			info.hasGlobalReward = UnityEngine.Random.Range(0,2);
			
			infos.Add(info);
		}
		resPacket.myActivityInfos.AddRange(infos);
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);
		
		yield return null;
	}
	#endregion 商城
	
    #region 每日簽到測試
    IEnumerator OnDailyRewardListPacket(Packet.DailyRewardListPacket sendPacket)
    {

        int[] number = new int[1];
        this.dailyLoginArray.CopyTo(number, 0);
        // Counts only the days marked true in the login array.
        int loginCount = 0;
        foreach (bool sign in this.dailyLoginArray)
        {
            if (sign)
                loginCount++;
        }

        // Stays 1 when no reward row matches the current month.
        int _monthIndex = 1;
        DateTime timeNow = TeldatiaModuleManager.timeModule.Now;
        int monthNow = timeNow.Month;
        // Rows are filtered by the month of the time module's Now, not the device clock. If
        // several rows match, the first in load order supplies the index.
        DailyRewardData[] rewardDatas = TeldatiaModuleManager.dataModule.LoadSourceData<DailyRewardData>().Where(x => x.month == monthNow).ToArray();

		if (rewardDatas != null && rewardDatas.Length > 0)
			_monthIndex = rewardDatas[0].indexId;

        Packet.DailyRewardListPacketRes resPacket = new Packet.DailyRewardListPacketRes()
        {

            errorCode = 0,

            loginCount = loginCount,

            signState = number[0],

            monthIndex = _monthIndex,

            serialLoginState = 0,//默認0領取獎勵按鈕亮起，暫時走正常不繞過的架構

            backSignCount = 0
        };

        // The short wait before queueing stands in for network latency; the other handlers do the
        // same.
        yield return new WaitForSeconds(0.1f);

        AddPacket(resPacket);
    }
    IEnumerator OnDailyRewardPacket(Packet.DailyRewardPacket sendPacket)
    {
        DataModule dataModule = TeldatiaModuleManager.FindModule<DataModule>();
        // A day with no reward entry returns -4 without touching the bag.
        DailyRewardService.DailyRewardState gift = dataModule.dailyRewardServive.GetDailyRewardDataByDay(sendPacket.day);

        if (gift == null)
        {
            Packet.DailyRewardPacketRes resPacket = new Packet.DailyRewardPacketRes()
            {

                errorCode = -4//無此項目

            };

            yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);
        }
        else
        {
            Packet.Pack backSignNeedItem = null;
			// The bag amounts are read before the response is queued. CheckItemAmount later
			// compares the bag against these baselines, so reading them afterwards would measure
			// from the already-changed amounts.
			int backSignNeedItemDefaultAmount = 0;
            Packet.Pack bagItem = dataModule.bagService.FindByItemId(gift.item.id);

            int defaultItemAmount = bagItem != null ? bagItem.amount : 0;
            int itemPackId = bagItem != null && bagItem.amount > 0 ? bagItem.id : GetRandomPackId();

            Packet.DailyRewardPacketRes resPacket = new Packet.DailyRewardPacketRes()
            {
                errorCode = 0,

                rewardItem = new Packet.Acquisition()
            };

            // The checks run in this order and the first match wins: already received (-1), a day
            // after today (-2), then a past day requested as a normal claim (type 0, -3). A type 1
            // request for today or any earlier unreceived day goes on to the ticket check.
            if (gift.state == DailyRewardService.enumDailyRewardState.Received)
                resPacket.errorCode = -1;//已簽到
            else if (gift.day > DailyRewardManager.Instance.GetRewardToday())
                resPacket.errorCode = -2;//未到領取日
            else if (gift.day < DailyRewardManager.Instance.GetRewardToday() && sendPacket.type == 0)
                resPacket.errorCode = -3;//已過期，該領補簽
            else if (sendPacket.type == 1)
            {
                backSignNeedItem = DailyRewardManager.Instance.GetBackSignNeedItemAmount();
                Packet.Pack hasItem = dataModule.bagService.FindByItemId(backSignNeedItem.itemId);
				// Treated as 0 when the ticket item is not in the bag.
				backSignNeedItemDefaultAmount = hasItem != null? hasItem.amount : 0;

				// Fails with -5 when the ticket item is missing from the bag or there are fewer of
				// it than required.
				if( hasItem == null || hasItem.amount < backSignNeedItem.amount )//門票數量 < 需要門票數量
                    resPacket.errorCode = -5;
            }

            yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);

            // This second wait gives the client time to apply the response before the item amounts
            // are checked against the baselines.
            yield return new WaitForSeconds(0.3f);

            // Bag checks run only for a successful claim, and each request type books its own
            // change.
            if (resPacket.errorCode == 0)
            {
                if (sendPacket.type == 0)
                    CheckItemAmount(gift.item.id, defaultItemAmount, gift.amount, "領取每日獎勵");
                else if (sendPacket.type == 1)
                {
                    // Reward and ticket are booked separately when they are different items. When
                    // they are the same item, one net change is booked from one baseline; for
                    // example, a reward of 3 and a ticket cost of 1 gives +2.
                    if (backSignNeedItem.itemId != gift.item.id)
                    {
                        CheckItemAmount(gift.item.id, defaultItemAmount, gift.amount, "領取每日獎勵");
                        CheckItemAmount(backSignNeedItem.itemId, backSignNeedItemDefaultAmount, -backSignNeedItem.amount, "領取每日獎勵");
                    }
                    else
                    {
                        // Both ids are the same item here, so the ticket baseline is also the
                        // reward item's baseline.
                        CheckItemAmount(gift.item.id, backSignNeedItemDefaultAmount, gift.amount - backSignNeedItem.amount, "領取每日獎勵");
                    }

                }
                    
                
            }

        }
    }

    IEnumerator OnSerialLogingRewardPacket(Packet.SerialLoginRewardPacket sendPacket)
    {
        DataModule dataModule = TeldatiaModuleManager.FindModule<DataModule>();

        // rewardIndex from the client is 1-based while the service lookup is 0-based, so index 1
        // reads entry 0. An index outside the service's range has to come back null to reach the
        // -4 branch.
        DailyRewardService.SerialRewardState gift = dataModule.dailyRewardServive.GetSerialRewardData(sendPacket.rewardIndex - 1);

        // A missing streak reward answers -4 without any bag check.
        if (gift == null)
        {
            Packet.SerialLoginRewardPacketRes resPacket = new Packet.SerialLoginRewardPacketRes()
            {
                errorCode = -4//無此項目
            };

            yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);
        }
        else
        {
            Packet.Pack bagItem = dataModule.bagService.FindByItemId(gift.item.id);

			int itemDefaultAmount = bagItem != null ? bagItem.amount : 0;

            int itemPackId = bagItem != null && bagItem.amount > 0 ? bagItem.id : GetRandomPackId();

            Packet.SerialLoginRewardPacketRes resPacket = new Packet.SerialLoginRewardPacketRes()
            {
                errorCode = 0,

                rewardItem = new Packet.Acquisition()
            };

			// Checked in order, and the first match wins: already received (-1), the streak is
			// shorter than this reward's required count (-2), or the reward belongs to another
			// month (-3).
			if (gift.isReceived)
				resPacket.errorCode = -1;//獎勵已領過
			else if (gift.count > dataModule.dailyRewardServive.GetSerialLogingCount())
				resPacket.errorCode = -2;//登入天數不足
			else if (gift.month != TeldatiaModuleManager.timeModule.Now.Month)
				resPacket.errorCode = -3;

			yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);

			yield return new WaitForSeconds(0.3f);

			// The bag is checked only on success; error responses leave amounts untouched.
			if (resPacket.errorCode == 0)
				CheckItemAmount(gift.item.id, itemDefaultAmount, gift.amount, "領取累積獎勵");

        }
    }
    #endregion

    IEnumerator OnChangeNicknamePacket(Packet.ChangeNicknamePacket sendPacket)
    {
        Packet.ChangeNicknamePacketRes resPacket = new Packet.ChangeNicknamePacketRes()
        {
            errorCode = 0
        };

        // Always succeeds; only the delay varies from the other replies.
        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    #region Banner

    private IEnumerator OnGetBannerPacket(Packet.GetBannerPacket sendPacket)
    {
        Packet.GetBannerPacketRes resPacket = new Packet.GetBannerPacketRes();

        if (changeBannerType)
        {
            resPacket.imgUrls.Add("http://cdn.promo-host.example/pic/promote/images/1321.jpg");
            resPacket.imgUrls.Add("http://i2.bahamut.com.tw/baha_logo5.png");

            resPacket.activeUrls.Add("http://www.game-studio.example/");
            resPacket.activeUrls.Add("http://www.gamer.com.tw/");
        }
        else
        {
            resPacket.imgUrls.Add("https://www.google.com.tw/images/srpr/logo11w.png");
            resPacket.imgUrls.Add("https://upload.wikimedia.org/wikipedia/commons/thumb/5/5c/Olympic_rings_without_rims.svg/200px-Olympic_rings_without_rims.svg.png");

            resPacket.activeUrls.Add("https://www.google.com.tw/");
            resPacket.activeUrls.Add("https://zh.wikipedia.org/wiki/%E5%A5%A5%E6%9E%97%E5%8C%B9%E5%85%8B%E8%BF%90%E5%8A%A8%E4%BC%9A");
        }

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    public void SendRefreshBannerPacketBc()
    {
        // The broadcast carries no banner data. The client must send GetBanner again, and it then
        // gets the other of the two banner sets.
        changeBannerType = !changeBannerType;

        Packet.RefreshBannerPacketBc resPacket = new Packet.RefreshBannerPacketBc();

        AddPacket(resPacket);
    }
    #endregion

    public void SendHintPacketBc()
    {
        ITimeModule timeModuleTool = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeModuleTool.Now;
        Packet.HintPacketBc resPacket = new Packet.HintPacketBc();
        Packet.Hint hintData = new Packet.Hint() { systemId = 12 };
        // Taken position by position, the first window (-3 to -2 min) has already passed, the
        // second (0 to +2 min) is open now, and the third (+3 to +4 min) opens later.
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(-3f)));
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime));
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(3f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(-2f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(2f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(4f)));
        resPacket.hints.Add(hintData);
        AddPacket(resPacket);
    }

    private IEnumerator OnGetMonsterTreasurePacket(Packet.GetMonsterTreasurePacket sendPacket)
    {
        Packet.GetMonsterTreasurePacketRes resPacket = new Packet.GetMonsterTreasurePacketRes();

        resPacket.rewardItem.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.ACTIVITY_KACHA_TICKET, amount = 1 });

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    private IEnumerator OnGetTreasureMonsterConditionPacket(Packet.GetTreasureMonsterConditionPacket sendPacket)
    {
        Packet.GetTreasureMonsterConditionPacketRes resPacket = new Packet.GetTreasureMonsterConditionPacketRes()
        {
            errorCode = 0,
            remainTimes = BonusRemainTimes--,//剩餘出現次數
            intervalTime = 3//間隔時間(秒)
        };

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    private IEnumerator OnGetRankingListPacket(Packet.GetRankingListPacket sendPacket)
    {
        Packet.GetRankingListPacketRes resPacket = new Packet.GetRankingListPacketRes()
        {
            errorCode = 0
        };

        Packet.RankingData rankData1 = new Packet.RankingData() { systemId = 10 };//王冠競賽
        List<string> playerNames1 = new List<string>() { "哈瞜", "你好嗎", "衷心感謝" };
        rankData1.playerName.AddRange(playerNames1);
        // These four lists are parallel: index i in the name, leader id, treasure and holy
        // treasure lists all describe the same entry.
        List<long> leaderIds1 = new List<long>() { 2101000004, 2101000001, 2101000002 };
        rankData1.leaderId.AddRange(leaderIds1);
        List<long> leaderTreasures1 = new List<long>() { 1004, 1001, 1002 };
        rankData1.leaderTreasure.AddRange(leaderTreasures1);
        List<long> leaderHolyTreasures1 = new List<long>() { 1009, 1002, 1009 };
        rankData1.leaderHolyTreasure.AddRange(leaderHolyTreasures1);
        resPacket.rankingData.Add(rankData1);

        Packet.RankingData rankData2 = new Packet.RankingData() { systemId = 18 };//OB熊塊拼圖
        List<string> playerNames2 = new List<string>() { "傑米鍋", "我要第一名", "OB熊可以帶回家嗎" };
        rankData2.playerName.AddRange(playerNames2);
        List<long> leaderIds2 = new List<long>() { 2102000003, 2102000005, 2101000007 };
        rankData2.leaderId.AddRange(leaderIds2);
        // The -1 entries keep all four lists the same length as the name list.
        List<long> leaderTreasures2 = new List<long>() { 2003, -1, -1 };
        rankData2.leaderTreasure.AddRange(leaderTreasures2);
        List<long> leaderHolyTreasures2 = new List<long>() { 1009, 1009, -1 };
        rankData2.leaderHolyTreasure.AddRange(leaderHolyTreasures2);
        resPacket.rankingData.Add(rankData2);

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

	#region 活動開放檢查
	IEnumerator OnCheckSystemSwitchPacket(Packet.CheckSystemSwitchPacket sendPacket)
	{
		Packet.CheckSystemSwitchPacketRes resPacket = new Packet.CheckSystemSwitchPacketRes()
		{
			errorCode = 0
		};

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	#endregion

    #region 領禮包碼
    IEnumerator OnExchangeCodePacket(Packet.ExchangeCodePacket sendPacket)
    {
        // Any code is accepted; it is only logged.
        TeldatiaDebug.LogWarning("Exchange Code: " + sendPacket.exchangeCode);

        Packet.ExchangeCodePacketRes resPacket = new Packet.ExchangeCodePacketRes()
        {
            errorCode = 0
        };

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }
    #endregion

	#region 領取公告網址
	IEnumerator OnGetBulletinPacket(Packet.GetBulletinUrlPacket sendPacket)
	{
		Packet.GetBulletinUrlPacketRes resPacket = new Packet.GetBulletinUrlPacketRes()
		{
			bulletinUrl = "http://www.google.com.tw"
		};

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	#endregion

    IEnumerator OnGetInviteInfoPacket(Packet.GetInviteInfoPacket sendPacket)
    {
        TeldatiaDebug.LogWarning("OnGetInviteInfoPacket");
        Packet.GetInviteInfoPacketRes resPacket = new Packet.GetInviteInfoPacketRes()
        {
            errorCode = 0,

            invitedCode = TeldatiaModuleManager.dataModule.homepageService.InvitedSomeoneCode,

            invitedCount = 1,

            achievedCount = 1
        };
        Packet.InviteAchievedReward inviteReward = new Packet.InviteAchievedReward()
                                {
                                    index = 1,
                                    rewardState = 0,
                                    requiredAchievedCount = 1
                                };
        // The first tier needs 1 achieved invite and the second needs 5. Both start at rewardState
        // 0.
        inviteReward.rewards.Add(new Packet.ItemAmount(){itemId = Constants.ItemId.MONEY, amount = 500});
        
        resPacket.rewardList.Add(inviteReward);
        inviteReward = new Packet.InviteAchievedReward()
                                {
                                    index = 2,
                                    rewardState = 0,
                                    requiredAchievedCount = 5
                                };
        inviteReward.rewards.Add(new Packet.ItemAmount(){itemId = Constants.ItemId.MONEY, amount = 1500});

        resPacket.rewardList.Add(inviteReward);


        resPacket.setupInvitedReward.Add(new Packet.ItemAmount(){itemId = Constants.ItemId.SHOP_COIN, amount = 5000});
        resPacket.rewardState = 1;

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }


    IEnumerator OnGetInviteRewardPacket(Packet.GetInviteRewardPacket sendPacket)
    {
        Packet.GetInviteRewardPacketRes resPacket = new Packet.GetInviteRewardPacketRes()
        {
            errorCode = 0
        };

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    IEnumerator OnGetInvitedAchievedRewardPacket(Packet.GetInviteAchievedRewardPacket sendPacket)
    {
        Packet.GetInviteAchievedRewardPacketRes resPacket = new Packet.GetInviteAchievedRewardPacketRes() { errorCode = 0 };

        resPacket.rewardItemList = new Packet.Acquisition();

        // This always grants 100 SHOP_COIN under a new random pack id.
        resPacket.rewardItemList.packs.Add(new Packet.Pack(){itemId = Constants.ItemId.SHOP_COIN, id = GetRandomPackId(), amount = 100});

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    IEnumerator OnGetInviteAchievedCountPacket(Packet.GetInviteAchievedCountPacket sendPacket)
    {
        Packet.GetInviteAchievedCountPacketRes resPacket = new Packet.GetInviteAchievedCountPacketRes()
        {
            achievedCount = TeldatiaModuleManager.dataModule.homepageService.InvitedAchievedCount + 1
        };

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

	#region 商店相關
	private IEnumerator OnCashVerCheckPacket(Packet.CashVerCheckPacket packet)
	{
        Packet.CashVerCheckPacketRes resPacket = new Packet.CashVerCheckPacketRes();

        resPacket.errorCode = 0;
        resPacket.version = 1;

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	private IEnumerator OnCashGetBasicInfoPacket(Packet.CashGetBasicInfoPacket packet)
	{
		Packet.CashGetBasicInfoPacketRes resPacket = new Packet.CashGetBasicInfoPacketRes();
		
		resPacket.errorCode = 0;
		resPacket.vipLevel = TeldatiaModuleManager.dataModule.playerService.vipLevel;
		// The stored VIP exp plus 30, so the shop always reports a little more spend than the
		// client holds.
		resPacket.nowPurchaseMoney = TeldatiaModuleManager.dataModule.playerService.vipExp + 30;
		resPacket.firstTimeTopUpState = 0;
		resPacket.firstTimeBuyState = 1;
		resPacket.bigBanner = "ImgHeroIcon_001";
		resPacket.smallBanner = "ImgHeroIcon_001";
		
        Packet.CashGoodsOwned owned = new Packet.CashGoodsOwned();
		
		owned.goodId = 999;
		owned.type = 3;
		owned.EndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
		
		owned.goodId = 998;
		owned.type = 1;
		owned.EndTime = 0;
		
		resPacket.catMessage.Add("嫌貴可以不要買");
		resPacket.catMessage.Add("現在買有打折");
		resPacket.catMessage.Add("早買早享受晚買享折扣");
		
		yield return new WaitForSeconds(0.5f);
		
		AddPacket(resPacket);
	}
	
	private IEnumerator OnCashGetGoodsListPacket(Packet.CashGetGoodsListPacket packet)
	{
        Packet.CashGetGoodsListPacketRes resPacket = new Packet.CashGetGoodsListPacketRes();
		
		resPacket.errorCode = 0;

		// Goods are listed in this fixed order on every call, with the monthly goods last.
		resPacket.cashGoods.Add(CreateCashGoods());
        resPacket.cashGoods.Add(CreateCashGoods1());
        resPacket.cashGoods.Add(CreateCashGoods2());
        resPacket.cashGoods.Add(CreateCashGoods3());
        resPacket.cashGoods.Add(CreateCashGoods4());
        resPacket.cashGoods.Add(CreateMonthCashGoods());

		resPacket.cashGoodsActivity.Add(CreateCashGoodsActivity());
		
		yield return new WaitForSeconds(0.5f);
		
		AddPacket(resPacket);
	}
	
	private IEnumerator OnCashBuyPacket(Packet.CashBuyPacket packet)
	{
        TeldatiaDebug.Log("confirm : " + packet.confirmTransactions + ", billing : " + packet.billingData);
        Packet.CashBuyPacketRes resPacket = new Packet.CashBuyPacketRes();
        resPacket.errorCode = 0;
        resPacket.getItems = new Packet.Acquisition();
        resPacket.vipLevel = TeldatiaModuleManager.dataModule.playerService.vipLevel;
        // The stored VIP exp plus 300, so each purchase moves the reported spend forward.
        resPacket.nowPurchaseMoney = TeldatiaModuleManager.dataModule.playerService.vipExp + 300;
        // The pack's id and itemId are reused so the reward lands on the existing ecoin stack.
        // This requires itemEcoin to be non-null.
        Packet.Pack item = TeldatiaModuleManager.dataModule.bagService.itemEcoin;

        Packet.Pack rewardItem = new Packet.Pack()
        {
            id = item.id,
            itemId = item.itemId,
            amount = 2050
        };
        resPacket.getItems.packs.Add(rewardItem);

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
	}
	
	private IEnumerator OnCashGetTimeLeftPacket(Packet.CashGetTimeLeftPacket packet)
	{
        Packet.CashGetTimeLeftPacketRes resPacket = new Packet.CashGetTimeLeftPacketRes();
		
		resPacket.errorCode = 0;
		// Despite its name, timeLeft is an absolute server time three days from now, not a
		// duration.
		resPacket.timeLeft = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(3));

		yield return new WaitForSeconds(0.5f);
		
		AddPacket(resPacket);
	}

	private IEnumerator OnVipBuyRewardPacket(Packet.VipBuyRewardPacket packet)
	{
		Packet.VipBuyRewardPacketRes resPacket = new Packet.VipBuyRewardPacketRes();

		resPacket.errorCode = 0;
		resPacket.getReward.packs.Add(new Packet.Pack(){ id = GetRandomPackId(), itemId = Constants.ItemId.SHOP_COIN, amount = 10 });
        resPacket.getReward.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.MONEY, amount = 10 });

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	private IEnumerator OnVipGetInfoPacket(Packet.VipGetInfoPacket packet)
	{
		Packet.VipGetInfoPacketRes resPacket = new Packet.VipGetInfoPacketRes();

		// All sixteen packs, 0 through 15, are reported as buyable.
		resPacket.vipPackCanBuy.Add(0);
		resPacket.vipPackCanBuy.Add(1);
		resPacket.vipPackCanBuy.Add(2);
		resPacket.vipPackCanBuy.Add(3);
		resPacket.vipPackCanBuy.Add(4);
		resPacket.vipPackCanBuy.Add(5);
		resPacket.vipPackCanBuy.Add(6);
		resPacket.vipPackCanBuy.Add(7);
		resPacket.vipPackCanBuy.Add(8);
		resPacket.vipPackCanBuy.Add(9);
		resPacket.vipPackCanBuy.Add(10);
		resPacket.vipPackCanBuy.Add(11);
		resPacket.vipPackCanBuy.Add(12);
		resPacket.vipPackCanBuy.Add(13);
		resPacket.vipPackCanBuy.Add(14);
		resPacket.vipPackCanBuy.Add(15);

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	
	private Packet.CashGoods CreateCashGoods()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
		goods.goodId = GetRandomPackId();
		goods.tag = 0;
		goods.type = 0;
		goods.sellPrice = 30;
		goods.sellText = "[000000ff]600鑽 +[-] [0075ffff]600鑽石[-]";
		goods.productId = "teldatia.app.eoa_30";
		goods.SellTitle = "600鑽石";
		goods.iconSprite = "ImgTreaChestIcon_03";
		goods.rareTop = 50;
		goods.rareBottom = 5;
		
		goods.getItems.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
		goods.bounusGet.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 500 });
		
		return goods;
	}
	
	private Packet.CashGoods CreateCashGoods1()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
		goods.goodId = GetRandomPackId();
		goods.tag = 2;
		goods.type = 0;
		goods.sellPrice = 40;
		goods.sellText = "[000000ff]600鑽 +[-] [0075ffff]600鑽石[-]";
		goods.productId = "teldatia.app.eoa_30";
		goods.SellTitle = "600鑽石";
		goods.iconSprite = "ImgTreaChestIcon_03";
		goods.rareTop = 40;
		goods.rareBottom = 10;
		
		goods.getItems.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
		goods.bounusGet.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 500 });
		
		return goods;
	}
	
	private Packet.CashGoods CreateCashGoods2()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
		goods.goodId = GetRandomPackId();
		goods.tag = 3;
		goods.type = 0;
		goods.sellPrice = 20;
		goods.sellText = "[000000ff]600鑽 +[-] [0075ffff]600鑽石[-]";
		goods.productId = "teldatia.app.eoa_30";
		goods.SellTitle = "600鑽石";
		goods.iconSprite = "ImgTreaChestIcon_03";
		goods.rareTop = 25;
		goods.rareBottom = 5;
		
		goods.getItems.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
		goods.bounusGet.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 500 });
		
		return goods;
	}
	
	private Packet.CashGoods CreateCashGoods3()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
		// This is the only goods entry with a fixed id, 998; the others get a random id on every
		// call.
		goods.goodId = 998;
		goods.tag = 1;
		goods.type = 1;
		goods.sellPrice = 30;
		goods.sellText = "[000000ff]600鑽 +[-] [0075ffff]600鑽石[-]";
		goods.productId = "teldatia.app.eoa_30";
		goods.SellTitle = "600鑽石";
		goods.iconSprite = "ImgTreaChestIcon_03";
		
		goods.getItems.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
		goods.bounusGet.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 500 });
		
		return goods;
	}
	
	private Packet.CashGoods CreateCashGoods4()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
		goods.goodId = GetRandomPackId();
		goods.tag = 1;
		goods.type = 1;
		goods.sellPrice = 50;
		goods.sellText = "[000000ff]600鑽 +[-] [0075ffff]600鑽石[-]";
		goods.productId = "teldatia.app.eoa_30";
		goods.SellTitle = "600鑽石";
		goods.iconSprite = "ImgTreaChestIcon_03";
		
		goods.getItems.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 45 });
		goods.bounusGet.Add(new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND), amount = 500 });
		
		return goods;
	}
	
	private Packet.CashGoodsActivity CreateCashGoodsActivity()
	{
		Packet.CashGoodsActivity activity = new Packet.CashGoodsActivity();
		
		activity.activityType = 2;
		// The sale window runs from now until five days later, converted to server time like the
		// other timestamps.
		activity.activityStartTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now);
		activity.activityEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
		activity.activityRate = 50;
		
		return activity;
	}
	#endregion
}
