/*
 * SetItem fills the slot and shows it. ClearItem empties and hides it, and afterwards a tap does
 * nothing because material is null. The button is bound once in Start, and SwitchButton only
 * enables or disables it.
 */
using UnityEngine;

/// <summary>
/// One material a forge or evolve needs: icon, held and needed amounts (red when short); a tap
/// shows where to get it.
/// </summary>
public class SingleEquipMaterial : MonoBehaviour
{
    [SerializeField]
    private UIButton materialButton;
    [SerializeField]
    private UITexture materialIcon;
    [SerializeField]
    private UILabel amount;

    private ItemData material;

    void Start()
    {
        EventDelegate.Set(materialButton.onClick, OnMaterialButtonClickedToDo);
    }

    public void SetItem(ItemData material_, int needAmount_)
    {
        material = material_;
        gameObject.SetActive(true);
        GUIModule.SetTexture(materialIcon, material.spriteName);
        // The held amount is read from the bag once per SetItem. The label stays the same when the
        // bag changes, until SetItem runs again.
        int heldAmount_ = TeldatiaModuleManager.dataModule.bagService.FindByItemId(material.id).amount;
        // Example: held 3 with need 5 picks the first color tag and shows 3/5. Held 5 meets the
        // need and uses the second tag.
        amount.text = (heldAmount_ < needAmount_ ? "[FF0000]" : "[FFFFFF]") + heldAmount_ + "/" + needAmount_;
    }

    public void ClearItem()
    {
        material = null;
        materialIcon.mainTexture = null;
        amount.text = string.Empty;
        gameObject.SetActive(false);
    }

    public void SwitchButton(bool isOpen_)
    {
        materialButton.isEnabled = isOpen_;
    }

    void OnMaterialButtonClickedToDo()
    {
        if (material != null)
            GetEquipMaterialHintWindow.OpenByResources(material, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint);
    }
}
