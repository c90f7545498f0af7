/// <summary>
/// One entry of the version list (Config.VersionInfoURL, a JSON array): what the server says of a version of the game on a
/// platform.
/// </summary>
public class VersionInfo
{
	public enum Platform
	{
		Android,
		IOS,
	}

	/// <summary>
	/// Approval: the version is in the store's review; the launch signs a try account in by itself.
	/// </summary>
	public enum Type
	{
		Normal,
		Approval,
	}

	/// <summary>
	/// Stop: the game can't be played now (msg says why); New: a newer version must be downloaded from url.
	/// </summary>
	public enum Status
	{
		Normal,
		Stop,
		New,
	}

	public Platform platform;
	public string version;
	public Type type;
	public Status status;
	public string msg;
	public string url;
}
