/// <summary>
/// Activity hint flag, plus its initialisation and its updates from hint packets.
/// </summary>
public interface IActivityService
{
	bool IsActivityStateInit { get; }

	bool ActivityHint { get; }

	void InitActivityHint();

	void SetActivityHint(bool type);

	void CheckHintPacket(Packet.HintPacketBc packet);
}
