/*
 * Shows the tooltip for its item data while the bound listener reports a press. With no data set,
 * presses are ignored, so cleared slots show nothing.
 */
using UnityEngine;

public class VIPLongPressListener : MonoBehaviour {

    [SerializeField]
    private ItemData materialItemData;
    [SerializeField]
    private LongPressListener longPressListener;


    void Start(){
        longPressListener.onLongPress = OnLongPress;
    }

    public void SetItemData(ItemData _itemData) {
        materialItemData = _itemData;
    }

    public void ClearItemData() {
        materialItemData = null;
    }

    public void OnLongPress(GameObject pressObj, bool isPress) {
        if(materialItemData == null) return;
        if (isPress) {
            TeldatiaModuleManager.guiModule.ShowItemTooltipResetPosition(pressObj, materialItemData);

        } else {
            TeldatiaModuleManager.guiModule.HideItemTooltipOnTop();
        }
    }
}
