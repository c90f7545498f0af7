using System.Collections;
using UnityEngine;

/// <summary>
/// A hero's ultimate skill: while it is shown the battle waits for it, then every monster on the
/// stage takes the skill's blow, once a hit.
/// </summary>
public class Ult : MonoBehaviour
{
	/// <summary>Seconds the skill is shown before it strikes.</summary>
	const float SHOW_TIME = 1f;

	/// <summary>
	/// The camera of the skill's camera work; null when it plays without.
	/// </summary>
	public Camera GetTempCamera()
	{
		return null;
	}

	public IEnumerator NoCameraWorkPlay(SkillData skillData, Hero hero, int skillIndex)
	{
		BattleManager.stageManager.IsUltShow = true;
		hero.model.states.isUlt = true;
		BattleManager.battleView.ShowSkillName(skillData.name);
		yield return new WaitForSeconds(SHOW_TIME);

		foreach (Monster monster in BattleManager.actorManager.monsters.ToArray())
		{
			for (int i = 0; i < Mathf.Max(1, skillData.hits) && !monster.IsDie() && monster.gameObject.activeSelf; i++)
			{
				hero.Blow(monster, skillData.percentValue);
			}
		}

		BattleManager.battleView.CloseSkillName();
		hero.model.states.isUlt = false;
		BattleManager.stageManager.IsUltShow = false;
		hero.Resume();
	}
}
