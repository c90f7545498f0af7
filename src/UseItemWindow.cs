/*
 * Quantity picker for using an item: on enable it adopts usedItem, sets the selectable maximum
 * (capped at maxCount for effect 18), fills the labels and starts at the maximum. The slider
 * fraction maps to a count, and nowAmount holds the current choice.
 */
using UnityEngine;
using Packet;

public class UseItemWindow : FrontView
{
	[Tooltip("bar條上的數字")]
	public UILabel ThurmText;

	[Tooltip("bar條")]
	public UISlider SliderBar;

	[Tooltip("道具texture")]
	public UITexture TextureIcon;

	[Tooltip("道具名稱")]
	public UILabel ItemName;

	[Tooltip("目前持有")]
	public UILabel ItemText;

	[Tooltip("背包")]
	public BagView Bag;

	[Tooltip("所需鑰匙數量")]
	public UILabel KeyCount;

	private Pack thisItem;
	public Pack usedItem;
	int itemAmount;
	public  int nowAmount;
	bool limitMax;
	Pack chestKey;
	int maxCount = 10;
	int minCount = 1;
	// Use this for initialization
	private void OnEnable ()
	{
		// When no usedItem is set, the previous thisItem is kept.
		if (usedItem != null)
		{
			thisItem = usedItem;
		}

		#region 功能道具

		if (thisItem.detail.effect == 18)
		{
			if (thisItem.amount > maxCount)
			{
				limitMax = true;
				itemAmount = maxCount;
			} else
			{
				limitMax = false;
				itemAmount = thisItem.amount;
			}
		} else
		{
			limitMax = false;
			itemAmount = thisItem.amount;
		}

		#endregion
        
		Bag.SetBagIcon (thisItem.detail.spriteName, TextureIcon);

		ItemName.text = thisItem.detail.name.ToString ();
		ItemText.text = thisItem.amount.ToString ();

		AmountToMax ();
	}

	public void OpenByScene ()
	{
		Open (null);
	}

	public void OnAmountChang (float amount)
	{
		// The fraction is scaled and rounded up, with a floor of 1: itemAmount 7 at 0.5 gives
		// ceil(3.5) = 4, and 0 gives 0, raised to 1.
		int value = Mathf.CeilToInt (itemAmount * amount);
		if (value < 1)
		{
			value = 1;
		}
		UpdateThurm (value);
	}

	public void UpdateThurm (int value)
	{
		nowAmount = value;

		ThurmText.text = value.ToString ();

		if (KeyCount != null)
		{
			KeyCount.text = value.ToString ();
		}
	}

	public void sliderBar (int value)
	{
		UpdateThurm (value);

		// Float division places the handle: a value of 1 out of 10 gives 0.1.
		SliderBar.value = (float)value / (float)itemAmount;
	}

	public void AmountToMax ()
	{
		if (limitMax)
		{
			sliderBar (maxCount);
		} else
		{
			sliderBar (itemAmount);
		}
	}

	public void AmountToMin ()
	{
		sliderBar (minCount);
	}
}
