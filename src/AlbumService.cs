using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// The album: the chapters, bond stories and characters the player has opened, as the server says,
/// and the stories of the character page shown.
/// </summary>
public class AlbumService : ServiceBase, IAlbumService
{
	public ChapterData[] chapterData { get; private set; }

	public FettersData[] fettersData { get; private set; }

	public CharacterData[] characterData { get; private set; }

	public MissionData[] stories { get; set; }

	/// <summary>
	/// The page of the book shown.
	/// </summary>
	public int bookIndex { get; set; }

	/// <summary>
	/// The pages opened before, to go back to.
	/// </summary>
	public Stack<string> historyCached { get; set; }

	public override void Initialize()
	{
		chapterData = new ChapterData[0];
		fettersData = new FettersData[0];
		characterData = new CharacterData[0];
		stories = new MissionData[0];
		historyCached = new Stack<string>();
	}

	public IEnumerator SyncChapterData()
	{
		yield return View.SendPacketAndWait<AlbumGetChapterPacketRes>(new AlbumGetChapterPacket(), res =>
		{
			if (res.errorCode == 0)
				chapterData = dataModule.LoadSourceData<ChapterData>().Where(x => res.chapterIds.Contains(x.id)).ToArray();
		});
	}

	public IEnumerator SyncFettersData()
	{
		yield return View.SendPacketAndWait<AlbumGetFettersPacketRes>(new AlbumGetFettersPacket(), res =>
		{
			if (res.errorCode == 0)
				fettersData = dataModule.LoadSourceData<FettersData>().Where(x => res.fettersIds.Contains(x.id)).ToArray();
		});
	}

	public IEnumerator SyncCharacterData()
	{
		yield return View.SendPacketAndWait<AlbumGetCharacterPacketRes>(new AlbumGetCharacterPacket(), res =>
		{
			if (res.errorCode == 0)
				characterData = dataModule.LoadSourceData<CharacterData>().Where(x => res.characterIds.Contains(x.id)).ToArray();
		});
	}

	/// <summary>
	/// The partner's stories; none when the server refuses the page.
	/// </summary>
	public IEnumerator SyncCharacterDetailData(long partnerId)
	{
		yield return View.SendPacketAndWait<AlbumGetCharacterDetailPacketRes>(new AlbumGetCharacterDetailPacket() { partnerId = partnerId }, res =>
		{
			stories = res.errorCode == 0 ? dataModule.LoadSourceData<MissionData>().Where(x => res.storyIds.Contains(x.id)).ToArray() : new MissionData[0];
		});
	}
}
