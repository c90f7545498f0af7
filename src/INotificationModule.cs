/// <summary>
/// Declares a single method to signal successful login to notifications.
/// </summary>
public interface INotificationModule
{
	void SetLoginSuccess ();	
}
