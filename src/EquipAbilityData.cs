/// <summary>
/// Row giving one ability type and value within a group.
/// </summary>
public class EquipAbilityData
{
	public int			group;

	public int			abilityType;

	public int			value;
}
