/*
 * Holds one row with an id and two MissionData objects, a start one and an end one.
 */
using UnityEngine;

public class StagePassData {
	public long id;
	public MissionData startMissionList;
	public MissionData endMissionList;
}
