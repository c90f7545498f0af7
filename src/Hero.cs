using Assets.Scripts.Battle.Controller.ActorPackage.FSM;
using UnityEngine;

/// <summary>
/// A partner fighting in the battle, with the partner's total ability. The hero the player
/// controls goes after monsters out of its range only on auto attack; the others always do.
/// </summary>
public class Hero : Actor
{
	/// <summary>Seconds a hero coming in for a fallen one cannot be hurt.</summary>
	const float CHANGE_HERO_INVINCIBLE_TIME = 2f;

	/// <summary>
	/// The battle sides of heroes (Constants.GroupList): the player's, and the two sides of a
	/// battle between teams.
	/// </summary>
	public enum Group
	{
		PLAYER = 0,
		ATTACKER_AI = 1,
		DEFENSER_PLAYER = 2,
	}

	/// <summary>
	/// The side that filled the fever gauge in a battle between teams.
	/// </summary>
	public enum HeroGroupType
	{
		HERO = 1,
		ENEMY = 2,
	}

	public class HeroModel
	{
		public float attackRange = 2f;
	}

	public Packet.Partner partner;
	/// <summary>Where effects on this hero are played.</summary>
	public Transform effectRoot;
	/// <summary>The hero's slot in the team.</summary>
	public int index;
	public HeroModel hModel = new HeroModel();

	private bool autoAttack;

	public bool hasFeverBuff { get; private set; }

	/// <summary>
	/// Takes the partner's ability as its attributes, and its paraclete's attack range.
	/// </summary>
	public void Setup(Packet.Partner partner, int index, PartnerTotalAbility ability)
	{
		this.partner = partner;
		this.index = index;
		SetAttributes(ability.hp, ability.physicalAtk, ability.magicAtk, ability.physicalDef, ability.magicDef, ability.atkSpeed, ability.moveSpeed);
		model.attributes.sp.max = ability.spMax;
		model.skillDatas = partner.activeSkills;
		if (partner.detail != null && partner.detail.paraclete != null)
			hModel.attackRange = partner.detail.paraclete.atkRange;
		effectRoot = transform;
	}

	public override float AttackRange
	{
		get { return hModel.attackRange; }
	}

	public override string GetAIName()
	{
		return partner.detail.ai;
	}

	protected override bool IsChasing()
	{
		return autoAttack || this != BattleManager.stageManager.thisHero;
	}

	protected override void Die()
	{
		base.Die();
		BattleManager.stageManager.NotifyDie(this);
	}

	public void SetAutoAttack(bool set)
	{
		autoAttack = set;
	}

	public bool IsFever()
	{
		return hasFeverBuff;
	}

	/// <summary>
	/// Stops what the hero is doing.
	/// </summary>
	public void ThrowBallCancel()
	{
		Idle();
	}

	public bool IsControll()
	{
		return !IsDie() && fsm.CurrentStateID != StateID.PauseState && !IsRepelFly();
	}

	public void AddChangeHeroInvincibleBuff()
	{
		BattleManager.buffManager.AddBuff(this, BuffManager.BuffType.Invincible, CHANGE_HERO_INVINCIBLE_TIME);
	}

	public void AddFeverBuff()
	{
		hasFeverBuff = true;
	}

	public void RemoveFeverBuff()
	{
		hasFeverBuff = false;
	}
}
