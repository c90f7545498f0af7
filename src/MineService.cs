using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Packet;

/// <summary>
/// Mines of the player, their guarders, robbing other mines and the diary. The player's treasure
/// pits are found by the angel eye; a pit with a guarder is mined, and gives its reward at the end.
/// Exploring, for money, finds another player's pit to rob, for an expand ticket: its guarders
/// beaten, or none standing, the rob takes a share of it.
/// </summary>
public class MineService : ServiceBase, IMineService
{
	/// <summary>Money an exploration costs.</summary>
	const int EXPLORE_COST = 1000;
	/// <summary>Expand tickets a rob costs.</summary>
	const int ROB_COST = 1;

	private List<Mine> mines = new List<Mine>();
	private int robbedTimes;
	private Mine robMine;
	private List<PartnerHP> robTeamHp = new List<PartnerHP>();
	private Acquisition robReward;
	private List<Diary> diaries = new List<Diary>();

	public List<Mine> GetMineListData()
	{
		return mines;
	}

	public Mine GetRobMine()
	{
		return robMine;
	}

	public int GetRobbedTimes()
	{
		return robbedTimes;
	}

	public Acquisition GetRobMineReward()
	{
		return robReward;
	}

	public PartnerHP GetRobTeamMemberHp(long partnerId)
	{
		return robTeamHp.FirstOrDefault(x => x.partnerId == partnerId);
	}

	/// <summary>
	/// The HP of the pit's guarder at the place (left 0, right 1).
	/// </summary>
	public List<PartnerHP> GetRobGuarderHpList(int _locate)
	{
		return robMine.guarders.Where(x => x.locate == _locate).Select(x => new PartnerHP() { partnerId = x.partner.id, HP = x.hp }).ToList();
	}

	public void ClearRobMine()
	{
		robMine = null;
		robReward = null;
		robTeamHp.Clear();
	}

	public List<Diary> GetDiaryList()
	{
		return diaries;
	}

	public bool GetResponse()
	{
		return isResponse;
	}

	public Mine GetMine(long _mindId)
	{
		return mines.FirstOrDefault(x => x.id == _mindId);
	}

	public bool IsExploreEnoughCost()
	{
		return dataModule.bagService.itemMoney.amount >= GetExploreCost();
	}

	public bool IsRobEnoughCost()
	{
		return IsRobFree() || dataModule.bagService.FindByItemId(Constants.ItemId.EXPAND_TICKET).amount >= GetRobCost();
	}

	public int GetExploreCost()
	{
		return EXPLORE_COST;
	}

	public int GetRobCost()
	{
		return ROB_COST;
	}

	/// <summary>
	/// A pit with no guarder standing is robbed without a battle, and for nothing.
	/// </summary>
	public bool IsRobFree()
	{
		return robMine != null && robMine.guarders.All(x => x.hp <= 0);
	}

	/// <summary>
	/// The player's pits, and how often they were robbed.
	/// </summary>
	public IEnumerator GetAllMineData()
	{
		return Request<MineListPacketRes>(new MineListPacket(), res =>
		{
			mines = res.mines;
			robbedTimes = res.robbedTimes;
		});
	}

	public IEnumerator GetMineData(int _mindId)
	{
		return GetAllMineData();
	}

	/// <summary>
	/// The pit, guarded, is mined from now.
	/// </summary>
	public IEnumerator StartMining(int _mindId)
	{
		return Request<MineStartMiningPacketRes>(new MineStartMiningPacket() { mineId = _mindId }, res => SetMine(res.mine));
	}

	private void SetMine(Mine mine)
	{
		if (mine != null)
		{
			mines.RemoveAll(x => x.id == mine.id);
			mines.Add(mine);
		}
	}

	/// <summary>
	/// The partners who may guard a pit.
	/// </summary>
	public IEnumerator GetGuarderInfoList(int type, Action<List<GuarderInfo>> resFunc)
	{
		return Request<MineGuarderListPacketRes>(new MineGuarderListPacket() { type = type }, res => resFunc(res.guarders));
	}

	public IEnumerator SelectGuarder(int _mindId, int _locate, int _guarderInfoId)
	{
		return Request<MineSelectGuarderPacketRes>(new MineSelectGuarderPacket() { mineId = _mindId, locate = _locate, guarderInfoId = _guarderInfoId }, res =>
		{
			if (res.errorCode == 0)
			{
				SetMine(res.mine);
			}
		});
	}

	/// <summary>
	/// The reward of the pit mined to its end, which goes to the bag; the pit is gone.
	/// </summary>
	public IEnumerator GetMineReward(int _mineId, Action<Acquisition> resFunc)
	{
		return Request<MineRewardPacketRes>(new MineRewardPacket() { mineId = _mineId }, res =>
		{
			if (res.errorCode == 0)
			{
				mines.RemoveAll(x => x.id == _mineId);
				dataModule.bagService.AddAcquisition(res.reward);
			}
			resFunc(res.reward);
		});
	}

	/// <summary>
	/// The pit found to rob, and the robs made.
	/// </summary>
	public IEnumerator GetRobMineData()
	{
		return RobInfo(0);
	}

	private IEnumerator RobInfo(int explore)
	{
		return Request<MineRobInfoPacketRes>(new MineRobInfoPacket() { explore = explore }, res =>
		{
			if (res.errorCode == 0)
			{
				robMine = res.mine;
				if (explore == 1)
				{
					dataModule.bagService.AddItem(Constants.ItemId.MONEY, -GetExploreCost());
				}
			}
		});
	}

	/// <summary>
	/// Explores for another pit to rob.
	/// </summary>
	public IEnumerator StartExplore()
	{
		return RobInfo(1);
	}

	/// <summary>
	/// Robs the pit with no guarder standing: its share comes at once.
	/// </summary>
	public IEnumerator FreeRobBattle()
	{
		return Request<MineRobBattlePacketRes>(new MineRobBattlePacket() { mineId = robMine.id, free = 1 }, res =>
		{
			if (res.errorCode == 0)
			{
				SetRobReward(res.reward);
				robMine = null;
			}
		});
	}

	private void SetRobReward(Acquisition reward)
	{
		robReward = reward;
		dataModule.bagService.AddAcquisition(reward);
	}

	/// <summary>
	/// The rob's battle against the pit's guarders, for an expand ticket; the HP both sides start
	/// with come back.
	/// </summary>
	public IEnumerator StartRobBattle(List<long> _partnerIds, List<long> _buffIds)
	{
		MineRobBattlePacket packet = new MineRobBattlePacket() { mineId = robMine.id, free = 0 };
		packet.partnerIds.AddRange(_partnerIds);
		packet.buffIds.AddRange(_buffIds);
		return Request<MineRobBattlePacketRes>(packet, res =>
		{
			if (res.errorCode == 0)
			{
				robTeamHp = res.partnerHpList;
				dataModule.bagService.AddItem(Constants.ItemId.EXPAND_TICKET, -GetRobCost());
			}
		});
	}

	/// <summary>
	/// Sends the HP both sides ended the battle with; the guarders all down, the rob's share goes
	/// to the bag.
	/// </summary>
	public IEnumerator RobBattleFinish(List<PartnerHP> _myPartnerHpList, List<PartnerHP> enemypartnerHpList)
	{
		MineRobBattleResultPacket packet = new MineRobBattleResultPacket();
		packet.partnerHpList.AddRange(_myPartnerHpList);
		packet.enemyHpList.AddRange(enemypartnerHpList);
		return Request<MineRobBattleResultPacketRes>(packet, res =>
		{
			if (res.errorCode == 0)
			{
				robTeamHp = _myPartnerHpList;
				SetRobReward(res.reward);
				if (res.win == 1)
				{
					robMine = null;
				}
			}
		});
	}

	public IEnumerator GetDiaryData()
	{
		return Request<MineDiaryPacketRes>(new MineDiaryPacket(), res => diaries = res.diaries);
	}

}
