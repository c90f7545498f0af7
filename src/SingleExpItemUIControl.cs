/*
 * One experience item button in the partner level-up panel. SetItemID looks up the bag entry and
 * stores the panel and bonus flag. It must run before Start, which reads the item to load the
 * icon, show the owned amount and hook up the listeners. Tapping or holding asks the panel to use
 * an item, and the decrease listener asks it to return one. IncreaseUsedAmount and
 * DecreaseUsedItemAmount keep the used count and show it as "used/owned". While a button is held,
 * the request repeats every 0.1 seconds.
 */
using UnityEngine;


using System.Collections;
using Packet;

public class SingleExpItemUIControl : MonoBehaviour {
    private Pack item;
    private int usedAmount;
    private UpPartnerLvUIControl upPartnerLvUI;
    private bool isBonus;

    [SerializeField] UITexture itemIcon;
    [SerializeField] UIButton button;
    [SerializeField] UILabel itemAmount;
	[SerializeField] LongPressListener longPressListener;
	[SerializeField] GameObject decreaseButton;
	[SerializeField] LongPressListener decreaseLongPressListener;
    [SerializeField] GameObject bonusHint;

    public Pack ITEM
    {
        get{ return item; }
    }
    public int USED_AMOUNT
    {
		get{ return usedAmount; }
    }

    public void SetItemID(long itemID_, UpPartnerLvUIControl upPartnerLvUI_, bool isBonus_)
    {
        item = TeldatiaModuleManager.dataModule.bagService.FindByItemId(itemID_);
        // A negative id means the item was not found in the bag, so the button is destroyed. The
        // assignments after this line still run.
        if (item.id < 0)
        {
            DestroyImmediate(gameObject);
        }
        upPartnerLvUI = upPartnerLvUI_;
        isBonus = isBonus_;
    }

    void Start()
    {
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(item.detail.spriteName, (tex_) => {

            itemIcon.mainTexture = tex_;

        }));
        button.normalSprite = item.detail.spriteName;
        button.hoverSprite = item.detail.spriteName;
        button.pressedSprite = item.detail.spriteName;
        button.disabledSprite = item.detail.spriteName;
		// NGUI color markup: white while nothing is used, yellow once the display switches to
		// used/owned.
		itemAmount.text = "[FFFFFF]" + item.amount;
        bonusHint.SetActive(isBonus);

        longPressListener.onClick += new UIEventListener.VoidDelegate(OnClickedToDo);
		longPressListener.onLongPress += new LongPressListener.OnLongPress(OnClickedToDo);
		decreaseLongPressListener.onClick += new UIEventListener.VoidDelegate(OnDecreaseClickedToDo);
        decreaseLongPressListener.onLongPress += new LongPressListener.OnLongPress(OnDecreaseClickedToDo);
    }

    public void SwicthCannotSelectHint(bool isSelected_)
    {

    }

    void OnClickedToDo(GameObject go_)
    {
        upPartnerLvUI.UseItem(item.itemId);
    }

	void OnClickedToDo(GameObject go_, bool isPress_)
	{
		// The coroutine is started by name so it can be stopped by name. Stopping first keeps two
		// repeat loops from running at once, and release stops the loop.
		if(isPress_)
		{
            StopCoroutine("LongPressToDo");
			StartCoroutine("LongPressToDo", go_);
		}
		else
		{
			StopCoroutine("LongPressToDo");
		}
	}

	IEnumerator LongPressToDo(GameObject go_)
	{
        // Each tick asks the panel for one more item. The loop ends when a panel message is
        // showing or when the used count equals the owned amount. Example: with 3 owned and 0
        // used, ticks at 0, 0.1 and 0.2 seconds bring the count to 3 if the panel accepts each,
        // and the loop exits.
        while (gameObject != null)
        {
			if(gameObject == null)
			{
                break;
			}
			if (upPartnerLvUI.isMessageShowing == true)
			{
				break;
			}
            OnClickedToDo(go_);
            if (usedAmount == item.amount)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
	}

    void OnDecreaseClickedToDo(GameObject go_)
    {
        upPartnerLvUI.UnuseItem(item.itemId);
    }

	void OnDecreaseClickedToDo(GameObject go_, bool isPress_)
	{
        if (isPress_)
		{
			StopCoroutine("DecreaseLongPressToDo");
			StartCoroutine("DecreaseLongPressToDo", go_);
        }
        else
        {
			StopCoroutine("DecreaseLongPressToDo");
        }
	}

    IEnumerator DecreaseLongPressToDo(GameObject go_)
    {
		// Mirrors the increase loop and stops once the used count reaches zero.
		while (gameObject != null)
		{
			if (gameObject == null)
			{
				break;
			}
			if (upPartnerLvUI.isMessageShowing == true)
			{
				break;
			}
			OnDecreaseClickedToDo(go_);
			if (usedAmount <= 0)
			{
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
    }

    public void IncreaseUsedAmount()
    {
        usedAmount += 1;
		itemAmount.text = "[FFFF00]" + usedAmount + "/" + item.amount;
        // The decrease button appears as soon as at least one item is used and hides again when
        // the count drops to zero.
        if (usedAmount > 0)
        {
            decreaseButton.SetActive(true);
        }
    }

	public void DecreaseUsedItemAmount()
	{
		usedAmount -= 1;
        itemAmount.text = "[FFFF00]" + usedAmount + "/" + item.amount;
		if(usedAmount <= 0)
		{
            decreaseButton.SetActive(false);
		}
	}

    public void ResetAmount()
    {
		// Restores the owned-amount display and clears the used count and decrease button.
		itemAmount.text = "[FFFFFF]" + item.amount;
        usedAmount = 0;
		decreaseButton.gameObject.SetActive(false);
    }

    public void Destroy()
    {
		DestroyImmediate(gameObject);
    }
}
