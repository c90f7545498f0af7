/*
 * Holds one row that maps an allStars count to integer values for attack, defence, critical,
 * speed, hit, dodge, hp, sp and resistance.
 */
using UnityEngine;

public class StarsData {
	public long id;
	public int allStars;
	public int physicalAtk;
	public int magicAtk;
	public int physicalDef;
	public int magicDef;
	public int cri;
	public int atkSpeed;
	public int hit;
	public int dodge;
	public int hp;
	public int sp;
	public int moveSpeed;
	public int resistant;
}
