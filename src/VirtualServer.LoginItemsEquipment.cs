/*
 * Stands in for a game server: each handler coroutine builds its response from local data
 * services, loaded tables and random values, then queues it with AddPacket rather than sending
 * anything over a network. RunVirtualServer loops for good, and on each tick Dispatch drains that
 * queue in order into the dispatcher, whose hooks (added through AddHook) receive the packets.
 * OnLoginPacket queues a fixed burst of init packets ending with InitEndPacket. Most other
 * handlers read the services, check the request and answer with an error code. The static
 * GetVirtual helpers make random partners, items, equipment, treasures and reward packages from
 * the tables.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Com.Teldatia.Network;

public partial class VirtualServer : INetwork
{
	/// <summary>
	/// Invoked by Connect with the new connection state, which is always true there; when left
	/// unset the call is skipped.
	/// </summary>
	public Action<bool> ConnectResponse { get; set; }

	public Action<MsgCode> LogEvent { get; set; }

	/// <summary>
	/// Reflects only the flag that Connect sets and Disconnect clears; no link is checked.
	/// </summary>
	public bool IsConnected
	{
		get { return isConnected; }
	}

	/// <summary>
	/// Receives every queued packet in Dispatch and holds the hooks that AddHook, RemoveHook and
	/// GetAllHooks forward to, so it must be set before any packet is dispatched.
	/// </summary>
	public Dispatcher dispatcher { get; protected set; }

	/// <summary>
	/// Called on each tick of RunVirtualServer ahead of Dispatch, so work placed here runs before
	/// that tick's queued packets are delivered.
	/// </summary>
	public void Update()
	{
	}

	/// <summary>
	/// Called once by RunVirtualServer, before Start and before the dispatch loop begins.
	/// </summary>
	public void Init()
	{
	}

	private IEnumerator OnLoginPacket(Packet.LoginPacket packet)
	{
		Packet.LoginPacketRes loginResPacket = new Packet.LoginPacketRes();
		// errorCode 0 marks a successful login, and this packet is queued first so hooks see it
		// ahead of the init data.
		loginResPacket.errorCode = 0;

		Packet.BagInitPacket bagInitPacket = new Packet.BagInitPacket();
		// Pack ids are fixed and all distinct (1 to 8, 22 to 42 and 102 to 107, with gaps), so
		// adding a pack here needs an id not already used.
		bagInitPacket.items.Add(new Packet.Pack() { id = 1, itemId = Constants.ItemId.MONEY, amount = 1000000 });
		// The int overload of Random.Range excludes its upper bound, so this draws 1 to 4 and
		// gives 10,000,000 to 40,000,000 in steps of 10,000,000.
		bagInitPacket.items.Add(new Packet.Pack() { id = 2, itemId = Constants.ItemId.SHOP_COIN, amount = UnityEngine.Random.Range(1, 5) * 10000000 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 3, itemId = Constants.ItemId.ACTION_POINT, amount = 100 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 5, itemId = Constants.ItemId.FRIEND_POINT, amount = 4000 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 6, itemId = Constants.ItemId.COBATTLE_COIN, amount = 2 });// 共鬥幣
		bagInitPacket.items.Add(new Packet.Pack() { id = 7, itemId = Constants.ItemId.PVP_COIN, amount = 5 }); // pvp 獎牌
		// The item id comes from the parameter table; Range(1, 2) can only return 1, so the amount
		// is always 1.
		bagInitPacket.items.Add(new Packet.Pack() { id = 8, itemId = ParameterData.Find(ParameterEnum.POINT_ID_IP), amount = UnityEngine.Random.Range(1, 2) });

		bagInitPacket.items.Add(new Packet.Pack() { id = 22, itemId = 1700002001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 23, itemId = 1700002008, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 42, itemId = 1700002009, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 24, itemId = 1701000033, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 25, itemId = 1701001001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 28, itemId = 1708000001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 29, itemId = 1708000010, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 30, itemId = 1701000001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 31, itemId = 1701000010, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 32, itemId = 1702001001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 33, itemId = 1702001011, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 34, itemId = 1703001001, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 35, itemId = 1703001011, amount = 99 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 36, itemId = 1701002001, amount = 2 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 37, itemId = 1701002008, amount = 3 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 38, itemId = 1708000073, amount = 2 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 39, itemId = 1708000026, amount = 2 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 40, itemId = 1708000074, amount = 2 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 41, itemId = 1708000027, amount = 2 });

		// Draws an amount of 10 to 30, because the upper bound 31 is excluded.
		bagInitPacket.items.Add(new Packet.Pack() { id = 102, itemId = Constants.ItemId.EXPAND_TICKET, amount = UnityEngine.Random.Range(10, 31) });

		bagInitPacket.items.Add(new Packet.Pack() { id = 103, itemId = 1705000001, amount = 900 });
        bagInitPacket.items.Add(new Packet.Pack() { id = 104, itemId = Constants.ItemId.CHATROOM_LOUDSPEAKER, amount = 2 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 105, itemId = 1709000001, amount = 30 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 106, itemId = 1709000011, amount = 5 });
		bagInitPacket.items.Add(new Packet.Pack() { id = 107, itemId = 1703000006, amount = 5 });
		 

		Packet.PartnerInitPacket partnerInitPacket = new Packet.PartnerInitPacket();
		// Every partner below starts at this one level read from CrossAreaConsole, with 0 exp and
		// star rank 1, so changing the console level changes them all.
		int charLv = CrossAreaConsole.Instance.charLv;
		// The -1 in treasureSid and holyTreasureSid matches none of the treasure or holy treasure
		// ids sent below, which are 1 and 2.
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000001, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000002, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000003, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000004, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000005, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000001, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000002, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000003, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000004, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000005, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000006, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000007, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });


		// The list is not sorted by id; the lookups below go by id, so the order only affects the
		// sequence inside the packet.
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000007, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000008, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000008, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000009, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000010, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000011, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000006, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000009, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000012, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000013, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000010, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2101000011, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000014, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000015, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000016, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000017, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000018, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000019, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000020, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000021, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000022, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000023, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000024, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000025, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000026, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000027, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000028, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000029, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000030, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000031, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000032, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000033, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000034, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000035, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000036, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000037, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });
		partnerInitPacket.partners.Add(new Packet.Partner() { id = 2102000038, lv = charLv, exp = 0, starRank = 1, treasureSid = -1, holyTreasureSid = -1 });

		// Each partner's talent nodes come from its talent rows; a node open by default starts at
		// level 1.
		foreach (Packet.Partner partner in partnerInitPacket.partners)
		{
			PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(partner.id);
			// Partners missing from the partner data or without talent rows are sent with empty
			// talent trees.
			if (partnerData == null || partnerData.talent == null)
				continue;
			// Only rows with talentClass 1 and rank 1 become nodes, one per row, each with star
			// rank 1 and the row's location as the sequence the talent handlers look nodes up by.
			foreach (TalentData talent in partnerData.talent.Where(x => x.talentClass == 1 && x.rank == 1))
			{
				partner.talentTrees.Add(new Packet.TalentTree() { sequence = talent.location, lv = talent.defaultOpen == 1 ? 1 : 0, starRank = 1 });
			}
		}
		// First throws when no partner has the id, so both ids must stay in the list above;
		// 2101000004 wears equipment sid 1, the sword built below.
		partnerInitPacket.partners.First(x => x.id == 2101000001).bondingDetails.Add(new Packet.PartnerBondingDetail() { bondingId = 1, section = 1 });
		partnerInitPacket.partners.First(x => x.id == 2101000004).equipmentSids.Add(1);

		Packet.TreasureInitPacket treasureInitPacket_ = new Packet.TreasureInitPacket();
		// Treasures and holy treasures each get ids 1 and 2, and no partner above refers to them,
		// since every partner's slots hold -1.
		treasureInitPacket_.treasures.Add(new Packet.Treasure() { id = 1, treasureId = 1806000001, starRank = 1 });
		treasureInitPacket_.treasures.Add(new Packet.Treasure() { id = 2, treasureId = 1806000002, starRank = 1 });
		treasureInitPacket_.holyTreasures.Add(new Packet.HolyTreasure() { id = 1, holyTreasureId = 1 });
		treasureInitPacket_.holyTreasures.Add(new Packet.HolyTreasure() { id = 2, holyTreasureId = 2 });

		Packet.FriendInitPacket friendInitPacket = new Packet.FriendInitPacket();

		Packet.PlayerInitPacket playerInitPacket = new Packet.PlayerInitPacket();
		// Player id and level are fixed, while the name, friend counts, friend limit and invite
		// code are copied from this class's fields as they stand when login runs.
		playerInitPacket.playerId = 15973;
		playerInitPacket.playerLv = 1;
		playerInitPacket.playerExp = 3;
		playerInitPacket.playerName = playerName;
		playerInitPacket.vipLv = 1;
		playerInitPacket.deleteFriendCount = deleteFriendCount;
		// The gift count is the number of ids in giftSentIds at login time.
		playerInitPacket.sendGiftCount = giftSentIds.Count;
		playerInitPacket.maxFriendLimit = friendLimit;
		// The leader must be one of the partners sent above; 2102000005 is in that list.
		playerInitPacket.leaderPartnerId = 2102000005;
		playerInitPacket.inviteCode = playerInviteCode;
		// Three minutes from the local now, converted to server time by the time module.
		playerInitPacket.nextAddBpTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(3.0));

		Packet.AngelEyeInitPacket angelEyeInitPacket = new Packet.AngelEyeInitPacket();
        // Range(0, 2) returns 0 or 1, so countryId is -1 or 1100000001 with even odds on each
        // login.
        angelEyeInitPacket.countryId = (UnityEngine.Random.Range(0, 2) == 0) ? -1 : 1100000001;

		// Progress is read from PlayerPrefs with 0 as the default, and OnSetTutorialProgressPacket
		// writes it back under the same key, so it survives restarts.
		tutorialProgress = UnityEngine.PlayerPrefs.GetInt("tutorial_progress", 0);
		Packet.TutorialInitPacket tutorialInitPacket = new Packet.TutorialInitPacket();
		tutorialInitPacket.progressId = this.tutorialProgress;

		Packet.EquipmentInitPacket equipInitPacket = new Packet.EquipmentInitPacket();
		// The sword, worn by 2101000004, has its first hole punched and empty.
		Packet.Equipment sword = new Packet.Equipment() { sid = 1, equipId = 1704000001, isIdentify = 1, starRank = 1 };
		sword.holes.Add(new Packet.EquipmentHole() { holeIndex = 1, gemAbilityId = 0 });
		equipInitPacket.equipments.Add(sword);
		// The second equipment has no holes and is worn by no partner.
		equipInitPacket.equipments.Add(new Packet.Equipment() { sid = 2, equipId = 1704000011, isIdentify = 1, starRank = 1 });

		ITimeModule timeModule = TeldatiaModuleManager.timeModule;

		Packet.DefaultMarqueeInitPacket marqueeInitPacket = new Packet.DefaultMarqueeInitPacket();
		Packet.Marquee marquee = new Packet.Marquee();
		marquee.sid = 1;
		marquee.type = Packet.Marquee.MarqueeType.DEFAULT;
		marquee.message = "時間設定1";
		marquee.isTimeLimit = true;
		// Start and end are one and two minutes after login, each converted to server time, so the
		// window lasts one minute.
		marquee.startTime = timeModule.ConvertToServerTime(timeModule.Now.AddMinutes(1.0));
		marquee.endTime = timeModule.ConvertToServerTime(timeModule.Now.AddMinutes(2.0));
		marquee.isSpecificTime = false;
		marquee.inervalTime = 10;
		marquee.repeat = 2;

		marqueeInitPacket.defaultMarquees.Add(marquee);

		Packet.LeagueInitPacket leagueInitPacket = new Packet.LeagueInitPacket();
		leagueInitPacket.leagueId = 1;
		leagueInitPacket.leagueName = "Orz...";

		Packet.ValuePackageInitPacket valuePackageInitPacket = new Packet.ValuePackageInitPacket();
		List<Packet.ValuePackage> _valuePackage = new List<Packet.ValuePackage>();
		Packet.ValuePackage ValuePackage01 = new Packet.ValuePackage();
		ValuePackage01.type = Packet.ValuePackage.ValuePackageType.LevelUp;
		ValuePackage01.finishTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(new DateTime(2016, 2, 17, 21, 00, 00));
		ValuePackage01.id = 6;
		Packet.ValuePackage ValuePackage02 = new Packet.ValuePackage();
		ValuePackage02.type = Packet.ValuePackage.ValuePackageType.GodofWealth;
		ValuePackage02.finishTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(new DateTime(2016, 2, 17, 22, 00, 00));
		ValuePackage02.id = 2;
		Packet.ValuePackage ValuePackage03 = new Packet.ValuePackage();
		ValuePackage03.type = Packet.ValuePackage.ValuePackageType.Material;
		ValuePackage03.finishTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(new DateTime(2016, 2, 17, 23, 00, 00));
		ValuePackage03.id = 1720000001;

		_valuePackage.Add(ValuePackage02);
		valuePackageInitPacket.packages.AddRange(_valuePackage);
		valuePackageInitPacket.materialBuyTimes = materialBuyTimes;

		// Queue order is delivery order: Dispatch drains the queue first in, first out, so the
		// login result arrives first and InitEndPacket arrives last, after every init packet.
		AddPacket(loginResPacket);
		AddPacket(bagInitPacket);
		AddPacket(partnerInitPacket);
		AddPacket(treasureInitPacket_);

		AddPacket(friendInitPacket);
		AddPacket(playerInitPacket);

		AddPacket(new Packet.KachaInitPacket() { firstTopupStatus = 0 });
		AddPacket(tutorialInitPacket);
		AddPacket(equipInitPacket);


		AddPacket(marqueeInitPacket);

		AddPacket(leagueInitPacket);

		AddPacket(valuePackageInitPacket);
		AddPacket(angelEyeInitPacket);

		AddPacket(new Packet.InitEndPacket());

		// Every packet is queued before the coroutine first yields, so no dispatch tick can split
		// the burst.
		yield return null;
	}

	/// <summary>
	/// Answers a use-item request: a held item of effect type comes back as an action point pack,
	/// and any other held item gets success with no packs.
	/// </summary>
	private IEnumerator OnUseItemPacket(Packet.UseItemPacket packet)
	{
		Packet.UseItemPacketRes resPacket = new Packet.UseItemPacketRes();

		Packet.Pack handleItem = TeldatiaModuleManager.dataModule.bagService.Find(packet.item.id);
		// The pack is looked up by its pack id, not its item id; a missing or empty pack is
		// refused with -2.
		if (handleItem == null || handleItem.amount <= 0)
		{
			resPacket.errorCode = -2; // 沒有該道具
		}
		else
		{
			resPacket.errorCode = 0;

			// The type is read from the request's pack, while the value below comes from the bag's
			// pack with the same id.
			if (packet.item.detail.type == Constants.ItemType.EFFECT)
			{
				// The returned amount is the item's value itself, not that value added to any
				// action points already held.
				Packet.Pack newItem = new Packet.Pack() { itemId = Constants.ItemId.ACTION_POINT, amount = handleItem.detail.value };
				Packet.Pack oldItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(newItem.itemId);
				// The response pack takes the id of the action point pack already held, or a fresh
				// id from GetRandomPackId when none is held.
				if (oldItem != null)
					newItem.id = oldItem.id;
				else
					newItem.id = GetRandomPackId();

				resPacket.items.packs.Add(newItem);
			}
		}

		// The response is queued only after a one-second wait, plus whatever delay the dispatch
		// loop adds.
		yield return new WaitForSeconds(1.0f);
		AddPacket(resPacket);
	}

	private IEnumerator OnUseSynthesisGemPacket(Packet.UseSynthesisGemPacket packet)
	{
		Packet.SynthesisGemPacketRes resPacket = new Packet.SynthesisGemPacketRes();
		IBagService bagService = TeldatiaModuleManager.dataModule.bagService;

		// The gem and each material count together, as one item id can be both.
		Dictionary<long, int> costs = new Dictionary<long, int>();
		foreach (Packet.ItemAmount cost in new[] { packet.toItem }.Concat(packet.fromItems))
		{
			// For toItem A×2 and materials A×1 and B×3, the map holds A=3 and B=3, and each total
			// is checked against the bag once.
			costs[cost.itemId] = (costs.ContainsKey(cost.itemId) ? costs[cost.itemId] : 0) + cost.amount;
		}
		ItemData gem = bagService.GetItemDataById(packet.toItem.itemId);

		// Any item held in an amount below its summed cost refuses with -2; this check runs before
		// the gem's table row is tested.
		if (costs.Any(x => bagService.FindByItemId(x.Key).amount < x.Value))
		{
			resPacket.errorCode = -2; // 沒有該道具
		}
		else if (gem == null || gem.forgingEquip == null)
		{
			resPacket.errorCode = -1;
		}
		else
		{
			resPacket.errorCode = 0;
			// The gem of the next level lands on its pack, or on a new one.
			Packet.Pack oldItem = bagService.FindByItemId(gem.forgingEquip.id);
			// A pack id of 0 or less is taken as no pack yet, so a fresh id is drawn; the amount
			// is the requested toItem amount.
			resPacket.items.packs.Add(new Packet.Pack() { id = oldItem.id > 0 ? oldItem.id : GetRandomPackId(), itemId = gem.forgingEquip.id, amount = packet.toItem.amount });
		}

		// Half a second passes before the response is queued.
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// The exp is each item's value times the amount used. Refused (-2) for a partner not held, at
	/// the top level, or for an item that is not an exp item held in that amount.
	/// </summary>
	private IEnumerator OnAddExpByItemPacket(Packet.AddExpByItemPacket packet)
	{
		Packet.AddExpByItemPacketRes resPacket = new Packet.AddExpByItemPacketRes();
		Packet.Partner partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(packet.partnerId);
		// A refusal set here is kept while the loop below still runs, and the final check then
		// zeroes the exp.
		if (partner == null || packet.items.Count == 0 || partner.lv >= ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL))
		{
			resPacket.errorCode = -2;
		}
		foreach (Packet.Pack item in packet.items)
		{
			Packet.Pack handleItem = TeldatiaModuleManager.dataModule.bagService.Find(item.id);
			// Each pack is matched by id and must hold the same item id, a positive amount no
			// larger than the amount held, and the exp type; the first failure stops the loop.
			if (handleItem == null || handleItem.itemId != item.itemId || item.amount <= 0 || handleItem.amount < item.amount || handleItem.detail.type != Constants.ItemType.EXP)
			{
				resPacket.errorCode = -2;
				break;
			}
			// For packs of value 100 used 3 times and value 500 used once, exp becomes 300 + 500 =
			// 800.
			resPacket.exp += handleItem.detail.value * item.amount;
		}
		// Any refusal sends 0 exp, so a partial sum from packs checked before a failure is never
		// reported.
		if (resPacket.errorCode != 0)
		{
			resPacket.exp = 0;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// The next star rank needs the partner's pieces in the amount its rank asks; refused (-2)
	/// without them or at the top star rank.
	/// </summary>
	private IEnumerator OnStarRankUpPacket(Packet.StarRankUpPacket packet)
	{
		Packet.StarRankUpPacketRes resPacket = new Packet.StarRankUpPacketRes();
		IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
		Packet.Partner partner = partnerService.GetMyPartnerByID(packet.partnerId);
		// needAmount is -1 without a partner, and the first test below fails on it before partner
		// is read, so that order must stay.
		int needAmount = partner == null ? -1 : partnerService.GetPartnerReqClipAmount(partner.starRank + 1);
		// A partner at star rank 2 is checked against the pieces asked for rank 3; a negative
		// amount from the service also refuses.
		if (needAmount < 0 || partner.starRank >= ParameterData.Find(ParameterEnum.MAX_STAR_RANK)
			|| TeldatiaModuleManager.dataModule.bagService.FindByItemId(partner.detail.sliceItem.id).amount < needAmount)
		{
			resPacket.errorCode = -2;
		}
		else
		{
			// Only the new rank is reported; no pieces are taken from the bag here.
			resPacket.starRank = partner.starRank + 1;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// A talent node's next level: -250104 when the table has none; -250101 below its partner
	/// level or before its earlier nodes are open; -250102 when the partner's own crystals and the
	/// generic ones together are fewer than its cost.
	/// </summary>
	private IEnumerator OnUpgradeTalentNodePacket(Packet.UpgradeTalentNodePacket packet)
	{
		Packet.UpgradeTalentNodePacketRes resPacket = new Packet.UpgradeTalentNodePacketRes();
		IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
		IBagService bagService = TeldatiaModuleManager.dataModule.bagService;
		Packet.Partner partner = partnerService.GetMyPartnerByID(packet.partnerId);
		// A missing partner or node leaves next null, which the first branch turns into -250104.
		Packet.TalentTree talentTree = partner == null ? null : partner.talentTrees.FirstOrDefault(x => x.sequence == packet.sequenceId);
		// The next row is looked up at the node's level plus one and at its current star rank.
		TalentData next = talentTree == null ? null : partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv + 1, talentTree.starRank);
		if (next == null)
		{
			resPacket.errorCode = -250104;
		}
		else if (partner.lv < next.requirementLevel || partner.talentTrees.Any(x => (x.sequence == next.preLocation1 || x.sequence == next.preLocation2) && x.lv <= 0))
		{
			resPacket.errorCode = -250101;
		}
		else if (bagService.FindByItemId(partner.detail.partnerCrystal.id).amount + bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_GENERIC_CRYSTAL)).amount < next.costPoint)
		{
			resPacket.errorCode = -250102;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// An open talent node's next star rank: -250503 when the table has none or at the top star
	/// rank; -250502 when the money is less than its cost.
	/// </summary>
	private IEnumerator OnUpgradeTalentNodeStarRankPacket(Packet.UpgradeTalentNodeStarRankPacket packet)
	{
		Packet.UpgradeTalentNodeStarRankPacketRes resPacket = new Packet.UpgradeTalentNodeStarRankPacketRes();
		IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
		Packet.Partner partner = partnerService.GetMyPartnerByID(packet.partnerId);
		Packet.TalentTree talentTree = partner == null ? null : partner.talentTrees.FirstOrDefault(x => x.sequence == packet.sequenceId);
		// A node at level 0 or below is treated as having no next row, so unopened nodes get
		// -250503; otherwise the row is looked up at the same level and the star rank plus one.
		TalentData next = talentTree == null || talentTree.lv <= 0 ? null : partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, talentTree.starRank + 1);
		if (next == null || talentTree.starRank >= ParameterData.Find(ParameterEnum.MAX_STAR_RANK))
		{
			resPacket.errorCode = -250503;
		}
		else if (TeldatiaModuleManager.dataModule.playerService.Money < next.rankUpCost)
		{
			resPacket.errorCode = -250502;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// Refused (-2) only for a partner not held.
	/// </summary>
	private IEnumerator OnResetTalentTreePacket(Packet.ResetTalentTreePacket packet)
	{
		Packet.ResetTalentTreePacketRes resPacket = new Packet.ResetTalentTreePacketRes();
		if (TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(packet.partnerId) == null)
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// Refused (-2) for a partner or an equipment not held, or an equipment of another job. Taking
	/// off (isKeep) needs the equipment on that partner and an undress ticket for each of its
	/// stars; wearing needs it worn by no other partner.
	/// </summary>
	private IEnumerator OnChangeEquipmentPacket(Packet.ChangeEquipmentPacket packet)
	{
		Packet.ChangeEquipmentPacketRes resPacket = new Packet.ChangeEquipmentPacketRes();
		IEquipService equipService = TeldatiaModuleManager.dataModule.equipService;
		Packet.Partner partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(packet.partnerId);
		Packet.Equipment equipment = equipService.GetMyEquipment(packet.equipmentSid);
		// user is the partner wearing the equipment, or null when no partner wears it.
		Packet.Partner user = equipment == null ? null : equipService.GetEquipmentUser(equipment.sid);
		// The equipment's lockType must equal the partner's job type id.
		if (partner == null || equipment == null || equipment.detail.lockType != partner.detail.jobType.id)
		{
			resPacket.errorCode = -2;
		}
		else if (packet.isKeep ? user != partner || TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_UNDRESS)).amount < equipment.starRank
			: user != null && user != partner)
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// 1 when the forge succeeds and 0 when it fails, at the forge's success rate plus what the
	/// clovers of the times asked add. Refused (-2) for an equipment that cannot be forged now (no
	/// next tier, the player's level, its materials or money short) or too few clovers.
	/// </summary>
	private IEnumerator OnForgeEquipmentPacket(Packet.ForgeEquipmentPacket packet)
	{
		Packet.ForgeEquipmentPacketRes resPacket = new Packet.ForgeEquipmentPacketRes();
		Packet.Equipment equipment = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(packet.equipmentSid);
		// Every clover row whose times is at most the asked count applies, so asking for 0 times
		// uses no rows and costs no clovers.
		CloverCostData[] clovers = TeldatiaModuleManager.dataModule.LoadSourceData<CloverCostData>().Where(x => x.times <= packet.probabilityUpTimes).ToArray();
		// The summed cost of those rows is compared with the player's clovers before any roll is
		// made.
		if (equipment == null || !equipment.IsCanForge() || clovers.Sum(x => x.cost) > TeldatiaModuleManager.dataModule.playerService.Clover)
		{
			resPacket.errorCode = -2;
		}
		else
		{
			int successRate = equipment.detail.forgingId.forgingSuccessRate + clovers.Sum(x => x.additionalPercent);
			// Range(0, 100) gives 0 to 99, so a rate of 30 succeeds on 30 of the 100 values, and
			// any rate of 100 or more always succeeds.
			resPacket.errorCode = UnityEngine.Random.Range(0, 100) < successRate ? 1 : 0;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// Refused (-2) for an equipment that cannot rise a star now: at its top star rank, or short
	/// of the slices or money its star rank asks.
	/// </summary>
	private IEnumerator OnEquipmentEvolvePacket(Packet.EquipmentEvolvePacket packet)
	{
		Packet.EquipmentEvolvePacketRes resPacket = new Packet.EquipmentEvolvePacketRes();
		Packet.Equipment equipment = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(packet.equipmentSid);
		// Every rule for evolving lives in IsCanEvolve; a missing equipment fails before that call
		// is made.
		if (equipment == null || !equipment.IsCanEvolve())
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// The slices of the rank 1 cost make the equipment, identified, with one star and the first
	/// sid no equipment holds. Refused (-2) for an equipment that has no slices or with too few.
	/// </summary>
	private IEnumerator OnMixEquipmentPacket(Packet.MixEquipmentPacket packet)
	{
		Packet.MixEquipmentPacketRes resPacket = new Packet.MixEquipmentPacketRes();
		IEquipService equipService = TeldatiaModuleManager.dataModule.equipService;
		ItemData equipData = equipService.GetEquipData(packet.equipmentId);
		if (equipData == null || equipData.sliceItem == null
			|| TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.sliceItem.id).amount < equipService.GetEquipEvolveMaterialCost(0))
		{
			resPacket.errorCode = -2;
		}
		else
		{
			// Takes the smallest positive sid with no equipment: with sids 1, 2 and 4 held, sid
			// becomes 3.
			int sid = 1;
			while (equipService.GetMyEquipment(sid) != null)
				sid++;
			resPacket.equipment = new Packet.Equipment() { sid = sid, equipId = equipData.id, isIdentify = 1, starRank = 1 };
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// Refused (-2) unless the equipment is identified, the hole is punched and empty, and the gem
	/// is held and has an ability; a refusal is followed by a server message.
	/// </summary>
	private IEnumerator OnInlaidGemPacket(Packet.InlaidGemPacket packet)
	{
		Packet.InlaidGemPacketRes resPacket = new Packet.InlaidGemPacketRes();
		IEquipService equipService = TeldatiaModuleManager.dataModule.equipService;
		IBagService bagService = TeldatiaModuleManager.dataModule.bagService;
		Packet.Equipment equipment = equipService.GetMyEquipment(packet.equipmentSid);
		Packet.EquipmentHole hole = equipment == null ? null : equipment.holes.FirstOrDefault(x => x.holeIndex == packet.holeIndex);
		ItemData gem = bagService.GetItemDataById(packet.gemItemId);
		// hole is null whenever equipment is, so testing it first keeps the equipment calls from
		// running on null; the gem's value is the ability id looked up.
		if (hole == null || !equipment.IsIdentify() || hole.gemAbilityId > 0 || gem == null || gem.type != Constants.ItemType.GEM
			|| equipService.GetGemAbilityData(gem.value) == null || bagService.FindByItemId(gem.id).amount <= 0)
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
		// The server message is queued after the response, so hooks see the refusal first.
		if (resPacket.errorCode != 0)
			AddPacket(new Packet.ServerMessagePacket());
	}

	/// <summary>
	/// Refused (-2) for a partner or treasure not held, or a treasure of another job's partner.
	/// </summary>
	private IEnumerator OnChangeTreasurePacket(Packet.ChangeTreasurePacket packet)
	{
		Packet.ChangeTreasurePacketRes resPacket = new Packet.ChangeTreasurePacketRes();
		Packet.Partner partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(packet.partnerId);
		Packet.Treasure treasure = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(packet.treasureSid);
		if (partner == null || treasure == null
			|| (treasure.detail.exclusivePartner != null && treasure.detail.exclusivePartner.jobType.id != partner.detail.jobType.id))
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
	}

	/// <summary>
	/// Refused (-2) for a partner or holy treasure not held.
	/// </summary>
	private IEnumerator OnChangeHolyTreasurePacket(Packet.ChangeHolyTreasurePacket packet)
	{
		Packet.ChangeHolyTreasurePacketRes resPacket = new Packet.ChangeHolyTreasurePacketRes();
		if (TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(packet.partnerId) == null
			|| TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(packet.holyTreasureSid) == null)
		{
			resPacket.errorCode = -2;
		}

		yield return null;
		AddPacket(resPacket);
	}

	private int GetRandomPackId()
	{
		// Tries id 1 first, then random ids from 100000 to 199998, until the bag service finds no
		// pack with that id.
		for (int i = 1; ; i = UnityEngine.Random.Range(100000, 199999))
		{
			if (TeldatiaModuleManager.dataModule.bagService.Find(i) == null)
				return i;
		}
	}

	/// <summary>
	/// Logs whether the bag holds the expected amount of an item, defaultAmount plus addAmount,
	/// with otherMessage put in front of each log line.
	/// </summary>
	private void CheckItemAmount(long itemid, int defaultAmount, int addAmount, string otherMessage = "")
	{
		Packet.Pack item = TeldatiaModuleManager.dataModule.bagService.FindByItemId(itemid);

		int total = defaultAmount + addAmount;
		// A missing or empty pack is correct only when the expected total is 0.
		if (item == null || item.amount == 0)
		{
			if (total == 0)
			{
				TeldatiaDebug.Log(otherMessage + " 道具數量正確, 道具ID：" + itemid);
			}
			else
			{
				TeldatiaDebug.LogError(otherMessage + " 道具數量錯誤, 道具ID：" + itemid + ", 原始數量：" + defaultAmount + ", 增加數量：" + addAmount + ", 最終數量：0");
			}
		}
		else
		{
			// An amount at the item's limit also counts as correct, since the bag stops there:
			// with default 5, add 8 and limit 10, a bag of 10 passes.
			if (item.amount == total || item.amount == item.detail.limit)
			{
				TeldatiaDebug.Log(otherMessage + " 道具數量正確, 道具ID：" + itemid);
			}
			else
			{
				TeldatiaDebug.LogError(otherMessage + " 道具數量錯誤, 道具ID：" + itemid + ", 原始數量：" + defaultAmount + ", 增加數量：" + addAmount + ", 最終數量：" + item.amount);
			}
		}
	}

	/// <summary>
	/// Queues a marquee broadcast with the given text and repeat count; it is delivered like any
	/// response on the next dispatch tick.
	/// </summary>
	public void SendMarqueePacket(string msg, int reapeatCount = 1)
	{
		Packet.MarqueePacketBc pack = new Packet.MarqueePacketBc();
		pack.marquee.message = msg;
		pack.marquee.repeat = reapeatCount;
		AddPacket(pack);
	}

	/// <summary>
	/// A state holder for trial tower progress; floorId starts at 1 and both lists start empty.
	/// </summary>
	public class TrialTowerInfo
	{
		public int floorId = 1;                                         //目前在第幾層
		public List<Packet.TrialTowerFloorInfo> floorInfoList = new List<Packet.TrialTowerFloorInfo>();
		public List<Packet.PartnerHP> PartnerHpList = new List<Packet.PartnerHP>();
		public int resetCount;                                          //已重置次數
		public long searchTime;                                         //探索結束時間

		/// <summary>
		/// Returns null when no floor info has that floorId; when several match, the first one is
		/// returned.
		/// </summary>
		public Packet.TrialTowerFloorInfo GetFloorInfo(int id)
		{
			return floorInfoList.FirstOrDefault(x => x.floorId == id);
		}
	}

	/// <summary>
	/// Picks one of twelve fixed partner ids at random, takes the id from the matching PartnerData
	/// row, and gives star rank 1 to 3 and level 1 to 9.
	/// </summary>
	public static Packet.Partner GetVirtualPartner()
	{
		PartnerData[] partnerDatas = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>();
		Packet.Partner partner = new Packet.Partner();
		PartnerData partnerData = null;

		long[] randomVirtualPartner = new long[]
		{
			2101000001,2101000002,2101000003,
			2102000001,2102000002,2102000003,
			2101000004,2101000005,
			2102000004,2102000005,2102000006,2102000007
		};

		int ramdomId = UnityEngine.Random.Range(0, randomVirtualPartner.Length);
		partnerData = partnerDatas.FirstOrDefault(x => x.id == randomVirtualPartner[ramdomId]);

		partner.id = partnerData.id;
		partner.starRank = UnityEngine.Random.Range(1, 4);
		partner.lv = UnityEngine.Random.Range(1, 10);

		return partner;
	}

	/// <summary>
	/// Any non-equipment item from the table, with a random pack id of 0 to 999999 and an amount of
	/// 1 to 100; the id is not checked against the bag.
	/// </summary>
	public static Packet.Pack GetVirtualPack()
	{
		ItemData[] itemDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>();
		List<ItemData> itemDataList = itemDatas.Where(x => x.type != Constants.ItemType.EQUIPMENT).ToList();
		Packet.Pack pack = new Packet.Pack()
		{
			id = UnityEngine.Random.Range(0, 1000000),
			itemId = itemDataList[UnityEngine.Random.Range(0, itemDataList.Count)].id,
			amount = UnityEngine.Random.Range(1, 101)
		};

		return pack;
	}

	/// <summary>
	/// Works like GetVirtualPack but gives only an item id and an amount of 1 to 10.
	/// </summary>
	public static Packet.ItemAmount GetVirtualItemAmount()
	{
		ItemData[] itemDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>();
		List<ItemData> itemDataList = itemDatas.Where(x => x.type != Constants.ItemType.EQUIPMENT).ToList();
		Packet.ItemAmount itemAmount = new Packet.ItemAmount()
		{
			itemId = itemDataList[UnityEngine.Random.Range(0, itemDataList.Count)].id,
			amount = UnityEngine.Random.Range(1, 11)
		};

		return itemAmount;
	}

	/// <summary>
	/// Only equipId is set, drawn from equipment-type items; every other field keeps its default.
	/// </summary>
	public static Packet.Equipment GetVirtualEquipment()
	{
		ItemData[] itemDatas = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>();
		List<ItemData> itemDataList = itemDatas.Where(x => x.type == Constants.ItemType.EQUIPMENT).ToList();
		Packet.Equipment equipment = new Packet.Equipment()
		{
			equipId = itemDataList[UnityEngine.Random.Range(0, itemDataList.Count)].id
		};

		return equipment;
	}

	/// <summary>
	/// A random treasure row with a star rank of 1 to 6.
	/// </summary>
	public static Packet.Treasure GetVirtualTreasure()
	{
		TreasureData[] treasureData = TeldatiaModuleManager.dataModule.LoadSourceData<TreasureData>();
		Packet.Treasure treasure = new Packet.Treasure()
		{
			treasureId = treasureData[UnityEngine.Random.Range(0, treasureData.Length)].id,
			starRank = UnityEngine.Random.Range(1, 7)
		};

		return treasure;
	}

	public static Packet.HolyTreasure GetVirtualHolyTreasure()
	{
		HallowsData[] hallowsData = TeldatiaModuleManager.dataModule.LoadSourceData<HallowsData>();
		Packet.HolyTreasure holyTreasure = new Packet.HolyTreasure()
		{
			holyTreasureId = hallowsData[UnityEngine.Random.Range(0, hallowsData.Length)].id
		};

		return holyTreasure;
	}

	/// <summary>
	/// Builds a random reward package around GetVirtualAcquisition, with isLucky 0 or 1,
	/// doubleCount 0 to 2 and a packageId of 0 to 999999.
	/// </summary>
	public static Packet.Package GetVirtualPackage()
	{
		Packet.Package package = new Packet.Package();
		package.isLucky = UnityEngine.Random.Range(0, 2);
		package.doubleCount = UnityEngine.Random.Range(0, 3);
		package.packageId = UnityEngine.Random.Range(0, 1000000);
		package.acquisition = VirtualServer.GetVirtualAcquisition();

		// A lucky package always holds a shop coin pack, which is added with 10 to 100 coins when
		// it is missing.
		if (package.isLucky == 1)
		{
			Packet.Pack lackCoins = package.acquisition.packs.FirstOrDefault(x => x.itemId == Constants.ItemId.SHOP_COIN);
			if (lackCoins == null)
			{
				Packet.Pack pack = new Packet.Pack()
				{
					id = UnityEngine.Random.Range(0, 1000000),
					itemId = Constants.ItemId.SHOP_COIN,
					amount = UnityEngine.Random.Range(10, 101)
				};

				package.acquisition.packs.Add(pack);
			}

			// The lucky pack is drawn from packs that are neither coins nor equipment, and an odd
			// amount is raised by one, so 7 becomes 8.
			List<Packet.Pack> packs = package.acquisition.packs.Where(x => x.detail.type != Constants.ItemType.COIN && x.detail.type != Constants.ItemType.EQUIPMENT).ToList();
			Packet.Pack luckyPack = packs[UnityEngine.Random.Range(0, packs.Count)];
			// The raised amount stays on the pack inside the acquisition as well, and luckyPack
			// gets a copy made after the change.
			if (luckyPack.amount % 2 != 0)
				luckyPack.amount += 1;

			package.luckyPack.Add(luckyPack.CopyNewPack());
		}

		return package;
	}

	/// <summary>
	/// Fills each of the four lists with 1 to 5 random entries from the GetVirtual helpers, drawing
	/// a new count for each list.
	/// </summary>
	public static Packet.Acquisition GetVirtualAcquisition()
	{
		Packet.Acquisition newAcquisition = new Packet.Acquisition();

		int count = 0;
		List<Packet.Pack> packs = new List<Packet.Pack>();
		count = UnityEngine.Random.Range(1, 6);
		for (int i = 0; i < count; ++i)
		{
			packs.Add(VirtualServer.GetVirtualPack());
		}

		newAcquisition.packs.AddRange(packs);
		List<Packet.Equipment> equipments = new List<Packet.Equipment>();
		count = UnityEngine.Random.Range(1, 6);
		for (int i = 0; i < count; ++i)
		{
			equipments.Add(VirtualServer.GetVirtualEquipment());
		}

		newAcquisition.equipments.AddRange(equipments);
		List<Packet.Treasure> treasures = new List<Packet.Treasure>();
		count = UnityEngine.Random.Range(1, 6);
		for (int i = 0; i < count; ++i)
		{
			treasures.Add(VirtualServer.GetVirtualTreasure());
		}

		newAcquisition.treasures.AddRange(treasures);
		List<Packet.HolyTreasure> hallows = new List<Packet.HolyTreasure>();
		count = UnityEngine.Random.Range(1, 6);
		for (int i = 0; i < count; ++i)
		{
			hallows.Add(VirtualServer.GetVirtualHolyTreasure());
		}

		newAcquisition.holyTreasures.AddRange(hallows);

		return newAcquisition;
	}

	private IEnumerator OnSetTutorialProgressPacket(Packet.SetTutorialProgressPacket packet)
	{
		// The field changes at once, the response waits one frame, and the value is then written
		// to PlayerPrefs under the key OnLoginPacket reads.
		this.tutorialProgress = packet.progressId;
		yield return null;
		this.AddPacket(new Packet.SetTutorialProgressPacketRes() { errorCode = 0 });

		UnityEngine.PlayerPrefs.SetInt("tutorial_progress", tutorialProgress);
	}

	private IEnumerator OnGetAchievementStatePacket(Packet.GetAchievementStatePacket packet)
	{
		Packet.GetAchievementStatePacketRes resPacket = new Packet.GetAchievementStatePacketRes();
		// Each state counts the rewards waiting on its list.
		resPacket.everydayState = GetAchievements(0).Count(x => x.type == 1);
		// The commander state is always sent as 0, unlike the three states counted from
		// achievement lists.
		resPacket.commanderState = 0;
		resPacket.lifelongState = GetAchievements(1).Count(x => x.type == 1);
		resPacket.dailyRewardState = GetAchievements(3).Count(x => x.type == 1);
		yield return new WaitForSeconds(0.1f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// Runs as a coroutine: Init and Start once, then Update, Dispatch and a random wait of 0.02 to
	/// 0.2 seconds for good, so queued responses arrive after a varying delay.
	/// </summary>
	private IEnumerator RunVirtualServer()
	{
		Init();
		Start();
		while (true)
		{
			Update();
			Dispatch();
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.2f));
		}
	}

	private void Dispatch()
	{
		// qCpy is the same queue, not a copy, so any packet a hook queues during dispatch is
		// delivered in this same pass.
		Queue qCpy = virtualPacketQueue;
		while (qCpy.Count != 0)
		{
			object obj = qCpy.Dequeue();
			dispatcher.Dispatch(obj);
		}
	}

	/// <summary>
	/// Only enqueues the packet; nothing is delivered until the next Dispatch.
	/// </summary>
	public void AddPacket(object packet)
	{
		virtualPacketQueue.Enqueue(packet);
	}

	/// <summary>
	/// Forwarded unchanged to the dispatcher; the callback runs when Dispatch hands it a matching
	/// packet.
	/// </summary>
	public void AddHook<T>(IFilter filter, Action<T> callback, int count = 1)
	{
		dispatcher.AddHook<T>(filter, callback, count);
	}

	/// <summary>
	/// Forwards to dispatcher.Remove with the packet type name.
	/// </summary>
	public void RemoveHook(string packetTypeName)
	{
		dispatcher.Remove(packetTypeName);
	}

	/// <summary>
	/// The address and port are ignored; the flag is set, and ConnectResponse, if set, gets true at
	/// once.
	/// </summary>
	public void Connect(string ip, int port)
	{
		isConnected = true;
		if (ConnectResponse != null)
			ConnectResponse(isConnected);
	}

	/// <summary>
	/// Clears the flag without calling ConnectResponse.
	/// </summary>
	public void Disconnect()
	{
		isConnected = false;
	}

	public List<Dispatcher.Hook> GetAllHooks()
	{
		return dispatcher.GetAllHooks();
	}
}
