/*
 * Holds one talent row. It has a location with two preLocation fields, costs, a requirement level,
 * icon names, stat values, skill settings, trigger settings and a BuffData object in buffId.
 */
using UnityEngine;

public class TalentData {
	public long id;
	public int location;
	public int preLocation1;
	public int preLocation2;
	public int talentClass;
	public int costPoint;
	public int defaultOpen;
	public int jobType;
	public int charId;
	public int rank;
	public int rankUpCost;
	public int requirementLevel;
	public string name;
	public string description;
	public string atlasName;
	public string spriteName;
	public int physicalAtk;
	public int magicAtk;
	public int physicalDef;
	public int magicDef;
	public int cri;
	/// <summary>
	/// atkSpeed and moveSpeed are floats here, while the other stats, and both speeds in StarsData
	/// and SuitData, are ints.
	/// </summary>
	public float atkSpeed;
	public int hit;
	public int dodge;
	public int hp;
	public int sp;
	public float moveSpeed;
	public int resistant;
	public int skillGroupOn;
	public int skillLv;
	public int skillGroupSetting;
	public float skillSPPlus;
	public float skillRatePlus;
	public int triggerCond;
	public int logic;
	public int value;
	public int unit;
	public int triggerChance;
	public int target;
	public BuffData buffId;
}
