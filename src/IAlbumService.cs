/// <summary>
/// Album data arrays for chapters, fetters and characters, each filled by its own Sync method.
/// </summary>
public interface IAlbumService
{
	ChapterData[] chapterData { get; }

	FettersData[] fettersData { get; }

	CharacterData[] characterData { get; }

	MissionData[] stories { get; set; }

	int bookIndex { get; set; }

	System.Collections.Generic.Stack<string> historyCached { get; set; }

	/// <summary>
	/// Each Sync method returns an IEnumerator that the caller must step through, for example as a
	/// coroutine.
	/// </summary>
	System.Collections.IEnumerator SyncChapterData();

	System.Collections.IEnumerator SyncFettersData();

	System.Collections.IEnumerator SyncCharacterData();

	System.Collections.IEnumerator SyncCharacterDetailData(long partnerId);
}
