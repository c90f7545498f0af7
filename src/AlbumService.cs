using System.Collections;
using System.Collections.Generic;

public class AlbumService : ServiceBase, IAlbumService
{
	public ChapterData[] chapterData
	{
		get { throw new NotImplementedException(); }
	}

	public FettersData[] fettersData
	{
		get { throw new NotImplementedException(); }
	}

	public CharacterData[] characterData
	{
		get { throw new NotImplementedException(); }
	}

	public MissionData[] stories
	{
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	public int bookIndex
	{
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	public Stack<string> historyCached
	{
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	public IEnumerator SyncChapterData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator SyncFettersData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator SyncCharacterData()
	{
		throw new NotImplementedException();
	}

	public IEnumerator SyncCharacterDetailData(long partnerId)
	{
		throw new NotImplementedException();
	}
}
