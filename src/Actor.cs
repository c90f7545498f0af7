using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Battle.Controller.ActorPackage.FSM;
using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// A hero or monster on the battle stage. While the battle runs it acts on its state each frame:
/// running to a point, or going for its target (the nearest foe when it has none) and striking it
/// once an attack interval has passed whenever it stands within range. A blow takes the target's
/// defence from the attacker's attack, at least 1; an actor whose HP reaches 0 dies and tells the
/// stage.
/// </summary>
public class Actor : MonoBehaviour
{
	/// <summary>Seconds between blows at an attack speed of 100.</summary>
	const float BASE_ATTACK_INTERVAL = 1f;

	public ActorModel model = new ActorModel();
	public int group;
	public ActorFSM fsm;
	public Actor attackTarget;

	protected Vector3 moveTarget;
	protected float attackTimer;
	protected float moveSpeedScale = 1f;
	protected bool isHide;

	protected virtual void Awake()
	{
		fsm = new ActorFSM(this);
	}

	protected void SetAttributes(float hp, float physicalAtk, float magicAtk, float physicalDef, float magicDef, float atkSpeed, float moveSpeed)
	{
		ActorModel.Attributes attributes = model.attributes;
		attributes.hp.Set(hp);
		attributes.physicalAtk.Set(physicalAtk);
		attributes.magicAtk.Set(magicAtk);
		attributes.physicalDef.Set(physicalDef);
		attributes.magicDef.Set(magicDef);
		attributes.atkSpeed.Set(atkSpeed);
		attributes.moveSpeed.Set(moveSpeed);
	}

	public virtual float AttackRange
	{
		get { return 2f; }
	}

	public virtual string GetAIName()
	{
		return string.Empty;
	}

	public float GetHP()
	{
		return model.attributes.hp.value;
	}

	public bool IsDie()
	{
		return model.IsDie();
	}

	/// <summary>
	/// Knocked down: it can neither move nor strike until it gets up.
	/// </summary>
	public bool IsRepelFly()
	{
		return fsm.CurrentStateID == StateID.DownState;
	}

	protected IEnumerable<Controller> Controllers
	{
		get { return GetComponents<Controller>(); }
	}

	#region 行動
	protected virtual void Update()
	{
		if (!IsFighting())
			return;

		attackTimer -= Time.deltaTime;
		if (fsm.CurrentStateID == StateID.RunState || fsm.CurrentStateID == StateID.RollState)
		{
			if (MoveTowards(moveTarget, 0f))
				fsm.PerformTransition(StateID.IdleState);
			return;
		}

		if (!IsFoe(attackTarget))
			attackTarget = FindTarget();
		if (attackTarget == null)
		{
			fsm.PerformTransition(StateID.IdleState);
			return;
		}
		fsm.PerformTransition(StateID.AttackState);
		if (GroundDistance(attackTarget) > AttackRange)
		{
			// It stops a little within its range, so that it is in range once there.
			if (IsChasing())
				MoveTowards(attackTarget.transform.position, AttackRange * 0.9f);
		}
		else if (attackTimer <= 0f)
		{
			Blow(attackTarget, 100);
			attackTimer = BASE_ATTACK_INTERVAL * 100f / Mathf.Max(1f, model.attributes.atkSpeed.value);
		}
	}

	/// <summary>
	/// Only an actor on the battle's stage (one the actor manager holds) acts, while the battle
	/// runs.
	/// </summary>
	protected bool IsFighting()
	{
		return !IsDie() && !isHide && BattleManager.Instance != null && BattleManager.stageManager.IsBattleRunning
			&& GetTarget(model.id) == this
			&& fsm.CurrentStateID != StateID.PauseState && fsm.CurrentStateID != StateID.DownState;
	}

	/// <summary>
	/// Whether it goes after a target out of its range.
	/// </summary>
	protected virtual bool IsChasing()
	{
		return true;
	}

	/// <summary>
	/// Moves on the ground toward the point at its move speed, stopping that far from it; true once
	/// there.
	/// </summary>
	protected bool MoveTowards(Vector3 point, float stopDistance)
	{
		Vector3 offset = point - transform.position;
		offset.y = 0f;
		float distance = offset.magnitude - stopDistance;
		model.currentSpeed = model.attributes.moveSpeed.value * moveSpeedScale;
		float step = model.currentSpeed * Time.deltaTime;
		if (distance <= step)
		{
			transform.position += offset.normalized * Mathf.Max(0f, distance);
			return true;
		}
		transform.position += offset.normalized * step;
		return false;
	}

	protected float GroundDistance(Actor other)
	{
		Vector3 offset = other.transform.position - transform.position;
		offset.y = 0f;
		return offset.magnitude;
	}

	protected bool IsFoe(Actor other)
	{
		return other != null && other.gameObject.activeSelf && !other.IsDie() && !other.isHide && Foes().Contains(other);
	}

	/// <summary>
	/// Heroes of the player's side (group 0) fight the monsters, heroes of groups 1 and 2 fight each
	/// other, and monsters fight the heroes on the stage.
	/// </summary>
	protected IEnumerable<Actor> Foes()
	{
		ActorManager actorManager = BattleManager.actorManager;
		if (this is Monster)
			return actorManager.heros.Cast<Actor>();
		if (group == Constants.GroupList.HERO)
			return actorManager.monsters.Cast<Actor>();
		return actorManager.heros.Where(x => x.group != group).Cast<Actor>();
	}

	public Actor FindTarget()
	{
		return Foes().Where(x => IsFoe(x)).OrderBy(x => GroundDistance(x)).FirstOrDefault();
	}

	public Actor GetTarget(int id)
	{
		Actor other;
		BattleManager.actorManager.all.TryGetValue(id, out other);
		return other;
	}

	/// <summary>
	/// Strikes the target with percent of its attack.
	/// </summary>
	public void Blow(Actor target, int percent)
	{
		ActorModel.Attributes a = model.attributes;
		ActorModel.Attributes d = target.model.attributes;
		float damage = Mathf.Max(0f, a.physicalAtk.value - d.physicalDef.value) + Mathf.Max(0f, a.magicAtk.value - d.magicDef.value);
		target.Hurt(Mathf.Max(1, Mathf.FloorToInt(damage * percent / 100f)), this);
	}

	public virtual void Hurt(int damage, Actor attacker)
	{
		if (IsDie() || BattleManager.buffManager.HasBuff(this, BuffManager.BuffType.Invincible))
			return;
		model.lastAttacker = attacker;
		model.attributes.hp.value = Mathf.Max(0f, model.attributes.hp.value - damage);
		HurtManager.Instance.Play(gameObject);
		foreach (Controller controller in Controllers)
			controller.OnHit();
		if (IsDie())
			Die();
	}

	protected virtual void Die()
	{
		foreach (Controller controller in Controllers)
			controller.OnDying();
		fsm.PerformTransition(StateID.DeadState);
		foreach (Controller controller in Controllers)
			controller.OnDie();
	}

	public void SetMoveTarget(Vector3 target)
	{
		moveTarget = target;
	}

	public void OnNotification(object sender, EventArgs e)
	{
		fsm.OnNotification(sender, e);
	}

	public void Idle()
	{
		fsm.PerformTransition(StateID.IdleState);
	}

	public void AttackRandomly()
	{
		List<Actor> foes = Foes().Where(x => IsFoe(x)).ToList();
		if (foes.Count == 0)
			return;
		attackTarget = foes[UnityEngine.Random.Range(0, foes.Count)];
		fsm.PerformTransition(StateID.AttackState);
	}

	public void RemoveThis()
	{
		BattleManager.actorManager.Remove(this);
		Destroy(gameObject);
	}

	public void FallDown()
	{
		fsm.PerformTransition(StateID.DownState);
		foreach (Controller controller in Controllers)
			controller.OnFallDown();
	}

	public void GetUp()
	{
		if (fsm.CurrentStateID == StateID.DownState)
			fsm.PerformTransition(StateID.IdleState);
	}

	public void Pause()
	{
		fsm.PerformTransition(StateID.PauseState);
		foreach (Controller controller in Controllers)
			controller.OnPause();
	}

	public void Resume()
	{
		fsm.Resume();
		foreach (Controller controller in Controllers)
			controller.OnResume();
	}

	/// <summary>
	/// A hidden actor neither acts nor can be targeted.
	/// </summary>
	public void IsActorHide(bool isHide)
	{
		this.isHide = isHide;
	}

	public void PlaySkillDisplacement(int skillID, Vector3 target, float delayTime, float moveTime, float speedScale)
	{
		StartCoroutine(DisplacementRoutine(target, delayTime, moveTime * speedScale));
	}

	IEnumerator DisplacementRoutine(Vector3 target, float delayTime, float moveTime)
	{
		yield return new WaitForSeconds(delayTime);
		Vector3 from = transform.position;
		for (float t = 0f; t < moveTime; t += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(from, target, t / moveTime);
			yield return null;
		}
		transform.position = target;
	}

	public void OnlyDirection(int id)
	{
		attackTarget = GetTarget(id);
	}

	/// <summary>
	/// Steps around the target: isForward and isRight (1 or -1, 0 for none) give the direction of
	/// the step on the ground.
	/// </summary>
	public void CircleMove(int isForward, int isRight, bool runAnima)
	{
		moveTarget = transform.position + new Vector3(isRight, 0f, isForward);
		fsm.PerformTransition(StateID.RunState);
	}

	public void SetMoveSpeedScale(float speedAdd)
	{
		moveSpeedScale = speedAdd;
	}

	/// <summary>
	/// The skill strikes the target with its percent of the attack.
	/// </summary>
	public void PlayActiveSkill(int index)
	{
		if (index < 0 || index >= model.skillDatas.Length || model.skillDatas[index] == null || !IsFoe(attackTarget))
			return;
		Blow(attackTarget, model.skillDatas[index].percentValue);
	}

	public void RunAway(int id)
	{
		Actor other = GetTarget(id);
		if (other == null)
			return;
		moveTarget = transform.position + (transform.position - other.transform.position).normalized * 5f;
		fsm.PerformTransition(StateID.RunState);
	}

	public void Roll(Vector3 tagPos)
	{
		moveTarget = tagPos;
		fsm.PerformTransition(StateID.RollState);
	}

	public void AnimatorPlay(AnimStateName name)
	{
		AnimatorPlay(name.ToString());
	}

	public void AnimatorPlay(string name)
	{
		Animator animator = GetComponentInChildren<Animator>();
		if (animator != null)
			animator.Play(name);
	}
	#endregion
}
