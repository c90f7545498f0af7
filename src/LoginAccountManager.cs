public class LoginAccountManager
{
}
