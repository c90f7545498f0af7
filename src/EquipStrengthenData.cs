/// <summary>
/// Strengthen level row: ability gains, success percent, materials and coin cost.
/// </summary>
public class EquipStrengthenData
{
	public int					group;
	
	public int					strengthenLv;
	
	public EquipAbilityData[]	abilityData;
	
	public int					successPercent;
	
	public EquipUpgradeMaterialData[]	strengthenMaterial;
	
	public int					costCoin;
}
