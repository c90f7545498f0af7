using System.Collections.Generic;

/// <summary>
/// An enemy actor of a battle, with its attributes from its monster data.
/// </summary>
public class Monster : Actor
{
	public MonsterData monsterData;
	/// <summary>Item ids this monster always drops.</summary>
	public List<long> loots = new List<long>();

	public void Setup(MonsterData monsterData)
	{
		this.monsterData = monsterData;
		SetAttributes(monsterData.hp, monsterData.physicalAtk, monsterData.magicAtk, monsterData.physicalDef, monsterData.magicDef, monsterData.atkSpeed, monsterData.moveSpeed);
		group = Constants.GroupList.MONSTER;
	}

	public override string GetAIName()
	{
		return monsterData.ai;
	}

	protected override void Die()
	{
		base.Die();
		BattleManager.stageManager.NotifyDie(this);
	}
}
