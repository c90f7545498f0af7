using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Signs accounts in through the account server (Constants.Url.WebLoginHost): each Http call posts its fields to the
/// server's action and keeps the answer, a JSON object whose "result" is "success" or why it failed, for the GetResponse_
/// methods. Made when the logo scene starts and dropped when it ends.
/// </summary>
public class WebLoginService : IWebLoginService
{
	public static WebLoginService Inst { get; private set; }

	Dictionary<string, string> response = new Dictionary<string, string>();

	public LoginAccountManager accounts { get; private set; }

	public bool isDone { get; private set; }

	public static void Initialize()
	{
		Inst = new WebLoginService();
		((IWebLoginService)Inst).Initialize();
	}

	public static void Destroy()
	{
		Inst = null;
	}

	void IWebLoginService.Initialize()
	{
		ReloadLoginAccountManager();
		isDone = true;
	}

	public void ReloadLoginAccountManager()
	{
		accounts = LoginAccountManager.Load();
	}

	IEnumerator Post(string action, params string[] fields)
	{
		isDone = false;
		WWWForm form = new WWWForm();
		for (int i = 0; i < fields.Length; i += 2)
		{
			form.AddField(fields[i], fields[i + 1] ?? string.Empty);
		}
		using (var www = new WWW(Config.Local(Constants.Url.WebLoginHost + action), form))
		{
			yield return www;
			response = string.IsNullOrEmpty(www.error)
				? JsonConvert.DeserializeObject<Dictionary<string, string>>(www.text)
				: new Dictionary<string, string>() { { "result", www.error } };
		}
		isDone = true;
	}

	public IEnumerator HttpLogin(string account, string password)
	{
		return Post("login", "account", account, "password", password);
	}

	public IEnumerator HttpFastLogin(string account)
	{
		return Post("fast_login", "account", account);
	}

	public IEnumerator HttpAddAccount(string account, string password, string bind_type, string bind_info)
	{
		return Post("add_account", "account", account, "password", password, "bind_type", bind_type, "bind_info", bind_info);
	}

	public IEnumerator HttpAddFastAccount(string bind_type, string bind_info)
	{
		return Post("add_fast_account", "bind_type", bind_type, "bind_info", bind_info);
	}

	public IEnumerator HttpAddTryAccount()
	{
		return Post("add_try_account");
	}

	public IEnumerator HttpTryLogin(string account)
	{
		return Post("try_login", "account", account);
	}

	public IEnumerator HttpForgetPassword(string account)
	{
		return Post("forget_password", "account", account);
	}

	public IEnumerator HttpChangePassword(string account, string old_password, string new_password)
	{
		return Post("change_password", "account", account, "old_password", old_password, "new_password", new_password);
	}

	public IEnumerator HttpAccountBinding(string sid, string account, string password, string bind_type, string bind_info)
	{
		return Post("account_binding", "sid", sid, "account", account, "password", password, "bind_type", bind_type, "bind_info", bind_info);
	}

	public IEnumerator HttpOpenidBinding(string sid, string bind_type, string bind_info)
	{
		return Post("openid_binding", "sid", sid, "bind_type", bind_type, "bind_info", bind_info);
	}

	string Get(string key)
	{
		string value;
		return response.TryGetValue(key, out value) ? value : null;
	}

	public string GetResponse_Sid()
	{
		return Get("sid");
	}

	public string GetResponse_Account()
	{
		return Get("account");
	}

	public string GetResponse_Token()
	{
		return Get("token");
	}

	public string GetResponse_Check()
	{
		return Get("check");
	}

	/// <summary>
	/// The server said the version need not be checked for this account.
	/// </summary>
	public bool GetResponse_NotCheck()
	{
		return GetResponse_Check() == "false";
	}

	public bool GetResponse_Success()
	{
		return Get("result") == "success";
	}

	/// <summary>
	/// The account to bind or add is already taken.
	/// </summary>
	public bool IsResponse_failed_already()
	{
		return Get("result") == "failed_already";
	}
}
