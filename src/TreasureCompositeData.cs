/*
 * Holds one row giving an ItemData material and its amount within a long group.
 */
using UnityEngine;

public class TreasureCompositeData {
	public long group;
	public ItemData material;
	public int amount;
}
