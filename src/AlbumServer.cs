using System.Linq;
using Packet;

/// <summary>
/// The offline server's part for the album's packets (names starting with "Album"): which
/// chapters, bond stories and characters the player has opened, from the player's level, the
/// partners owned and the sheets.
/// </summary>
public class AlbumServer
{
	VirtualServer server;

	public AlbumServer(VirtualServer server)
	{
		this.server = server;
	}

	public void SendPacket(object packet)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		if (packet is AlbumGetChapterPacket)
		{
			AlbumGetChapterPacketRes res = new AlbumGetChapterPacketRes() { errorCode = 0 };
			res.chapterIds.AddRange(dataModule.LoadSourceData<ChapterData>().Where(x => x.unlockLevel <= dataModule.playerService.Level).Select(x => x.id));
			server.AddPacket(res);
		}
		else if (packet is AlbumGetFettersPacket)
		{
			AlbumGetFettersPacketRes res = new AlbumGetFettersPacketRes() { errorCode = 0 };
			res.fettersIds.AddRange(dataModule.LoadSourceData<FettersData>().Where(x => x.hasReadable).Select(x => x.id));
			server.AddPacket(res);
		}
		else if (packet is AlbumGetCharacterPacket)
		{
			AlbumGetCharacterPacketRes res = new AlbumGetCharacterPacketRes() { errorCode = 0 };
			res.characterIds.AddRange(dataModule.LoadSourceData<CharacterData>().Where(x => dataModule.partnerService.GetMyPartnerByID(x.partnerId) != null).Select(x => x.id));
			server.AddPacket(res);
		}
		else if (packet is AlbumGetCharacterDetailPacket)
		{
			// A partner not owned has no page to read: -1.
			long partnerId = ((AlbumGetCharacterDetailPacket)packet).partnerId;
			AlbumGetCharacterDetailPacketRes res = new AlbumGetCharacterDetailPacketRes() { errorCode = 0 };
			if (dataModule.partnerService.GetMyPartnerByID(partnerId) == null)
				res.errorCode = -1;
			else
				res.storyIds.AddRange(dataModule.LoadSourceData<AlbumData>().Where(x => x.partnerId == partnerId).Select(x => x.storyId));
			server.AddPacket(res);
		}
	}
}
