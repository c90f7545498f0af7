/// <summary>
/// A cell's grid type and node ID, fixed once constructed.
/// </summary>
public class MissionGridDetail
{
    public int GridType { get; private set; }
    public long NodeID { get; private set; }

    public MissionGridDetail(int gridType, long nodeID)
    {
        GridType = gridType;
        NodeID = nodeID;
    }
}
