/*
 * Holds one row pairing an integer star level with a float multiplier under an id.
 */
using UnityEngine;

public class StarData {
	public long id;
	public int starLv;
	public float starMultiply;
}
