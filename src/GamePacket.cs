using System;

/// <summary>
/// Packet helpers shared by the network code.
/// </summary>
public static class GamePacket
{
	/// <summary>
	/// The kind of a packet, by its class name; 0 (no kind) when PacketType does not list it.
	/// </summary>
	public static PacketType GetPacketType(object packet)
	{
		PacketType type;
		if (Enum.TryParse(packet.GetType().Name, out type))
		{
			return type;
		}
		return 0;
	}
}
