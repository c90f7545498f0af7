/*
 * Holds one row pairing an integer rank with an integer value.
 */
using UnityEngine;

public class TreasureRefineData {
	public int rank;
	public int value;
}
