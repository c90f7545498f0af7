/*
 * Holds one treasure row. It refers to a PartnerData, an array of TreasureBuffGroupData and two
 * ItemData objects, sliceItem and itemId, alongside integer slice amounts and a diamond cost.
 */
using UnityEngine;

public class TreasureData {
	public long id;
	public string name;
	public string atlasName;
	public string spriteName;
	public string assetId;
	public PartnerData exclusivePartner;
	public TreasureBuffGroupData[] exclusiveBuffGroup;
	public ItemData sliceItem;
	public int compositeSliceItemAmount;
	public int temperSliceItemAmount;
	public int temperDiamondCost;
	public ItemData itemId;
}
