using System.Collections;
using UnityEngine;

/// <summary>
/// The player's level-up effect: its time passes before the callback goes on (no renderer draws
/// the effect here).
/// </summary>
public static class LevelUpEffectLauncher
{
	/// <summary>Seconds the effect is shown.</summary>
	const float EFFECT_TIME = 1f;

	public static IEnumerator LaunchRoutine(int prevLevel, int newLevel, System.Action callback)
	{
		yield return new WaitForSeconds(EFFECT_TIME);
		if (callback != null)
			callback();
	}
}
