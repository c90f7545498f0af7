/// <summary>
/// An account kept on this device: its name on the account server, its password (register accounts), the session id the
/// server gave it, and the name shown for a platform account.
/// </summary>
public class LoginAccount
{
	public string Account { get; set; }
	public string Password { get; set; }
	public string Sid { get; set; }
	public string ShowName { get; set; }
}
