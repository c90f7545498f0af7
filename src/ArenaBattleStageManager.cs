using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Battle.CrossArea;
using UnityEngine;

/// <summary>
/// The stage of an arena fight: both teams come out across from each other, wait for the arena
/// page's VS show (Fight) and fight until one team has fallen or the page's clock runs out, which
/// loses it. The result goes to the arena, and the page shows it.
/// </summary>
public class ArenaBattleStageManager : StageManager
{
	/// <summary>
	/// The fight's speeds the speed button steps through.
	/// </summary>
	public float[] Speed = { 1f, 2f, 3f };

	private ArenaBattleActorManager actorManager;
	private ArenaBattleView arenaBattleView;

	public override IEnumerator BattleLoading()
	{
		actorManager = (ArenaBattleActorManager)BattleManager.actorManager;
		arenaBattleView = (ArenaBattleView)BattleManager.battleView;
		yield return StartCoroutine(LoadBattleBgmRoutine());
	}

	/// <summary>
	/// Both teams out on the stage's points, going after their foes by themselves as the player
	/// last chose for arena fights.
	/// </summary>
	public override IEnumerator ReadyRoutine()
	{
		initializerFinish = true;
		PlayBattleBgm();
		EnableInput(false, true);
		List<Transform> points = StageRoot.go.GetComponentsInChildren<CrossAreaPoint>().Where(x => x.area == 1 && x.type == CrossAreaPoint.Type.End)
			.OrderBy(x => x.index).Select(x => x.transform).ToList();
		TakeOutHeros(points);
		SetInitAutoAttackMove(dataModule.battleService.PVPAutoAttackMove);
		yield break;
	}

	protected override void TakeOutHeros(List<Transform> f_begin)
	{
		for (int i = 0; i < actorManager.Attackers.Length; i++)
		{
			if (actorManager.Attackers[i] != null)
			{
				TakeOut(actorManager.Attackers[i], f_begin[i], thisHero == null);
			}
		}
		for (int i = 0; i < actorManager.Defenders.Length; i++)
		{
			if (actorManager.Defenders[i] != null)
			{
				TakeOut(actorManager.Defenders[i], f_begin[i + 3], false);
			}
		}
	}

	/// <summary>
	/// The fight begins: the rival's team wakes.
	/// </summary>
	public void Fight()
	{
		foreach (Hero defender in actorManager.Defenders.Where(x => x != null))
		{
			defender.Resume();
		}
		BattleManager.cameraManager.EnableMoving(thisHero);
		EnableInput(true, true);
	}

	/// <summary>
	/// The fight ends when a team has fallen; the hero the player follows falling, the next one of
	/// the team is followed.
	/// </summary>
	public override void NotifyDie(Hero diedHeroController)
	{
		bool isPlayerLose = actorManager.Attackers.All(x => x == null || x.IsDie());
		bool isGameOver = isPlayerLose || actorManager.Defenders.All(x => x == null || x.IsDie());
		if (diedHeroController.group == Constants.GroupList.Attacker)
		{
			arenaBattleView.HeroIconList[diedHeroController.index].SetDead();
		}
		if (!isGameOver && diedHeroController == thisHero)
		{
			thisHero = actorManager.Attackers.First(x => x != null && !x.IsDie());
			BattleManager.cameraManager.EnableMoving(thisHero);
		}
		StartCoroutine(DieCoroutine(diedHeroController, isGameOver, isPlayerLose));
	}

	/// <summary>
	/// The page shows the win or the loss; the arena's answer, the record, follows.
	/// </summary>
	protected override IEnumerator ReportRoutine(bool isPlayerLose)
	{
		if (isEndGame)
		{
			yield break;
		}
		EndGame();
		BattleSpeedUp(Speed[0]);
		do
		{
			yield return null;
		} while (IsUltShow);

		ArenaBattleResult page = arenaBattleView.arenaResultView;
		if (isPlayerLose)
		{
			page.ShowLoseMessage();
		}
		else
		{
			page.ShowVictoryMessage();
		}
		dataModule.arenaService.SetupPlayerWinLose(isPlayerLose ? 1 : 0, res => page.BattleEndController.ShowRecord(page));
	}

	public void BattleSpeedUp(float speed)
	{
		Time.timeScale = speed;
	}
}
