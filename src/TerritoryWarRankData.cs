/*
 * Holds one rank band, rankStart to rankEnd as longs, together with its TerritoryWarRankRewardData
 * rows.
 */
using UnityEngine;

public class TerritoryWarRankData {
	public int id;
	public int rankType;
	public long rankStart;
	public long rankEnd;
	public TerritoryWarRankRewardData[] itemGroup;
}
