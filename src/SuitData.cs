/*
 * Holds one suit row. It has a group and an equipCount, two BuffData objects, integer trigger
 * settings and flat integer stat values, with buffDescription kept as separate text.
 */
using UnityEngine;

public class SuitData {
	public int group;
	public string name;
	public int equipCount;
	public BuffData suitBuff1;
	public BuffData suitBuff2;
	public int triggerCond;
	public int logic;
	public int value;
	public int unit;
	public int triggerChance;
	public int target;
	public int physicalAtk;
	public int magicAtk;
	public int physicalDef;
	public int magicDef;
	public int cri;
	public int atkSpeed;
	public int hit;
	public int dodge;
	public int hp;
	public int spMax;
	public int moveSpeed;
	public int resistant;
	public string buffDescription;
}
