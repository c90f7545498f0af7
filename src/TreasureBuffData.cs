/*
 * Holds one row pairing a long group with a BuffData object, its property and its level.
 */
using UnityEngine;

public class TreasureBuffData {
	public long group;
	public BuffData buff;
	public int buffProperty;
	public int buffLv;
}
