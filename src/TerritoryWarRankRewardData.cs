/*
 * Holds one reward row within a group: an ItemData object and its amount.
 */
using UnityEngine;

public class TerritoryWarRankRewardData {
	public int id;
	public int group;
	public ItemData item;
	public int amount;
}
