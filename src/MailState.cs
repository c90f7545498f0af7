/// <summary>
/// 信件種類
/// </summary>
public enum MailState
{
    /// <summary>
    /// 已讀但尚未領取
    /// </summary>
    ReadYet = 2,
    /// <summary>
    /// 未讀但可以領取以附加道具
    /// </summary>
    ReadNotReceive = 3,
    /// <summary>
    /// 已讀且已經領取
    /// </summary>
    ReadReceived = 4,
}
