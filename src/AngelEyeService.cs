using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Angel eye state: the selected country, its grids, the partners cleansing a grid and the grids
/// whose cleansing has finished.
/// </summary>
public class AngelEyeService : ServiceBase, IAngelEyeService
{
	private long selectCountryId = -1;
	private List<AngelEyeGrid> gridList = new List<AngelEyeGrid>();
	// grid index -> partner id
	private Dictionary<int, long> cleansingPartners = new Dictionary<int, long>();
	private List<int> finishGridList = new List<int>();

	public bool IsOpeningAngelEye { get; set; }

	public long GetSelectCountry()
	{
		throw new NotImplementedException();
	}

	public AngelEyeGrid GetAngelEyeGrid(int index)
	{
		return gridList.FirstOrDefault(x => x.index == index);
	}

	public List<long> GetCleansingPartnerList()
	{
		throw new NotImplementedException();
	}

	public bool GetCleansingPartnerStatus(long _partnerId)
	{
		throw new NotImplementedException();
	}

	public List<CountryData> GetOpenCountryrList()
	{
		throw new NotImplementedException();
	}

	public long GetBossHP()
	{
		throw new NotImplementedException();
	}

	public void AngelEyeInit(AngelEyeInitPacket angelEyeInitPacket)
	{
		throw new NotImplementedException();
	}

	public IEnumerator SelectCountry(long _countryId)
	{
		throw new NotImplementedException();
	}

	public void InitGetGridData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetGridData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator StartCleansing(int _index, long _partnerId)
	{
		throw new NotImplementedException();
	}

	public IEnumerator CleansingFinish(int _index, Action resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator CleansingSpeedUp(int _index, int _type, int costAmount, Action resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetCleansingReward(int _index, Action<Package> resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator GetBossHP(int _index, Action<long> resFunc)
	{
		throw new NotImplementedException();
	}

	public IEnumerator StartBossBattle(long _battleHelperId, List<long> _partnerIds)
	{
		throw new NotImplementedException();
	}

	public IEnumerator BossBattleFinish(long _bossHp, Action<AngelEyeBossBattleResultPacketRes> resFunc)
	{
		throw new NotImplementedException();
	}

	public bool GetResponse()
	{
		throw new NotImplementedException();
	}

	public void SetupAttackTeam(long[] attackTeam)
	{
		throw new NotImplementedException();
	}

	public Partner[] AttackTeam
	{
		get { throw new NotImplementedException(); }
	}

	public long[] GetAttackTeamIds()
	{
		throw new NotImplementedException();
	}

	public void AddFinishGrid(int gridIndex)
	{
		if (!finishGridList.Contains(gridIndex))
		{
			finishGridList.Add(gridIndex);
		}
	}

	public int FinishGridCount()
	{
		return finishGridList.Count;
	}

	/// <summary>
	/// True while a country is selected and fewer partners cleanse than the allowed number.
	/// </summary>
	public bool IsPartnersIdle()
	{
		return selectCountryId != -1 && cleansingPartners.Count < ParameterData.Find(ParameterEnum.ANGEL_EYE_PURIFY_PARTNER_AMOUNT);
	}

	/// <summary>
	/// Marks as finished every cleansed grid whose finish time has passed.
	/// </summary>
	public void AngelEyeReorganizeData()
	{
		ITimeModule timeModule = TeldatiaModuleManager.timeModule;
		foreach (int index in cleansingPartners.Keys)
		{
			AngelEyeGrid grid = GetAngelEyeGrid(index);
			if (grid != null && timeModule.ConvertToLocalTime(grid.time) <= timeModule.Now)
			{
				AddFinishGrid(index);
			}
		}
	}
}
