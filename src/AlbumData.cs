/// <summary>
/// A story of a partner's album page: the mission whose story it is.
/// </summary>
public class AlbumData
{
	public long id;
	public long partnerId;
	public long storyId;
}
