/// <summary>
/// One entry of the announcement list (Config.AnnouncementURL, a JSON array), for a platform and a version type.
/// </summary>
public class Announcement
{
	public VersionInfo.Platform platform;
	public VersionInfo.Type type;
	public string content;
}
