/*
 * Holds one rule row: a description and integer type, logic, condition type and condition value.
 */
using UnityEngine;

public class ThreeStarRuleData {
	public long id;
	public string description;
	public int type;
	public int logic;
	public int conditionType;
	public int conditionValue;
}
