using System.Collections;
using Packet;
using UnityEngine;

/// <summary>
/// A partner of the team on the battle report: its icon, its level and the exp it gained; its
/// level shows again once the exp is added.
/// </summary>
public class BattleReportIcon : MonoBehaviour
{
	public UITexture icon;
	public UILabel levelLabel;
	public UILabel expLabel;

	Partner partner;

	public void SetupPartnerData(Partner partner)
	{
		this.partner = partner;
		if (partner == null)
			return;
		GUIModule.SetTexture(icon, partner.detail.icon);
		ShowLevel();
	}

	public void SetupExpValue(int value)
	{
		GUIModule.SetupText(expLabel, "+" + value);
	}

	public IEnumerator ShowAddExp()
	{
		ShowLevel();
		yield return null;
	}

	void ShowLevel()
	{
		GUIModule.SetupText(levelLabel, "Lv." + partner.lv);
	}
}
