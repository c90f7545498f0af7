/*
 * Checks how the network module hands server answers to handlers. A handler added with no count is
 * called once and then dropped, while one added with -1 keeps answering until it is removed. It
 * also checks that a packet outside the listed kinds maps to type zero.
 */
using Xunit;

public class NetworkTests
{
    [Fact]
    public void AnAnswerReachesEachHandlerForItsCountThenTheHandlerIsDropped()
    {
        GameRun.Start();
        INetworkModule network = TeldatiaModuleManager.networkModule;
        int once = 0, always = 0;
        network.AddPacketHandler<Packet.GetBannerPacketRes>(p => once++);
        network.AddPacketHandler<Packet.GetBannerPacketRes>(p => always++, -1);

        network.SendPacket(new Packet.GetBannerPacket());
        network.SendPacket(new Packet.GetBannerPacket());
        GameRun.Until(() => always == 2);
        Assert.Equal(1, once);

        network.RemovePacketHandler<Packet.GetBannerPacketRes>();
        network.SendPacket(new Packet.GetBannerPacket());
        int frames = 0;
        // Sixty frames give a late answer time to arrive, so an unchanged count shows that the
        // removed handler really stopped being called.
        GameRun.Until(() => ++frames > 60);
        Assert.Equal(2, always);
    }

    [Fact]
    public void APacketOfNoListedKindGetsNoKind()
    {
        Assert.Equal(PacketType.GetBannerPacket, GamePacket.GetPacketType(new Packet.GetBannerPacket()));
        Assert.Equal((PacketType)0, GamePacket.GetPacketType(new Packet.PingPacket()));
    }
}
