/// <summary>
/// Kacha definition: name, type codes, cost type with singleCost and tenCost, normal group rows,
/// start and end date strings, and an item to show.
/// </summary>
public class KachaData
{
	public long		id;//encId;

	public string	kachaName;

	public string	showPartners;

	public int		kachaType;

	public int		kachaBigType;

	public long		costType;

	public int		singleCost;

	public int		tenCost;

	public int		tenTurnNum;

	public KachaNormalData[]		kachaNormalGroup;

	public string	startDate;

	public string	endDate;

	public int		kachaTypeGroup;

	public ItemData showItems;
}
