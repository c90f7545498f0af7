/*
 * Holds one tip row with a group, an IntervalData object for its date, image names and text.
 */
using UnityEngine;

public class TipsData {
	public int id;
	public int group;
	public IntervalData date;
	public int loadingType;
	public string partnerCg;
	public string tipCg;
	public string tipsDesc;
}
