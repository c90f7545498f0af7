using System.Collections;
using UnityEngine;

/// <summary>
/// Base of what controls an actor: it sits on the actor's object and hears its events.
/// </summary>
public abstract class Controller : MonoBehaviour, IActorHandler
{
	protected Actor actor;

	protected virtual void Awake()
	{
		actor = GetComponent<Actor>();
	}

	public virtual IEnumerator Initialize()
	{
		yield break;
	}

	public virtual void OnDying() { }
	public virtual void OnDie() { }
	public virtual void OnPause() { }
	public virtual void OnResume() { }
	public virtual void OnHit() { }
	public virtual void SetBoss() { }
	public virtual void OnCrit() { }
	public virtual void OnFallDown() { }
	public virtual void Disable() { }
	public virtual void Enable() { }
}
