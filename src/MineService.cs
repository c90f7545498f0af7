using System;
using System.Collections;
using System.Collections.Generic;

using Packet;

/// <summary>
/// Mines of the player, their guarders, robbing other mines and the diary.
/// </summary>
public class MineService : ServiceBase, IMineService
{
	public List<Mine> GetMineListData()
	{
		throw new NotImplementedException();
	}

	public Mine GetRobMine()
	{
		throw new NotImplementedException();
	}

	public int GetRobbedTimes()
	{
		throw new NotImplementedException();
	}

	public Acquisition GetRobMineReward()
	{
		throw new NotImplementedException();
	}

	public PartnerHP GetRobTeamMemberHp(long partnerId)
	{
		throw new NotImplementedException();
	}

	public List<PartnerHP> GetRobGuarderHpList(int _locate)
	{
		throw new NotImplementedException();
	}

	public void ClearRobMine()
	{
		throw new NotImplementedException();
	}

	public List<Diary> GetDiaryList()
	{
		throw new NotImplementedException();
	}

	public bool GetResponse()
	{
		throw new NotImplementedException();
	}

	public Mine GetMine(long _mindId)
	{
		throw new NotImplementedException();
	}

	public bool IsExploreEnoughCost()
	{
		throw new NotImplementedException();
	}

	public bool IsRobEnoughCost()
	{
		throw new NotImplementedException();
	}

	public int GetExploreCost()
	{
		throw new NotImplementedException();
	}

	public int GetRobCost()
	{
		throw new NotImplementedException();
	}

	public bool IsRobFree()
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetAllMineData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetMineData(int _mindId)
	{
		throw new NotImplementedException();
	}

	public IEnumerator StartMining(int _mindId)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetGuarderInfoList(int type, Action<List<GuarderInfo>> resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator SelectGuarder(int _mindId, int _locate, int _guarderInfoId)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetMineReward(int _mineId, Action<Acquisition> resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetRobMineData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator StartExplore()
	{
		throw new NotImplementedException();
	}

	public IEnumerator FreeRobBattle()
	{
		throw new NotImplementedException();
	}

	public IEnumerator StartRobBattle(List<long> _partnerIds, List<long> _buffIds)
	{
		throw new NotImplementedException();
	}

	public IEnumerator RobBattleFinish(List<PartnerHP> _myPartnerHpList, List<PartnerHP> enemypartnerHpList)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetDiaryData()
	{
		throw new NotImplementedException();
	}
}
