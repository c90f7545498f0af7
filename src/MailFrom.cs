/// <summary>
/// Mail origin, where System is zero and GameManager is one.
/// </summary>
public enum MailFrom
{
    System=0,
    GameManager
}
