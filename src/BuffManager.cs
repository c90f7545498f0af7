using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buffs of the battle's actors. A buff given for some seconds ends by itself; one given with no
/// time lasts until it is removed.
/// </summary>
public class BuffManager : MonoBehaviour
{
	public enum BuffType
	{
		Invincible,
	}

	class Buff
	{
		public Actor actor;
		public BuffType type;
		public float remainTime;
		public bool isTimed;
	}

	List<Buff> buffs = new List<Buff>();

	void Update()
	{
		foreach (Buff buff in buffs)
		{
			buff.remainTime -= Time.deltaTime;
		}
		buffs.RemoveAll(x => x.isTimed && x.remainTime <= 0f);
	}

	public void AddBuff(Actor actor, BuffType type, float seconds = 0f)
	{
		RemoveBuff(actor, type);
		buffs.Add(new Buff() { actor = actor, type = type, remainTime = seconds, isTimed = seconds > 0f });
	}

	public void RemoveBuff(Actor actor, BuffType type)
	{
		buffs.RemoveAll(x => x.actor == actor && x.type == type);
	}

	public bool HasBuff(Actor actor, BuffType type)
	{
		return buffs.Exists(x => x.actor == actor && x.type == type);
	}

	public IEnumerator RemoveActorAllBuff(Actor actor)
	{
		buffs.RemoveAll(x => x.actor == actor);
		Hero hero = actor as Hero;
		if (hero != null)
			hero.RemoveFeverBuff();
		yield break;
	}
}
