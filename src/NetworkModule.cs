using System;
using System.Collections;
using Com.Teldatia.Network;
using Packet;

/// <summary>
/// Sends the game's packets and hands the answers to the handlers added for their packet types.
/// The game's server here is the offline VirtualServer.
/// </summary>
public class NetworkModule : TeldatiaModule, INetworkModule
{
	INetwork network;

	public bool IsConnected { get { return network.IsConnected; } }

	public override IEnumerator Initialize()
	{
		network = new VirtualServer();
		// A server message (the answer to a refused request) is raised as an event for as long as the game runs.
		network.AddHook<ServerMessagePacket>(new PacketFilter<ServerMessagePacket>("NetworkModule.ServerMessagePacket"), packet => TeldatiaModuleManager.eventModule.Boardcast(TeldatiaEventType.ReceiveServerMessagePacket, packet), -1);
		yield break;
	}

	public void AddPacketHandler<T>(Action<T> callback, int count = 1)
	{
		network.AddHook<T>(new PacketFilter<T>(), callback, count);
	}

	public void RemovePacketHandler<T>()
	{
		network.RemoveHook(typeof(T).Name);
	}

	public void Connect(string ip, int port, Action<bool> callback)
	{
		network.ConnectResponse = callback;
		network.Connect(ip, port);
	}

	public void Disconnect()
	{
		network.Disconnect();
	}

	public void SendPacket(object packet, bool isTimeout = true)
	{
		network.SendPacket(packet);
	}

	public void SendPacketWithoutTimeout(object packet)
	{
		SendPacket(packet, false);
	}

	public void SendPacket(object packet, PacketType pType)
	{
		network.SendPacket(packet);
	}

	/// <summary>
	/// Takes the packets of one type; its key is the type's name, or one of its own, which removing the
	/// handlers of that type leaves.
	/// </summary>
	class PacketFilter<T> : IFilter
	{
		string key;

		public PacketFilter(string key = null)
		{
			this.key = key ?? typeof(T).Name;
		}

		public string Key { get { return key; } }

		public bool DoFilter(object obj)
		{
			return obj is T;
		}
	}
}
