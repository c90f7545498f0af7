/*
 * Runs the mine feature. Server requests are IEnumerators, and a few of them hand results to a
 * callback. State gathered by those requests is read through synchronous getters: owned mines, the
 * rob target with its reward and HP lists, diaries, and costs. A rob battle moves from
 * StartRobBattle to RobBattleFinish, with HP lists for both sides, and ClearRobMine resets that
 * target.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Packet;

public interface IMineService
{
	/// <summary>
	/// 取得自己所有礦產
	/// </summary>
	/// <returns>The mine list data.</returns>
	List<Mine> GetMineListData();

	Mine GetRobMine();
	int GetRobbedTimes();//被搶次數
	Acquisition GetRobMineReward();
	PartnerHP GetRobTeamMemberHp(long partnerId);
	/// <summary>
	/// The _locate int picks which guarder slot's HP list to return.
	/// </summary>
	List<PartnerHP> GetRobGuarderHpList(int _locate);
	void ClearRobMine();
	List<Diary> GetDiaryList();
	/// <summary>
	/// Returns a bool flag rather than a packet.
	/// </summary>
	bool GetResponse();
	Mine GetMine(long _mindId);
	bool IsExploreEnoughCost();
	bool IsRobEnoughCost();
	int GetExploreCost();
	int GetRobCost();
	bool IsRobFree();
	IEnumerator GetAllMineData();
	IEnumerator GetMineData(int _mindId);
	IEnumerator StartMining(int _mindId);
	/// <summary>
	/// The type int picks which guarder list to fetch, and the list is delivered to resFunc.
	/// </summary>
	IEnumerator GetGuarderInfoList(int type, Action<List<GuarderInfo>> resFunc);
	IEnumerator SelectGuarder(int _mindId, int _locate, int _guarderInfoId);
	IEnumerator GetMineReward(int _mineId, Action<Acquisition> resFunc);
	IEnumerator GetRobMineData();
	IEnumerator StartExplore();
	IEnumerator FreeRobBattle();
	/// <summary>
	/// Takes the chosen partner ids and buff ids as long lists.
	/// </summary>
	IEnumerator StartRobBattle(List<long> _partnerIds, List<long> _buffIds);
	/// <summary>
	/// Reports the final HP of both sides.
	/// </summary>
	IEnumerator RobBattleFinish(List<PartnerHP> _myPartnerHpList, List<PartnerHP> enemypartnerHpList);
	IEnumerator GetDiaryData();
}
