/*
 * Holds one row pairing a group number with a BuffData object and its property and level.
 */
using UnityEngine;

public class SuitBuffData {
	public int group;
	public BuffData buff;
	public int buffProperty;
	public int buffLv;
}
