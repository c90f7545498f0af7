/*
 * Fills a list entry's two labels, a time text and an event text, in one call.
 */
using UnityEngine;

public class LeagueScrollInfo : MonoBehaviour {

	[SerializeField]
	private UILabel TimeTextLabel = null;
	[SerializeField]
	private UILabel EventTextLabel = null;
	
	public void setUpdateData( string i_TimeTextLabel , string i_EventInfoText )
	{
		TimeTextLabel.text = i_TimeTextLabel;
		EventTextLabel.text = i_EventInfoText;
	}
}
