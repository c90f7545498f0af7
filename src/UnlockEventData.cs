/*
 * Holds one row that links to another UnlockEventData through next, so rows can form a chain, plus
 * a PartnerData and a MissionData.
 */
using UnityEngine;

public class UnlockEventData {
	public long id;
	public UnlockEventData next;
	public PartnerData partner;
	public MissionData mission;
}
