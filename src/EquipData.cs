/// <summary>
/// Equipment record with a type and its list of section rows.
/// </summary>
public class EquipData
{
	public long				id;

	public int				equipType;

	public EquipSectionData[]	equipSectionData;
}
