/*
 * Battle screen view contract: the boss HP bar, hero UI, victory, game-over and time-up panels,
 * skill buttons, mode switching, alarms and overlays. The System.Collections import supplies the
 * IEnumerator that FadeBossSceneMask returns.
 */
using System.Collections;

public interface ICommonBattleView
{
	/// <summary>
	/// value is -1 when omitted.
	/// </summary>
	void UpdateBossHp(float value = -1f);

	void ShowBossInfoBar(bool _isOn, Boss boss = null);

	void ChangeHeroUI(int index);

	void Show2DUI(bool bShow);

	void SetHeroDieUI(int index);

	void SetActiveGameover(bool b);

	/// <summary>
	/// Unlike the other SetActive methods, this one returns a float.
	/// </summary>
	float SetActiveVictory(bool b);

	void SetActiveTimeUp(bool b);

	void SetActiveHit(bool b);

	void SetActiveUI(bool b);

	void SetClickedUIActived(bool b);

	void SetBottomHpSpUI(bool b);

	void DisplayHitText(int value);

	void PlayUltSkill(int skillIndex);

	void OnClickFriendUltSkill();

	/// <summary>
	/// Also returns a float.
	/// </summary>
	float BossEnter2DEffect(bool isOn);

	void BossEnterUiMove(bool _isEnter);

	void ShowLoseMessage(System.Action<bool> messageCallback);

	void ShowNodeName();

	void ShowBattleStart();

	void ShowBottomSpActive(bool show);

	void ShowFinalRound();

	void SetSightFollowTarget(bool show, UnityEngine.Transform target = null);

	void ShowSkillName(string text);

	void CloseSkillName();

	/// <summary>
	/// Fades from one value to another over the given seconds, and takes isAutoDeactive and a
	/// callback.
	/// </summary>
	IEnumerator FadeBossSceneMask(float from, float to, float seconds, bool isAutoDeactive, System.Action callback);

	void OnClickChangeModeBtn();

	void ShowChangeModeBtn(bool _autoAttackMove);

	void CreateMonsterHp();

	void InitAlarm(float _time, System.Action _timeOverAction);

	void UpdateSkillButton(Hero _hero, SkillData[] _skillDatas);

	void ShowFriendTipActive(int tipIndex, bool show, System.Action action = null);

	Alarm GetAlarm();

	BattleFeverTime GetBattleFeverTime(Hero hero);
}
