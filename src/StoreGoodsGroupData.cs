/*
 * Holds one goods group row that links back to a StoreData and holds its StoreGoodsData rows as an
 * array.
 */
using UnityEngine;

public class StoreGoodsGroupData {
	public int id;
	public StoreData storeGoodsGroupId;
	public StoreGoodsData[] storeGoodsDataId;
	public int conditionType;
	public int conditionValue;
	public int StoreGoodsGroupData_status;
}
