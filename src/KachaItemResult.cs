/*
 * Shows the name, new badge and amount of one drawn item. A null entry or null item closes the row
 * and logs a warning. The touch tip is hidden on every show until OpenTouchTip is called.
 */
using UnityEngine;
using Packet;

public class KachaItemResult : MonoBehaviour
{
    [SerializeField]
    private UILabel itemNameText;

    [SerializeField]
    private UISprite newIcon;

    [SerializeField]
    private UILabel getAmountText;

    [SerializeField]
    private UILabel touchTipText;

    public void ShowItem(ItemAmount itemAmount, bool isNew)
    {
        if (itemAmount == null || itemAmount.item == null)
        {
            Close();
            // The cast to object gives both branches of the conditional a common type with the
            // string.
            TeldatiaDebug.LogWarning("KachaItemResult.ShowItem()：ItemAmount.item = null！！ItemId = " + (itemAmount != null ? (object)itemAmount.itemId : "null"));
            return;
        }
        gameObject.SetActive(true);
        itemNameText.text = itemAmount.item.name;
        newIcon.enabled = isNew;
        // Example: equipment with amount 1 shows no amount, while a non-equipment item with amount
        // 1 shows "X1".
        if (itemAmount.item.IsEquipment() && itemAmount.amount <= 1)
        {
            getAmountText.text = string.Empty;
            getAmountText.gameObject.SetActive(false);
        }
        else
        {
            getAmountText.gameObject.SetActive(true);
            getAmountText.text = string.Format("X{0}", itemAmount.amount);
        }
        touchTipText.enabled = false;
    }

	public void Close()
	{
		gameObject.SetActive(false);
	}

    public void OpenTouchTip()
    {
        touchTipText.enabled = true;
    }
}
