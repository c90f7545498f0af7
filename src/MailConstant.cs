/// <summary>
/// Mail values as the server sends them: the sender kind of Mail.from and the read states of
/// Mail.state.
/// </summary>
public enum MailConstant
{
	FromSystem = 0,
	NoRead = 2,
	HadRead = 3,
	HadReadReceived = 4,
}
