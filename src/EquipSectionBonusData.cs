/// <summary>
/// Float bonus value keyed by group and section.
/// </summary>
public class EquipSectionBonusData
{
	public int			group;
	
	public int			section;
	
	public float		bonusValue;
}
