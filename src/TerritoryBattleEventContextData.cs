/*
 * Holds one row mapping an int key and an enum name to a string value.
 */
using UnityEngine;

public class TerritoryBattleEventContextData {
	public int key;
	public string enumName;
	public string value;
}
