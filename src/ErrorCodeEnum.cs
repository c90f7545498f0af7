/// <summary>
/// Error codes the server answers with.
/// </summary>
public enum ErrorCodeEnum
{
	ERROR_CODE_OK = 0,
	NoError = 0,

	// 申請加入聯盟
	Leag_ApplyMax = -390201,
	Leag_AlreadyJoin = -390202,
	Leag_MemberMax = -390203,
	Leag_IdError = -390204,

	// 取消申請
	Leag_no_apply = -390301,

	// 膜拜女神
	Leag_NotAdd = -391501,
	Leag_NoMoney = -391502,
	Leag_noMoreTimes = -391503,
	Leag_WaitJoin = -391504,
}
