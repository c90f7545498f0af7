using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 2D view of an arena fight, in place of the mission battle's on the arena's result page
/// (arenaResultView): it sets the player's attack team against the rival chosen, and the page's
/// VS show starts the fight (BattleStart).
/// </summary>
public class ArenaBattleView : BattleView
{
	public ArenaBattleResult arenaResultView;

	/// <summary>
	/// The page's portraits of the attack team, in its slot order.
	/// </summary>
	public List<ArenaHeroIcon> HeroIconList = new List<ArenaHeroIcon>();

	bool isPaused;

	protected override CommonBattleInitializer CreateInitializer(GameObject root)
	{
		return root.AddComponent<CrossAreaBattleInitializer>();
	}

	public void BattleStart()
	{
		((ArenaBattleStageManager)BattleManager.stageManager).Fight();
	}

	/// <summary>
	/// Stops the fight's time, or lets it go on; the callback gets whether it is stopped.
	/// </summary>
	public void PauseGame(Action<bool> callback)
	{
		isPaused = !isPaused;
		if (isPaused)
		{
			TeldatiaModuleManager.timeModule.PauseGlobalTime();
		}
		else
		{
			TeldatiaModuleManager.timeModule.ResumeGlobalTime();
		}
		callback(isPaused);
	}

	/// <summary>
	/// Leaving the fight loses it.
	/// </summary>
	public override void OnBack()
	{
		BattleManager.stageManager.GameOver();
	}
}
