using UnityEngine;

/// <summary>
/// 物件的抽象基底類別.
/// </summary>
public abstract class MissionGridObjectAbstract : MonoBehaviour
{
    /// <summary>
    /// 格子編號
    /// </summary>
    public int Index { get; protected set; }
    /// <summary>
    /// 格子類型
    /// </summary>
    public int GridType { get; protected set; }
    /// <summary>
    /// 所在地圖詳細編號(有些空格亦有編號)
    /// </summary>
    public long NodeID { get; protected set; }
    /// <summary>
    /// 初始化，需在此指派該物件在Grid座標的編號
    /// </summary>
    /// <param name="index">Index.</param>
    public abstract void Initialize(int index);
}
