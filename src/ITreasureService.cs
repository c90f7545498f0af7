/*
 * Declares treasure access: owned treasures as a list or by slot ID, static data by treasure,
 * slice or partner ID, the partner using a treasure, and UI helpers for ability colour and hints.
 */
using System.Collections.Generic;
using UnityEngine;
using Packet;

public interface ITreasureService
{
	List<Treasure> Treasures { get; set; }
	TreasureData GetTreasureData (long treasureID_);
	TreasureData GetTreasureDataBySliceID(long treasureSliceID_);
	TreasureData GetTreasureDataByPartnerID(long partnerID_);
	Treasure GetMyTreasure (int treasureSId_);
	Partner GetTreasureUser (int treasureSId_);
	void AddNewTreasure (Treasure newTreasure_);
	int GetRandomAbilityMaxValue (int abilityType_);
	Color GetTreasureAbilityColor(int abilityLv_);
    bool IsShowHomepageHint();
}
