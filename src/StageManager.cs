using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// The battle stage. ReadyRoutine loads the battle (camera, effects, the team's heroes), starts it
/// (the first hero of the team and the battle helper's hero out on the stage, the time limit set)
/// and runs the battle's rounds: each round's monsters come when the one before is cleared. When
/// the last round is cleared the player wins; when every hero has fallen, or the time is up, the
/// player loses. The result goes to the server and the battle report shows its answer.
/// </summary>
public class StageManager : MonoBehaviour
{
	/// <summary>Distance ahead of the heroes at which monsters come.</summary>
	const float MONSTER_DISTANCE = 8f;
	/// <summary>Distance between two heroes, or two monsters, side by side.</summary>
	const float SPACING = 2f;
	/// <summary>Seconds before a hero may be changed again.</summary>
	const float CHANGE_HERO_CD = 5f;
	/// <summary>Seconds the battle's start, and its loss, are shown.</summary>
	const float SHOW_TIME = 1f;

	protected DataModule dataModule;

	public Hero thisHero;
	public Hero friendHero;

	protected bool initializerFinish;
	protected bool isEndGame;
	protected AudioClip battleBgm;

	public bool TimeUp { get; protected set; }
	public bool IsUltShow { get; set; }
	public bool IsBossShowing { get; set; }
	public bool IsBossDeadShow { get; set; }
	public GameObject Dead_Camera { get; set; }
	/// <summary>Actors act only while this is set: from the battle's start to its end.</summary>
	public bool IsBattleRunning { get; protected set; }

	public bool isChangeHeroCD;
	public float changeHeroCurrentTime;

	protected virtual void Awake()
	{
		dataModule = TeldatiaModuleManager.dataModule;
	}

	void Update()
	{
		if (isChangeHeroCD)
		{
			changeHeroCurrentTime += Time.deltaTime;
			isChangeHeroCD = changeHeroCurrentTime < CHANGE_HERO_CD;
		}
	}

	#region 流程
	public virtual IEnumerator BattleLoading()
	{
		yield return StartCoroutine(CreateCameraAndEffects());
		BattleManager.actorManager.CreateHeroes(BattleManager.Instance.team);
		yield return StartCoroutine(LoadBattleBgmRoutine());
	}

	/// <summary>
	/// The battle's camera and effects, on the stage.
	/// </summary>
	public IEnumerator CreateCameraAndEffects()
	{
		GameObject cameraObject = new GameObject(typeof(CameraManager).Name);
		cameraObject.transform.parent = StageRoot.go.transform;
		BattleManager.Instance.SetCameraManager(cameraObject.AddComponent<CameraManager>());

		GameObject effectObject = new GameObject(typeof(EffectManager).Name);
		effectObject.transform.parent = StageRoot.go.transform;
		EffectManager effectManager = effectObject.AddComponent<EffectManager>();
		BattleManager.Instance.SetEffectManager(effectManager);
		yield return StartCoroutine(effectManager.Initialize());
	}

	public virtual IEnumerator ReadyRoutine()
	{
		yield return StartCoroutine(BattleLoading());
		initializerFinish = true;
		PlayBattleBgm();
		SetInitAutoAttackMove();
		EnableInput(false, true);
		BattleManager.battleView.SetClickedUIActived(true);
		yield return StartCoroutine(BattleStart());
		StartCoroutine(BattleRoutine());
	}

	protected virtual IEnumerator BattleStart()
	{
		List<Transform> points = new List<Transform>();
		for (int i = 0; i <= TeamService.FriendTeamIndex; i++)
		{
			Transform point = new GameObject("HeroPoint" + i).transform;
			point.parent = StageRoot.go.transform;
			point.localPosition = new Vector3((i - 1.5f) * SPACING, 0f, 0f);
			points.Add(point);
		}
		TakeOutHeros(points);

		BattleManager.battleView.ShowNodeName();
		BattleManager.battleView.ShowBattleStart();
		yield return new WaitForSeconds(SHOW_TIME);
		yield return StartCoroutine(ShowBattleTip());

		StartInitAlarm();
		BattleManager.cameraManager.EnableMoving(thisHero);
		EnableInput(true, true);
	}

	protected virtual IEnumerator ShowBattleTip()
	{
		yield break;
	}

	/// <summary>
	/// The rounds follow each other from the battle's first round; a boss comes with its show.
	/// </summary>
	protected virtual IEnumerator BattleRoutine()
	{
		BattleData battleData = BattleManager.Instance.battleData;
		for (RoundData round = battleData.round; round != null && !isEndGame; round = round.next)
		{
			if (round.next == null)
			{
				BattleManager.battleView.ShowFinalRound();
			}
			List<Monster> roundMonsters = CreateRoundMonsters(round);
			foreach (Boss boss in roundMonsters.OfType<Boss>())
			{
				yield return StartCoroutine(boss.GetComponent<BornShow>().BossEnterShow(boss.transform.localPosition));
			}
			while (!isEndGame && roundMonsters.Any(x => !x.IsDie()))
			{
				yield return null;
			}
		}

		if (!isEndGame)
		{
			StartCoroutine(ReportRoutine(false));
		}
	}

	/// <summary>
	/// The round's monsters side by side ahead of the heroes. The monsters of the last round carry
	/// the items the battle packet gives, shared out in turn.
	/// </summary>
	protected List<Monster> CreateRoundMonsters(RoundData round)
	{
		List<Monster> roundMonsters = new List<Monster>();
		for (int i = 0; i < round.monsterGroup.Length; i++)
		{
			Vector3 position = StageRoot.go.transform.TransformPoint(new Vector3((i - (round.monsterGroup.Length - 1) / 2f) * SPACING, 0f, MONSTER_DISTANCE));
			Monster monster = BattleManager.actorManager.CreateMonster(round.monsterGroup[i].monster, position);
			BattleManager.effectManager.PlayMonsterBornAt(position, monster.monsterData.monsterClass);
			roundMonsters.Add(monster);
		}

		Packet.BattlePacketRes battlePacketRes = dataModule.battleService.mBattlePacketRes;
		if (round.next == null && battlePacketRes != null && roundMonsters.Count > 0)
		{
			for (int i = 0; i < battlePacketRes.reward.Count; i++)
			{
				roundMonsters[i % roundMonsters.Count].loots.Add(battlePacketRes.reward[i].itemId);
			}
		}
		return roundMonsters;
	}

	/// <summary>
	/// Sends the battle's result, stars included, to the server and opens the battle report; a
	/// win first gathers the loot.
	/// </summary>
	protected virtual IEnumerator ReportRoutine(bool isPlayerLose)
	{
		if (isEndGame)
		{
			yield break;
		}
		EndGame();
		do
		{
			yield return null;
		} while (IsUltShow || IsBossDeadShow);

		IBattleService battleService = dataModule.battleService;
		battleService.mBattleResultType = isPlayerLose ? Constants.BattleResultType.Lose : Constants.BattleResultType.Win;
		battleService.SetupDeadMonsters(BattleManager.actorManager.monsters.Where(x => x.IsDie()).ToList());
		if (isPlayerLose)
		{
			if (TimeUp)
			{
				BattleManager.battleView.SetActiveTimeUp(true);
			}
			else
			{
				BattleManager.battleView.SetActiveGameover(true);
			}
			yield return new WaitForSeconds(SHOW_TIME);
		}
		else
		{
			BattleManager.lootManager.GetAllLootToTarget(thisHero);
			while (!BattleManager.lootManager.Empty)
			{
				yield return null;
			}
			yield return new WaitForSeconds(BattleManager.battleView.SetActiveVictory(true));
		}

		IMissionService missionService = dataModule.missionService;
		Packet.BattleResultPacket battleResultPacket = new Packet.BattleResultPacket()
		{
			battleId = missionService.BattleID,
			result = battleService.mBattleResultType,
			rank = battleService.mBattleRank
		};
		View.SendPacketToServer<Packet.BattleResultPacketRes>(battleResultPacket, res =>
		{
			missionService.BattleID = 0;
			missionService.MergeBattleResultPacketRes(res);
		}, false);
		TeldatiaModuleManager.guiModule.ChangeViewToBattleResult(isPlayerLose);
	}

	protected void EndGame()
	{
		isEndGame = true;
		IsBattleRunning = false;
		EnableInput(false, true);
		BattleManager.battleView.GetAlarm().enabled = false;
	}

	/// <summary>
	/// Leaving the battle before its end loses it.
	/// </summary>
	public void GameOver()
	{
		StartCoroutine(ReportRoutine(true));
	}

	public virtual void TimeUpGameOver()
	{
		TimeUp = true;
		StartCoroutine(ReportRoutine(true));
	}

	protected virtual void StartInitAlarm()
	{
		BattleManager.battleView.InitAlarm(Constants.BattleTime.THREE_MINUTE, TimeUpGameOver);
	}
	#endregion

	#region 角色
	/// <summary>
	/// The first hero of the team comes out as the one the player controls, the battle helper's
	/// hero beside it; the others wait to come in for a fallen one.
	/// </summary>
	protected virtual void TakeOutHeros(List<Transform> f_begin)
	{
		foreach (Hero hero in BattleManager.actorManager.heros)
		{
			if (hero.index == TeamService.FriendTeamIndex)
			{
				TakeOut(hero, f_begin[hero.index], false);
				friendHero = hero;
			}
			else if (thisHero == null)
			{
				TakeOut(hero, f_begin[hero.index], true);
			}
		}
	}

	protected void TakeOut(Hero hero, Transform point, bool isThisHero)
	{
		hero.gameObject.SetActive(true);
		hero.transform.position = point.position;
		if (isThisHero)
		{
			thisHero = hero;
		}
	}

	protected void TakeBack(Hero hero)
	{
		hero.gameObject.SetActive(false);
	}

	/// <summary>
	/// The hero coming in goes on with the target of the one it replaces, under the camera.
	/// </summary>
	protected void SwitchHeroParameters(Hero nextHero, Hero oldHero)
	{
		nextHero.attackTarget = oldHero.attackTarget;
		BattleManager.cameraManager.EnableMoving(nextHero);
	}

	public virtual void ChangeHero3D(Hero nextHero, Hero oldHero)
	{
		TakeOut(nextHero, oldHero.transform, true);
		SwitchHeroParameters(nextHero, oldHero);
		TakeBack(oldHero);
		isChangeHeroCD = true;
		changeHeroCurrentTime = 0f;
	}

	/// <summary>
	/// A fallen hero the player controlled is replaced by the next waiting one, who cannot be hurt
	/// for a moment. The game is over when no hero is left.
	/// </summary>
	public virtual void NotifyDie(Hero diedHeroController)
	{
		dataModule.battleService.PlayerDead();
		bool isGameOver = BattleManager.actorManager.heros.All(x => x.IsDie());
		Hero nextHero = BattleManager.actorManager.heros.FirstOrDefault(x => !x.IsDie() && !x.gameObject.activeSelf);
		if (!isGameOver && diedHeroController == thisHero && nextHero != null)
		{
			TakeOut(nextHero, diedHeroController.transform, true);
			SwitchHeroParameters(nextHero, diedHeroController);
			nextHero.AddChangeHeroInvincibleBuff();
			BattleManager.battleView.ChangeHeroUI(nextHero.index);
		}

		StartCoroutine(DieCoroutine(diedHeroController, isGameOver));
		BattleManager.battleView.SetHeroDieUI(diedHeroController.index);
	}

	protected virtual IEnumerator DieCoroutine(Hero heroController, bool isGameOver)
	{
		return DieCoroutine(heroController, isGameOver, true);
	}

	protected IEnumerator DieCoroutine(Hero heroController, bool isGameOver, bool isPlayerLose)
	{
		yield return StartCoroutine(BattleManager.buffManager.RemoveActorAllBuff(heroController));
		heroController.AnimatorPlay(AnimStateName.Dead);
		if (isGameOver)
		{
			StartCoroutine(ReportRoutine(isPlayerLose));
		}
		else
		{
			yield return new WaitForSeconds(1f);
			TakeBack(heroController);
		}
	}

	/// <summary>
	/// A monster drops its loot where it falls; the boss dies with its show, which drops it.
	/// </summary>
	public virtual void NotifyDie(Monster monster)
	{
		if (monster is Boss)
		{
			StartCoroutine(monster.GetComponent<BossDeadShow>().StartDeadShow());
			return;
		}
		BattleManager.effectManager.PlayMonsterDeadAt(monster.transform.position);
		BattleManager.lootManager.Add(monster, monster.transform.position);
		monster.AnimatorPlay(AnimStateName.Dead);
	}
	#endregion

	#region 控制
	/// <summary>
	/// Turns the taps on the stage on or off, and the buttons of the battle view with isCanvas. The
	/// battle runs from the first time they are turned on to its end.
	/// </summary>
	public void EnableInput(bool isOn, bool isCanvas)
	{
		if (isOn && !isEndGame)
		{
			IsBattleRunning = true;
		}
		GestureManager gestureManager = TeldatiaModuleManager.fingerGesturesModule.gameObject.GetComponent<GestureManager>();
		if (gestureManager != null)
		{
			gestureManager.enabled = isOn;
		}
		if (isCanvas)
		{
			BattleManager.battleView.SetClickedUIActived(isOn);
		}
	}

	/// <summary>
	/// The heroes go after monsters by themselves as the player last chose for such battles.
	/// </summary>
	protected void SetInitAutoAttackMove()
	{
		SetInitAutoAttackMove(dataModule.battleService.PVEAutoAttackMove);
	}

	protected void SetInitAutoAttackMove(bool autoAttackMove)
	{
		foreach (Hero hero in BattleManager.actorManager.heros)
		{
			hero.SetAutoAttack(autoAttackMove);
		}
		BattleManager.battleView.ShowChangeModeBtn(autoAttackMove);
	}

	public void PauseAllMonsters()
	{
		foreach (Monster monster in BattleManager.actorManager.monsters.Where(x => !x.IsDie()))
		{
			monster.Pause();
		}
	}

	public void ResumeAllMonsters()
	{
		foreach (Monster monster in BattleManager.actorManager.monsters.Where(x => !x.IsDie()))
		{
			monster.Resume();
		}
	}

	public void PauseFriend()
	{
		if (friendHero != null)
		{
			friendHero.Pause();
		}
	}

	public void ResumeFriend()
	{
		if (friendHero != null)
		{
			friendHero.Resume();
		}
	}

	public void SendHerosToOtherLayer(int layer, bool show)
	{
		foreach (Hero hero in BattleManager.actorManager.heros)
		{
			GameObjectExtensions.SetLayerRecursively(hero.gameObject, layer);
		}
	}

	protected IEnumerator LoadBattleBgmRoutine()
	{
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<AudioClip>("bgm_battle_01", clip => battleBgm = clip));
	}

	protected void PlayBattleBgm()
	{
		TeldatiaModuleManager.audioMoule.PlayBGM(battleBgm);
	}
	#endregion
}
