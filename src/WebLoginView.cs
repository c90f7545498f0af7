using System.Collections;
using UnityEngine;

/// <summary>
/// The account form of the logo scene: an account and password typed in, then registered on the account server or signed
/// in with as the register account.
/// </summary>
public class WebLoginView : MonoBehaviour
{
	public UIInput account;
	public UIInput password;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnClick_Login()
	{
		LoginAccountManager accounts = WebLoginService.Inst.accounts;
		accounts.RegisterAccount.Account = account.value;
		accounts.RegisterAccount.Password = password.value;
		accounts.LoginType = LoginType.Register;
		LogoView.RegisterLogin();
	}

	public void OnClick_Register()
	{
		StartCoroutine(Register());
	}

	IEnumerator Register()
	{
		yield return StartCoroutine(WebLoginService.Inst.HttpAddAccount(account.value, password.value, string.Empty, string.Empty));
		if (WebLoginService.Inst.GetResponse_Success())
		{
			OnClick_Login();
		}
		else
		{
			LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_REGISTER"]);
		}
	}
}
