using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The view of a mission battle; its BattleModel sits on the same object. Opened with a
/// CommonBattleInfo holding the mission, it loads the battle's scene and sets the battle up there
/// (CommonBattleInitializer); then it is the battle's 2D view: the mission's name, the hero's
/// skill buttons, the boss's bar, the time left and the end banners.
/// </summary>
public class BattleView : View, ICommonBattleView
{
	/// <summary>Seconds the victory banner is shown.</summary>
	const float VICTORY_TIME = 1.5f;
	/// <summary>Seconds the boss's entrance is shown.</summary>
	const float BOSS_ENTER_TIME = 1f;

	[SerializeField] UILabel nodeName;
	[SerializeField] GameObject battleStart;
	[SerializeField] GameObject finalRound;
	[SerializeField] GameObject gameover;
	[SerializeField] GameObject victory;
	[SerializeField] GameObject timeUp;
	[SerializeField] GameObject hit;
	[SerializeField] UILabel hitText;
	[SerializeField] GameObject ui;
	[SerializeField] protected GameObject bottomHpSp;
	[SerializeField] GameObject bossInfoBar;
	[SerializeField] UILabel bossName;
	[SerializeField] UISprite bossHp;
	[SerializeField] GameObject bossEnter;
	[SerializeField] UISprite bossSceneMask;
	[SerializeField] UILabel skillName;
	[SerializeField] GameObject friendTip;
	[SerializeField] GameObject autoMode;
	[SerializeField] GameObject manualMode;
	[SerializeField] Transform monsterHpRoot;
	[SerializeField] protected Alarm alarm;
	[SerializeField] protected BattleFeverTime feverTime;
	[SerializeField] protected UltButtonActive[] ultButtons;

	MissionData missionData;
	GameObject root3D;
	Boss boss;
	bool isClickedUIActived;
	Action friendTipAction;

	public override IEnumerator Initialize(object param)
	{
		yield return StartCoroutine(base.Initialize(param));
		CommonBattleInfo battleInfo = (CommonBattleInfo)param;
		missionData = (MissionData)battleInfo.param;
		BattleData battleData = missionData.battle;
		IBattleService battleService = dataModule.battleService;

		LoadingAnimation.Open(LoadingAnimationType.FullScreen);
		battleService.SceneName = battleData.round.mapAssetId;
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadScene(battleService.SceneName));
		// The battle scene's 3D root, which the battle finds by name; the scene itself is not
		// written.
		root3D = new GameObject("3DRoot");
		root3D.transform.parent = GameObject.Find(battleService.SceneName).transform;
		root3D.AddComponent<HurtManager>();
		root3D.AddComponent<HurtTextManager>();

		CommonBattleInitializer initializer = CreateInitializer(root3D);
		yield return StartCoroutine(initializer.Initialize(battleData, this, battleService.battleConfig, battleInfo.type));
		LoadingAnimation.Close();
	}

	/// <summary>
	/// What sets the battle up on its 3D root: a mission battle's rounds.
	/// </summary>
	protected virtual CommonBattleInitializer CreateInitializer(GameObject root)
	{
		return root.AddComponent<CommonBattleInitializer>();
	}

	protected override void OverrideOnDestroy()
	{
		Destroy(root3D);
	}

	/// <summary>
	/// Leaving the battle loses it.
	/// </summary>
	public override void OnBack()
	{
		dataModule.missionService.BattleBreak();
	}

	#region ICommonBattleView
	public void UpdateBossHp(float value = -1f)
	{
		bossHp.fillAmount = value < 0f ? boss.model.GetPercentHP() : value;
	}

	public void ShowBossInfoBar(bool _isOn, Boss boss = null)
	{
		this.boss = boss;
		bossInfoBar.SetActive(_isOn);
		if (boss != null)
			GUIModule.SetupText(bossName, boss.monsterData.name);
	}

	public void ChangeHeroUI(int index)
	{
		Hero hero = BattleManager.actorManager.heros.First(x => x.index == index);
		UpdateSkillButton(hero, hero.model.skillDatas);
	}

	public void Show2DUI(bool bShow)
	{
		ui.SetActive(bShow);
	}

	/// <summary>
	/// A fallen hero's skill buttons can no longer be used.
	/// </summary>
	public void SetHeroDieUI(int index)
	{
		foreach (UltButtonActive button in ultButtons.Where(x => x.hero != null && x.hero.index == index))
			button.SetSkillCanUse(false);
	}

	public void SetActiveGameover(bool b)
	{
		gameover.SetActive(b);
	}

	public float SetActiveVictory(bool b)
	{
		victory.SetActive(b);
		return VICTORY_TIME;
	}

	public void SetActiveTimeUp(bool b)
	{
		timeUp.SetActive(b);
	}

	public void SetActiveHit(bool b)
	{
		hit.SetActive(b);
	}

	public void SetActiveUI(bool b)
	{
		ui.SetActive(b);
	}

	/// <summary>
	/// While off, the battle's buttons do nothing.
	/// </summary>
	public void SetClickedUIActived(bool b)
	{
		isClickedUIActived = b;
	}

	public void SetBottomHpSpUI(bool b)
	{
		bottomHpSp.SetActive(b);
	}

	public void DisplayHitText(int value)
	{
		hit.SetActive(true);
		GUIModule.SetupText(hitText, value + "HIT");
	}

	/// <summary>
	/// The hero the player controls plays the skill's ultimate when it can.
	/// </summary>
	public void PlayUltSkill(int skillIndex)
	{
		PlayUltSkill(BattleManager.stageManager.thisHero, skillIndex);
	}

	public void OnClickFriendUltSkill()
	{
		PlayUltSkill(BattleManager.stageManager.friendHero, 0);
	}

	void PlayUltSkill(Hero hero, int skillIndex)
	{
		if (!isClickedUIActived || hero == null || hero.IsDie())
			return;
		AIController ai = hero.GetComponent<AIController>();
		if (ai.canUseUlt(skillIndex))
		{
			ai.PlayUltSkill(skillIndex);
		}
	}

	public float BossEnter2DEffect(bool isOn)
	{
		bossEnter.SetActive(isOn);
		return BOSS_ENTER_TIME;
	}

	/// <summary>
	/// The battle's UI moves out while the boss enters and back after.
	/// </summary>
	public void BossEnterUiMove(bool _isEnter)
	{
		ui.SetActive(_isEnter);
	}

	public void ShowLoseMessage(Action<bool> messageCallback)
	{
		gameover.SetActive(true);
		messageCallback(true);
	}

	public void ShowNodeName()
	{
		GUIModule.SetupText(nodeName, missionData.title + missionData.name);
	}

	public void ShowBattleStart()
	{
		battleStart.SetActive(true);
	}

	public void ShowBottomSpActive(bool show)
	{
		bottomHpSp.SetActive(show);
	}

	public void ShowFinalRound()
	{
		finalRound.SetActive(true);
	}

	public void SetSightFollowTarget(bool show, Transform target = null)
	{
	}

	public void ShowSkillName(string text)
	{
		skillName.gameObject.SetActive(true);
		skillName.text = text;
	}

	public void CloseSkillName()
	{
		skillName.gameObject.SetActive(false);
	}

	public IEnumerator FadeBossSceneMask(float from, float to, float seconds, bool isAutoDeactive, Action callback)
	{
		bossSceneMask.gameObject.SetActive(true);
		Color color = bossSceneMask.color;
		for (float t = 0f; t < seconds; t += Time.deltaTime)
		{
			color.a = Mathf.Lerp(from, to, t / seconds);
			bossSceneMask.color = color;
			yield return null;
		}
		color.a = to;
		bossSceneMask.color = color;
		if (isAutoDeactive)
			bossSceneMask.gameObject.SetActive(false);
		if (callback != null)
			callback();
	}

	/// <summary>
	/// Switches the heroes between going after monsters by themselves and waiting for them.
	/// </summary>
	public void OnClickChangeModeBtn()
	{
		if (!isClickedUIActived)
			return;
		IBattleService battleService = dataModule.battleService;
		battleService.PVEAutoAttackMove = !battleService.PVEAutoAttackMove;
		foreach (Hero hero in BattleManager.actorManager.heros)
			hero.SetAutoAttack(battleService.PVEAutoAttackMove);
		ShowChangeModeBtn(battleService.PVEAutoAttackMove);
	}

	public void ShowChangeModeBtn(bool _autoAttackMove)
	{
		autoMode.SetActive(_autoAttackMove);
		manualMode.SetActive(!_autoAttackMove);
	}

	/// <summary>
	/// A bar over each monster on the stage that has none, showing its HP.
	/// </summary>
	public void CreateMonsterHp()
	{
		foreach (Monster monster in BattleManager.actorManager.monsters.Where(x => !x.IsDie()))
		{
			if (monsterHpRoot.GetComponentsInChildren<HpSpBarFollowTarget>().Any(x => x.FollowTarget == monster))
				continue;
			GameObject bar = new GameObject("HpBar" + monster.model.id);
			bar.transform.parent = monsterHpRoot;
			HpSpBarFollowTarget follow = bar.AddComponent<HpSpBarFollowTarget>();
			follow.FollowTarget = monster;
			follow.bottomHp = bar.AddComponent<UISprite>();
			follow.HpCounterFunc = x => x.model.GetPercentHP();
		}
	}

	public void InitAlarm(float _time, Action _timeOverAction)
	{
		alarm.InitAlarm(_time, _timeOverAction);
	}

	public void UpdateSkillButton(Hero _hero, SkillData[] _skillDatas)
	{
		for (int i = 0; i < ultButtons.Length; i++)
			ultButtons[i].UpdateSkillButton(_hero, i < _skillDatas.Length ? _skillDatas[i] : null);
	}

	public void ShowFriendTipActive(int tipIndex, bool show, Action action = null)
	{
		friendTip.SetActive(show);
		friendTipAction = action;
	}

	/// <summary>
	/// A tap on the friend tip closes it and goes on.
	/// </summary>
	public void OnFriendTipClick()
	{
		friendTip.SetActive(false);
		if (friendTipAction != null)
			friendTipAction();
	}

	public Alarm GetAlarm()
	{
		return alarm;
	}

	public BattleFeverTime GetBattleFeverTime(Hero hero)
	{
		return feverTime;
	}
	#endregion
}
