/// <summary>
/// AngelEye mode state: the selected country, grid slots, cleansing partners, boss HP and the
/// attack team. Server-facing steps return an IEnumerator, and their results come back through the
/// Action arguments rather than through return values.
/// </summary>
public interface IAngelEyeService
{
	bool IsOpeningAngelEye { get; set; }

	long GetSelectCountry();

	Packet.AngelEyeGrid GetAngelEyeGrid(int index);

	System.Collections.Generic.List<long> GetCleansingPartnerList();

	bool GetCleansingPartnerStatus(long _partnerId);

	System.Collections.Generic.List<CountryData> GetOpenCountryrList();

	/// <summary>
	/// This GetBossHP returns a long directly. The overload that takes an index is an enumerator
	/// and hands the HP to its callback instead.
	/// </summary>
	long GetBossHP();

	void AngelEyeInit(Packet.AngelEyeInitPacket angelEyeInitPacket);

	System.Collections.IEnumerator SelectCountry(long _countryId);

	void InitGetGridData();

	System.Collections.IEnumerator GetGridData();

	System.Collections.IEnumerator StartCleansing(int _index, long _partnerId);

	System.Collections.IEnumerator CleansingFinish(int _index, System.Action resFunc);

	/// <summary>
	/// _type and costAmount are passed along with the grid index.
	/// </summary>
	System.Collections.IEnumerator CleansingSpeedUp(int _index, int _type, int costAmount, System.Action resFunc);

	System.Collections.IEnumerator GetCleansingReward(int _index, System.Action<Packet.Package> resFunc);

	System.Collections.IEnumerator GetBossHP(int _index, System.Action<long> resFunc);

	System.Collections.IEnumerator StartBossBattle(long _battleHelperId, System.Collections.Generic.List<long> _partnerIds);

	System.Collections.IEnumerator BossBattleFinish(long _bossHp, System.Action<Packet.AngelEyeBossBattleResultPacketRes> resFunc);

	bool GetResponse();

	/// <summary>
	/// SetupAttackTeam takes ids, while AttackTeam exposes Packet.Partner objects and
	/// GetAttackTeamIds returns the ids as a long array.
	/// </summary>
	void SetupAttackTeam(long[] attackTeam);

	Packet.Partner[] AttackTeam { get; }

	long[] GetAttackTeamIds();

	void AddFinishGrid(int gridIndex);

	int FinishGridCount();

	bool IsPartnersIdle();

	void AngelEyeReorganizeData();
}
