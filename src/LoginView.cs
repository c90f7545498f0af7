using System.Collections;

/// <summary>
/// The login screen, the first view the game opens: its button logs in to the game server, and
/// once the player's data has arrived the game goes on to the homepage.
/// </summary>
public class LoginView : View
{
	public UIButton loginButton;

	protected override IEnumerator OnStart(object param)
	{
		EventDelegate.Add(loginButton.onClick, OnLoginClick);
		yield break;
	}

	void OnLoginClick()
	{
		loginButton.isEnabled = false;
		dataModule.loginService.Connect(TeldatiaModuleManager.guiModule.ChangeViewToHomepage);
	}
}
