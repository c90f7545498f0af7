/*
 * Fills the suit panel for one suit group from the equip service's SuitData rows, or clears and
 * hides it when the group has none.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// A suit's name and what each count of its pieces adds.
/// </summary>
public class SuitInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel suitName;
    [SerializeField]
    private UILabel suitEffect;

    public void UpdateSuitInfo(Packet.Partner partner_, int suitGroup_)
    {
        SuitData[] suitDatas_ = TeldatiaModuleManager.dataModule.equipService.GetSuitDatasByGroupID(suitGroup_);
        if (suitDatas_.Length <= 0)
        {
            ClearSuitInfo();
            return;
        }
        gameObject.SetActive(true);
        suitName.text = suitDatas_[0].name;
        // Each row gives one line: its equipCount, a colon and its buff text, such as 2: followed
        // by the text. The name comes from the first row only.
        suitEffect.text = string.Join("\n", suitDatas_.Select(x => x.equipCount + ": " + x.buffDescription).ToArray());
    }

    public void ClearSuitInfo()
    {
        suitName.text = string.Empty;
        suitEffect.text = string.Empty;
        gameObject.SetActive(false);
    }
}
