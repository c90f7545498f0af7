/*
 * Holds one refine level row with EquipAbilityData and TreasureRefineMaterialData arrays, a
 * refineCoin cost and an integer probability.
 */
using UnityEngine;

public class TreasureRefineLvData {
	public long group;
	public int refineLv;
	public EquipAbilityData[] treasureAbility;
	public int exclusiveBuffLv;
	public TreasureRefineMaterialData[] refineMaterial;
	public int refineCoin;
	public int probability;
}
