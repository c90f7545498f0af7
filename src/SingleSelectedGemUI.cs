/*
 * Shows one gem from the bag in the inlay selection list and reports its item id to the
 * SelectInlaidGemWindow on tap. GEM_ITEM_ID stays -1 until SetGem runs, and SwitchButton only
 * enables or disables the button.
 */
using UnityEngine;

/// <summary>
/// One gem of the bag in the inlay list: icon, name and amount held; a tap picks it.
/// </summary>
public class SingleSelectedGemUI : MonoBehaviour
{
    [SerializeField]
    private UIButton gemButton;
    [SerializeField]
    private UITexture gemIcon;
    [SerializeField]
    private UILabel gemName;
    [SerializeField]
    private UILabel gemAmount;

    private long gemItemId = -1;
    private SelectInlaidGemWindow selectWindow;

    public long GEM_ITEM_ID
    {
        get { return gemItemId; }
    }

    void Start()
    {
        EventDelegate.Set(gemButton.onClick, OnGemButtonClickedToDo);
    }

    public void SetGem(long gemItemId_, SelectInlaidGemWindow selectWindow_, DynamicBatchingTexture dbTexture_)
    {
        gemItemId = gemItemId_;
        selectWindow = selectWindow_;
        // The object name ends with the item id, so item 501 gives SingleSelectedGem_501.
        gameObject.name = "SingleSelectedGem_" + gemItemId;
        ItemData gemData_ = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(gemItemId);
        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(dbTexture_, gemData_.spriteName, gemIcon);
        gemName.text = gemData_.name;
        // The amount is read from the bag once per SetGem and is not refreshed when the bag
        // changes.
        gemAmount.text = TeldatiaModuleManager.dataModule.bagService.FindByItemId(gemItemId).amount.ToString();
    }

    public void SwitchButton(bool isOpen_)
    {
        gemButton.isEnabled = isOpen_;
    }

    void OnGemButtonClickedToDo()
    {
        selectWindow.GemSelected(gemItemId);
    }
}
