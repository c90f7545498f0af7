/// <summary>
/// アイテム入手先マスタ
/// </summary>
public class ItemSourceData
{
	public long				id;// encId;

	/// <summary>
	/// The item is obtained from either a mission or a system.
	/// </summary>
	public ItemData			itemId;

	public MissionData		mission;

	public SystemIdData		system;
}
