using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The bag's equipment slices, each with the amount held; a tap shows the equipment the slices
/// make. After a compose the new equipment's details are shown.
/// </summary>
public class EquipSliceListController : MonoBehaviour
{
    [SerializeField]
    private UIGrid sliceGrid;
    [SerializeField]
    private CompositeEquipInfo compositeEquipInfo;

    private Dictionary<long, UILabel> sliceAmounts = new Dictionary<long, UILabel>();

    void Start()
    {
        IBagService bagService_ = TeldatiaModuleManager.dataModule.bagService;
        foreach (Packet.Pack pack_ in bagService_.items.Where(x => TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(x.itemId) != null).OrderBy(x => x.itemId))
        {
            long itemId_ = pack_.itemId;
            GameObject slice_ = new GameObject("EquipSlice_" + itemId_);
            slice_.transform.SetParent(sliceGrid.transform, false);
            sliceAmounts[itemId_] = slice_.AddComponent<UILabel>();
            EventDelegate.Set(slice_.AddComponent<UIButton>().onClick, () => compositeEquipInfo.UpdateCompositeEquipInfo(bagService_.FindByItemId(itemId_)));
            UpdateSpecificEquipSliceUI(itemId_);
        }
        sliceGrid.Reposition();
    }

    /// <summary>
    /// The slice's amount now held; the slice leaves the list when none is left.
    /// </summary>
    public void UpdateSpecificEquipSliceUI(long sliceItemId_)
    {
        UILabel amount_;
        if (!sliceAmounts.TryGetValue(sliceItemId_, out amount_))
            return;
        int held_ = TeldatiaModuleManager.dataModule.bagService.FindByItemId(sliceItemId_).amount;
        amount_.text = held_.ToString();
        amount_.gameObject.SetActive(held_ > 0);
        sliceGrid.Reposition();
    }

    public void OpenSpecificEquip(int equipmentSid_)
    {
        compositeEquipInfo.ClearCompositeEquipInfo();
        EquipmentSystemDetilWindow.OpenByResources(TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(equipmentSid_));
    }
}
