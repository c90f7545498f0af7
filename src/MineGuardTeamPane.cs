/*
 * Lists guard candidates for one place of a mine. SetTeam keeps the mine and place, then fills one
 * candidate slot per guarder info from the server and hides the rest. A tap maps the slot back to
 * its info by index and sends the choice with the kept mine and place. The guard page returns once
 * the server has answered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// The partners who may guard a place of the player's pit; the one tapped guards it, and the pit's
/// page comes back.
/// </summary>
public class MineGuardTeamPane : MonoBehaviour
{
	public MineGuarderObject[] candidates;

	private Mine mine;
	private int locate;
	private List<GuarderInfo> guarderInfos = new List<GuarderInfo>();

	private IMineService mineService
	{
		get { return TeldatiaModuleManager.dataModule.mineService; }
	}

	public void SetTeam(Mine _mine, int _locate)
	{
		mine = _mine;
		locate = _locate;
		StartCoroutine(mineService.GetGuarderInfoList(0, list =>
		{
			guarderInfos = list;
			for (int i = 0; i < candidates.Length; i++)
			{
				// Slots past the list's end are hidden: with 5 slots and 3 infos, slots 3 and 4 go
				// inactive.
				candidates[i].gameObject.SetActive(i < list.Count);
				if (i < list.Count)
				{
					candidates[i].SetPartner(list[i].partner, list[i].hp);
				}
			}
		}));
	}

	public void OnCandidateClick(GameObject candidate)
	{
		int index = Array.IndexOf(candidates, candidate.GetComponent<MineGuarderObject>());
		// IndexOf gives -1 for an object outside the slots, and the list stays empty until the
		// server answers, so both bounds are checked.
		if (index >= 0 && index < guarderInfos.Count)
		{
			StartCoroutine(Select(guarderInfos[index].id));
		}
	}

	IEnumerator Select(int guarderInfoId)
	{
		yield return StartCoroutine(mineService.SelectGuarder(mine.id, locate, guarderInfoId));
		MineSystem.ChangePageToGuardPane();
	}

	public void OnBackClick()
	{
		MineSystem.ChangePageToGuardPane();
	}
}
