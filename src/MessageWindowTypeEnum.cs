using System;

/// <summary>
/// Values count up from Confirm_Cancel = 0 and serialized fields keep the number, so inserting a
/// member mid-list remaps saved window types.
/// </summary>
[Serializable]
public enum MessageWindowTypeEnum
{
    /// <summary>
    /// 文字、確定、取消
    /// </summary>
    Confirm_Cancel=0,
    /// <summary>
    /// 文字、確定
    /// </summary>
    Confirm,
    /// <summary>
    /// 文字、關閉按鈕(X)
    /// </summary>
    X,
    /// <summary>
    /// 文字
    /// </summary>
    Basic,
    /// <summary>
    /// 文字、左右二個選項按鈕
    /// </summary>
    TwoButton,
    /// <summary>
    /// 文字、代號 狀態列、確定、取消
    /// </summary>
    ErrorCode,
    /// <summary>
    /// 標題、文字、取消、確定
    /// </summary>
    Subtitle,
    /// <summary>
    /// 標題 文字 購買
    /// </summary>
    SubtitleSingleButton,
}
