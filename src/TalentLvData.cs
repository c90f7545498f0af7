/*
 * Holds one talent level row; its requirements are an array of TalentUnlockData rows plus partner
 * level and talent point values.
 */
using UnityEngine;

public class TalentLvData {
	public long id;
	public int group;
	public int talentLv;
	public TalentUnlockData[] talentReq;
	public int partnerLvReq;
	public int talentPointReq;
	public int timesToFinish;
	public int uniqueMaterial;
	public int costMaterial;
	public int costCoin;
}
