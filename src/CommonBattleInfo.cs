/// <summary>
/// What a battle view is opened with: the kind of battle and its data (the mission of a mission
/// battle).
/// </summary>
public class CommonBattleInfo
{
	public CommonBattleType type;
	public object param;

	public CommonBattleInfo(CommonBattleType type, object param)
	{
		this.type = type;
		this.param = param;
	}
}
