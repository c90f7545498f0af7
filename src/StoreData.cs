/*
 * Holds one store row; its dates are kept as strings and its goods group as a long id rather than
 * an object reference.
 */
using UnityEngine;

public class StoreData {
	public long id;
	public string name;
	public int type;
	public int refreshState;
	public int openSystem;
	public string startDate;
	public string endDate;
	public long mainMoney;
	public long storeGoodsGroup;
	public int property;
	public int storeData_status;
	public int chance;
}
