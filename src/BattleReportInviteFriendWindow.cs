using System;
using UnityEngine;

/// <summary>
/// After a battle fought with a stranger's helper: asks whether to invite the helper's player as a
/// friend. Closing it goes on.
/// </summary>
public class BattleReportInviteFriendWindow : FrontView
{
	[SerializeField] UILabel playerLabel;

	Action closeAction;

	public static void OpenByResource(Packet.BattleHelper battleHelper, Action closeAction)
	{
		GetFrontView<BattleReportInviteFriendWindow>(window =>
		{
			window.closeAction = closeAction;
			window.playerLabel.text = battleHelper.playerId.ToString();
			window.Open();
		});
	}

	public void OnCloseClick()
	{
		OnClose();
		if (closeAction != null)
			closeAction();
	}
}
