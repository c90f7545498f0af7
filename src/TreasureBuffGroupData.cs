/*
 * Holds one buff group row: a long group and a rank, a description, integer trigger settings and a
 * BuffData object.
 */
using UnityEngine;

public class TreasureBuffGroupData {
	public long group;
	public int rank;
	public string description;
	public int triggerCond;
	public int logic;
	public int value;
	public int unit;
	public int triggerChance;
	public int target;
	public BuffData buffId;
}
