/// <summary>
/// Only FullScreen is pinned to 0, so inserting a member shifts NoMask and Battle.
/// </summary>
public enum LoadingAnimationType
{
    /// <summary>
    /// 全螢幕遮罩切換
    /// </summary>
    FullScreen = 0,
    /// <summary>
    /// 無遮罩切換
    /// </summary>
    NoMask,
    /// <summary>
    /// 戰鬥 背景跟上下選單
    /// </summary>
    Battle,
}
