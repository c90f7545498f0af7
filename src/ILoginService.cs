/*
 * Declares login: Connect runs the supplied Action when initial packets complete, and
 * SendFlipGamePacket sends a separate request.
 */
using Packet;
using System;

public interface ILoginService
{
    void Connect(Action initPacketCompletedEvent);

    void SendFlipGamePacket();
}
