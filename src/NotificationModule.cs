/// <summary>
/// The client's side of the game's notifications; it learns when the login has succeeded.
/// </summary>
public class NotificationModule : TeldatiaModule, INotificationModule
{
	public void SetLoginSuccess()
	{
		throw new NotImplementedException();
	}
}
