using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the player's holy treasures and answers lookups on the hallows table.
/// </summary>
public class HolyTreasureService : ServiceBase, IHolyTreasureService {

    private List<HolyTreasure> holyTreasures = new List<HolyTreasure>();

    private HallowsData[] hallowsDatas;

    public List<HolyTreasure> HolyTreasures {
        get { return holyTreasures; }
        set { holyTreasures = value; }
    }

    /// <summary>
    /// 用玩家持有的聖物ID查詢，不是聖物表的ID。
    /// </summary>
    public HolyTreasure GetMyHolyTreasureByID(int holytTreasureSid_) {
        if (holyTreasures == null) {
            return null;
        }

        return holyTreasures.FirstOrDefault(x => x.id == holytTreasureSid_);
    }

    public HallowsData GetHolyTreasureData(long holyTreasureId_) {
        if (hallowsDatas == null || hallowsDatas.Length <= 0) {
            hallowsDatas = TeldatiaModuleManager.dataModule.LoadSourceData<HallowsData>();
        }

        return hallowsDatas.FirstOrDefault(x => x.id == holyTreasureId_);
    }

    /// <summary>
    /// Returns the partner that wears the holy treasure, or null.
    /// </summary>
    public Partner GetHolyTreasureUser(int holytTreasureSid_) {
        var partners = TeldatiaModuleManager.dataModule.partnerService.partners;
        if (partners == null) {
            return null;
        }

        return partners.FirstOrDefault(x => x.holyTreasureSid > 0 && x.holyTreasureSid == holytTreasureSid_);
    }

    public void AddNewHolyTreasure(HolyTreasure holyTreasure_) {
        if (holyTreasures.Contains(holyTreasure_)) {
            return;
        }

        holyTreasure_.IsNew = true;
        holyTreasures.Add(holyTreasure_);
    }

    /// <summary>
    /// Whether a holy treasure gained since the player last looked at the list is waiting.
    /// </summary>
    public bool IsShowHomepageHint() {
        return holyTreasures.Any(x => x.IsNew);
    }
}
