using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the country map: mapData holds one cell per grid index, cells split by '~' and each
/// cell written as "gridType,nodeId".
/// </summary>
public static class ExtCountryData
{
	public static Vector2 GetMapSize(CountryData countryData)
	{
		return new Vector2(countryData.mapRows, countryData.mapCols);
	}

	public static Dictionary<int, MissionGridDetail> GetMapData(CountryData countryData)
	{
		Dictionary<int, MissionGridDetail> map = new Dictionary<int, MissionGridDetail>();
		if (string.IsNullOrEmpty(countryData.mapData))
			return map;

		string[] cells = countryData.mapData.Split(MissionGridMapAbstract.SPLIT_CHAR);
		for (int i = 0; i < cells.Length; i++)
		{
			string[] items = cells[i].Split(',');
			map.Add(i, new MissionGridDetail(int.Parse(items[0]), long.Parse(items[1])));
		}
		return map;
	}
}
