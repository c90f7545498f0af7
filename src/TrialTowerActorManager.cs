/*
 * Actor manager that exposes the attacking and defending hero arrays for trial tower battles.
 */
using Assets.Scripts.Battle.Model;
using UnityEngine;

public class TrialTowerActorManager : ActorManager {

	public Hero[] Attackers;
	public Hero[] Defenders;	
	void Start () {
	
	}
}
