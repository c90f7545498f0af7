using Util.Collections;

/// <summary>
/// Get removes the entry by default, so a second Get on the same key returns null; pass isRemove
/// false to peek. Keep the key returned by Put(object), since Get needs it.
/// </summary>
public interface ISaveModule
{
    #region 動態存放區
    /// <summary>
    /// 開啟指定群組
    /// </summary>
    /// <param name="groupName">群組名稱</param>
    /// <returns>指定群組快取區</returns>
    ISafeCache Group(string groupName);

    /// <summary>
    /// 放置物件
    /// </summary>
    /// <param name="arg">物件</param>
    /// <returns>key 物件在快取區的KEY</returns>
    string Put(object arg);

    /// <summary>
    /// 設置快取物件
    /// </summary>
    /// <param name="key">物件在快取區的KEY</param>
    /// <param name="arg">物件</param>
    /// <returns>key 物件在快取區的KEY</returns>
    string Put(string key, object arg);

    /// <summary>
    /// 取得快取物件
    /// </summary>
    /// <param name="key">物件在快取區的KEY</param>
    /// <param name="isRemove">是否為取出</param>
    /// <returns>回傳 object 若找不到該KEY則回傳 null</returns>
    object Get(string key, bool isRemove = true);


    /// <summary>
    /// 移除整個群組
    /// </summary>
    /// <param name="groupName">群組名稱</param>
    void RemoveGroup(string groupName);

    #endregion
}
