/// <summary>
/// The login screen, the first view the game opens.
/// </summary>
public class LoginView : View
{
}
