/// <summary>
/// 記錄在本地端的離線方便切換帳號登入方式 是帳號登入或是快速登入
/// </summary>
public enum LoginAccountType
{
    /// <summary>
    /// 試玩
    /// </summary>
    Try=0,
    /// <summary>
    /// 帳號登入方式
    /// </summary>
    Register,
    /// <summary>
    /// 快速登入方式
    /// </summary>
    Fast
}
