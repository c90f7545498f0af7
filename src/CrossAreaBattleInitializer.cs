using System.Collections;
using System.Linq;
using Assets.Scripts.Battle.CrossArea;
using UnityEngine;

/// <summary>
/// Sets up a battle between two teams, the arena's or the trial tower's: the player's attackers
/// against the rival's defenders, on the points of the stage's area, across from each other. The
/// defenders wait until the battle wakes them.
/// </summary>
public class CrossAreaBattleInitializer : CommonBattleInitializer
{
	/// <summary>Distance between the two teams.</summary>
	const float TEAM_DISTANCE = 8f;
	/// <summary>Distance between two fighters of a team, side by side.</summary>
	const float SPACING = 2f;

	bool IsTrialTower
	{
		get { return BattleManager.Instance.commonBattleType == CommonBattleType.TrialTowerBattle; }
	}

	protected override void CreateStageManager()
	{
		if (IsTrialTower)
			BattleManager.Instance.SetStageManager<TrialTowerStageManager>();
		else
			BattleManager.Instance.SetStageManager<ArenaBattleStageManager>();
	}

	protected override void CreateActorManager()
	{
		if (IsTrialTower)
			BattleManager.Instance.SetActorManager<TrialTowerActorManager>();
		else
			BattleManager.Instance.SetActorManager<ArenaBattleActorManager>();
	}

	/// <summary>
	/// The camera, the effects, and the stage's points: the attackers' three, then the defenders'.
	/// </summary>
	protected override IEnumerator CreateMapRoutine()
	{
		yield return StartCoroutine(BattleManager.stageManager.CreateCameraAndEffects());
		for (int i = 0; i < 6; i++)
		{
			GameObject go = new GameObject(typeof(CrossAreaPoint).Name + i);
			go.transform.parent = StageRoot.go.transform;
			go.transform.localPosition = new Vector3((i % 3 - 1) * SPACING, 0f, i < 3 ? 0f : TEAM_DISTANCE);
			CrossAreaPoint point = go.AddComponent<CrossAreaPoint>();
			point.area = 1;
			point.type = CrossAreaPoint.Type.End;
			point.index = i;
		}
	}

	/// <summary>
	/// The attack team at the player's partners' ability, the rival's team at theirs with the
	/// rival's equipment.
	/// </summary>
	protected override IEnumerator CreateTeamRoutine()
	{
		IPartnerService partnerService = dataModule.partnerService;
		ITrialTowerService trialService = dataModule.trialService;
		IArenaService arenaService = dataModule.arenaService;
		ActorManager actors = BattleManager.actorManager;
		long[] attackIds = IsTrialTower ? trialService.GetAttackTeamIds() : arenaService.GetAttackTeamIds();
		Hero[] attackers = actors.CreateTeam(attackIds.Select(x => partnerService.GetMyPartnerByID(x)).ToArray(), Constants.GroupList.Attacker, (partner, i) => partnerService.GetMyPartnerTotalAbility(partner));
		Hero[] defenders = IsTrialTower
			? actors.CreateTeam(trialService.DefendTeam, Constants.GroupList.Defender, (partner, i) => partnerService.GetRivalPartnerTotalAbility(partner, trialService.EnemyEquips, trialService.EnemyTreasures, trialService.EnemyHolyTreasures, trialService.EnemyStarSum, trialService.EnemyLeagueResearchList))
			: actors.CreateTeam(arenaService.FightResponce.rivalPartnerInfo.partnerDatas.ToArray(), Constants.GroupList.Defender, (partner, i) => partnerService.GetRivalPartnerTotalAbility(partner, arenaService.EnemyEquips, arenaService.EnemyTreasures, arenaService.EnemyHolyTreasures, arenaService.EnemyStarSum, arenaService.EnemyLeagueResearchList));
		foreach (Hero defender in defenders.Where(x => x != null))
		{
			defender.Pause();
		}

		TrialTowerActorManager towerActors = (TrialTowerActorManager)actors;
		towerActors.Attackers = attackers;
		towerActors.Defenders = defenders;
		yield break;
	}

	protected override IEnumerator BattleLoadingRoutine()
	{
		yield return StartCoroutine(BattleManager.stageManager.BattleLoading());
	}
}
