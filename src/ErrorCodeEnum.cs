/// <summary>
/// Error codes the server answers with.
/// </summary>
public enum ErrorCodeEnum
{
	ERROR_CODE_OK = 0,
}
