/// <summary>
/// Plain drop-table records. DropData holds guaranteed groups, per-roll category weights, a roll
/// count and an unidentified chance. Each DropGroupData row carries one weighted candidate per
/// category, with its amount.
/// </summary>
public class DropData
{
	public long id;// encId;

	public MustDropGroupData[] mustDropGroup;

	public int unidentifiedPr;

	public int dropTimes;
	
	public int noDropPr;

	public int normalPr;

	public int materialPr;

	public int equipmentPr;

	public DropGroupData[] dropGroup;
}


public class DropGroupData
{
	public long group;// encId;

	public int sequence;

	public int normalPr;
	
	public ItemData normalDropID;

	public int normalDropAmount;
	
	public int materialPr;
	
	public ItemData materialDropID;

	public int materialDropAmount;
	
	public int equipmentPr;
	
	public ItemData equipmentDropID;

	public int equipmentAmount;
}
