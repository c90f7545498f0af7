/// <summary>
/// The offline server's part for the album's packets (names starting with "Album").
/// </summary>
public class AlbumServer
{
	VirtualServer server;

	public AlbumServer(VirtualServer server)
	{
		this.server = server;
	}

	/// <summary>
	/// The game has no album packets to answer yet.
	/// </summary>
	public void SendPacket(object packet)
	{
		throw new NotImplementedException();
	}
}
