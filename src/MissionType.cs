/// <summary>
/// None is last with value 4, so a default-initialized MissionType is Normal, not None.
/// </summary>
public enum MissionType
{
    /// <summary>
    /// 主線劇情戰鬥
    /// </summary>
    Normal = 0,
    /// <summary>
    /// 日常任務戰鬥
    /// </summary>
    Daily,
    /// <summary>
    /// 活動戰鬥
    /// </summary>
    Activity,
    /// <summary>
    /// 神之眼活動戰鬥
    /// </summary>
    AngelEyeBossBattle,
    /// <summary>
    /// 無效果
    /// </summary>
    None,
}
