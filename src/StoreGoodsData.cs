/*
 * Holds one store goods row. useMoney and itemId are ItemData objects, sellPrice and amount are
 * ints beside them, and weights and subGroupChance are plain ints.
 */
using UnityEngine;

public class StoreGoodsData {
	public long groupId;
	public string title;
	public string content;
	public int subGroupId;
	public int subGroupChance;
	public int type;
	public int limitStatus;
	public int buyCount;
	public ItemData useMoney;
	public int sellPrice;
	public int specialOffer;
	public ItemData itemId;
	public int amount;
	public int weights;
}
