using System.Collections;
using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// An elite monster's death show: the other monsters stop while it falls and drops its loot, after
/// an ultimate being shown has ended.
/// </summary>
public abstract class EliteDeadShow : MonoBehaviour
{
	protected GameObject tweenCamera;
	protected Monster monster;

	/// <summary>Set once the show is over.</summary>
	public bool IsDestroy { get; protected set; }

	protected void Start()
	{
		monster = GetComponent<Monster>();
	}

	public abstract IEnumerator StartDeadShow();

	protected void DeadStartSet()
	{
		BattleManager.stageManager.PauseAllMonsters();
	}

	protected abstract IEnumerator UltToDeadShow();

	protected abstract IEnumerator AttackToDeadShow();

	/// <summary>
	/// Waits for the ultimate being shown to end.
	/// </summary>
	protected IEnumerator StopUltShow()
	{
		while (BattleManager.stageManager.IsUltShow)
		{
			yield return null;
		}
	}

	/// <summary>
	/// A camera going from the one camera's place to the other's over the seconds.
	/// </summary>
	protected IEnumerator CreatTweenCamera(Camera from, Camera to, float seconds)
	{
		tweenCamera = new GameObject("TweenCamera");
		tweenCamera.transform.parent = transform.parent;
		tweenCamera.AddComponent<Camera>();
		Vector3 fromPosition = from != null ? from.transform.position : transform.position;
		Vector3 toPosition = to != null ? to.transform.position : transform.position;
		for (float t = 0f; t < seconds; t += Time.deltaTime)
		{
			tweenCamera.transform.position = Vector3.Lerp(fromPosition, toPosition, t / seconds);
			yield return null;
		}
		tweenCamera.transform.position = toPosition;
	}

	protected void PlayDeadAction()
	{
		monster.AnimatorPlay(AnimStateName.Dead);
	}

	protected void OnDropLoots()
	{
		BattleManager.lootManager.Add(monster, transform.position);
	}

	protected void OnSetTimeScaleOne()
	{
		Time.timeScale = 1f;
	}
}
