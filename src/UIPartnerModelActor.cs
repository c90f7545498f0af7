using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// A partner's or monster's model on a screen outside battle: it can be told to play an
/// animation.
/// </summary>
public class UIPartnerModelActor : MonoBehaviour
{
	/// <summary>
	/// Stops (or lets go) the model's walk for duration seconds: nothing walks the model here, so
	/// there is nothing to stop.
	/// </summary>
	public void SetStopMove(bool isStop, float duration)
	{
	}

	public void PlayAnimation(AnimStateName stateName)
	{
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null)
			animator.Play(stateName.ToString());
	}
}
