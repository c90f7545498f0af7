/*
 * Shows a rob target: the chosen place's guarder with its hp, and the player's partners with the
 * highest battle power, one per team slot. SetTeam must run first, since OnRobClick sends the
 * partner ids it picked. When the cost check fails, the rob is refused with a floating message
 * that names the expand ticket.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// The rob of a pit's place: its guarder, and the player's strongest three partners who fight the
/// pit's guarders, for an expand ticket.
/// </summary>
public class MineExploreTeamPane : MonoBehaviour
{
	public MineGuarderObject guarder;
	public MineGuarderObject[] team;

	private List<Partner> teamPartners = new List<Partner>();

	private IMineService mineService
	{
		get { return TeldatiaModuleManager.dataModule.mineService; }
	}

	public void SetTeam(Mine mine, int locate)
	{
		// First throws when no guarder has this locate, so the place must be one the mine has.
		GuarderInfo info = mine.guarders.First(x => x.locate == locate);
		guarder.SetPartner(info.partner, info.hp);
		IPartnerService partnerService = TeldatiaModuleManager.dataModule.partnerService;
		// Partners are sorted by total battle power, highest first, and cut to the slot count.
		// With 3 slots and 5 partners, the top 3 are kept in that order and sent in that order
		// when robbing.
		teamPartners = partnerService.partners.OrderByDescending(x => partnerService.GetMyPartnerTotalAbility(x).battlePower).Take(team.Length).ToList();
		for (int i = 0; i < team.Length; i++)
		{
			team[i].SetPartner(teamPartners[i]);
		}
	}

	public void OnRobClick()
	{
		if (!mineService.IsRobEnoughCost())
		{
			ItemData ticket = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(Constants.ItemId.EXPAND_TICKET);
			FloatingMessage.OpenByResources(string.Format(Constants.MineGameText.MINE_ROB_EXPAND_TICKET_NOT_ENOUGH, ticket.name));
			return;
		}
		StartCoroutine(mineService.StartRobBattle(teamPartners.Select(x => x.id).ToList(), new List<long>()));
	}

	public void OnBackClick()
	{
		MineSystem.ChangePageToExplorePane();
	}
}
