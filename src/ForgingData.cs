/// <summary>
/// Forging recipe: a success rate, a cost, and three material slots, each item paired with its
/// same-numbered amount.
/// </summary>
public class ForgingData
{
	public long		id;//encId;
	
	public int      	forgingSuccessRate;

	public int      	forgingCost;
	
	public ItemData    	forgingMaterials1;
	
	public int      	forgingAmount1;
	
	public ItemData    	forgingMaterials2;
	
	public int      	forgingAmount2;
	
	public ItemData    	forgingMaterials3;
	
	public int      	forgingAmount3;
}
