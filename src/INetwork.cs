/*
 * Wraps the low-level Com.Teldatia.Network connection. It holds a Dispatcher and exposes connect,
 * disconnect and send methods. Connection outcome and log codes arrive through settable callbacks.
 * Packet hooks are added by filter with a count, removed by packet type name and listed through
 * GetAllHooks.
 */
using UnityEngine;
using Com.Teldatia.Network;
using System;
using System.Collections.Generic;

public interface  INetwork{
	
	Action<bool> ConnectResponse {get; set;}

    Dispatcher dispatcher { get; }
    Action<MsgCode> LogEvent { get; set; }
 
    bool IsConnected { get; }
 
    /// <summary>
    /// The count argument defaults to 1.
    /// </summary>
    void AddHook<T>(Com.Teldatia.Network.IFilter filter, Action<T> callback, int count = 1);
    void RemoveHook(string packetTypeName);
    void Connect(string ip,int port);
    void Disconnect();
    void SendPacket(object packet);

	List<Dispatcher.Hook> GetAllHooks();
}
