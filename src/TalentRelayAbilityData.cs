/*
 * Holds one row of five integer stats, atk, def, hp, cri and criD, under an id.
 */
using UnityEngine;

public class TalentRelayAbilityData {
	public long id;
	public int atk;
	public int def;
	public int hp;
	public int cri;
	public int criD;
}
