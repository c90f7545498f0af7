/// <summary>
/// Refine level row: ability gains, success percent, materials and coin cost.
/// </summary>
public class EquipRefineData
{
	public int					group;
	
	public int					refineLv;
	
	public EquipAbilityData[]	abilityData;
	
	public int					successPercent;
	
	public EquipUpgradeMaterialData[]	refineMaterial;
	
	public int					costCoin;
}
