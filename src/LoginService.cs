using System;

public class LoginService : ServiceBase, ILoginService
{
    public void Connect(Action initPacketCompletedEvent)
    {
        throw new NotImplementedException();
    }

    public void SendFlipGamePacket()
    {
        throw new NotImplementedException();
    }
}
