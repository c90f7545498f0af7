/*
 * Answers client request packets locally for charts, daily sign-in, banners, invitations, the cash
 * store, VIP packs, friends, achievements, activities and selective packs. Each handler is a
 * coroutine that builds a response packet, usually waits a fixed fraction of a second, then hands
 * the packet to AddPacket. Most answers are random or fixed, but several handlers share state in
 * fields across calls: the invitation code used, VIP levels bought, the friend lists, per-system
 * action counts and taken rewards. Sending a friend gift counts an action for the friend system,
 * and the achievement and activity handlers read those counts to derive progress. The friend and
 * activity data are built lazily, so every handler that uses them calls its builder first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Constants;
using System;
using System.Linq;

public partial class VirtualServer : INetwork
{
	#region 商城
	/// <summary>
	/// Builds a random exchange list of 0 to 9 rewards, since Unity's integer Random.Range excludes
	/// its maximum. Each reward is a pack from GetVirtualPack costing 100 to 1000 contribution in
	/// steps of 100. Request type 0 may draw reward state 0, 1 or 2, and any other type only 0 or
	/// 1.
	/// </summary>
	private IEnumerator OnChartsGetExchangeListPacket(Packet.ChartsGetExchangeListPacket packet)
	{
		Packet.ChartsGetExchangeListPacketRes resPacket = new Packet.ChartsGetExchangeListPacketRes();
		
		List<Packet.ChartsExchangeReward> rewardList = new List<Packet.ChartsExchangeReward>();
		int rewardCount = UnityEngine.Random.Range(0,10);
		for(int i=0; i<rewardCount; i++)
		{
			Packet.ChartsExchangeReward reward = new Packet.ChartsExchangeReward();
			
			reward.reward = GetVirtualPack();	
			reward.requiredContribution = UnityEngine.Random.Range(1,11) * 100;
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
		
		yield return null;
	}
	
	/// <summary>
	/// Always succeeds and grants one pack from GetVirtualPack, whichever reward the request names.
	/// </summary>
	private IEnumerator OnChartsExchangeRewardPacket(Packet.ChartsExchangeRewardPacket packet)
	{
		Packet.ChartsExchangeRewardPacketRes resPacket = new Packet.ChartsExchangeRewardPacketRes();
		
		resPacket.item = new Packet.Acquisition();
		resPacket.item.packs.Add(GetVirtualPack());
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);

		yield return null;
	}
	
	/// <summary>
	/// Fills a ranking of 0 to 50 invented players, each with rank i + 1, a level from 1 to 99 and
	/// a leader drawn from the PartnerData sheet. Rank points fall by 100000 per place: rank 1 gets
	/// 2000000000 and rank 3 gets 1999800000.
	/// </summary>
	private IEnumerator OnGetChartsPacket(Packet.GetChartsPacket packet)
	{
		Packet.GetChartsPacketRes resPacket = new Packet.GetChartsPacketRes();
		
		List<Packet.ChartsPlayerInfo> playerInfoList = new List<Packet.ChartsPlayerInfo>();
		
		PartnerData[] partnerDataList = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>();
		
		int playerInfoCount = UnityEngine.Random.Range(0,51);
		for(int i=0; i<playerInfoCount; i++)
		{
			Packet.ChartsPlayerInfo playerInfo = new Packet.ChartsPlayerInfo();
			
			playerInfo.rank = i + 1;
			playerInfo.playerLv = UnityEngine.Random.Range(1,100);
			// Any row of the partner sheet can be picked, so two players may show the same leader.
			playerInfo.partnerId.Add(partnerDataList[UnityEngine.Random.Range(0, partnerDataList.Length)].id);
			playerInfo.nickname = "測試排行人員" + (i+1) + "號";
			playerInfo.rankPoint = (2000000000 - i*100000);
			playerInfoList.Add(playerInfo);
		}
		resPacket.players.AddRange(playerInfoList);
		resPacket.errorCode = 0;
		
		AddPacket(resPacket);
		
		yield return null;
	}
	
	/// <summary>
	/// Reports activities 1 to 3 with random numbers that stay consistent with each other:
	/// contribution 100 to 2999, remaining contribution below it, global contribution at least it,
	/// rank 1 to 50 and hasGlobalReward 0 or 1. For example, myContribution 500 allows remain 0 to
	/// 499 and global 500 to 99999.
	/// </summary>
	private IEnumerator OnChartsGetMyContributionPacket(Packet.ChartsGetMyContributionPacket packet)
	{
		Packet.ChartsGetMyContributionPacketRes resPacket = new Packet.ChartsGetMyContributionPacketRes();
		
		List<Packet.ChartsMyActivityInfo> infos = new List<Packet.ChartsMyActivityInfo>();
		
		for(int i=1; i<=3; i++)
		{
			Packet.ChartsMyActivityInfo info = new Packet.ChartsMyActivityInfo();
			
			info.activityId = i;
			info.myRank = UnityEngine.Random.Range(1,51);
			info.myContribution = UnityEngine.Random.Range(100,3000);
			info.myRemainContribution = UnityEngine.Random.Range(0, info.myContribution);
			info.globalContribution = UnityEngine.Random.Range(info.myContribution,100000);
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
    /// <summary>
    /// Reports the sign-in status from dailyLoginArray. loginCount is the number of true flags, and
    /// signState is the first element of the one-element int array the flags are copied into.
    /// monthIndex is the indexId of the first DailyRewardData row for the current month, or 1 when
    /// the sheet has no row for it.
    /// </summary>
    IEnumerator OnDailyRewardListPacket(Packet.DailyRewardListPacket sendPacket)
    {

        int[] number = new int[1];
        this.dailyLoginArray.CopyTo(number, 0);
        int loginCount = 0;
        foreach (bool sign in this.dailyLoginArray)
        {
            if (sign)
                loginCount++;
        }

        int _monthIndex = 1;
        DateTime timeNow = TeldatiaModuleManager.timeModule.Now;
        int monthNow = timeNow.Month;
        // Rows are matched on the month number alone, so the same rows come back for that month in
        // any year.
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

        yield return new WaitForSeconds(0.1f);

        AddPacket(resPacket);
    }
    /// <summary>
    /// Claims the sign-in reward for sendPacket.day: type 0 takes it on its own day, and type 1 is
    /// a back-sign that also costs a ticket item. The checks run in order and the first match sets
    /// errorCode: already received -1, future day -2, past day with type 0 -3, and for type 1 too
    /// few tickets -5. The response goes out first, and the bag change through CheckItemAmount
    /// follows 0.3 seconds later, only on errorCode 0.
    /// </summary>
    IEnumerator OnDailyRewardPacket(Packet.DailyRewardPacket sendPacket)
    {
        DataModule dataModule = TeldatiaModuleManager.FindModule<DataModule>();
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
			int backSignNeedItemDefaultAmount = 0;
            // The held amount is read before anything changes, so CheckItemAmount gets the value
            // from before the reward.
            Packet.Pack bagItem = dataModule.bagService.FindByItemId(gift.item.id);

            int defaultItemAmount = bagItem != null ? bagItem.amount : 0;
            int itemPackId = bagItem != null && bagItem.amount > 0 ? bagItem.id : GetRandomPackId();

            Packet.DailyRewardPacketRes resPacket = new Packet.DailyRewardPacketRes()
            {
                errorCode = 0,

                rewardItem = new Packet.Acquisition()
            };

            if (gift.state == DailyRewardService.enumDailyRewardState.Received)
                resPacket.errorCode = -1;//已簽到
            else if (gift.day > DailyRewardManager.Instance.GetRewardToday())
                resPacket.errorCode = -2;//未到領取日
            else if (gift.day < DailyRewardManager.Instance.GetRewardToday() && sendPacket.type == 0)
                resPacket.errorCode = -3;//已過期，該領補簽
            else if (sendPacket.type == 1)
            {
                // backSignNeedItem carries both the ticket's item id and the amount one back-sign
                // needs.
                backSignNeedItem = DailyRewardManager.Instance.GetBackSignNeedItemAmount();
                Packet.Pack hasItem = dataModule.bagService.FindByItemId(backSignNeedItem.itemId);
				backSignNeedItemDefaultAmount = hasItem != null? hasItem.amount : 0;

				if( hasItem == null || hasItem.amount < backSignNeedItem.amount )//門票數量 < 需要門票數量
                    resPacket.errorCode = -5;
            }

            yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);

            yield return new WaitForSeconds(0.3f);

            if (resPacket.errorCode == 0)
            {
                if (sendPacket.type == 0)
                    CheckItemAmount(gift.item.id, defaultItemAmount, gift.amount, "領取每日獎勵");
                else if (sendPacket.type == 1)
                {
                    // When the ticket is the gift item itself, the two changes are merged into one
                    // net change from the held amount. For example, holding 10 with a gift of 50
                    // and a ticket cost of 1 gives one call with 10 and +49, where two calls would
                    // each start from 10.
                    if (backSignNeedItem.itemId != gift.item.id)
                    {
                        CheckItemAmount(gift.item.id, defaultItemAmount, gift.amount, "領取每日獎勵");
                        CheckItemAmount(backSignNeedItem.itemId, backSignNeedItemDefaultAmount, -backSignNeedItem.amount, "領取每日獎勵");
                    }
                    else
                    {
                        CheckItemAmount(gift.item.id, backSignNeedItemDefaultAmount, gift.amount - backSignNeedItem.amount, "領取每日獎勵");
                    }

                }
                    
                
            }

        }
    }

    /// <summary>
    /// Claims a cumulative login reward. rewardIndex is 1-based, so index 1 reads entry 0. A
    /// missing entry gives -4; otherwise the errors are already taken -1, more login days needed
    /// than GetSerialLogingCount -2, and a reward of another month than the current one -3. On
    /// success the bag is checked 0.3 seconds after the response.
    /// </summary>
    IEnumerator OnSerialLogingRewardPacket(Packet.SerialLoginRewardPacket sendPacket)
    {
        DataModule dataModule = TeldatiaModuleManager.FindModule<DataModule>();

        DailyRewardService.SerialRewardState gift = dataModule.dailyRewardServive.GetSerialRewardData(sendPacket.rewardIndex - 1);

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

			if (gift.isReceived)
				resPacket.errorCode = -1;//獎勵已領過
			else if (gift.count > dataModule.dailyRewardServive.GetSerialLogingCount())
				resPacket.errorCode = -2;//登入天數不足
			else if (gift.month != TeldatiaModuleManager.timeModule.Now.Month)
				resPacket.errorCode = -3;

			yield return new WaitForSeconds(0.1f);

            AddPacket(resPacket);

			yield return new WaitForSeconds(0.3f);

			if (resPacket.errorCode == 0)
				CheckItemAmount(gift.item.id, itemDefaultAmount, gift.amount, "領取累積獎勵");

        }
    }
    #endregion

    /// <summary>
    /// playerName changes as soon as the request arrives, before the half-second wait, and the
    /// answer is always errorCode 0.
    /// </summary>
    IEnumerator OnChangeNicknamePacket(Packet.ChangeNicknamePacket sendPacket)
    {
        Packet.ChangeNicknamePacketRes resPacket = new Packet.ChangeNicknamePacketRes()
        {
            errorCode = 0
        };
        playerName = sendPacket.nickname;

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    /// <summary>
    /// The leader must be one of the player's partners.
    /// </summary>
    IEnumerator OnChangeLeaderPartnerPacket(Packet.ChangeLeaderPartnerPacket sendPacket)
    {
        // GetMyPartnerByID decides the result: 0 when the partner is found, else
        // NM_Error.PartnerNotFound.
        Packet.ChangeLeaderPartnerPacketRes resPacket = new Packet.ChangeLeaderPartnerPacketRes()
        {
            errorCode = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(sendPacket.partnerId) != null ? 0 : (int)NM_Error.PartnerNotFound
        };

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    #region Banner

    /// <summary>
    /// Answers with two image addresses and two link addresses, where activeUrls[i] belongs to
    /// imgUrls[i]. Which of the two fixed sets is sent follows changeBannerType.
    /// </summary>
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

    /// <summary>
    /// Flipping changeBannerType makes the next banner request get the other set; the refresh
    /// broadcast itself is sent at once, without a wait.
    /// </summary>
    public void SendRefreshBannerPacketBc()
    {
        changeBannerType = !changeBannerType;

        Packet.RefreshBannerPacketBc resPacket = new Packet.RefreshBannerPacketBc();

        AddPacket(resPacket);
    }
    #endregion

    /// <summary>
    /// Broadcasts one hint with three trigger and expiry windows around now, all converted with
    /// ConvertToServerTime. Triggers fall at -3, 0 and +3 minutes and expiries at -2, +2 and +4, so
    /// paired by index the first window has closed, the second is open and the third has not
    /// started.
    /// </summary>
    public void SendHintPacketBc()
    {
        ITimeModule timeModuleTool = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeModuleTool.Now;
        Packet.HintPacketBc resPacket = new Packet.HintPacketBc();
        Packet.Hint hintData = new Packet.Hint() { systemId = 12 };
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(-3f)));
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime));
        hintData.triggerTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(3f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(-2f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(2f)));
        hintData.expireTimes.Add(timeModuleTool.ConvertToServerTime(nowTime.AddMinutes(4f)));
        resPacket.hints.Add(hintData);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Every request yields one ACTIVITY_KACHA_TICKET in a pack with a new random id.
    /// </summary>
    private IEnumerator OnGetMonsterTreasurePacket(Packet.GetMonsterTreasurePacket sendPacket)
    {
        Packet.GetMonsterTreasurePacketRes resPacket = new Packet.GetMonsterTreasurePacketRes();

        resPacket.rewardItem.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.ACTIVITY_KACHA_TICKET, amount = 1 });

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    /// <summary>
    /// remainTimes takes BonusRemainTimes before the decrement: with 3 stored, the response says 3
    /// and the field becomes 2, one lower for each request.
    /// </summary>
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

    /// <summary>
    /// Returns two fixed rankings of three players each. The four lists in a RankingData run in
    /// parallel, so index i of playerName, leaderId, leaderTreasure and leaderHolyTreasure
    /// describes the same player.
    /// </summary>
    private IEnumerator OnGetRankingListPacket(Packet.GetRankingListPacket sendPacket)
    {
        Packet.GetRankingListPacketRes resPacket = new Packet.GetRankingListPacketRes()
        {
            errorCode = 0
        };

        Packet.RankingData rankData1 = new Packet.RankingData() { systemId = 10 };//王冠競賽
        List<string> playerNames1 = new List<string>() { "哈瞜", "你好嗎", "衷心感謝" };
        rankData1.playerName.AddRange(playerNames1);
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
        List<long> leaderTreasures2 = new List<long>() { 2003, -1, -1 };
        rankData2.leaderTreasure.AddRange(leaderTreasures2);
        List<long> leaderHolyTreasures2 = new List<long>() { 1009, 1009, -1 };
        rankData2.leaderHolyTreasure.AddRange(leaderHolyTreasures2);
        resPacket.rankingData.Add(rankData2);

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

	#region 活動開放檢查
	/// <summary>
	/// Every system asked about is reported as open with errorCode 0.
	/// </summary>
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
    /// <summary>
    /// Logs the code and always reports success, without granting any item.
    /// </summary>
    IEnumerator OnExchangeCodePacket(Packet.ExchangeCodePacket sendPacket)
    {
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
	/// <summary>
	/// Returns one fixed bulletin address after half a second.
	/// </summary>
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

    /// <summary>
    /// The player's own code; OnGetInviteRewardPacket refuses it when entered.
    /// </summary>
    private string playerInviteCode = "A123456789";
    /// <summary>
    /// Stays empty until a code is accepted; once set, further codes fail with -330102, and
    /// OnGetInviteInfoPacket reports it.
    /// </summary>
    private string invitedCode = string.Empty;
    /// <summary>
    /// Bit mask of taken invite tiers, set by OnGetInvitedAchievedRewardPacket; the start value 1
    /// marks tier 1 as taken.
    /// </summary>
    private int inviteRewardState = 1;

    /// <summary>
    /// Reports fixed counts of 1 invited and 1 achieved, and two tiers: tier 1 needs 1 achievement
    /// for 500 MONEY and tier 2 needs 5 for 1500 MONEY. Each tier entry carries rewardState 0,
    /// while the packet's own rewardState carries the inviteRewardState mask.
    /// </summary>
    IEnumerator OnGetInviteInfoPacket(Packet.GetInviteInfoPacket sendPacket)
    {
        TeldatiaDebug.LogWarning("OnGetInviteInfoPacket");
        Packet.GetInviteInfoPacketRes resPacket = new Packet.GetInviteInfoPacketRes()
        {
            errorCode = 0,

            invitedCode = invitedCode,

            invitedCount = 1,

            achievedCount = 1
        };
        Packet.InviteAchievedReward inviteReward = new Packet.InviteAchievedReward()
                                {
                                    index = 1,
                                    rewardState = 0,
                                    requiredAchievedCount = 1
                                };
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
        resPacket.rewardState = inviteRewardState;

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }


    /// <summary>
    /// Someone's code is taken once (-330102 after), and never the player's own (-330104).
    /// </summary>
    IEnumerator OnGetInviteRewardPacket(Packet.GetInviteRewardPacket sendPacket)
    {
        Packet.GetInviteRewardPacketRes resPacket = new Packet.GetInviteRewardPacketRes()
        {
            errorCode = 0
        };
        // A code already accepted is checked first, so a player who used one gets -330102 even
        // when entering their own code.
        if (!string.IsNullOrEmpty(invitedCode))
            resPacket.errorCode = -330102;
        else if (sendPacket.inviteCode == playerInviteCode)
            resPacket.errorCode = -330104;
        else
            invitedCode = sendPacket.inviteCode;

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    /// <summary>
    /// Sets the tier's bit and grants 100 SHOP_COIN. For example, rewardIndex 2 sets bit 1 and
    /// turns a state of 1 into 3; taking the same tier again leaves the mask as it was.
    /// </summary>
    IEnumerator OnGetInvitedAchievedRewardPacket(Packet.GetInviteAchievedRewardPacket sendPacket)
    {
        Packet.GetInviteAchievedRewardPacketRes resPacket = new Packet.GetInviteAchievedRewardPacketRes() { errorCode = 0 };
        // Bit n of the state is tier n + 1 taken.
        inviteRewardState |= 1 << (sendPacket.rewardIndex - 1);

        resPacket.rewardItemList = new Packet.Acquisition();

        resPacket.rewardItemList.packs.Add(new Packet.Pack(){itemId = Constants.ItemId.SHOP_COIN, id = GetRandomPackId(), amount = 100});

        yield return new WaitForSeconds(0.5f);

        AddPacket(resPacket);
    }

    /// <summary>
    /// The reported count is homepageService's InvitedAchievedCount plus one.
    /// </summary>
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
	/// <summary>
	/// The store version is always 1.
	/// </summary>
	private IEnumerator OnCashVerCheckPacket(Packet.CashVerCheckPacket packet)
	{
        Packet.CashVerCheckPacketRes resPacket = new Packet.CashVerCheckPacketRes();

        resPacket.errorCode = 0;
        resPacket.version = 1;

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// Takes the VIP level and spend from playerService, raising the spend by 30. The first top-up
	/// state 0, first buy state 1, both banner sprite names and the three cat messages are fixed.
	/// </summary>
	private IEnumerator OnCashGetBasicInfoPacket(Packet.CashGetBasicInfoPacket packet)
	{
		Packet.CashGetBasicInfoPacketRes resPacket = new Packet.CashGetBasicInfoPacketRes();
		
		resPacket.errorCode = 0;
		resPacket.vipLevel = TeldatiaModuleManager.dataModule.playerService.vipLevel;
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
	
	/// <summary>
	/// Six goods and one activity are built anew on each call, so goods with random ids get new ids
	/// with every request.
	/// </summary>
	private IEnumerator OnCashGetGoodsListPacket(Packet.CashGetGoodsListPacket packet)
	{
        Packet.CashGetGoodsListPacketRes resPacket = new Packet.CashGetGoodsListPacketRes();
		
		resPacket.errorCode = 0;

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
	
	/// <summary>
	/// Logs the transaction data and returns the current VIP level with the spend raised by 300. It
	/// grants 2050 into the bag's itemEcoin pack, reusing that pack's id and itemId.
	/// </summary>
	private IEnumerator OnCashBuyPacket(Packet.CashBuyPacket packet)
	{
        TeldatiaDebug.Log("confirm : " + packet.confirmTransactions + ", billing : " + packet.billingData);
        Packet.CashBuyPacketRes resPacket = new Packet.CashBuyPacketRes();
        resPacket.errorCode = 0;
        resPacket.getItems = new Packet.Acquisition();
        resPacket.vipLevel = TeldatiaModuleManager.dataModule.playerService.vipLevel;
        resPacket.nowPurchaseMoney = TeldatiaModuleManager.dataModule.playerService.vipExp + 300;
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
	
	/// <summary>
	/// The time left always ends three days from now, in server time.
	/// </summary>
	private IEnumerator OnCashGetTimeLeftPacket(Packet.CashGetTimeLeftPacket packet)
	{
        Packet.CashGetTimeLeftPacketRes resPacket = new Packet.CashGetTimeLeftPacketRes();
		
		resPacket.errorCode = 0;
		resPacket.timeLeft = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(3));

		yield return new WaitForSeconds(0.5f);
		
		AddPacket(resPacket);
	}

	/// <summary>
	/// VIP levels whose packs were bought; the buy handler adds to it and the info handler marks
	/// those levels as bought.
	/// </summary>
	List<int> vipPacksBought = new List<int>();

	private IEnumerator OnVipBuyRewardPacket(Packet.VipBuyRewardPacket packet)
	{
		Packet.VipBuyRewardPacketRes resPacket = new Packet.VipBuyRewardPacketRes();

		// A VIP level's pack is sold once.
		resPacket.errorCode = vipPacksBought.Contains(packet.vipLevel) ? -1 : 0;
		if (resPacket.errorCode == 0)
			vipPacksBought.Add(packet.vipLevel);
		// The reward is 10 SHOP_COIN and 10 MONEY, each in a pack with a new random id.
		resPacket.getReward.packs.Add(new Packet.Pack(){ id = GetRandomPackId(), itemId = Constants.ItemId.SHOP_COIN, amount = 10 });
        resPacket.getReward.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.MONEY, amount = 10 });

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	private IEnumerator OnVipGetInfoPacket(Packet.VipGetInfoPacket packet)
	{
		Packet.VipGetInfoPacketRes resPacket = new Packet.VipGetInfoPacketRes();

		// The sixteen packs, 0 through 15, are reported as buyable; one already bought as -1.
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
		// Bought levels are replaced in place, so the position still equals the level. After
		// buying level 3, the list reads 0, 1, 2, -1, 4 and so on.
		for (int i = 0; i < resPacket.vipPackCanBuy.Count; i++)
		{
			if (vipPacksBought.Contains(resPacket.vipPackCanBuy[i]))
				resPacket.vipPackCanBuy[i] = -1;
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	
	/// <summary>
	/// Goods with a random goodId, tag 0, type 0, price 30 and a rare range of 5 to 50. They give
	/// 45 and a bonus of 500 of the item ParameterData gives for COIN_ID_DIAMOND. The next builders
	/// differ from this one only in the fields they set.
	/// </summary>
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
	
	/// <summary>
	/// Like CreateCashGoods but tag 2, price 40 and a rare range of 10 to 40.
	/// </summary>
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
	
	/// <summary>
	/// Like CreateCashGoods but tag 3, price 20 and a rare range of 5 to 25.
	/// </summary>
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
	
	/// <summary>
	/// Fixed goodId 998, tag 1 and type 1 at price 30, with no rare range set.
	/// </summary>
	private Packet.CashGoods CreateCashGoods3()
	{
		Packet.CashGoods goods = new Packet.CashGoods();
		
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
	
	/// <summary>
	/// Like CreateCashGoods3 but with a random goodId and price 50.
	/// </summary>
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
	
	/// <summary>
	/// Store activity of type 2 at rate 50, running from now to five days on, both in server time.
	/// </summary>
	private Packet.CashGoodsActivity CreateCashGoodsActivity()
	{
		Packet.CashGoodsActivity activity = new Packet.CashGoodsActivity();
		
		activity.activityType = 2;
		activity.activityStartTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now);
		activity.activityEndTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(5));
		activity.activityRate = 50;
		
		return activity;
	}
	#endregion

	#region 好友
	// The other players the server knows, and the player's ties to them: friends, invitations both
	// ways, gifts waiting to be received and gifts sent today.
	private List<Packet.Friend> friendPlayers;
	/// <summary>
	/// Ids of current friends. The shown handlers keep an id in at most one of friendIds,
	/// inviteMeIds and invitingIds.
	/// </summary>
	private List<int> friendIds;
	/// <summary>
	/// Ids of players whose invitation to the player waits; OnConfirmInvitePacket removes them.
	/// </summary>
	private List<int> inviteMeIds;
	/// <summary>
	/// Ids the player has invited; OnInviteFriendPacket adds them.
	/// </summary>
	private List<int> invitingIds;
	/// <summary>
	/// Ids whose gift to the player waits to be received.
	/// </summary>
	private List<int> giftFromIds;
	/// <summary>
	/// Ids the player sent a gift to. Its count is capped at friendLimit, and OnDeleteFriendPacket
	/// leaves it untouched.
	/// </summary>
	private List<int> giftSentIds = new List<int>();
	/// <summary>
	/// Successful deletions, compared with DELETE_FRIEND_LIMIT.
	/// </summary>
	private int deleteFriendCount;
	/// <summary>
	/// Caps both the number of friends and the number of gifts sent.
	/// </summary>
	private int friendLimit = 20;
	private const int DELETE_FRIEND_LIMIT = 3;

	/// <summary>
	/// Builds the six players once; later calls return at once because friendPlayers is set. Ids
	/// run 20001 to 20006 and invite codes "B000000001" on. Levels are 10 + i, partner levels 5 +
	/// i, and star ranks cycle 1, 2, 3. Last logins fall 3, 6 and so on up to 18 hours ago.
	/// </summary>
	private void CreateFriendPlayers()
	{
		if (friendPlayers != null)
			return;
		DateTime now = TeldatiaModuleManager.timeModule.Now;
		string[] names = { "艾莉絲", "鮑伯", "卡蘿", "大衛", "伊芙", "法蘭克" };
		long[] partnerIds = { 2101000001, 2101000002, 2101000003, 2102000001, 2102000002, 2102000003 };
		friendPlayers = new List<Packet.Friend>();
		for (int i = 0; i < names.Length; i++)
		{
			friendPlayers.Add(new Packet.Friend()
			{
				id = 20001 + i,
				name = names[i],
				inviteCode = "B00000000" + (i + 1),
				playerLv = 10 + i,
				partnerId = partnerIds[i],
				partnerLv = 5 + i,
				partnerStarRank = 1 + i % 3,
				lastLoginTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(now.AddHours(-3 * (i + 1)))
			});
		}
		// Four friends, two of whom sent a gift, one player inviting, one a stranger.
		friendIds = new List<int>() { 20001, 20002, 20003, 20004 };
		giftFromIds = new List<int>() { 20001, 20002 };
		inviteMeIds = new List<int>() { 20005 };
		invitingIds = new List<int>();
	}

	/// <summary>
	/// The player as the friend list shows it: status 0 invited by me, 1 inviting me, 2 friend, 3
	/// none of these; isSend 1 once a gift went to a friend today.
	/// </summary>
	private Packet.Friend GetFriendView(Packet.Friend player)
	{
		// The tests run in the order friend, inviting me, invited by me, so the first list holding
		// the id decides the status.
		int status = friendIds.Contains(player.id) ? 2 : inviteMeIds.Contains(player.id) ? 1 : invitingIds.Contains(player.id) ? 0 : 3;
		return new Packet.Friend()
		{
			id = player.id,
			name = player.name,
			inviteCode = player.inviteCode,
			playerLv = player.playerLv,
			partnerId = player.partnerId,
			partnerLv = player.partnerLv,
			partnerStarRank = player.partnerStarRank,
			lastLoginTime = player.lastLoginTime,
			status = status,
			isSend = giftSentIds.Contains(player.id) ? 1 : 0
		};
	}

	/// <summary>
	/// Lists every player with a tie, status 0, 1 or 2, and leaves out the others. At first these
	/// are 20001 to 20005, with 20001 and 20002 in the gift list.
	/// </summary>
	IEnumerator OnFriendGetListPacket(Packet.FriendGetListPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.FriendGetListPacketRes resPacket = new Packet.FriendGetListPacketRes();
		foreach (Packet.Friend player in friendPlayers.Where(x => friendIds.Contains(x.id) || inviteMeIds.Contains(x.id) || invitingIds.Contains(x.id)))
		{
			resPacket.friends.Add(GetFriendView(player));
		}
		resPacket.giftList.AddRange(giftFromIds);

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// Type 0 finds the names holding the keyword; 1 recommends players with no tie to the player;
	/// 2 (the social network's friends) finds none, as no account is bound to one.
	/// </summary>
	IEnumerator OnSearchFriendPacket(Packet.SearchFriendPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.SearchFriendPacketRes resPacket = new Packet.SearchFriendPacketRes();
		// Starts empty, so type 0 with an empty keyword, type 2 and any other type find nobody.
		IEnumerable<Packet.Friend> found = new List<Packet.Friend>();
		if (sendPacket.type == 0 && !string.IsNullOrEmpty(sendPacket.keyword))
			found = friendPlayers.Where(x => x.name.Contains(sendPacket.keyword));
		else if (sendPacket.type == 1)
			found = friendPlayers.Where(x => GetFriendView(x).status == 3);
		foreach (Packet.Friend player in found)
		{
			resPacket.friendList.Add(GetFriendView(player));
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// Errors in order: unknown player -1, already a friend -2, friend list full -3, invitation
	/// pending either way -5. Otherwise the id joins invitingIds.
	/// </summary>
	IEnumerator OnInviteFriendPacket(Packet.InviteFriendPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.InviteFriendPacketRes resPacket = new Packet.InviteFriendPacketRes() { errorCode = 0 };
		if (!friendPlayers.Any(x => x.id == sendPacket.id))
			resPacket.errorCode = -1;
		else if (friendIds.Contains(sendPacket.id))
			resPacket.errorCode = -2;//已是好友
		else if (friendIds.Count >= friendLimit)
			resPacket.errorCode = -3;//好友已滿
		else if (invitingIds.Contains(sendPacket.id) || inviteMeIds.Contains(sendPacket.id))
			resPacket.errorCode = -5;//邀請中
		else
			invitingIds.Add(sendPacket.id);

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// A pending invitation from the id is required, else -2. The limit is checked only on
	/// accepting, so a decline works with a full list. Either way the invitation is removed, and
	/// accepting adds the friend.
	/// </summary>
	IEnumerator OnConfirmInvitePacket(Packet.ConfirmInvitePacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.ConfirmInvitePacketRes resPacket = new Packet.ConfirmInvitePacketRes() { errorCode = 0 };
		if (!inviteMeIds.Contains(sendPacket.id))
			resPacket.errorCode = -2;//無此邀請
		else if (sendPacket.isAccept && friendIds.Count >= friendLimit)
			resPacket.errorCode = -3;//好友已滿
		else
		{
			inviteMeIds.Remove(sendPacket.id);
			if (sendPacket.isAccept)
				friendIds.Add(sendPacket.id);
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// One gift a friend a day, and no more a day than the friend limit.
	/// </summary>
	IEnumerator OnGiftToFriendPacket(Packet.GiftToFriendPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.GiftToFriendPacketRes resPacket = new Packet.GiftToFriendPacketRes() { errorCode = 0 };
		// Errors in order: not a friend -2, already sent today -3, daily total at friendLimit -1.
		if (!friendIds.Contains(sendPacket.id))
			resPacket.errorCode = -2;//非好友
		else if (giftSentIds.Contains(sendPacket.id))
			resPacket.errorCode = -3;//今日已送
		else if (giftSentIds.Count >= friendLimit)
			resPacket.errorCode = -1;
		else
			SendFriendGift(sendPacket.id);

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// Besides recording the gift, counts one SYSTEM_FRIEND action, which drives the friend
	/// achievements and activity detail 1.
	/// </summary>
	private void SendFriendGift(int id)
	{
		giftSentIds.Add(id);
		CountAction(SYSTEM_FRIEND);
	}

	/// <summary>
	/// A gift received is answered with one back when none went to that friend today (0), else 1.
	/// </summary>
	IEnumerator OnReceiveFriendGiftPacket(Packet.ReceiveFriendGiftPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.ReceiveFriendGiftPacketRes resPacket = new Packet.ReceiveFriendGiftPacketRes() { errorCode = 0 };
		if (!friendIds.Contains(sendPacket.id))
			resPacket.errorCode = -2;//非好友
		else if (!giftFromIds.Contains(sendPacket.id))
			resPacket.errorCode = -4;//沒有禮物
		else if (TeldatiaModuleManager.dataModule.bagService.IsItemFull(Constants.ItemId.FRIEND_POINT))
			resPacket.errorCode = -5;//友情點已滿
		else
		{
			// The gift is removed before the return gift is tried, so with errorCode 1 the gift
			// still counts as received.
			giftFromIds.Remove(sendPacket.id);
			if (!giftSentIds.Contains(sendPacket.id) && giftSentIds.Count < friendLimit)
				SendFriendGift(sendPacket.id);
			else
				resPacket.errorCode = 1;
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// Keeps only requested ids that are friends with a gift waiting, dropping repeats: from
	/// [20001, 20001, 20003] at start this gives [20001]. The full check runs once, before the
	/// loop. Every kept id is received, a gift goes back where still allowed, and sendIds lists
	/// those.
	/// </summary>
	IEnumerator OnReceiveAllGiftPacket(Packet.ReceiveAllGiftPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.ReceiveAllGiftPacketRes resPacket = new Packet.ReceiveAllGiftPacketRes() { errorCode = 0 };
		List<int> ids = sendPacket.ids.Where(x => giftFromIds.Contains(x) && friendIds.Contains(x)).Distinct().ToList();
		if (ids.Count == 0)
			resPacket.errorCode = -3;//沒有禮物
		else if (TeldatiaModuleManager.dataModule.bagService.IsItemFull(Constants.ItemId.FRIEND_POINT))
			resPacket.errorCode = -2;//友情點已滿
		else
		{
			foreach (int id in ids)
			{
				giftFromIds.Remove(id);
				resPacket.receiveIds.Add(id);
				if (!giftSentIds.Contains(id) && giftSentIds.Count < friendLimit)
				{
					SendFriendGift(id);
					resPacket.sendIds.Add(id);
				}
			}
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	IEnumerator OnDeleteFriendPacket(Packet.DeleteFriendPacket sendPacket)
	{
		CreateFriendPlayers();
		Packet.DeleteFriendPacketRes resPacket = new Packet.DeleteFriendPacketRes() { errorCode = 0 };
		// Errors in order: not a friend -2, then -4 once three deletions have succeeded. A deleted
		// friend's waiting gift is dropped as well.
		if (!friendIds.Contains(sendPacket.id))
			resPacket.errorCode = -2;//非好友
		else if (deleteFriendCount >= DELETE_FRIEND_LIMIT)
			resPacket.errorCode = -4;//刪除次數已滿
		else
		{
			friendIds.Remove(sendPacket.id);
			giftFromIds.Remove(sendPacket.id);
			deleteFriendCount++;
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	#endregion

	#region 成就與活動
	/// <summary>
	/// Set by OnChangeNicknamePacket.
	/// </summary>
	private string playerName = "暱稱";

	// The systems whose actions the achievements and activities count, numbered as the
	// achievement sheets' system column.
	private const int SYSTEM_FRIEND = 6;
	private const int SYSTEM_MAIL = 12;
	/// <summary>
	/// Action counts per system id; a missing key reads as zero.
	/// </summary>
	private Dictionary<int, int> systemCounts = new Dictionary<int, int>();
	// Rewards taken, keyed by the list type (0 daily, 1 lifelong, 3 VIP, 4 monthly card) and id.
	private List<KeyValuePair<int, long>> takenAchievements = new List<KeyValuePair<int, long>>();
	/// <summary>
	/// Built on first use by CreateActivities.
	/// </summary>
	private List<Packet.ActivityAchievementData> activities;
	/// <summary>
	/// Taken activity rewards, keyed by activity id and detail id.
	/// </summary>
	private List<KeyValuePair<long, int>> takenActivityDetails = new List<KeyValuePair<long, int>>();

	/// <summary>
	/// TryGetValue leaves count at 0 for a missing key, so the first action stores 1.
	/// </summary>
	private void CountAction(int system)
	{
		int count;
		systemCounts.TryGetValue(system, out count);
		systemCounts[system] = count + 1;
	}

	private int GetActionCount(int system)
	{
		int count;
		systemCounts.TryGetValue(system, out count);
		return count;
	}

	/// <summary>
	/// Type 0 still to do, 1 reward waiting, 2 reward taken.
	/// </summary>
	private Packet.AchievementData GetAchievement(int listType, long id, int system, int targetCount)
	{
		// Progress is capped at the target: 5 gifts against a target of 3 give progress 3 and
		// state 1, unless the reward was taken.
		int progress = Math.Min(GetActionCount(system), targetCount);
		int state = takenAchievements.Contains(new KeyValuePair<int, long>(listType, id)) ? 2 : progress >= targetCount ? 1 : 0;
		return new Packet.AchievementData() { id = id, progress = progress, type = state };
	}

	/// <summary>
	/// The daily or lifelong list by the sheets; 3 gives the VIP daily rewards (waiting at the
	/// player's VIP level) with the monthly card rewards (none waiting, as no card is owned).
	/// </summary>
	private List<Packet.AchievementData> GetAchievements(int listType)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		if (listType == 0)
			return dataModule.LoadSourceData<AchievementEveryDayData>().Select(x => GetAchievement(0, x.id, x.system, x.targetCount)).ToList();
		if (listType == 1)
			return dataModule.LoadSourceData<AchievementLifelongData>().Select(x => GetAchievement(1, x.id, x.system, x.targetCount)).ToList();
		if (listType == 3)
		{
			VipData vipData = dataModule.playerService.vipData;
			return dataModule.LoadSourceData<VipDailyRewardData>().Select(x => new Packet.AchievementData()
			{
				id = x.id,
				type = takenAchievements.Contains(new KeyValuePair<int, long>(3, x.id)) ? 2 : vipData != null && vipData.dailyItem == x ? 1 : 0
			}).ToList();
		}
		if (listType == 4)
			return dataModule.LoadSourceData<MonthlyCardDailyRewardData>().Select(x => new Packet.AchievementData() { id = x.id, type = 0 }).ToList();
		return new List<Packet.AchievementData>();
	}

	/// <summary>
	/// For type 3 the monthly card list comes separately, in monthCards.
	/// </summary>
	IEnumerator OnAchievementListPacket(Packet.AchievementListPacket sendPacket)
	{
		Packet.AchievementListPacketRes resPacket = new Packet.AchievementListPacketRes() { errorCode = 0 };
		resPacket.achievements.AddRange(GetAchievements(sendPacket.type));
		if (sendPacket.type == 3)
			resPacket.monthCards.AddRange(GetAchievements(4));

		yield return new WaitForSeconds(0.3f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// A waiting reward is given once: -1 when it is not finished, -2 when already taken.
	/// </summary>
	IEnumerator OnAchievementRewardPacket(Packet.AchievementRewardPacket sendPacket)
	{
		Packet.AchievementRewardPacketRes resPacket = new Packet.AchievementRewardPacketRes() { errorCode = 0, items = new Packet.Acquisition() };
		// State comes from the same lists the client is shown, so an unknown id or list type gets
		// -1.
		Packet.AchievementData achievement = GetAchievements(sendPacket.type).FirstOrDefault(x => x.id == sendPacket.id);
		if (achievement == null || achievement.type == 0)
			resPacket.errorCode = -1;
		else if (achievement.type == 2)
			resPacket.errorCode = -2;
		else
		{
			// The key is recorded before the items are built, so the same reward reads as taken,
			// -2, on any later request.
			takenAchievements.Add(new KeyValuePair<int, long>(sendPacket.type, sendPacket.id));
			DataModule dataModule = TeldatiaModuleManager.dataModule;
			if (sendPacket.type == 0)
			{
				AchievementEveryDayData row = dataModule.LoadSourceData<AchievementEveryDayData>().First(x => x.id == sendPacket.id);
				AddRewardPack(resPacket.items, row.bonus, row.bonusAmount);
			}
			else if (sendPacket.type == 1)
			{
				AchievementLifelongData row = dataModule.LoadSourceData<AchievementLifelongData>().First(x => x.id == sendPacket.id);
				AddRewardPack(resPacket.items, row.bonus, row.bonusAmount);
			}
			else if (sendPacket.type == 3)
			{
				VipDailyRewardData row = dataModule.LoadSourceData<VipDailyRewardData>().First(x => x.id == sendPacket.id);
				// Up to five reward slots; AddRewardPack skips empty ones.
				AddRewardPack(resPacket.items, row.bonus_1, row.bonusAmount_1);
				AddRewardPack(resPacket.items, row.bonus_2, row.bonusAmount_2);
				AddRewardPack(resPacket.items, row.bonus_3, row.bonusAmount_3);
				AddRewardPack(resPacket.items, row.bonus_4, row.bonusAmount_4);
				AddRewardPack(resPacket.items, row.bonus_5, row.bonusAmount_5);
			}
		}

		yield return new WaitForSeconds(0.3f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// The pack of an item the bag holds keeps its id.
	/// </summary>
	private void AddRewardPack(Packet.Acquisition acquisition, ItemData item, int amount)
	{
		// A null item or an amount of zero or less adds nothing, so empty slots in sheet rows drop
		// out.
		if (item == null || amount <= 0)
			return;
		Packet.Pack bagItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(item.id);
		acquisition.packs.Add(new Packet.Pack() { id = bagItem.id > 0 ? bagItem.id : GetRandomPackId(), itemId = item.id, amount = amount });
	}

	/// <summary>
	/// The running activity: a week from yesterday, its sub-achievements counting friend gifts
	/// sent and mail attachments received.
	/// </summary>
	private void CreateActivities()
	{
		// Built only once, so the dates are fixed at the first request.
		if (activities != null)
			return;
		ITimeModule timeModule = TeldatiaModuleManager.timeModule;
		Packet.ActivityAchievementData activity = new Packet.ActivityAchievementData()
		{
			id = 1,
			type = 1,
			name = "好友週",
			startTime = timeModule.ConvertToServerTime(timeModule.Now.Date.AddDays(-1)),
			endTime = timeModule.ConvertToServerTime(timeModule.Now.Date.AddDays(6))
		};
		// Detail 1 completes after one friend gift and gives 1000 MONEY; detail 2 completes after
		// three SYSTEM_MAIL actions and gives 30 SHOP_COIN. Each detail string repeats its target.
		Packet.ActivityAchievementDetail detail = new Packet.ActivityAchievementDetail() { id = 1, type = SYSTEM_FRIEND, maxProgress = 1 };
		detail.detail.Add("1");
		detail.items.Add(new Packet.ItemAmount() { itemId = Constants.ItemId.MONEY, amount = 1000 });
		activity.details.Add(detail);
		detail = new Packet.ActivityAchievementDetail() { id = 2, type = SYSTEM_MAIL, maxProgress = 3 };
		detail.detail.Add("3");
		detail.items.Add(new Packet.ItemAmount() { itemId = Constants.ItemId.SHOP_COIN, amount = 30 });
		activity.details.Add(detail);
		activities = new List<Packet.ActivityAchievementData>() { activity };
	}

	/// <summary>
	/// Same rule as GetAchievement, but the taken key is the activity id with the detail id.
	/// </summary>
	private Packet.PlayerActivityAchievementDetail GetActivityDetailState(long activityId, Packet.ActivityAchievementDetail detail)
	{
		int progress = Math.Min(GetActionCount(detail.type), detail.maxProgress);
		int state = takenActivityDetails.Contains(new KeyValuePair<long, int>(activityId, detail.id)) ? 2 : progress >= detail.maxProgress ? 1 : 0;
		return new Packet.PlayerActivityAchievementDetail() { id = detail.id, progress = progress, type = state };
	}

	/// <summary>
	/// Sends the activity definitions, and for each activity the player's state for every detail in
	/// the same order.
	/// </summary>
	IEnumerator OnActivityListPacket(Packet.ActivityListPacket sendPacket)
	{
		CreateActivities();
		Packet.ActivityListPacketRes resPacket = new Packet.ActivityListPacketRes() { errorCode = 0 };
		resPacket.activities.AddRange(activities);
		foreach (Packet.ActivityAchievementData activity in activities)
		{
			Packet.PlayerActivityAchievementData playerActivity = new Packet.PlayerActivityAchievementData() { id = activity.id };
			playerActivity.detail.AddRange(activity.details.Select(x => GetActivityDetailState(activity.id, x)));
			resPacket.playerActivities.Add(playerActivity);
		}

		yield return new WaitForSeconds(0.3f);

		AddPacket(resPacket);
	}

	IEnumerator OnActivityRewardPacket(Packet.ActivityRewardPacket sendPacket)
	{
		CreateActivities();
		Packet.ActivityRewardPacketRes resPacket = new Packet.ActivityRewardPacketRes() { errorCode = 0, items = new Packet.Acquisition() };
		Packet.ActivityAchievementData activity = activities.FirstOrDefault(x => x.id == sendPacket.activityId);
		Packet.ActivityAchievementDetail detail = activity == null ? null : activity.details.FirstOrDefault(x => x.id == sendPacket.detailId);
		Packet.PlayerActivityAchievementDetail state = detail == null ? null : GetActivityDetailState(activity.id, detail);
		// A missing activity or detail leaves state null, which gives -1 like an unfinished
		// detail; a taken one gives -2.
		if (state == null || state.type == 0)
			resPacket.errorCode = -1;
		else if (state.type == 2)
			resPacket.errorCode = -2;
		else
		{
			takenActivityDetails.Add(new KeyValuePair<long, int>(activity.id, detail.id));
			foreach (Packet.ItemAmount item in detail.items)
			{
				AddRewardPack(resPacket.items, item.item, item.amount);
			}
		}

		yield return new WaitForSeconds(0.3f);

		AddPacket(resPacket);
	}
	#endregion

	#region 禮包
	/// <summary>
	/// Material pack purchases, compared with SELECTIVE_KIT_MATERIAL_BUY_LIMIT.
	/// </summary>
	private int materialBuyTimes = 10;

	/// <summary>
	/// A money god pack pays back diamonds from one of its weighted ranges, a material pack gives
	/// its amount of the item whose kit group holds it; both cost their price in diamonds. A
	/// level-up pack is bought with cash, through the store, so it is refused here (-2).
	/// </summary>
	IEnumerator OnPackageBuyTypePacket(Packet.PackageBuyTypePacket sendPacket)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		Packet.PackageBuyTypePacketRes resPacket = new Packet.PackageBuyTypePacketRes() { errorCode = 0 };
		Packet.Acquisition items = new Packet.Acquisition();
		int price = 0;
		if (sendPacket.type == (int)Packet.ValuePackage.ValuePackageType.GodofWealth)
		{
			SelectiveKitDiamondData kit = dataModule.LoadSourceData<SelectiveKitDiamondData>().FirstOrDefault(x => x.id == sendPacket.id);
			if (kit == null || kit.payBackRange == null || kit.payBackRange.Length == 0)
				resPacket.errorCode = -1;
			else
			{
				price = kit.price;
				// Weighted pick: roll falls in [0, total), and First subtracts each weight until
				// the roll goes negative. With weights 70, 20, 10 and roll 85: 85 - 70 = 15, then
				// 15 - 20 = -5, so the second range wins. The + 1 makes the amount inclusive of
				// rangeMax.
				int roll = UnityEngine.Random.Range(0, kit.payBackRange.Sum(x => x.weight));
				PayBackRangeData range = kit.payBackRange.First(x => (roll -= x.weight) < 0);
				AddRewardPack(items, dataModule.bagService.GetItemDataById(Constants.ItemId.SHOP_COIN), UnityEngine.Random.Range(range.rangeMin, range.rangeMax + 1));
			}
		}
		else if (sendPacket.type == (int)Packet.ValuePackage.ValuePackageType.Material)
		{
			SelectiveKitMaterialData kit = dataModule.LoadSourceData<SelectiveKitMaterialData>().FirstOrDefault(x => x.id == sendPacket.id);
			// The item granted is the first ItemData row whose kitGroup holds this kit row.
			ItemData item = kit == null ? null : dataModule.LoadSourceData<ItemData>().FirstOrDefault(x => x.kitGroup != null && x.kitGroup.Contains(kit));
			if (item == null)
				resPacket.errorCode = -1;
			else if (materialBuyTimes >= ParameterData.Find(ParameterEnum.SELECTIVE_KIT_MATERIAL_BUY_LIMIT))
				resPacket.errorCode = -4;//購買次數已滿
			else
			{
				price = kit.price;
				AddRewardPack(items, item, kit.itemAmount);
			}
		}
		else
			resPacket.errorCode = -2;

		// The SHOP_COIN check runs only for a valid pack, comparing the amount held with the
		// price; a shortfall gives -3.
		if (resPacket.errorCode == 0 && dataModule.bagService.FindByItemId(Constants.ItemId.SHOP_COIN).amount < price)
			resPacket.errorCode = -3;//鑽石不足
		// Only a success counts a material purchase and fills in the items and the price as a
		// SHOP_COIN cost.
		if (resPacket.errorCode == 0)
		{
			if (sendPacket.type == (int)Packet.ValuePackage.ValuePackageType.Material)
				materialBuyTimes++;
			resPacket.items.Add(items);
			resPacket.cost = new Packet.ItemAmount() { itemId = Constants.ItemId.SHOP_COIN, amount = price };
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// The pack's offer runs from now for its type's time, in seconds.
	/// </summary>
	IEnumerator OnPackageOpenTimePacket(Packet.PackageOpenTimePacket sendPacket)
	{
		// The request type indexes this array: 0 level-up, 1 money god, 2 material.
		// ParameterData.Find gives a number of seconds.
		ParameterEnum[] times = { ParameterEnum.SELECTIVE_KIT_LEVEL_TIME, ParameterEnum.SELECTIVE_KIT_DIAMOND_TIME, ParameterEnum.SELECTIVE_KIT_MATERIAL_TIME };
		Packet.PackageOpenTimePacketRes resPacket = new Packet.PackageOpenTimePacketRes() { errorCode = 0 };
		if (sendPacket.type < 0 || sendPacket.type >= times.Length)
			resPacket.errorCode = -1;
		else
			resPacket.finishTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddSeconds(ParameterData.Find(times[sendPacket.type])));

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}

	/// <summary>
	/// A level-up pack bought through the store: its items, and the purchase added to the VIP
	/// spend.
	/// </summary>
	IEnumerator OnPackageBuyLvUpPacket(Packet.PackageBuyLvUpPacket sendPacket)
	{
		// Logs the store transaction data sent with the purchase.
		TeldatiaDebug.Log("confirm : " + sendPacket.confirmTransactions + ", billing : " + sendPacket.billingData);
		IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
		SelectiveKitLevelData kit = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().FirstOrDefault(x => x.id == sendPacket.id);
		// nowPurchaseMoney starts at the current vipExp. On success it gains kit.vipExp, so 100
		// with a kit of 50 reports 150; an unknown kit gives -1 and leaves it unchanged.
		Packet.PackageBuyLvUpPacketRes resPacket = new Packet.PackageBuyLvUpPacketRes() { errorCode = 0, getItems = new Packet.Acquisition(), vipLevel = playerService.vipLevel, nowPurchaseMoney = playerService.vipExp };
		if (kit == null)
			resPacket.errorCode = -1;
		else
		{
			AddRewardPack(resPacket.getItems, kit.kitItem1, kit.amount1);
			AddRewardPack(resPacket.getItems, kit.kitItem2, kit.amount2);
			AddRewardPack(resPacket.getItems, kit.kitItem3, kit.amount3);
			AddRewardPack(resPacket.getItems, kit.kitItem4, kit.amount4);
			AddRewardPack(resPacket.getItems, kit.kitItem5, kit.amount5);
			resPacket.nowPurchaseMoney += kit.vipExp;
		}

		yield return new WaitForSeconds(0.5f);

		AddPacket(resPacket);
	}
	#endregion
}
