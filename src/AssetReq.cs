/// <summary>
/// A request for one asset.
/// </summary>
public class AssetReq
{
}

/// <summary>
/// A request for one asset of type T.
/// </summary>
public class AssetReq<T> : AssetReq where T : UnityEngine.Object
{
}
