/*
 * Declares game time: a Now clock alongside SetServerTime, conversions between long server values
 * and DateTime, distances as TimeSpan, and a global pause toggle.
 */
using System;

public interface ITimeModule
{
    SWP_TimeGroupController groupController { get; }

    /// <summary>
    /// 遊戲中的全域計時暫停狀態 (True：全域計時暫停)
    /// </summary>
    bool IsGlobalPaused { get; }

	DateTime Now { get; }

	DateTime ConvertToLocalTime(long value);

	long ConvertToServerTime(DateTime dt);

	TimeSpan GetDistance(long value);
    
    void SetServerTime(long value);

    /// <summary>
    /// 全域計時暫停使用
    /// </summary>
    void PauseGlobalTime();

    /// <summary>
    /// 全域計時暫停恢復
    /// </summary>
    void ResumeGlobalTime();
}
