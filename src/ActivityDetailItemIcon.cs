/*
 * Displays one reward item's amount and fragment icon, and shows its tooltip while the item is
 * long-pressed.
 */
using UnityEngine;
using Packet;

public class ActivityDetailItemIcon : MonoBehaviour {
    [Tooltip("道具數量")]
    public UILabel AmountLabel;

    public ItemAmount thisItem;

    public UISprite SliceIcon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // While thisItem is set, the amount label and the fragment icon are refreshed every frame,
        // and the long-press handler is bound again.
        if(thisItem != null){
            AmountLabel.text = thisItem.amount.ToString();

            TeldatiaNGUITools.SetSliceIcon(SliceIcon, thisItem.item);

            var tmpListener = GetComponent<LongPressListener>();
            if (tmpListener != null) {
                tmpListener.onLongPress = OnLongPress;
            }
        }
	}

    public void OnLongPress(GameObject pressObj, bool isPress) {
        if (isPress) {
            TeldatiaModuleManager.guiModule.ShowItemTooltipResetPosition(pressObj, thisItem.item);
        } else {
            TeldatiaModuleManager.guiModule.HideItemTooltipOnTop();
        }
    }
}
