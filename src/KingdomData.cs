/// <summary>
/// Kingdom record with a name, a country group list and a map asset id.
/// </summary>
public class KingdomData
{
	public long id;// encId;

	public string name;

	public CountryData[] countryGroup;

	public string mapAssetID;
}
