using System.Collections.Generic;

/// <summary>
/// An enemy actor of a battle.
/// </summary>
public class Monster : Actor
{
	public MonsterData monsterData;
	/// <summary>Item ids this monster always drops.</summary>
	public List<long> loots = new List<long>();
}
