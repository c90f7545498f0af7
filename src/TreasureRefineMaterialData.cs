/*
 * Holds one row giving an ItemData material and its amount within a long group, the same shape as
 * TreasureCompositeData.
 */
using UnityEngine;

public class TreasureRefineMaterialData {
	public long group;
	public ItemData material;
	public int amount;
}
