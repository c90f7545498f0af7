using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// A partner's or monster's model walking on a screen outside battle: it can be stopped for a
/// while and told to play an animation.
/// </summary>
public class UIPartnerModelActor : MonoBehaviour
{
	public bool IsStopMove { get; private set; }

	private float stopMoveEndTime;

	/// <summary>
	/// Stops (or lets go) the model's walk; a stop with a duration ends after that many seconds.
	/// </summary>
	public void SetStopMove(bool isStop, float duration)
	{
		IsStopMove = isStop;
		stopMoveEndTime = isStop && duration > 0f ? Time.time + duration : float.MaxValue;
	}

	public void PlayAnimation(AnimStateName stateName)
	{
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null)
			animator.Play(stateName.ToString());
	}

	void Update()
	{
		if (IsStopMove && Time.time >= stopMoveEndTime)
			IsStopMove = false;
	}
}
