using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The view of a trial tower battle: the battle's 2D view with the tower's top part (the clock,
/// the VS show, the end banners) and the attack team's portraits at the bottom. Opened with the
/// floor's mission, it sets up the attack team against the floor's defenders.
/// </summary>
public class TrialTowerBattleView : BattleView
{
	public TrialTowerBattleViewTop trialTowerBattleViewTop;

	/// <summary>
	/// Once the battle is set up, the fever gauge becomes the tower's, which buffs the side that
	/// filled it.
	/// </summary>
	public override IEnumerator Initialize(object param)
	{
		yield return StartCoroutine(base.Initialize(param));
		BattleFeverTime towerFeverTime = feverTime.gameObject.AddComponent<TrialTowerBattleFeverTime>();
		GUIModule.CopyField(feverTime, towerFeverTime);
		Destroy(feverTime);
		feverTime = towerFeverTime;
	}

	protected override CommonBattleInitializer CreateInitializer(GameObject root)
	{
		return root.AddComponent<CrossAreaBattleInitializer>();
	}

	/// <summary>
	/// Leaving the battle quits it: nothing changes on the floor.
	/// </summary>
	public override void OnBack()
	{
		((TrialTowerStageManager)BattleManager.stageManager).QuitGame();
	}

	/// <summary>
	/// A portrait of each attacker at the bottom, with its HP and SP.
	/// </summary>
	public void CreateBottomHpSpList()
	{
		foreach (Hero hero in ((TrialTowerActorManager)BattleManager.actorManager).Attackers.Where(x => x != null))
		{
			int index = hero.index;
			StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(typeof(HeroIcon).Name, bottomHpSp.transform, go =>
			{
				go.name = typeof(HeroIcon).Name + index;
				go.GetComponent<HeroIcon>().UpdateHeroIcon(index);
			}));
		}
	}

	public void ShowTimeAlarm(bool isShow)
	{
		alarm.gameObject.SetActive(isShow);
	}
}
