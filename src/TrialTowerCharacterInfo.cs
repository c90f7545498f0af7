using Packet;
using UnityEngine;

/// <summary>
/// A defender of the floor on the tower's page: its icon, name, level and the HP it has left.
/// </summary>
public class TrialTowerCharacterInfo : MonoBehaviour
{
	public UITexture partnerIcon;
	public UILabel partnerName;
	public UILabel partnerLv;
	public UISprite partnerHp;

	/// <summary>
	/// Shows the defender; null clears the slot.
	/// </summary>
	public void SetData(Partner partner)
	{
		if (partner == null)
		{
			GUIModule.SetTexture(partnerIcon, string.Empty);
			GUIModule.SetupText(partnerName, string.Empty);
			GUIModule.SetupText(partnerLv, string.Empty);
			partnerHp.fillAmount = 0f;
			return;
		}
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		ITrialTowerService trialService = dataModule.trialService;
		GUIModule.SetTexture(partnerIcon, partner.detail.icon);
		GUIModule.SetupText(partnerName, partner.detail.name);
		GUIModule.SetupText(partnerLv, partner.lv.ToString());
		float hpMax = dataModule.partnerService.GetRivalPartnerTotalAbility(partner, trialService.EnemyEquips, trialService.EnemyTreasures, trialService.EnemyHolyTreasures, trialService.EnemyStarSum, trialService.EnemyLeagueResearchList).hp;
		partnerHp.fillAmount = hpMax > 0f ? trialService.GetDefendPartnerHP(partner.id) / hpMax : 0f;
	}
}
