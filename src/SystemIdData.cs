/*
 * Holds one row mapping an int key and an enum name to a value, level and progress thresholds, and
 * two texts.
 */
using UnityEngine;

public class SystemIdData {
	public int key;
	public string enumName;
	public int value;
	public int lvThreshold;
	public int progressThreshold;
	public string systemName;
	public string tutorialMessage;
}
