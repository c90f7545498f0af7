using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The actors of the battle.
/// </summary>
public class ActorManager : MonoBehaviour
{
	public List<Hero> heros = new List<Hero>();
}
