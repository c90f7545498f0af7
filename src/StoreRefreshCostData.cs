/*
 * Holds one row with an id, an integer refreshPrice and a specialOffer value.
 */
using UnityEngine;

public class StoreRefreshCostData {
	public long id;
	public int refreshPrice;
	public int specialOffer;
}
