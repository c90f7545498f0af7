/// <summary>
/// Holds an id, name, belong kingdom, node group, map asset, grid size, map data and level.
/// </summary>
public class CountryData
{
	public long id;
	public string name;
	public KingdomData belong;
	public NodeData[] nodeGroup;
	public string mapAssetID;
	public int mapRows;
	public int mapCols;
	public string mapData;
	public int level;
}
