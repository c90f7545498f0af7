/// <summary>
/// One section of an equipment line, linked to the next through nextSection. It holds display names
/// and sprites, a partner level requirement, strengthen rows, clover costs, forge materials and a
/// forge cost.
/// </summary>
public class EquipSectionData
{
	public long				id;

	public EquipSectionData	nextSection;
	
	public int				group;
	
	public int				section;
	
	public string			equipName;

	public string			atlasName;
	
	public string			spriteName;

	public int				partnerLvReq;

	public int				additionalType;
	
	public int				additionalPercent;
	
	public EquipStrengthenData[]	strengthenData;
	
	public CloverCostData[]	CloverCost;
	
	public EquipUpgradeMaterialData[]	ForgeMaterial;
	
	public int				ForgeCost;
}
