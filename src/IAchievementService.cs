/// <summary>
/// Achievement state contract: an initialisation flag, the latest state packet, hint-packet
/// handling and homepage state updates.
/// </summary>
public interface IAchievementService
{
	bool UpdateType { get; }

	void CheckHintPacket(Packet.HintPacketBc packet);

	bool IsAchievementStateInit { get; }

	Packet.GetAchievementStatePacketRes AchievementState { get; }

	void AchievementStateInit();

	bool SetHomepageAchievementState();

	void SetAchievementState(int type);
}
