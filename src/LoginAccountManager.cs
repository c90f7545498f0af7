using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The accounts kept on this device and the kind of login used last, saved in PlayerPrefs (Constants.Key.LOGIN_ACCOUNT)
/// by Save.
/// </summary>
public class LoginAccountManager
{
	public LoginType LoginType { get; set; }
	public LoginAccount TryAccount { get; set; }
	public LoginAccount RegisterAccount { get; set; } = new LoginAccount();
	public LoginAccount FacebookAccount { get; set; } = new LoginAccount();
	public LoginAccount GoogleAccount { get; set; } = new LoginAccount();
	public LoginAccount GameCenterAccount { get; set; } = new LoginAccount();

	/// <summary>
	/// No login has been saved on this device yet.
	/// </summary>
	[JsonIgnore]
	public bool IsFirstLogin
	{
		get { return !PlayerPrefs.HasKey(Constants.Key.LOGIN_ACCOUNT); }
	}

	[JsonIgnore]
	public bool HasTryAccount
	{
		get { return TryAccount != null; }
	}

	public static LoginAccountManager Load()
	{
		string saved = PlayerPrefs.GetString(Constants.Key.LOGIN_ACCOUNT);
		return string.IsNullOrEmpty(saved) ? new LoginAccountManager() : JsonConvert.DeserializeObject<LoginAccountManager>(saved);
	}

	/// <summary>
	/// A new try account, which the try login then uses.
	/// </summary>
	public LoginAccount NewTryAccount()
	{
		TryAccount = new LoginAccount();
		LoginType = LoginType.Try;
		return TryAccount;
	}

	public void Save()
	{
		PlayerPrefs.SetString(Constants.Key.LOGIN_ACCOUNT, JsonConvert.SerializeObject(this));
		PlayerPrefs.Save();
	}
}
