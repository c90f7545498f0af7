/*
 * Stands in for the game server on the client for missions, stores and the trial tower. Each
 * handler is a coroutine that takes a request packet, builds the matching response from random
 * values, fixed IDs and client-side data services, queues it with AddPacket, and then yields. The
 * mission and store handlers keep no state between calls. The trial tower handlers share
 * trialTowerInfo: GetInfo and GetEnemy create and store missing floors, StartBattle and EndBattle
 * read and change HP on the current floor, RewardEnd moves floorId up by creating the next floor,
 * and Reset replaces the whole object with a fresh floor 1. Battle results point at store 20,
 * which GetStore adds to the store list in some cases.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public partial class VirtualServer : INetwork
{
    /// <summary>
    /// Builds a random battle reward. exp falls in 10..199 because the int Random.Range excludes
    /// its upper bound. Up to four item packs come from a contiguous slice of the itemId table,
    /// plus the money pack, the partner exp and one ticket in threeStarTreasure.
    /// </summary>
    IEnumerator OnBattleResultPacket(Packet.BattleResultPacket packet)
    {
        Packet.BattleResultPacketRes res = new Packet.BattleResultPacketRes();
        res.exp = UnityEngine.Random.Range(10, 200);
        res.items = new Packet.Package();
        res.items.acquisition = new Packet.Acquisition();
        int itemCount = UnityEngine.Random.Range(0, 5);
        // startIndex is at most 3 and itemCount at most 4, so the largest index read is 3 + 3 = 6,
        // inside the 8-entry table. For example, startIndex 2 with itemCount 3 reads entries 2, 3
        // and 4.
        int startIndex = UnityEngine.Random.Range(0, 4);
        long[] itemId = new long[]{
            1700000003L,
            1700000006L,
            1703000008L,
            1704000001L,
            1705000001L,
            1705000018L,
            1705000055L,
            1705000057L,
        };
        for (int i = 0; i < itemCount; ++i)
        {
            Packet.Pack pack = new Packet.Pack();
            pack.itemId = itemId[startIndex + i];
            pack.amount = UnityEngine.Random.Range(1, 5);
            res.items.acquisition.packs.Add(pack);
        }

        // エラーの再現用の空パック
        res.items.acquisition.packs.Add(new Packet.Pack { id = GetRandomPackId(), itemId = Constants.ItemId.NULLITEM, amount = 99 });

        Packet.Pack packMoney = new Packet.Pack();
        // The money pack reuses the id of the bag service's existing MONEY entry rather than a
        // random pack id, so that entry has to exist in the bag when this runs.
        packMoney.id = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.MONEY).id;
        packMoney.itemId = Constants.ItemId.MONEY;
        // Range(10, 30) gives 10..29, so the money amount is a multiple of 100 from 1000 to 2900.
        packMoney.amount = UnityEngine.Random.Range(10, 30) * 100;
        res.money = packMoney;
        res.partnerExp = UnityEngine.Random.Range(1, 200);
        res.threeStarTreasure = new Packet.Acquisition();
        res.threeStarTreasure.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.CD_CLEAR_TICKET, amount = 1 });
        // Store 20 here is the travel store that OnGetStorePacket can add. businessCheck is one
        // hour from now, converted to server time.
        res.businessStoreId = 20;
        res.businessCheck = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddHours(1));
        AddPacket(res);
        
        yield return null;
    }


    /// <summary>
    /// Echoes the requested kingdomId in an otherwise empty kingdom and always reports success.
    /// </summary>
    IEnumerator OnFindKingdomPacket(Packet.FindKingdomPacket packet)
    {
        Packet.FindKingdomPacketRes res = new Packet.FindKingdomPacketRes();
        res.kingdom = new Packet.Kingdom();
        res.kingdom.kingdomId = packet.kingdomId;
        res.errorCode = 0;
        AddPacket(res);

        yield return null;
    }

    /// <summary>
    /// Builds a country from three lambdas that run inside out at the end of this method:
    /// getMissions makes the missions, getMissionList wraps them in mission lists, and getNodeList
    /// puts those lists on nodes. Only country 1100000001 gets a node, so any other countryId
    /// returns an empty nodeArray.
    /// </summary>
    IEnumerator OnFindCountryPacket(Packet.FindCountryPacket packet)
    {
        Packet.FindCountryPacketRes res = new Packet.FindCountryPacketRes();
        res.country = new Packet.Country();
        res.country.countryId = packet.countryId;

        Func<Dictionary<long, Packet.MissionList>, List<Packet.Node>> getNodeList = (missionLists) =>
        {
            List<Packet.Node> nodeList = new List<Packet.Node>();
            List<long> nodeIds = new List<long>();

            // Any countryId other than 1100000001 leaves nodeIds empty, so the loop below adds
            // nothing.
            if (packet.countryId == 1100000001)
            {
                nodeIds = new List<long>(new long[]{
                    1200000001
                });
            }
            else
            {
                nodeIds = new List<long>();
            }

            foreach (long nodeId in nodeIds)
            {
                Packet.Node node = new Packet.Node();
                node.nodeId = nodeId;

                switch (nodeId)
                {
                    case 1200000001:
                        // The dictionary indexer throws if a key is missing. Every mission list ID
                        // used in these cases must therefore also appear in missionListIds in
                        // getMissionList.
                        node.missionListArray.Add(missionLists[3000010001]);
                        node.missionListArray.Add(missionLists[3001010001]);
                        break;
                    case 1200000002:
                        node.missionListArray.Add(missionLists[3000010002]);
                        break;
                    case 1200000003:
                        node.missionListArray.Add(missionLists[3000010003]);
                        break;
                    case 1200000004:
                        node.missionListArray.Add(missionLists[3000010009]);
                        break;
                }

                nodeList.Add(node);
            }

            return nodeList;
        };

        // Flattens the mission list data of every node from the mission service, then makes one
        // Packet.MissionList for each fixed ID. Progress, reset count and mission are filled in
        // only when that ID is found in the flattened data. An ID that isn't found is still added,
        // with just its id and nextBattleTime set.
        Func<Dictionary<long, Packet.Mission>, Dictionary<long, Packet.MissionList>> getMissionList = (missions) =>
        {
            List<NodeData> nodeDataList = TeldatiaModuleManager.dataModule.missionService.GetNodeDataList();
            List<MissionListData> missionListDataList = new List<MissionListData>();

            foreach (NodeData nodeData in nodeDataList)
            {
                missionListDataList.AddRange(new List<MissionListData>(nodeData.missionListGroup));
            }

            long[] missionListIds = new long[]{
                3000010001,
                3001010001,
                3000010002,
                3000010003,
                3000010009,
            };

            Dictionary<long, Packet.MissionList> missionLists = new Dictionary<long, Packet.MissionList>();
            foreach (long missionListId in missionListIds)
            {
                Packet.MissionList missionList = new Packet.MissionList
                {
                    missionListId = missionListId
                };
                missionList.nextBattleTime = TeldatiaModuleManager.timeModule.Now.AddMinutes(UnityEngine.Random.Range(0, 3)).Millisecond;

                foreach (MissionListData missionListData in missionListDataList)
                {
                    if (missionListData.id == missionListId)
                    {
                        // Adding 1 makes the reset count inclusive, so it ranges from 0 up to
                        // HARD_MISSION_RESET_TIMES. Progress likewise ranges from 0 up to the full
                        // missionGroup length.
                        missionList.resetCount = UnityEngine.Random.Range(0, (int)ParameterData.Find(ParameterEnum.HARD_MISSION_RESET_TIMES) + 1);
                        missionList.progress = UnityEngine.Random.Range(0, missionListData.missionGroup.Length + 1);
                        // Each known list overrides the generic mission with a fixed one. For
                        // 3000010002 the mission follows progress and is capped at 1300000010:
                        // progress 2 picks 1300000007, and progress 7 picks 1300000010.
                        switch (missionListId)
                        {
                            case 3000010001:
                                // 勝敗半々で敗北
                                bool isNext = UnityEngine.Random.Range(0, 2) == 0;
                                missionList.progress = isNext ? 0 : 2;
                                missionList.mission = missions[isNext ? 1300000001 : 1300000003];
                                break;
                            case 3001010001:
                                // ミッションデータはあるけど入手できないボスだぞ！
                                missionList.mission = missions[1300000065];
                                break;
                            case 3000010002:
                                missionList.mission = missions[Mathf.Min(1300000005 + missionList.progress, 1300000010)];
                                break;
                            case 3000010003:
                                missionList.mission = missions[1300000011];
                                break;
                            case 3000010009:
                                missionList.mission = missions[1300000030];
                                break;
                        }
                        // Rank is 3 when the list type is ExploreNormal or ExploreHard and 0
                        // otherwise. It replaces whatever rank the mission was given in
                        // getMissions.
                        missionList.mission.rank = (missionListData.IsType_ExploreNormal() || missionListData.IsType_ExploreHard()) ? 3 : 0;
                        break;
                    }
                }
                missionLists.Add(missionListId, missionList);
            }

            return missionLists;
        };

        // Makes one Packet.Mission for each fixed ID. Its rank comes from the first source
        // MissionListData whose missionGroup contains that ID. If no list contains it, rank keeps
        // its default value.
        Func<Dictionary<long, Packet.Mission>> getMissions = () =>
        {
            long[] missionIds = new long[] {
                1300000001,
                1300000003,
                1300000065,
                1300000005,
                1300000006,
                1300000007,
                1300000008,
                1300000009,
                1300000010,
                1300000011,
                1300000030,
            };

            MissionListData[] missionListDatas = TeldatiaModuleManager.FindModule<DataModule>().LoadSourceData<MissionListData>();

            Dictionary<long, Packet.Mission> missions = new Dictionary<long, Packet.Mission>();
            foreach (long missionId in missionIds)
            {
                Packet.Mission mission = new Packet.Mission();
                mission.missionId = missionId;
                foreach (MissionListData missionListData in missionListDatas)
                {
                    if (missionListData.missionGroup.Where(x => x.id == missionId).Count() > 0)
                    {
                        mission.rank = (missionListData.IsType_ExploreNormal() || missionListData.IsType_ExploreHard()) ? 3 : 0;
                        break;
                    }
                }
                missions.Add(missionId, mission);
            }
            return missions;
        };

        // The lambdas run in this order: getMissions, then getMissionList, then getNodeList.
        res.country.nodeArray.AddRange(getNodeList(getMissionList(getMissions())));

        AddPacket(res);
        yield return null;
    }

    /// <summary>
    /// The new cooldown end is now plus -5..4 minutes, so it can already be in the past.
    /// </summary>
    IEnumerator OnUseCdClearPacket(Packet.UseCdClearPacket packet)
    {
        Packet.UseCdClearPacketRes res = new Packet.UseCdClearPacketRes();
        res.nextBattleTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(UnityEngine.Random.Range(-5, 5)));
        res.errorCode = 0;
        AddPacket(res);

        yield return null;
    }

    /// <summary>
    /// Returns a mission list with only resetCount set to 1; the request is not read.
    /// </summary>
    IEnumerator OnResetProgressPacket(Packet.ResetProgressPacket packet)
    {
        Packet.ResetProgressPacketRes res = new Packet.ResetProgressPacketRes();
        Packet.MissionList missionList = new Packet.MissionList();
        missionList.resetCount = 1;
        res.missionList = missionList;
        res.errorCode = 0;
        AddPacket(res);

        yield return null;
    }

    /// <summary>
    /// Returns one fixed kingdom, country and node chain holding six mission lists with zeroed
    /// progress and timers.
    /// </summary>
    IEnumerator OnMissionProgressInitPacket(Packet.MissionProgressInitPacket packet)
    {
        Packet.MissionProgressInitPacketRes res = new Packet.MissionProgressInitPacketRes();
        Packet.Kingdom kingdom = new Packet.Kingdom();
        kingdom.kingdomId = 1000000001;
        Packet.Country country = new Packet.Country();
        country.countryId = 1100000001;
        Packet.Node node = new Packet.Node();
        node.nodeId = 1200000001;

        long[] missionListIds = new long[]
        {
            3000010001, 3001010001, 3002010008, 3003010001, 3004010001, 3099999999
        };
        long[] missionIds = new long[]
        {
            1300000001, 1300000065, 1300000111, 1300000114, 1300000115, 1300000303
        };
        // The two arrays are paired by index, and the loop length comes from missionListIds.
        // missionIds must therefore have at least as many entries, in matching order.
        for (int i = 0; i < missionListIds.Length; ++i)
        {
            Packet.MissionList missionList = new Packet.MissionList
            {
                missionListId = missionListIds[i],
                mission = new Packet.Mission
                {
                    missionId = missionIds[i]
                },
                resetCount = 0,
                progress = 0,
                bonusReceive = 0,
                nextBattleTime = 0
            };
            node.missionListArray.Add(missionList);
        }

        country.nodeArray.Add(node);
        kingdom.countryArray.Add(country);
        res.kingdoms.Add(kingdom);

        AddPacket(res);
        yield return null;
    }

    /// <summary>
    /// Echoes the requested nodeId in an empty node and reports success.
    /// </summary>
    IEnumerator OnFindNodePacket(Packet.FindNodePacket packet)
    {
        Packet.FindNodePacketRes res = new Packet.FindNodePacketRes();
        res.node = new Packet.Node();
        res.node.nodeId = packet.nodeId;
        res.errorCode = 0;
        AddPacket(res);

        yield return null;
    }

    /// <summary>
    /// Echoes the requested missionListId in an empty mission list and reports success.
    /// </summary>
    IEnumerator OnFindMissionListPacket(Packet.FindMissionListPacket packet)
    {
        Packet.FindMissionListPacketRes res = new Packet.FindMissionListPacketRes();
        res.missionList = new Packet.MissionList();
        res.missionList.missionListId = packet.missionListId;
        res.errorCode = 0;
        AddPacket(res);

        yield return null;
    }

    /// <summary>
    /// Returns a random store version from 0 to 999999, so two checks in a row will usually differ.
    /// </summary>
    IEnumerator OnStoreVerCheckPacket(Packet.StoreVerCheckPacket packet)
    {
        Packet.StoreVerCheckPacketRes res = new Packet.StoreVerCheckPacketRes();
        res.version = UnityEngine.Random.Range(0, 1000000);

        AddPacket(res);
        yield return null;
    }


    /// <summary>
    /// Builds 1 to 5 store types, each with 1 to 4 stores. A store's type is the outer index i, and
    /// its main currency is drawn from mainMomey. MONEY appears twice in that list, so it is drawn
    /// with probability 2/6.
    /// </summary>
    IEnumerator OnGetStorePacket(Packet.GetStorePacket packet)
    {
        Packet.GetStorePacketRes res = new Packet.GetStorePacketRes
        {
            errorCode = 0
        };
        List<long> mainMomey = new List<long>()
        {
            Constants.ItemId.SHOP_COIN,
            Constants.ItemId.MONEY,
            Constants.ItemId.MONEY,
            Constants.ItemId.PVP_COIN,
            1700000005L,
            1700000026L
        };
        int storeCount = UnityEngine.Random.Range(1, mainMomey.Count);
        for (int i = 0; i < storeCount; ++i) {
            int sameStoreCount = UnityEngine.Random.Range(1, 5);
            for (int j = 0; j < sameStoreCount; ++j)
            {
                Packet.Store store = new Packet.Store();
                // The id joins the two digits as text. Both indexes stay single digit, so i = 1, j
                // = 3 gives 13, and i = 0, j = 2 gives "02", which parses to 2.
                store.id = long.Parse(i.ToString() + j.ToString());
                store.type = i;
                store.mainMoney = mainMomey[UnityEngine.Random.Range(0, mainMomey.Count)];
                store.refreshState = UnityEngine.Random.Range(0, 2);
                bool isEternal = UnityEngine.Random.Range(0, 2) % 2 == 0;
                if(isEternal)
                {
                    // -1 for both openTime and closeTime is used for stores that have no time
                    // window.
                    store.openTime = store.closeTime = -1;
                }
                else
                {
                    // The window moves with j. At j = 2 the store opens now and closes in one
                    // hour. At j = 3 it opens in one hour and closes two hours after that. At j =
                    // 1 it opens and closes one hour ago.
                    DateTime openTime = TeldatiaModuleManager.timeModule.Now.AddHours(j - 2);
                    DateTime closeTime = openTime.AddHours(j - 1);
                    store.openTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(openTime);
                    store.closeTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(closeTime);
                }
                res.storeList.Add(store);
            }
        }
        // The travel store that battle results open (store 20) is always in the list.
        if (storeCount <= (int)Packet.Store.StoreType.Travel)
            res.storeList.Add(new Packet.Store { id = 20, type = (int)Packet.Store.StoreType.Travel, mainMoney = Constants.ItemId.MONEY, openTime = -1, closeTime = -1 });

        AddPacket(res);
        yield return null;
    }

    /// <summary>
    /// Builds 1 to 15 random goods with ids 0 to 14, plus a refresh count of 0 or 1 and a next
    /// refresh time.
    /// </summary>
    IEnumerator OnRefreshGoodsPacket(Packet.RefreshGoodsPacket packet)
    {
        Packet.RefreshGoodsPacketRes res = new Packet.RefreshGoodsPacketRes
        {
            errorCode = 0
        };

        List<long> useMomey = new List<long>()
        {
            Constants.ItemId.SHOP_COIN,
            Constants.ItemId.MONEY,
            Constants.ItemId.MONEY,
            Constants.ItemId.PVP_COIN,
            1700000005L,
            1700000026L
        };

        int storeGoodsCount = UnityEngine.Random.Range(1, 16);
        for (int i = 0; i < storeGoodsCount; ++i)
        {
            Packet.StoreGoods storeGoods = new Packet.StoreGoods();

            storeGoods.id = i;
            storeGoods.type = UnityEngine.Random.Range(0, 6);
            // limitStatus is -1, 0 or 1, and buyCount below is set only when limitStatus is 0 or
            // more. Otherwise buyCount stays -1.
            storeGoods.limitStatus = UnityEngine.Random.Range(-1, 2);
            storeGoods.itemId = GetVirtualPack().itemId;
            storeGoods.amount = UnityEngine.Random.Range(1, 21);
            storeGoods.useMoney = useMomey[UnityEngine.Random.Range(0, useMomey.Count)];
            storeGoods.sellPrice = UnityEngine.Random.Range(1, 11)*100;
            bool isSpecialOffer = UnityEngine.Random.Range(0, 2) % 2 == 0;
            // The special offer is half the sell price, truncated to int, so a price of 700 gives
            // 350. -1 means there is no offer.
            storeGoods.specialOffer = isSpecialOffer ? (int)(storeGoods.sellPrice*0.5f) : -1;
            storeGoods.buyCount = storeGoods.limitStatus >= 0 ? UnityEngine.Random.Range(1, 10) : -1;
            // conditionType and conditionValue are set or cleared together, so they are either
            // both -1 or both set.
            bool isCondition = UnityEngine.Random.Range(0, 2) % 2 == 0;
            storeGoods.conditionType = isCondition ? UnityEngine.Random.Range(0, 5) : -1;
            storeGoods.conditionValue = isCondition ? UnityEngine.Random.Range(1, 50) : -1;
            storeGoods.soldOut = 0;
            storeGoods.goodId = i;

            res.storeGoodsList.Add(storeGoods);
        }
        res.refreshCount = UnityEngine.Random.Range(0, 2);
        // The float overload of Random.Range includes both ends, so the next refresh is 30 to 180
        // seconds away.
        DateTime nextRefreshTime = TeldatiaModuleManager.timeModule.Now.AddMinutes(UnityEngine.Random.Range(0.5f, 3));
        res.nextRefreshTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(nextRefreshTime);

        AddPacket(res);
        yield return null;
    }

    /// <summary>
    /// Returns a single pack from GetVirtualPack, whatever goods the request names.
    /// </summary>
    IEnumerator OnBuyGoodsPacket(Packet.BuyGoodsPacket packet)
    {
        Packet.BuyGoodsPacketRes res = new Packet.BuyGoodsPacketRes
        {
            errorCode = 0
        };
        res.item.packs.Add(GetVirtualPack());

        AddPacket(res);
        yield return null;
    }

    /// <summary>
    /// Reports the current trial tower state. usedTime carries resetCount, and partnerHpList is a
    /// copy of the stored partner HP entries. The reply is queued half a second after the call.
    /// </summary>
    IEnumerator OnTrialTowerGetInfoPacket(Packet.TrialTowerGetInfoPacket packet)
    {
        Packet.TrialTowerGetInfoPacketRes resPacket = new Packet.TrialTowerGetInfoPacketRes()
        {
            searchTime = trialTowerInfo.searchTime,
            resetTime = 0,
            endTime = 0,
            usedTime = trialTowerInfo.resetCount,
            trialTowerState = 0
        };

        // The floor is created on first request and stored, as the battle on it reads it.
        Packet.TrialTowerFloorInfo floorInfo = trialTowerInfo.GetFloorInfo(trialTowerInfo.floorId);
        if (floorInfo == null)
        {
            floorInfo = CreateRandomFloorInfo(trialTowerInfo.floorId);
            trialTowerInfo.floorInfoList.Add(floorInfo);
        }

        resPacket.nowFloorInfo = floorInfo;
        resPacket.partnerHpList.AddRange(trialTowerInfo.PartnerHpList);

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Creates a floor with one random rival partner, one equipment and one treasure. hpList[i]
    /// holds the HP of partnerDatas[i]. StartBattle and EndBattle rely on this index pairing, so
    /// any added partner needs an hpList entry at the same position.
    /// </summary>
    Packet.TrialTowerFloorInfo CreateRandomFloorInfo(int id)
    {
        Packet.TrialTowerFloorInfo floorInfo = new Packet.TrialTowerFloorInfo()
        {
            floorId = id,
            playerId = UnityEngine.Random.Range(1, 100000),
            leaderId = 2101000007L,
            nickName = AccountInfoManager.GetRandomName(),
            rank = UnityEngine.Random.Range(1, 20),
            vip = UnityEngine.Random.Range(0, 3),
            hasReward = 0,
            rivalPartnerInfo = new Packet.RivalPartnerInfo()
        };
        Packet.Partner partner = GetVirtualPartner();
        floorInfo.rivalPartnerInfo.partnerDatas.Add(partner);
        floorInfo.hpList.Add(GetPartnerHPMax(partner));
        floorInfo.rivalPartnerInfo.equipments.Add(GetVirtualEquipment());
        floorInfo.rivalPartnerInfo.treasures.Add(GetVirtualTreasure());
        return floorInfo;
    }

    /// <summary>
    /// Reports -1 when the requested floor isn't the current one, but fills both HP lists either
    /// way. The enemy list reads the current floor, so GetInfo or Reset must already have created
    /// that floor.
    /// </summary>
    IEnumerator OnTrialTowerStartBattlePacket(Packet.TrialTowerStartBattlePacket packet)
    {
        Packet.TrialTowerStartBattlePacketRes resPacket = new Packet.TrialTowerStartBattlePacketRes()
        {
            errorCode = packet.floorId == trialTowerInfo.floorId ? 0 : -1,
            battleId = UnityEngine.Random.Range(1, 100000),
        };

        for (int i = 0; i < packet.partnerIds.Count(); i++)
        {
            var partnerHp = trialTowerInfo.PartnerHpList.FirstOrDefault(x => x.partnerId == packet.partnerIds[i]);
            // A partner with no stored HP yet starts at full HP. GetMyPartnerHpMax returns -1 for
            // an ID the player doesn't own.
            int hp = partnerHp != null ? partnerHp.HP : GetMyPartnerHpMax(packet.partnerIds[i]);
            resPacket.partnerHpList.Add(new Packet.PartnerHP() { partnerId = packet.partnerIds[i], HP = hp });
        }

        Packet.TrialTowerFloorInfo floorInfo = trialTowerInfo.GetFloorInfo(trialTowerInfo.floorId);
        // Pairs each enemy's HP with its partner id by index.
        for (int i = 0; i < floorInfo.hpList.Count(); i++)
        {
            resPacket.enemyHPList.Add(new Packet.PartnerHP() { partnerId = floorInfo.rivalPartnerInfo.partnerDatas[i].id, HP = floorInfo.hpList[i] });
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Returns -1 when the partner service has no owned partner with that id. Otherwise returns
    /// that partner's maximum HP.
    /// </summary>
    public int GetMyPartnerHpMax(long id)
    {
        Packet.Partner partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(id);
        if (partner == null)
            return -1;

        return GetPartnerHPMax(partner);
    }

    /// <summary>
    /// Takes max HP from the partner service's rival total ability and truncates it to int.
    /// </summary>
    public int GetPartnerHPMax(Packet.Partner partner, List<Packet.Equipment> equipList = null, List<Packet.Treasure> treasureList = null)
    {
        PartnerTotalAbility ability = TeldatiaModuleManager.dataModule.partnerService.GetRivalPartnerTotalAbility(partner);
        return (int)ability.hp;
    }

    /// <summary>
    /// The HP and SP each side lost in the battle are taken from what they had; a win with every
    /// defender down leaves the floor's reward to take.
    /// </summary>
    IEnumerator OnTrialTowerEndBattlePacket(Packet.TrialTowerEndBattlePacket packet)
    {
        // A missing floor, or a floor other than the current one, gives errorCode -1. In that case
        // nothing changes and nowFloorInfo may be null.
        Packet.TrialTowerFloorInfo floorInfo = trialTowerInfo.GetFloorInfo(packet.floorId);
        Packet.TrialTowerEndBattlePacketRes resPacket = new Packet.TrialTowerEndBattlePacketRes()
        {
            errorCode = floorInfo != null && packet.floorId == trialTowerInfo.floorId ? 0 : -1,
            nowFloorInfo = floorInfo
        };

        if (resPacket.errorCode == 0)
        {
            foreach (Packet.PartnerHP change in packet.attackHpList)
            {
                Packet.PartnerHP partnerHp = trialTowerInfo.PartnerHpList.FirstOrDefault(x => x.partnerId == change.partnerId);
                if (partnerHp == null)
                {
                    // A partner seen for the first time starts at its owned max HP. This is -1 if
                    // the partner isn't owned.
                    partnerHp = new Packet.PartnerHP() { partnerId = change.partnerId, HP = GetMyPartnerHpMax(change.partnerId) };
                    trialTowerInfo.PartnerHpList.Add(partnerHp);
                }
                // The change values are added, so a negative HP is damage. Both values are floored
                // at 0: 500 HP with a change of -620 becomes 0. The stored entry itself goes into
                // the reply, so the reply and the state share it.
                partnerHp.HP = Math.Max(0, partnerHp.HP + change.HP);
                partnerHp.SP = Math.Max(0, partnerHp.SP + change.SP);
                resPacket.partnerHpList.Add(partnerHp);
            }
            foreach (Packet.PartnerHP change in packet.defendHpList)
            {
                // Defender changes for IDs that aren't on this floor are skipped.
                int index = floorInfo.rivalPartnerInfo.partnerDatas.FindIndex(x => x.id == change.partnerId);
                if (index >= 0)
                {
                    floorInfo.hpList[index] = Math.Max(0, floorInfo.hpList[index] + change.HP);
                }
            }
            // hpList always has at least one entry because CreateRandomFloorInfo adds one. An
            // empty list would otherwise pass All.
            if (packet.win == 1 && floorInfo.hpList.All(x => x <= 0))
            {
                floorInfo.hasReward = 1;
            }
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Reads the requested floor, which need not be the current one. If it doesn't exist yet it is
    /// created and stored, but floorId stays where it is.
    /// </summary>
    IEnumerator OnTrialTowerGetEnemypacket(Packet.TrialTowerGetEnemyPacket packet)
    {
        Packet.TrialTowerFloorInfo floorInfo = trialTowerInfo.GetFloorInfo(packet.floorId);
        if (floorInfo == null)
        {
            floorInfo = CreateRandomFloorInfo(packet.floorId);
            trialTowerInfo.floorInfoList.Add(floorInfo);
        }

        Packet.TrialTowerGetEnemyPacketRes resPacket = new Packet.TrialTowerGetEnemyPacketRes()
        {
            errorCode = 0,
            floorInfo = floorInfo
        };

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    IEnumerator OnTrialTowerStartSearchPacket(Packet.TrialTowerStartSearchPacket packet)
    {
        Packet.TrialTowerStartSearchPacketRes resPacket = new Packet.TrialTowerStartSearchPacketRes()
        {
            errorCode = 0,
            rewardTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddSeconds((trialTowerInfo.floorId - 1) * 1))
        };
        // GetInfo reports this stored time as searchTime.
        trialTowerInfo.searchTime = resPacket.rewardTime;

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Starts the tower again. Only the reset count carries over, raised by one. Every other field
    /// comes from a fresh TrialTowerInfo, which then holds only the new floor 1.
    /// </summary>
    IEnumerator OnTrialTowerResetPacket(Packet.TrialTowerResetPacket packet)
    {
        Packet.TrialTowerFloorInfo floorInfo = CreateRandomFloorInfo(1);

        trialTowerInfo = new TrialTowerInfo() { resetCount = trialTowerInfo.resetCount + 1 };
        trialTowerInfo.floorInfoList.Add(floorInfo);
        trialTowerInfo.floorId = 1;

        Packet.TrialTowerResetPacketRes resPacket = new Packet.TrialTowerResetPacketRes()
        {
            errorCode = 0,
            nextFloorInfo = floorInfo
        };

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Returns a fixed package of 10 SHOP_COIN and 10 MONEY under the requested floorIndex. Floor
    /// state is not changed here.
    /// </summary>
    IEnumerator OnTrialTowerGetFloorRewardPacket(Packet.TrialTowerGetFloorRewardPacket packet)
    {
        Packet.Package newPackage = new Packet.Package { isLucky = 0, doubleCount = 1 };
        newPackage.packageId = GetRandomPackId();
        newPackage.acquisition = new Packet.Acquisition();
        newPackage.acquisition.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.SHOP_COIN, amount = 10 });
        newPackage.acquisition.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.MONEY, amount = 10 });
        Packet.TrialTowerGetFloorRewardPacketRes resPacket = new Packet.TrialTowerGetFloorRewardPacketRes()
        {
            errorCode = 0,
            Reward = new Packet.TrialTowerFloorReward { floorId = packet.floorIndex }
        };
        resPacket.Reward.rewardPackage = newPackage;

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Below the top floor, creates the next floor, stores it and makes it current. For example,
    /// floor 3 adds floor 4 and sets floorId to 4.
    /// </summary>
    IEnumerator OnTrialTowerGetRewardEndPacket(Packet.TrialTowerRewardEndPacket packet)
    {
        Packet.TrialTowerRewardEndPacketRes resPacket = new Packet.TrialTowerRewardEndPacketRes()
        {
            errorCode = 0,
        };

        // The top floor has none above it: its reward taken, the tower is cleared.
        if (trialTowerInfo.floorId >= Constants.TrialTower.FloorTop)
        {
            resPacket.nextFloorInfo = trialTowerInfo.GetFloorInfo(trialTowerInfo.floorId);
            // On the top floor the current floor is kept, and only its reward flag is cleared.
            resPacket.nextFloorInfo.hasReward = 0;
        }
        else
        {
            Packet.TrialTowerFloorInfo nextFloor = CreateRandomFloorInfo(trialTowerInfo.floorId + 1);
            trialTowerInfo.floorInfoList.Add(nextFloor);
            trialTowerInfo.floorId++;
            resPacket.nextFloorInfo = nextFloor;
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Lists a reward for each floor from 1 up to the trial service's FloorNow minus 1. FloorNow 5
    /// gives floors 1 to 4, and FloorNow 1 or less gives none. This count comes from the trial
    /// service, not from trialTowerInfo.
    /// </summary>
    IEnumerator OnTrialTowerGetSearchRewardPacket(Packet.TrialTowerSearchRewardPacket packet)
    {
        Packet.TrialTowerSearchRewardPacketRes resPacket = new Packet.TrialTowerSearchRewardPacketRes()
        {
            errorCode = 0
        };

        Packet.Package newPackage = new Packet.Package { isLucky = 0, doubleCount = 1 };
        newPackage.packageId = GetRandomPackId();
        // Every entry in rewardList refers to this same package instance.
        newPackage.acquisition.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.SHOP_COIN, amount = 10 });
        newPackage.acquisition.packs.Add(new Packet.Pack() { id = GetRandomPackId(), itemId = 1703000002L, amount = 10 });

        for (int i = 1; i < TeldatiaModuleManager.dataModule.trialService.FloorNow; i++)
        {
            resPacket.rewardList.Add(new Packet.TrialTowerFloorReward() { floorId = i, rewardPackage = newPackage });
        }

        yield return new WaitForSeconds(0.5f);
        AddPacket(resPacket);
    }

    /// <summary>
    /// Creates the album and chatroom helper servers and passes this instance to each.
    /// </summary>
    void Start()
    {
        albumServer = new AlbumServer(this);
        chatroomServer = new ChatroomServer(this);

    }
}
