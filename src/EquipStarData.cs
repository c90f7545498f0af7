/// <summary>
/// Star level row with item cost, buff, and a link to the next star.
/// </summary>
public class EquipStarData
{
	public long				id;
	
	public int				star;
	
	public int				group;
	
	public int				amount;

	public long				itemID;

	public int				costAmount;

	public BuffData			buff;	

	public EquipStarData nextStar;
}
