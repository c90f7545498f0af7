/// <summary>
/// The picture a cost window shows for what is paid for.
/// </summary>
public enum ConsumeIconType
{
	Refresh,
	ActivitiesSummon,
	NormalSummon,
	FriendshipSummon,
	AngelEye,
	DifficultMission,
}
