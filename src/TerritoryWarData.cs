/*
 * Holds one territory war row. Its missions are long ids, pveMissionId and pvpMissionId, kept next
 * to wp costs for attack, defence and withdraw.
 */
using UnityEngine;

public class TerritoryWarData {
	public long id;
	public int type;
	public string strongholdIcon;
	public string name;
	public long pveMissionId;
	public long pvpMissionId;
	public int teamNumbers;
	public int resoure;
	public int wpCostAttack;
	public int wpCostDefence;
	public int wpCostWithdraw;
	public string mapData;
}
