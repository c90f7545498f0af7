/*
 * A draw result cell built on ItemObjectBase that shows either a partner or an item, with its
 * name, a NEW mark when it was not owned before, and a bonus marker. The amount reads as "x N",
 * and the name label moves up to a fixed height whenever the amount is above 1.
 */
using Packet;
using UnityEngine;

public class KachaResultItemObject : ItemObjectBase
{
	const float ITEM_NAME_Y = 22.9f;
	const string AMOUNT_STRING_FORMAT = "x {0}";
	
	[SerializeField]
	private UILabel nameText;
	
	[SerializeField]
	private UISprite newIcon;
	
	[SerializeField]
	private GameObject bonus;
	
	protected override void Init()
	{
		nameText.text = string.Empty;
		newIcon.enabled = false;
		bonus.SetActive(false);
		
		base.Init();
	}
	
	public void SetPartner(Packet.Partner _partner, bool everGet, bool isBonus)
	{
		SetPartner(_partner);
		// For a null partner only the base call runs, and the name, NEW mark and bonus are left
		// untouched.
		if (_partner == null)
		{
			return;
		}
		
		SetNameText(_partner.detail.name);
		newIcon.enabled = !everGet;
		bonus.SetActive(isBonus);
	}
	
	public void SetItem(ItemAmount itemAmount, bool everGet, bool isBonus)
	{
		if (itemAmount == null)
		{
			gameObject.SetActive(false);
			return;
		}
		base.SetItem(itemAmount.item, itemAmount.amount);
		if (itemAmount.item == null)
		{
			return;
		}
		
		SetNameText(itemAmount.item.name);
		newIcon.enabled = !everGet;
		bonus.SetActive(isBonus);
	}
	
	protected override void SetItemAmountText()
	{
		itemAmountText.text = string.Format(AMOUNT_STRING_FORMAT, itemAmount);
	}
	
	private void SetNameText(string _nameText)
	{
		nameText.text = _nameText;
		
		Vector3 nameTextPos = nameText.transform.localPosition;
		// With an amount of 3 the name moves to y 22.9; with an amount of 1 or less it stays at 0.
		nameTextPos.y = itemAmount > 1 ? ITEM_NAME_Y : 0f;
		nameText.transform.localPosition = nameTextPos;
	}
}
