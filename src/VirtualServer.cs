/*
 * Answers client request packets locally instead of over a network. Each handler builds a response
 * packet, sometimes changes state kept in this class's fields, and passes the response to
 * AddPacket, either at once or after a half-second wait. The treasure-pit handlers share state
 * with the Angel Eye handlers and with each other: finishing an Angel Eye grid of type 6 or 7 adds
 * a pit to `mines`, and a rob must start with OnMineRobInfoPacket before OnMineRobBattlePacket and
 * OnMineRobBattleResultPacket can succeed. The arena record kept in fields changes only in
 * OnArenaEndFightPacket. The other handlers read current amounts from the client's services and
 * report canned or random results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class VirtualServer : INetwork
{
	Packet.Pack infiniteTicket;
	long lastAddTicketTime;
	int buyCount;
	int hasResult;
	int totalRankPoint;
	int testErrorCode;

	private System.Collections.Generic.List<Packet.Mail> mailList;

	AlbumServer albumServer;
	ChatroomServer chatroomServer;

	//Tutorial
	int tutorialProgress;

	public float time;

	private bool isConnected;

	/// <summary>
	/// Thirty-two flags, where only index 9 is true.
	/// </summary>
	private BitArray dailyLoginArray = new BitArray(new bool[]
	{
		false, false, false, false, false, false, false, false,
		false, true, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false,
		false, false, false, false, false, false, false, false
	});
	private bool changeBannerType = true;
	private int BonusRemainTimes = 5;
	private int serialId = 199;
	private long[] holyIds = new long[] { 1706001001, 1706001002, 1706001003, 1706001004, 1706001005, 1706001006, 1706001007, 1706001008, 1706001009 };
	/// <summary>
	/// The league the player is treated as having joined, with id 300 and the player as its only
	/// member.
	/// </summary>
	private Packet.LeagueInfo selfLeague = new Packet.LeagueInfo()
	{
		id = 300,
		name = "加入的預設聯盟",
		lv = 5,
		memberCount = 1,
		presidentName = "玩家名稱",
		presidentLv = 5,
		description = "測試用預設聯盟"
	};
	private int leagueFoundation = 10000;
	private bool isWorshiped;
	private List<Packet.LeagueEventLog> leagueLogs = new List<Packet.LeagueEventLog>();
	private List<Packet.LeagueResearch> leagueResearchs;
	private Packet.LeagueMemberInfo.LeagueMemberClass selfClass = Packet.LeagueMemberInfo.LeagueMemberClass.PRESIDENT;
	private List<Packet.LeagueInfo> defaultJoinList = new List<Packet.LeagueInfo>();
	private List<Packet.LeagueInfo> searchJoinList = new List<Packet.LeagueInfo>();
	private string searchString = string.Empty;
	public VirtualServer.TrialTowerInfo trialTowerInfo = new VirtualServer.TrialTowerInfo();
	public Queue virtualPacketQueue = new Queue();

	/// <summary>
	/// The dispatcher is created before RunVirtualServer starts, so it already exists when that
	/// coroutine first runs.
	/// </summary>
	public VirtualServer()
	{
		dispatcher = new Com.Teldatia.Network.Dispatcher();
		TeldatiaThread.Start(RunVirtualServer());
	}

	#region 天使之眼測試
	/// <summary>
	/// 處理天使之眼選擇國家
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeSelectCountryPacket(Packet.AngelEyeSelectCountryPacket packet)
	{
		// Each Angel Eye handler queues its response before its single `yield return null`. The
		// reply arrives without the half-second wait that the pit and arena handlers add.
		Packet.AngelEyeSelectCountryPacketRes resPacket = new Packet.AngelEyeSelectCountryPacketRes();
		resPacket.errorCode = 0;

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼取得格子
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeGetGridPacket(Packet.AngelEyeGetGridPacket packet)
	{
		Packet.AngelEyeGetGridPacketRes resPacket = new Packet.AngelEyeGetGridPacketRes();
		resPacket.errorCode = 0;

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼開始遊歷
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeStartPacket(Packet.AngelEyeStartPacket packet)
	{
		Packet.AngelEyeStartPacketRes resPacket = new Packet.AngelEyeStartPacketRes();
		resPacket.errorCode = 0;
		// Any journey started here ends 30 seconds from the current time, and that end time is
		// sent in server time.
		resPacket.finishTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddSeconds(30));

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼完成遊歷
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeFinishPacket(Packet.AngelEyeFinishPacket packet)
	{
		Packet.AngelEyeFinishPacketRes resPacket = new Packet.AngelEyeFinishPacketRes();
		// The grid's content is rolled only at this point, so repeating the request on the same
		// index can give a different grid.
		resPacket.gridData = GetFinishAngelEyeGrid(packet.index);
		// A grid of type 6 or 7 hid a treasure pit, of money or of diamonds, which the player now owns.
		if (resPacket.gridData.type == 6 || resPacket.gridData.type == 7)
		{
			IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
			// Grid type 6 becomes pit type 0, which MinePack pays in MONEY. Grid type 7 becomes
			// pit type 1, which MinePack pays in SHOP_COIN. The id is incremented before use, so
			// the first pit gets id 1. A new pit still needs a guarder from
			// OnMineSelectGuarderPacket before OnMineStartMiningPacket accepts it.
			mines.Add(new Packet.Mine() { id = ++lastMineId, type = resPacket.gridData.type - 6, ownerId = playerService.playerId, ownerName = playerService.Nickname });
		}

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼加快過程
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeSpeedUpPacket(Packet.AngelEyeSpeedUpPacket packet)
	{
		Packet.AngelEyeSpeedUpPacketRes resPacket = new Packet.AngelEyeSpeedUpPacketRes();
		resPacket.errorCode = 0;

		// The current grid is read from the client's own Angel Eye service, so the reply reflects
		// whatever the client last stored.
		Packet.AngelEyeGrid originAngelEyeGrid = TeldatiaModuleManager.dataModule.angelEyeService.GetAngelEyeGrid(packet.index);

		// A new grid object carries the stored id and type. The stored grid itself is left
		// untouched.
		Packet.AngelEyeGrid angelEyeGrid = new Packet.AngelEyeGrid();
		angelEyeGrid.id = originAngelEyeGrid.id;
		angelEyeGrid.index = packet.index;
		angelEyeGrid.type = originAngelEyeGrid.type;
		// Type 0 moves the end 15 seconds earlier. With 40 seconds left, 25 seconds remain. With
		// 10 seconds left, the target time has already passed, so time becomes 0 and the grid
		// counts as done.
		if (packet.type == 0)
		{
			// 縮短十五秒
			DateTime targetTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(originAngelEyeGrid.time).AddSeconds(-15);
			if (TeldatiaModuleManager.timeModule.Now.Ticks >= targetTime.Ticks)
			{
				angelEyeGrid.time = 0;
			}
			else
			{
				angelEyeGrid.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(targetTime);
			}
		}
		else if (packet.type == 1)
		{
			// 完成
			angelEyeGrid.time = 0;
		}

		resPacket.gridData = angelEyeGrid;

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼取得獎勵
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeGetRewardPacket(Packet.AngelEyeGetRewardPacket packet)
	{
		Packet.AngelEyeGetRewardPacketRes resPacket = new Packet.AngelEyeGetRewardPacketRes();
		resPacket.errorCode = 0;
		resPacket.rewards = GetVirtualPackage();

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼取得魔神討伐戰血量
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeGetBossHPPacket(Packet.AngelEyeGetBossHPPacket packet)
	{
		Packet.AngelEyeGetBossHPPacketRes resPacket = new Packet.AngelEyeGetBossHPPacketRes();
		resPacket.errorCode = 0;

		// 隨機一個 Boss 的 HP
		Packet.AngelEyeGrid originAngelEyeGrid = TeldatiaModuleManager.dataModule.angelEyeService.GetAngelEyeGrid(packet.index);
		// For grid type 5, GetFinishAngelEyeGrid stores a mission id as the grid id, and this line
		// looks that mission up.
		MissionData missionData = TeldatiaModuleManager.dataModule.LoadSourceData<MissionData>().FirstOrDefault(x => x.id.Equals(originAngelEyeGrid.id));
		// Random.Range with int bounds excludes its maximum. The +1 therefore makes the result run
		// from 1 to the boss's full HP inclusive.
		resPacket.bossHp = UnityEngine.Random.Range(1, missionData.battle.bossInfo.hp + 1);

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼魔神討伐戰
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeBossBattlePacket(Packet.AngelEyeBossBattlePacket packet)
	{
		Packet.AngelEyeBossBattlePacketRes resPacket = new Packet.AngelEyeBossBattlePacketRes();
		resPacket.battleId = 0;

		AddPacket(resPacket);

		yield return null;
	}

	/// <summary>
	/// 處理天使之眼魔神討伐戰結果
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnAngelEyeBossBattleResultPacket(Packet.AngelEyeBossBattleResultPacket packet)
	{
		Packet.AngelEyeBossBattleResultPacketRes resPacket = new Packet.AngelEyeBossBattleResultPacketRes();
		resPacket.errorCode = 0;

		// Any HP left on the boss gives rank 0 and no rewards. Only a boss at 0 or below gives
		// rank 3 with the extra rewards.
		if (packet.bossRemainHp > 0)
		{
			// x 不及格
			resPacket.rank = 0;
		}
		else
		{
			// A win always reports rank 3. Ranks 1 and 2 are never produced.
			resPacket.rank = 3;

			// 產生三組道具
			resPacket.rewards.acquisition.packs.AddRange(new List<Packet.Pack>()
			{
				GetVirtualPack(),
				GetVirtualPack(),
				GetVirtualPack()
			});

			// This treasure is filled separately from the three packs added above.
			resPacket.threeStartTreasure = GetVirtualAcquisition();
		}

		AddPacket(resPacket);
		yield return null;
	}

	/// <summary>
	/// Rolls what a finished Angel Eye grid turned out to hold. Random.Range(3, 9) gives a type
	/// from 3 to 8, each with equal chance. Types 3, 4 and 8 carry no id or time. Type 5 carries a
	/// mission id. Types 6 and 7 carry a time two minutes ahead.
	/// </summary>
	Packet.AngelEyeGrid GetFinishAngelEyeGrid(int index)
	{
		Packet.AngelEyeGrid angelEyeGrid = new Packet.AngelEyeGrid();
		angelEyeGrid.index = index;
		angelEyeGrid.type = UnityEngine.Random.Range(3, 9);
		switch (angelEyeGrid.type)
		{
			case 3:
			case 4:
			case 8:
				angelEyeGrid.id = 0;
				angelEyeGrid.time = 0;
				break;
			case 5:
				// The mission is chosen in three uniform steps: a grid-type node, then one of its
				// mission lists, then one mission from that list.
				List<NodeData> nodeDatas = TeldatiaModuleManager.dataModule.LoadSourceData<NodeData>().Where(x => x.IsNodeType_Grid()).ToList();
				MissionListData[] missionListGroup = nodeDatas[UnityEngine.Random.Range(0, nodeDatas.Count)].missionListGroup;
				MissionData[] missionGroup = missionListGroup[UnityEngine.Random.Range(0, missionListGroup.Length)].missionGroup;
				angelEyeGrid.id = missionGroup[UnityEngine.Random.Range(0, missionGroup.Length)].id;
				angelEyeGrid.time = 0;
				break;
			case 6:
			case 7:
				angelEyeGrid.id = 0;
				// This is the same two minutes that MINE_MINUTES uses, written out here as a
				// literal.
				angelEyeGrid.time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(2));
				break;
		}

		return angelEyeGrid;
	}
	#endregion

	#region 寶藏坑

	/// <summary>Minutes a treasure pit is mined for.</summary>
	const int MINE_MINUTES = 2;

	// The player's treasure pits, the pit found to rob, the robs made and the diary.
	List<Packet.Mine> mines = new List<Packet.Mine>();
	/// <summary>
	/// The last pit id handed out. OnAngelEyeFinishPacket increments it before each use.
	/// </summary>
	int lastMineId;
	/// <summary>
	/// Null until OnMineRobInfoPacket sets it, and set back to null by RobMine after a successful
	/// rob.
	/// </summary>
	Packet.Mine robMine;
	/// <summary>
	/// Counts accepted rob attempts, both fights and free robs, whether or not they win. It is
	/// checked against MINE_MAX_ROB_COUNT.
	/// </summary>
	int robTimes;
	List<Packet.Diary> diaries = new List<Packet.Diary>();

	IEnumerator OnMineListPacket(Packet.MineListPacket packet)
	{
		// The list holds the same Mine objects that later handlers change. robbedTimes is always
		// reported as 0.
		Packet.MineListPacketRes resPacket = new Packet.MineListPacketRes() { errorCode = 0, robbedTimes = 0 };
		resPacket.mines.AddRange(mines);
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// A pit with a guarder is mined from now; one without, or already mined, is refused.
	/// </summary>
	IEnumerator OnMineStartMiningPacket(Packet.MineStartMiningPacket packet)
	{
		Packet.Mine mine = mines.FirstOrDefault(x => x.id == packet.mineId);
		// Success needs the pit to exist, to be in state 0 and to have at least one guarder.
		// Anything else returns -1. The pit is echoed in the response even when refused, so it may
		// be null.
		Packet.MineStartMiningPacketRes resPacket = new Packet.MineStartMiningPacketRes() { errorCode = mine != null && mine.state == 0 && mine.guarders.Count > 0 ? 0 : -1, mine = mine };
		if (resPacket.errorCode == 0)
		{
			mine.state = 1;
			// State 1 with an end time is what OnMineRewardPacket checks later.
			mine.endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(MINE_MINUTES));
		}
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// The partners who may guard: the player's, each at full HP.
	/// </summary>
	List<Packet.GuarderInfo> MineGuarders()
	{
		Packet.Partner[] partners = TeldatiaModuleManager.dataModule.partnerService.partners;
		// Builds new GuarderInfo objects on every call. Each id is the partner's index in the
		// array, and locate -1 means not yet placed. The ids stay the same only while the partner
		// array keeps its order.
		return partners.Select((x, i) => new Packet.GuarderInfo() { id = i, locate = -1, partner = x, hp = GetPartnerHPMax(x) }).ToList();
	}

	IEnumerator OnMineGuarderListPacket(Packet.MineGuarderListPacket packet)
	{
		Packet.MineGuarderListPacketRes resPacket = new Packet.MineGuarderListPacketRes() { errorCode = 0 };
		resPacket.guarders.AddRange(MineGuarders());
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// The guarder takes the place (left 0, right 1) of the player's pit, in place of the one before.
	/// </summary>
	IEnumerator OnMineSelectGuarderPacket(Packet.MineSelectGuarderPacket packet)
	{
		Packet.Mine mine = mines.FirstOrDefault(x => x.id == packet.mineId);
		// The guarder is looked up by that index id in a freshly built list. The placed object is
		// therefore a new copy at full HP.
		Packet.GuarderInfo guarder = MineGuarders().FirstOrDefault(x => x.id == packet.guarderInfoId);
		Packet.MineSelectGuarderPacketRes resPacket = new Packet.MineSelectGuarderPacketRes() { errorCode = mine != null && guarder != null && (packet.locate == 0 || packet.locate == 1) ? 0 : -1, mine = mine };
		if (resPacket.errorCode == 0)
		{
			guarder.locate = packet.locate;
			// Removing first keeps at most one guarder per place. A pit with a guarder at 0 that
			// gets another at 0 has it replaced. Placing a guarder at 1 adds a second one.
			mine.guarders.RemoveAll(x => x.locate == packet.locate);
			mine.guarders.Add(guarder);
		}
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// A pit mined to its end gives its money or diamonds and is gone; before, nothing.
	/// </summary>
	IEnumerator OnMineRewardPacket(Packet.MineRewardPacket packet)
	{
		Packet.Mine mine = mines.FirstOrDefault(x => x.id == packet.mineId);
		// The end time is converted to local time and compared with now. A pit stays unclaimable
		// until its two minutes have passed.
		bool mined = mine != null && mine.state == 1 && TeldatiaModuleManager.timeModule.ConvertToLocalTime(mine.endTime) <= TeldatiaModuleManager.timeModule.Now;
		Packet.MineRewardPacketRes resPacket = new Packet.MineRewardPacketRes() { errorCode = mined ? 0 : -1 };
		if (mined)
		{
			// The pit is removed from the list before the pack is built. The local reference still
			// supplies its type.
			mines.Remove(mine);
			resPacket.reward.packs.Add(MinePack(mine.type, 1));
		}
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// What a pit of the kind gives, a share of it.
	/// </summary>
	Packet.Pack MinePack(int type, int share)
	{
		// Integer division splits the base amount. A share of 1 gives 10000 MONEY or 100
		// SHOP_COIN, and a share of 5 gives 2000 or 20.
		return type == 0
			? new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.MONEY, amount = 10000 / share }
			: new Packet.Pack() { id = GetRandomPackId(), itemId = Constants.ItemId.SHOP_COIN, amount = 100 / share };
	}

	/// <summary>
	/// The pit found to rob; exploring finds another, being mined by another player, with a
	/// guarder at none, one or both of its places.
	/// </summary>
	IEnumerator OnMineRobInfoPacket(Packet.MineRobInfoPacket packet)
	{
		// A new target is made only when asked to explore or when there is none. Otherwise the
		// same pit, with its guarders' current HP, is reported again.
		if (packet.explore == 1 || robMine == null)
		{
			robMine = new Packet.Mine()
			{
				id = GetRandomPackId(),
				type = UnityEngine.Random.Range(0, 2),
				ownerId = UnityEngine.Random.Range(1, 100000),
				ownerName = AccountInfoManager.GetRandomName(),
				state = 1,
				endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(MINE_MINUTES))
			};
			// From 0 to 2 guarders are rolled. They fill places from 0 upward, so a single guarder
			// always stands at place 0. Each guarder's id equals its place.
			int guarderCount = UnityEngine.Random.Range(0, 3);
			for (int locate = 0; locate < guarderCount; locate++)
			{
				Packet.Partner partner = GetVirtualPartner();
				robMine.guarders.Add(new Packet.GuarderInfo() { id = locate, locate = locate, partner = partner, hp = GetPartnerHPMax(partner) });
			}
		}
		Packet.MineRobInfoPacketRes resPacket = new Packet.MineRobInfoPacketRes() { errorCode = 0, mine = robMine, robTimes = robTimes };
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// A rob of the pit found, while robs are left: against its guarders, or, free, with none left
	/// standing, its share at once.
	/// </summary>
	IEnumerator OnMineRobBattlePacket(Packet.MineRobBattlePacket packet)
	{
		// A fight (free 0) needs only a matching pit and rob attempts left. A free rob also needs
		// every guarder at 0 HP or less. All() is true on an empty list, so a pit with no guarders
		// can be robbed free at once.
		Packet.MineRobBattlePacketRes resPacket = new Packet.MineRobBattlePacketRes()
		{
			errorCode = robMine != null && robMine.id == packet.mineId && robTimes < Constants.MineGameText.MINE_MAX_ROB_COUNT
				&& (packet.free == 0 || robMine.guarders.All(x => x.hp <= 0)) ? 0 : -1
		};
		if (resPacket.errorCode == 0)
		{
			// The count rises when the attempt is accepted, before any battle result is known.
			robTimes++;
			if (packet.free == 1)
			{
				resPacket.reward.packs.Add(RobMine());
			}
			else
			{
				foreach (long partnerId in packet.partnerIds)
				{
					// The attacking partners are reported at the HP that GetMyPartnerHpMax gives.
					// The guarders are reported at their stored HP, which earlier fights may have
					// lowered.
					resPacket.partnerHpList.Add(new Packet.PartnerHP() { partnerId = partnerId, HP = GetMyPartnerHpMax(partnerId) });
				}
				resPacket.guarderHpList.AddRange(robMine.guarders.Select(x => new Packet.PartnerHP() { partnerId = x.partner.id, HP = x.hp }));
			}
		}
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	/// <summary>
	/// The pit robbed gives a fifth of it, written in the diary; it is gone for the robber.
	/// </summary>
	Packet.Pack RobMine()
	{
		// The robber gets a fifth of the pit, for example 2000 MONEY from a type-0 pit. The diary
		// entry records it as type 1.
		Packet.Pack pack = MinePack(robMine.type, 5);
		diaries.Add(new Packet.Diary() { type = 1, time = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now), mineType = robMine.type, name = robMine.ownerName, itemId = pack.itemId, amount = pack.amount });
		// Clearing the target means the next battle request returns -1 until OnMineRobInfoPacket
		// finds a new pit.
		robMine = null;
		return pack;
	}

	/// <summary>
	/// The rob battle's end: with every guarder down, the rob takes its share.
	/// </summary>
	IEnumerator OnMineRobBattleResultPacket(Packet.MineRobBattleResultPacket packet)
	{
		// Only the existence of a target is checked. The pit id and the rob count are not checked
		// again here.
		Packet.MineRobBattleResultPacketRes resPacket = new Packet.MineRobBattleResultPacketRes() { errorCode = robMine != null ? 0 : -1 };
		if (resPacket.errorCode == 0)
		{
			foreach (Packet.GuarderInfo guarder in robMine.guarders)
			{
				Packet.PartnerHP hp = packet.enemyHpList.FirstOrDefault(x => x.partnerId == guarder.partner.id);
				if (hp != null)
				{
					// HP is matched by partner id and floored at 0. Guarders missing from the list
					// keep their HP, and lowered HP carries over to the next fight against the
					// same pit.
					guarder.hp = Math.Max(0, hp.HP);
				}
			}
			// The win check must happen before RobMine, because RobMine clears robMine. A pit with
			// no guarders counts as won.
			if (robMine.guarders.All(x => x.hp <= 0))
			{
				resPacket.win = 1;
				resPacket.reward.packs.Add(RobMine());
			}
		}
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnMineDiaryPacket(Packet.MineDiaryPacket packet)
	{
		Packet.MineDiaryPacketRes resPacket = new Packet.MineDiaryPacketRes() { errorCode = 0 };
		resPacket.diaries.AddRange(diaries);
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}
	#endregion

	#region 競技場測試

	// The player's arena record, which the fights change.
	int arenaRankPoint = 1200;
	int arenaContinueWin = 1;
	int arenaWinCount;
	int arenaLoseCount;

	IEnumerator OnArenaInfoInitPacket(Packet.ArenaInfoInitPacket sendPacket)
	{
        Packet.ArenaInfoInitPacketRes resPacket = new Packet.ArenaInfoInitPacketRes() {
			nowRanking = 100
			,nowRankPoint = arenaRankPoint
			,continueWinTime = arenaContinueWin
			,nextRefreshTime = 1437099868000
			,serverArenaId = 150000
        };
		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnArenaGetMatchListPacket(Packet.ArenaGetMatchListPacket sendPacket)
	{
		Packet.ArenaGetMatchListPacketRes resPacket = new Packet.ArenaGetMatchListPacketRes() { errorCode = 0 };
		// Four fixed opponents. Each lists three partner ids, and some ids are -1.
		Packet.ChartsPlayerInfo info = new Packet.ChartsPlayerInfo() { id = 199, nickname = "打不痛",playerLv=1,power=199,rankPoint=500,rank=1};
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(2101000003);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 200, nickname = "非常弱", playerLv = 1,power=1, rankPoint=6, rank=20001};
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(-1);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 201, nickname = "打我啊笨蛋", playerLv = 30, power = 10, rankPoint = 8, rank = 2000};
		info.partnerId.Add(2101000002);
		info.partnerId.Add(-1);
		info.partnerId.Add(2101000001);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 202, nickname = "賣哥安勒帕我媽媽", playerLv = 33, power = 400, rankPoint = 48,rank = 200 };
		info.partnerId.Add(-1);
		info.partnerId.Add(2101000003);
		info.partnerId.Add(2101000001);
		resPacket.matchTeamList.Add(info);


		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnArenaGetTopTenListPacket(Packet.ArenaGetRankingListPacket sendPacket)
	{
		Packet.ArenaGetRankingListPacketRes resPacket = new Packet.ArenaGetRankingListPacketRes();
		Packet.ChartsPlayerInfo info = new Packet.ChartsPlayerInfo()
		{
			id = 199,
			nickname = "打不痛",
			playerLv = 1,
			power = 199,
			rankPoint = 500,
			rank = 1,
			leaderId = 2101000006,
			leaderHolyTreasure = 1706001006,
			leaderTreasure = 1704001006
		};
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(2101000003);
		resPacket.playerBasicInfo.Add(info);

		info = new Packet.ChartsPlayerInfo()
		{
			id = 200,
			nickname = "非常弱",
			playerLv = 1,
			power = 1,
			rankPoint = 2,
			rank = 20001,
			leaderId = 2101000007,
			leaderHolyTreasure = -1,
			leaderTreasure = -1
		};
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(-1);
		resPacket.playerBasicInfo.Add(info);


		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnArenaGetPlayerInfoPacket(Packet.ArenaGetPlayerInfoPacket sendPacket)
	{
		Packet.ArenaGetPlayerInfoPacketRes resPacket = new Packet.ArenaGetPlayerInfoPacketRes() {
			errorCode = 0
			,winCount = 199
			,loseCount = 1
			,continueWinTime = 199
        };
        Packet.ChartsPlayerInfo info = null;


		
		// The fixed profiles 199 and 200 are tested before the player's own id. The player gets
		// the live record only when their id matches neither of them. Any other id gets a
		// placeholder with id 201.
		if (sendPacket.playerId == 199)
		{
			info = new Packet.ChartsPlayerInfo()
			{
				id = 199,
				nickname = "打不痛",
				playerLv = 1,
				power = 199,
				rankPoint = 1,
				rank = 20000,
				leaderId = 2101000005,
				leaderHolyTreasure = 1006,
				leaderTreasure = 1704001005
			};
			
			UnityEngine.Debug.LogWarning("打不痛");
		}
		else if (sendPacket.playerId == 200)
		{
			info = new Packet.ChartsPlayerInfo() { id = 200, nickname = "非常弱", playerLv = 1, power = 1, rankPoint = 6, rank = 20001};
			UnityEngine.Debug.LogWarning("非常弱");
		}
		else if (sendPacket.playerId == TeldatiaModuleManager.dataModule.playerService.playerId)
		{
			IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
			info = new Packet.ChartsPlayerInfo() { id = playerService.playerId, nickname = playerService.Nickname, playerLv = playerService.Level,power=99999,rankPoint=arenaRankPoint,rank=100 };
			resPacket.winCount = arenaWinCount;
			resPacket.loseCount = arenaLoseCount;
			resPacket.continueWinTime = arenaContinueWin;
		}
		else
		{
			info = new Packet.ChartsPlayerInfo() { id = 201, nickname = "未設定人物", playerLv = 1, power = 1, rankPoint = 6, rank = 20001 };
		}
		resPacket.playerBasicInfo = info;


		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}
	IEnumerator OnArenaSetDefeatTeamPacket(Packet.ArenaSetDefeatTeamPacket sendPacket)
	{
        Packet.ArenaSetDefeatTeamPacketRes resPacket = new Packet.ArenaSetDefeatTeamPacketRes()
        {
            errorCode = 0
        };
		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}
	IEnumerator OnArenaStartFightPacket(Packet.ArenaStartFightPacket sendPacket)
	{
		// The reported BP is one less than the bag's current PVP_COIN amount. The bag itself is
		// not changed here.
		Packet.Pack bpItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.PVP_COIN);

		Packet.ArenaStartFightPacketRes resPacket = new Packet.ArenaStartFightPacketRes()
		{
			errorCode = 0
			, nowBP = new Packet.Pack() { id = 7, itemId = Constants.ItemId.PVP_COIN, amount = bpItem.amount - 1 }
        };
        
        {
			// The rival team is made from the player's own partners, with a null in the middle
			// slot.
			Packet.Partner defander = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(2101000001);
			resPacket.rivalPartnerInfo.partnerDatas.Add(defander);

			defander = null;
			resPacket.rivalPartnerInfo.partnerDatas.Add(defander);

			defander = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(2102000003);
			resPacket.rivalPartnerInfo.partnerDatas.Add(defander);
		}

		// The next BP refill is set the parameter's number of minutes from now.
		resPacket.nextAddBPTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(ParameterData.Find(ParameterEnum.ARENA_PVP_COIN_ADD_TIME)));

		List<Packet.Equipment> equipList = new List<Packet.Equipment>();
		int[] equipIds = new int[] { 1720010585, 1720010592, 1720010599, 1720010606, 1720010613, 1720010620 };
		for (int i = 0; i < equipIds.Length; ++i)
		{
			// The rival's equipment gets sids 2000 to 2005, and its treasures below get ids 3000
			// to 3002.
			equipList.Add(new Packet.Equipment() { sid = 2000 + i, equipId = equipIds[i], isIdentify = 1});
		}
		resPacket.rivalPartnerInfo.equipments.AddRange(equipList);

		int[] treasureIds = new int[] { 1001, 1007, 1006 };
		for (int i = 0; i < treasureIds.Length; ++i)
		{
			resPacket.rivalPartnerInfo.treasures.Add(new Packet.Treasure() { id = 3000 + i, treasureId = treasureIds[i], starRank = 1 });
		}


		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnArenaEndFightPacket(Packet.ArenaEndFightPacket sendPacket)
	{
		// The record changes at once, before the half-second wait below.
		IArenaService arenaService = TeldatiaModuleManager.dataModule.arenaService;
		// winner 0 counts as the player's win.
		if (sendPacket.winner == 0)
		{
			arenaWinCount++;
			arenaContinueWin++;
		}
		else
		{
			arenaLoseCount++;
		}
		// A win adds 100 points and a loss takes 100, never going below 0. From 1200, a win gives
		// 1300. From 50, a loss gives 0.
		arenaRankPoint = Mathf.Max(sendPacket.winner == 0 ? arenaRankPoint + 100 : arenaRankPoint - 100, 0);
		int winCount = arenaWinCount;
		int continueWinTime = arenaContinueWin;
		int nowPoint = arenaRankPoint;
		// The reward comes from the ranking bracket for the arena service's current ranking. It is
		// one random entry from that bracket's item group, given whether the fight was won or
		// lost.
		ArenaRankRewardData rankingData = arenaService.GetRankingIndex(arenaService.NowRanking);
		int ranIndex = UnityEngine.Random.Range(0, rankingData.itemGroup.Length);
		ItemData item = rankingData.itemGroup[ranIndex].item;
		Packet.Pack rewardItem = new Packet.Pack()
		{
			id = GetRandomPackId(),
			itemId = item.id,
			amount = rankingData.itemGroup[ranIndex].amount
		};

		Packet.Acquisition rewardAcq = new Packet.Acquisition();
		rewardAcq.packs.Add(rewardItem);

		Packet.ArenaEndFightPacketRes resPacket = new Packet.ArenaEndFightPacketRes() {  errorCode = 0
				, winCount = winCount
				, continueWinTime = continueWinTime
				,getReword = rewardAcq
				,nextRefreshTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(5))
				,nowRankPoint = nowPoint
        };


		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnArenaRefreshMatchListPacket(Packet.ArenaRefreshMatchListPacket sendPacket)
	{
        Packet.ArenaRefreshMatchListPacketRes resPacket = new Packet.ArenaRefreshMatchListPacketRes() {
			errorCode = 0
			,nextRefreshTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddMinutes(10))
        };
		// The refreshed list swaps the 201 opponent for one with id 203. The next refresh is set
		// 10 minutes ahead.
		Packet.ChartsPlayerInfo info = new Packet.ChartsPlayerInfo() { id = 199, nickname = "打不痛", playerLv = 1, power = 199, rankPoint = 1, rank = 20000 };
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(2101000003);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 200, nickname = "非常弱", playerLv = 1, power = 1, rankPoint = 6, rank = 20001 };
		info.partnerId.Add(2101000001);
		info.partnerId.Add(2101000002);
		info.partnerId.Add(-1);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 202, nickname = "賣哥安勒帕我媽媽", playerLv = 33, power = 400, rankPoint = 48, rank = 200 };
		info.partnerId.Add(-1);
		info.partnerId.Add(2101000003);
		info.partnerId.Add(2101000001);
		resPacket.matchTeamList.Add(info);

		info = new Packet.ChartsPlayerInfo() { id = 203, nickname = "賣哥安勒帕", playerLv = 30, power = 10, rankPoint = 8, rank = 2000 };
		info.partnerId.Add(2101000002);
		info.partnerId.Add(-1);
		info.partnerId.Add(2101000001);
		resPacket.matchTeamList.Add(info);

		//設定一個連線延遲更真實
		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnBuyMoneyPacket(Packet.BuyMoneyPacket sendPacket)
	{
		int shopCoin = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.SHOP_COIN).amount;
		BuyMoneyData buyData = TeldatiaModuleManager.dataModule.LoadSourceData<BuyMoneyData>().FirstOrDefault(x => x.id == sendPacket.Id);
		Packet.Pack myMoney = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.MONEY);

		// The totals come from bag amounts plus the table row. For example, 5000 money with a row
		// of 1000 plus 200 reports 6200. The bag is not changed here, and the purchase count is
		// reported as the current count plus one.
		Packet.BuyMoneyPacketRes resPacket = new Packet.BuyMoneyPacketRes()
		{
			errorCode = 0
			, buyMoneyTime = TeldatiaModuleManager.dataModule.buyItemService.BuyMoneyCount + 1
			, moneyAmount = new Packet.ItemAmount() { itemId = Constants.ItemId.MONEY, amount = myMoney.amount + buyData.money + buyData.plusMoney }
			, shopCoinLast = shopCoin - buyData.shopCoin
		};

		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnBuyApPacket(Packet.BuyApPacket sendPacket)
	{
		int shopCoin = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.SHOP_COIN).amount;
		BuyApData buyData = TeldatiaModuleManager.dataModule.buyItemService.GetBuyApData(-1);
		Packet.Pack myAp = TeldatiaModuleManager.dataModule.bagService.FindByItemId(Constants.ItemId.ACTION_POINT);

		Packet.BuyApPacketRes resPacket = new Packet.BuyApPacketRes()
		{
			errorCode = 0
			, buyApTime = TeldatiaModuleManager.dataModule.buyItemService.BuyApCount + 1
			, apAmount = new Packet.ItemAmount() { itemId = Constants.ItemId.ACTION_POINT, amount = myAp.amount + buyData.getAp}
			, shopCoinLast = shopCoin - buyData.costShopCoin
		};

		// When the VIP purchase limit is reached, the error code replaces 0, but the totals above
		// are still filled in.
		if (TeldatiaModuleManager.dataModule.buyItemService.BuyApCount >= TeldatiaModuleManager.dataModule.playerService.vipData.buyAPCount)
		{
			resPacket.errorCode = -300603;
		}

		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}

	IEnumerator OnBuyBpPacket(Packet.BuyBpPacket sendPacket)
	{
		// The shop coin here is read from itemEcoin, and the BP item id comes from a parameter
		// rather than a constant.
		int shopCoin = TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount;
		BuyBpData buyData = TeldatiaModuleManager.dataModule.buyItemService.GetBuyBpDataById(sendPacket.Id);
		Packet.Pack myPoint = TeldatiaModuleManager.dataModule.bagService.itemArenaPoint;

		Packet.BuyBpPacketRes resPacket = new Packet.BuyBpPacketRes()
		{
			errorCode = 0
			, buyBpTime = TeldatiaModuleManager.dataModule.buyItemService.BuyArenaPointCount + 1
			, BpAmount = new Packet.ItemAmount() { itemId = ParameterData.Find(ParameterEnum.POINT_ID_BP), amount = myPoint.amount + buyData.bp + buyData.plusBp }
			, shopCoinLast = shopCoin - buyData.shopCoin
		};

		yield return new WaitForSeconds(0.5f);
		AddPacket(resPacket);
	}


	/// <summary>
	/// 獲取活動信息
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnChartsGetActivityPacket(Packet.ChartsGetActivityPacket packet)
	{
		Packet.ChartsGetActivityPacketRes chartsGetActivityPacketRes = new Packet.ChartsGetActivityPacketRes();

		List<Packet.ChartsActivityDetail> details = new List<Packet.ChartsActivityDetail>();
		// Activity i starts i days ago and ends i days ahead, so activity 2 spans four days. Only
		// activities 1 and 2 list partners and treasures.
		for (int i = 1; i <= 3; i++)
		{
			Packet.ChartsActivityDetail detail = new Packet.ChartsActivityDetail();
			detail.activityId = i;
			detail.title = "測試標題" + i + "號";
			detail.type = i;
			detail.startTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(-i));
			detail.endTime = TeldatiaModuleManager.timeModule.ConvertToServerTime(TeldatiaModuleManager.timeModule.Now.AddDays(i));

			if (i == 1)
			{
				// 增加夥伴
				detail.partnerIds.AddRange(new List<long>() { 2101000001, 2101000002 });
				// 增加寶物
				detail.treasureIds.AddRange(new List<long>() { 4900000001, 4900000002 });
			}
			else if (i == 2)
			{
				// 增加夥伴
				detail.partnerIds.AddRange(new List<long>() { 2101000003, 2101000004, 2101000005 });
				// 增加寶物
				detail.treasureIds.AddRange(new List<long>() { 4900000003, -1, 4900000005 });
			}

			// Six strings that alternate between a section title and its body.
			detail.description.AddRange(new List<string>() { "測試活動" + i + ",內文標題1", "測試活動" + i + ",內文1", "測試活動" + i + ",內文標題2", "測試活動" + i + ",內文2", "測試活動" + i + ",內文標題3", "測試活動" + i + ",內文3" });

			details.Add(detail);
		}
		chartsGetActivityPacketRes.details.AddRange(details);

		chartsGetActivityPacketRes.errorCode = 0;

		AddPacket(chartsGetActivityPacketRes);

		yield return null;
	}

	/// <summary>
	/// 獲取活動獎勵清單
	/// </summary>
	/// <param name="packet"></param>
	/// <returns></returns>
	IEnumerator OnChartsGetActivityRewardListPacket(Packet.ChartsGetActivityRewardListPacket packet)
	{
		Packet.ChartsGetActivityRewardListPacketRes chartsGetActivityRewardListPacketRes = new Packet.ChartsGetActivityRewardListPacketRes();

		List<Packet.ChartsRankReward> chartsRankRewardList = new List<Packet.ChartsRankReward>();
		// From 4 to 19 reward tiers, since the upper bound is excluded.
		int count = UnityEngine.Random.Range(4, 20);

		for (int i = 1; i <= count; i++)
		{
			Packet.ChartsRankReward chartsRankReward = new Packet.ChartsRankReward();
			// Ranks 1 to 3 each get their own tier.
			if (i <= 3)
			{
				chartsRankReward.startRank = i;
				chartsRankReward.endRank = i;
			}
			else
			{
				// The list already holds i - 1 tiers, so index i - 2 is the previous tier, and
				// this tier starts one rank after it. If tier 3 ends at 3 and the roll is 2, tier
				// 4 covers ranks 4 to 6.
				chartsRankReward.startRank = chartsRankRewardList[i - 2].endRank + 1;
				if (i == count)
				{
					// The last tier's end of -1 leaves it open-ended.
					chartsRankReward.endRank = -1;
				}
				else
				{
					chartsRankReward.endRank = chartsRankReward.startRank + UnityEngine.Random.Range(0, 5);
				}
			}

			List<Packet.ItemAmount> itemList = new List<Packet.ItemAmount>();
			// Each tier gets from 1 to 5 random items.
			int itemCount = UnityEngine.Random.Range(1, 6);
			for (int j = 0; j < itemCount; j++)
			{
				itemList.Add(GetVirtualItemAmount());
			}
			chartsRankReward.rewards.AddRange(itemList);

			chartsRankRewardList.Add(chartsRankReward);
		}
		chartsGetActivityRewardListPacketRes.rewards.AddRange(chartsRankRewardList);

		// A random multiple of 100 from 1000 to 9900.
		chartsGetActivityRewardListPacketRes.requiredContribution = UnityEngine.Random.Range(10, 100) * 100;
		chartsGetActivityRewardListPacketRes.errorCode = 0;

		AddPacket(chartsGetActivityRewardListPacketRes);

		yield return null;
	}
	#endregion

}
