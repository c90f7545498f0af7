/*
 * Gives access to the player's holy treasures. It offers a settable list, lookups by int sid or
 * long id, the Partner tied to a treasure, a way to add one, and a homepage hint flag.
 */
using System.Collections.Generic;
using Packet;

public interface IHolyTreasureService
{
    List<HolyTreasure> HolyTreasures { get; set;}

    HolyTreasure GetMyHolyTreasureByID(int holytTreasureSid_);

    HallowsData GetHolyTreasureData(long holyTreasureId_);

    Partner GetHolyTreasureUser(int holytTreasureSid_);

    void AddNewHolyTreasure(HolyTreasure holyTreasure_);

	bool IsShowHomepageHint();
}
