/// <summary>
/// Asset access: an indexer by string key, the asset bundle table, loading of assets, resources and
/// scenes, and unloading.
/// </summary>
public interface IAssetModule
{
	UnityEngine.Object this[string key] { get; }

	System.Collections.Generic.IDictionary<string, AssetBundleData> AssetTable { get; }

	AssetWork CreateWork();

	void UnloadAll();

	System.Collections.IEnumerator LoadAsset(string assetID, System.Action<UnityEngine.GameObject> endFunc);

	/// <summary>
	/// The generic form, constrained to UnityEngine.Object, hands the loaded T to endFunc. The
	/// GameObject overload is the non-generic form.
	/// </summary>
	System.Collections.IEnumerator LoadAsset<T>(string assetID, System.Action<T> endFunc) where T : UnityEngine.Object;

	/// <summary>
	/// For a batch, endFunc receives a single bool rather than the loaded objects.
	/// </summary>
	System.Collections.IEnumerator LoadAssets(string[] assetIds, System.Action<bool> endFunc);

	T LoadResource<T>(string path) where T : UnityEngine.Object;

	void LoadEmptyScene();

	System.Collections.IEnumerator LoadScene(string name);

	AssetReq<T> Parse<T>(string assetId) where T : UnityEngine.Object;
}
