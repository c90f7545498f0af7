using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Angel eye state: the selected country, its grids, the partners cleansing a grid and the grids
/// whose cleansing has finished. A partner sent to a grid cleanses it until its time; the grid then
/// shows what it hid, whose reward is taken, or whose boss is fought.
/// </summary>
public class AngelEyeService : ServiceBase, IAngelEyeService
{
	/// <summary>The type of a grid a partner is cleansing.</summary>
	const int GRID_CLEANSING = 1;

	private long selectCountryId = -1;
	private List<AngelEyeGrid> gridList = new List<AngelEyeGrid>();
	// grid index -> partner id
	private Dictionary<int, long> cleansingPartners = new Dictionary<int, long>();
	private List<int> finishGridList = new List<int>();
	private long bossHp;
	private int bossIndex;
	private long[] attackTeamIds;

	public bool IsOpeningAngelEye { get; set; }

	public long GetSelectCountry()
	{
		return selectCountryId;
	}

	public AngelEyeGrid GetAngelEyeGrid(int index)
	{
		return gridList.FirstOrDefault(x => x.index == index);
	}

	public List<long> GetCleansingPartnerList()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Whether the partner is away cleansing a grid.
	/// </summary>
	public bool GetCleansingPartnerStatus(long _partnerId)
	{
		return cleansingPartners.ContainsValue(_partnerId);
	}

	/// <summary>
	/// The countries the player has made progress in.
	/// </summary>
	public List<CountryData> GetOpenCountryrList()
	{
		List<long> countryIds = dataModule.missionService.CountryProgressIdList;
		return dataModule.LoadSourceData<CountryData>().Where(x => countryIds.Contains(x.id)).ToList();
	}

	/// <summary>
	/// The boss's HP the server last told.
	/// </summary>
	public long GetBossHP()
	{
		return bossHp;
	}

	/// <summary>
	/// The country the angel eye was on at login; -1 for none.
	/// </summary>
	public void AngelEyeInit(AngelEyeInitPacket angelEyeInitPacket)
	{
		selectCountryId = angelEyeInitPacket.countryId;
	}

	/// <summary>
	/// The angel eye goes to the country; its grids start unexplored.
	/// </summary>
	public IEnumerator SelectCountry(long _countryId)
	{
		return Request<AngelEyeSelectCountryPacketRes>(new AngelEyeSelectCountryPacket() { countryId = _countryId }, res =>
		{
			if (res.errorCode == 0)
			{
				selectCountryId = _countryId;
				gridList.Clear();
				cleansingPartners.Clear();
				finishGridList.Clear();
			}
		});
	}

	public void InitGetGridData()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Asks the grids' state; the grids found are kept as their answers came.
	/// </summary>
	public IEnumerator GetGridData()
	{
		return Request<AngelEyeGetGridPacketRes>(new AngelEyeGetGridPacket(), res => AngelEyeReorganizeData());
	}

	/// <summary>
	/// The partner goes to cleanse the grid, until the time the server gives.
	/// </summary>
	public IEnumerator StartCleansing(int _index, long _partnerId)
	{
		return Request<AngelEyeStartPacketRes>(new AngelEyeStartPacket() { index = _index, partnerId = _partnerId }, res =>
		{
			if (res.errorCode == 0)
			{
				SetGrid(new AngelEyeGrid() { id = _partnerId, index = _index, type = GRID_CLEANSING, time = res.finishTime });
				cleansingPartners[_index] = _partnerId;
				TeldatiaModuleManager.audioMoule.PlaySE(Constants.AngelEyeConst.Sound_StartCleansing);
			}
		});
	}

	private void SetGrid(AngelEyeGrid grid)
	{
		gridList.RemoveAll(x => x.index == grid.index);
		gridList.Add(grid);
	}

	/// <summary>
	/// The grid cleansed shows what it hid, and its partner comes back.
	/// </summary>
	public IEnumerator CleansingFinish(int _index, Action resFunc)
	{
		return Request<AngelEyeFinishPacketRes>(new AngelEyeFinishPacket() { index = _index }, res =>
		{
			SetGrid(res.gridData);
			cleansingPartners.Remove(_index);
			finishGridList.Remove(_index);
			resFunc();
		});
	}

	/// <summary>
	/// Shortens the cleansing (type 0) or ends it at once for costAmount diamonds (type 1).
	/// </summary>
	public IEnumerator CleansingSpeedUp(int _index, int _type, int costAmount, Action resFunc)
	{
		return Request<AngelEyeSpeedUpPacketRes>(new AngelEyeSpeedUpPacket() { index = _index, type = _type }, res =>
		{
			if (res.errorCode == 0)
			{
				SetGrid(res.gridData);
				if (_type == 1)
				{
					dataModule.bagService.AddItem(Constants.ItemId.SHOP_COIN, -costAmount);
				}
				AngelEyeReorganizeData();
			}
			resFunc();
		});
	}

	/// <summary>
	/// The reward the grid found; it goes to the bag.
	/// </summary>
	public IEnumerator GetCleansingReward(int _index, Action<Package> resFunc)
	{
		return Request<AngelEyeGetRewardPacketRes>(new AngelEyeGetRewardPacket() { index = _index }, res =>
		{
			if (res.errorCode == 0)
			{
				dataModule.bagService.AddPackage(res.rewards);
			}
			resFunc(res.rewards);
		});
	}

	/// <summary>
	/// The HP of the boss the grid found, whose battle comes next.
	/// </summary>
	public IEnumerator GetBossHP(int _index, Action<long> resFunc)
	{
		return Request<AngelEyeGetBossHPPacketRes>(new AngelEyeGetBossHPPacket() { index = _index }, res =>
		{
			bossIndex = _index;
			bossHp = res.bossHp;
			resFunc(bossHp);
		});
	}

	/// <summary>
	/// The battle against the boss last asked about, with the partners and the battle helper.
	/// </summary>
	public IEnumerator StartBossBattle(long _battleHelperId, List<long> _partnerIds)
	{
		AngelEyeBossBattlePacket packet = new AngelEyeBossBattlePacket() { index = bossIndex, battleHelperId = _battleHelperId };
		packet.partnerIds.AddRange(_partnerIds);
		return Request<AngelEyeBossBattlePacketRes>(packet, res =>
		{
			dataModule.battleService.ClearData();
			dataModule.battleService.mMissionData = dataModule.missionService.GetMissionData(GetAngelEyeGrid(bossIndex).id);
			ViewManager.LoadView(Constants.ViewAssetID.ANGEL_EYE_BOSS_BATTLE_VIEW, null, dataModule.battleService.mMissionData);
		});
	}

	/// <summary>
	/// Sends the HP the boss has left; a boss killed gives its rewards, which go to the bag.
	/// </summary>
	public IEnumerator BossBattleFinish(long _bossHp, Action<AngelEyeBossBattleResultPacketRes> resFunc)
	{
		return Request<AngelEyeBossBattleResultPacketRes>(new AngelEyeBossBattleResultPacket() { bossRemainHp = (int)_bossHp }, res =>
		{
			if (res.errorCode == 0)
			{
				bossHp = _bossHp;
				dataModule.bagService.AddPackage(res.rewards);
				if (res.threeStartTreasure != null)
				{
					dataModule.bagService.AddAcquisition(res.threeStartTreasure);
				}
			}
			resFunc(res);
		});
	}

	public bool GetResponse()
	{
		return isResponse;
	}

	public void SetupAttackTeam(long[] attackTeam)
	{
		attackTeamIds = attackTeam;
		TeldatiaModuleManager.playerPrefsModule.SetLongArray(Constants.AngelEyeConst.AttackTeamKey, true, attackTeam);
	}

	public Partner[] AttackTeam
	{
		get { throw new NotImplementedException(); }
	}

	public long[] GetAttackTeamIds()
	{
		if (attackTeamIds == null)
		{
			attackTeamIds = TeldatiaModuleManager.playerPrefsModule.GetLongArray(Constants.AngelEyeConst.AttackTeamKey, -1L, 3L, true);
		}
		return attackTeamIds;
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
