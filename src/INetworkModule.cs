/*
 * Gives game code typed packet handlers. Handlers are added by packet type T with a count and
 * removed by type alone. Connecting reports success through a bool callback, and sends can use a
 * default timeout, skip it, or tag a PacketType.
 */
using System;

using Com.Teldatia.Network;
using Packet;


public interface INetworkModule
{
    bool IsConnected { get; }

    void AddPacketHandler<T>(Action<T> callback, int count = 1);

    void RemovePacketHandler<T>();

    void Connect(string ip, int port, Action<bool> callback);

    void Disconnect();

    /// <summary>
    /// The isTimeout flag defaults to true, and SendPacketWithoutTimeout below covers the other
    /// case.
    /// </summary>
    void SendPacket(object packet, bool isTimeout = true);
    void SendPacketWithoutTimeout(object packet);

    void SendPacket(object packet, PacketType pType);
}
