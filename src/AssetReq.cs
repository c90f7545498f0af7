/// <summary>
/// A request for one asset of type T.
/// </summary>
public class AssetReq<T> where T : UnityEngine.Object
{
}
