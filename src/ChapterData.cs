/// <summary>
/// A chapter of the album's story book; it opens at the player level given.
/// </summary>
public class ChapterData
{
	public long id;
	public string name;
	public int unlockLevel;
}
