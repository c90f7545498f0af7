/// <summary>
/// Evolution recipe: a success rate, a cost, and three material items, each paired with the amount
/// field of the same number.
/// </summary>
public class EvolveData
{
	public  long    id;//encId;
	
	public  int     evolveSuccessRate;
	
	public  int     evolveCost;
	
	public  ItemData        evolveMaterials1;
	
	public  int             evolveAmount1;
	
	public  ItemData        evolveMaterials2;
	
	public  int             evolveAmount2;
	
	public  ItemData        evolveMaterials3;
	
	public  int             evolveAmount3;
}
