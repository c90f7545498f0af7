/// <summary>
/// Results of the account checks and requests: the nickname rules checked before a rename is sent,
/// and the server's answers to an exchange code or a leader change.
/// </summary>
public enum NM_Error
{
	Success = 0,
	HasBanWord = -1,
	CheckNicknameBlock = -2,
	NicknameTooLong = -3,
	PartnerNotFound = -4,
	CodeNotFoundExchange = -5,
	SelfAlreadyUsed = -6,
	KeyNotFountExchange = -7,
	CodeExpiredExchange = -8,
	CodeBaseUsedOut = -9,
}
