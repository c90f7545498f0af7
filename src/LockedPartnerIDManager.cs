using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Partners not open to players yet: the ids of the LockedPartnerData table.
/// </summary>
public static class LockedPartnerIDManager
{
    public static List<long> LockedPartnerIDs
    {
        get { return TeldatiaModuleManager.dataModule.LoadSourceData<LockedPartnerData>().Select(x => x.id).ToList(); }
    }
}
