/// <summary>
/// What the launch found and signed in with: the server's entry for this version, and the account's session id and
/// token, which the game server login sends on.
/// </summary>
public static class LoginData
{
	public static VersionInfo versionInfo;
	public static string sid;
	public static string token;
	/// <summary>
	/// Set by the account server's answer: the version's status is then not checked.
	/// </summary>
	public static bool isNotCheck;
	public static bool isTrial;
}
