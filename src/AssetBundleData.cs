/// <summary>
/// One asset bundle of the asset table: the path its assets load from.
/// </summary>
public class AssetBundleData
{
	public string path;
}
