/*
 * Holds one daily reward row with a title and five fixed slots, each an ItemData object in bonus_n
 * with its count in bonusAmount_n.
 */
using UnityEngine;

public class VipDailyRewardData {
	public long id;
	public string title;
	public ItemData bonus_1;
	public int bonusAmount_1;
	public ItemData bonus_2;
	public int bonusAmount_2;
	public ItemData bonus_3;
	public int bonusAmount_3;
	public ItemData bonus_4;
	public int bonusAmount_4;
	public ItemData bonus_5;
	public int bonusAmount_5;
}
