/// <summary>
/// Processes an asset request as an enumerator, and offers Clear.
/// </summary>
public interface IAssetLoader
{
	System.Collections.IEnumerator Process(AssetReq req);

	void Clear();
}
