/// <summary>
/// Beginner mission contract: close time, progress, timeout checks, mission data lookup, and
/// handling of init and hint packets.
/// </summary>
public interface IBeginnerMissionService
{
	long BeginnerMissionCloseTime { get; set; }

	int BeginnerMissionprogress { get; }

	bool getTimeOutPace();

	System.DateTime getBeginnerMissionOverTime();

	/// <summary>
	/// Progress is passed in, and the callback receives an int.
	/// </summary>
	void SendRookieMissionOpenTimePacket(int i_progress, System.Action<int> i_getBeginnerMissionCallback);

	RookieMissionData getRookieMissionDataCount(int i_MissionID);

	void OnInitializePacket(Packet.RookieMissionInitPacket initPacket);

	int getBeginnerMissionprogress();

	bool getMissionIsComplete();

	void CheckHintPacket(Packet.HintPacketBc packet);
}
