using UnityEngine;

/// <summary>
/// Holds one row with a group, a TalentData object in unlockTalent and an unlockTalentLv value.
/// </summary>
public class TalentUnlockData {
	public long id;
	public int group;
	public TalentData unlockTalent;
	public int unlockTalentLv;
}
