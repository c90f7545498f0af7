using System.Collections;
using UnityEngine;

/// <summary>
/// The homepage's treasure view: the list of the player's holy treasures, and the info of the one
/// picked. Going back closes the info first, then leaves for the homepage.
/// </summary>
public class TreasureSystemEntrance : View
{
    public enum TreasureLayerEnum
    {
        holyTreasureList,
        holyTreasureInfo,
    }

    [SerializeField]
    private HomepageHolyTreasureSystem homepageHolyTreasureSystem;

    public TreasureLayerEnum currentTreasureLayerEnum = TreasureLayerEnum.holyTreasureList;

    protected override IEnumerator OnStart(object param)
    {
        homepageHolyTreasureSystem.OpenHolyTreasureSystem(this);
        yield break;
    }

    public override void OnBack()
    {
        if (currentTreasureLayerEnum == TreasureLayerEnum.holyTreasureInfo)
        {
            homepageHolyTreasureSystem.ClearHolyTreasureInfo();
            homepageHolyTreasureSystem.UpdateSpecificHolyTreasureUser();
            currentTreasureLayerEnum = TreasureLayerEnum.holyTreasureList;
            return;
        }
        homepageHolyTreasureSystem.CloseHomepageHolyTreasureSystem();
        base.OnBack();
    }
}
