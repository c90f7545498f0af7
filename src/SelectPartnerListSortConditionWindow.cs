/*
 * Modal window for choosing three partner-list sort criteria: a primary key (level or star rank,
 * else partner ID), a job group (warrior, shooting, magic or none) and an element group (earth,
 * water, fire, wind or none). OpenByScene seeds the three choices from the caller, stores its
 * callback and opens the window. Each button toggles its own group and refreshes the hint markers.
 * Confirm passes the three choices to the callback and then closes the same way as the close
 * button, which resets every choice to None. Nothing reaches the caller unless confirm is pressed.
 */
using UnityEngine;

using System;

public class SelectPartnerListSortConditionWindow : FrontView {
    [SerializeField] UIButton closeButton;
    
    [SerializeField] UIButton confirmButton;
	[SerializeField] UIButton lvSortButton;
    [SerializeField] UIButton starRankSortButton;
	[SerializeField] GameObject lvSortHint;
	[SerializeField] GameObject starRankSortHint;
    [SerializeField] UIButton worriorSortButton;
    [SerializeField] UIButton shootingSortButton;
    [SerializeField] UIButton magicianSortButton;
    [SerializeField] GameObject worriorSortHint;
    [SerializeField] GameObject shootingSortHint;
    [SerializeField] GameObject magicSortHint;
    [SerializeField] UIButton earthSortButton;
    [SerializeField] UIButton waterSortButton;
    [SerializeField] UIButton fireSortButton;
    [SerializeField] UIButton windSortButton;
    [SerializeField] GameObject earthSortHint;
    [SerializeField] GameObject waterSortHint;
    [SerializeField] GameObject fireSortHint;
    [SerializeField] GameObject windSortHint;


    /// <summary>
    /// The pending choices, changed only by this window's buttons and delivered to the caller on
    /// confirm.
    /// </summary>
    PartnerService.PartnerListSortType primarySortType;
	PartnerService.PartnerListSortType secondarySortType;
    PartnerService.PartnerListSortType thirdSortType;
    /// <summary>
    /// Called with the primary, secondary and third choices in that order.
    /// </summary>
    Action<PartnerService.PartnerListSortType,PartnerService.PartnerListSortType,PartnerService.PartnerListSortType> confirmFunc;

    void Start()
    {
		// EventDelegate.Set replaces any handlers already on each button's onClick, so the wiring
		// here does not stack with earlier handlers.
		EventDelegate.Set(closeButton.onClick, new EventDelegate.Callback(OnCloseButtonClickedToDo));
        EventDelegate.Set(confirmButton.onClick, new EventDelegate.Callback(OnConfirmButtonClickedToDo));
		EventDelegate.Set(lvSortButton.onClick, new EventDelegate.Callback(OnLvSortButtonClickedToDo));
		EventDelegate.Set(starRankSortButton.onClick, new EventDelegate.Callback(OnStarRankSortButtonClickedToDo));
        EventDelegate.Set(worriorSortButton.onClick, new EventDelegate.Callback(OnWorriorSortButtonClickedToDo));
		EventDelegate.Set(shootingSortButton.onClick, new EventDelegate.Callback(OnShootingSortButtonClickedToDo));
		EventDelegate.Set(magicianSortButton.onClick, new EventDelegate.Callback(OnMagicSortButtonClickedToDo));
		EventDelegate.Set(earthSortButton.onClick, new EventDelegate.Callback(OnEarthSortButtonClickedToDo));
        EventDelegate.Set(waterSortButton.onClick, new EventDelegate.Callback(OnWaterSortButtonClickedToDo));
		EventDelegate.Set(fireSortButton.onClick, new EventDelegate.Callback(OnFireSortButtonClickedToDo));
		EventDelegate.Set(windSortButton.onClick, new EventDelegate.Callback(OnWindSortButtonClickedToDo));
    }

	public void OpenByScene(PartnerService.PartnerListSortType primarySortType_, PartnerService.PartnerListSortType secondarySortType_, PartnerService.PartnerListSortType thirdSortType_, Action<PartnerService.PartnerListSortType,PartnerService.PartnerListSortType,PartnerService.PartnerListSortType> confirmFunc_)
    {
		primarySortType = primarySortType_;
		secondarySortType = secondarySortType_;
        thirdSortType = thirdSortType_;
		// The hints are refreshed before Open, so the window first appears showing the caller's
		// current choices.
		UpdateSelectHint();
		confirmFunc = confirmFunc_;
		Open();
    }
    
	/// <summary>
	/// Each hint is lit by comparing one field to one value, so at most one hint per group is
	/// active. A value outside a group's buttons lights none of them, such as None or PartnerID for
	/// the primary group.
	/// </summary>
	void UpdateSelectHint()
    {
		lvSortHint.SetActive(primarySortType == PartnerService.PartnerListSortType.PartnerLv);
		starRankSortHint.SetActive(primarySortType == PartnerService.PartnerListSortType.StarRank);
        worriorSortHint.SetActive(secondarySortType == PartnerService.PartnerListSortType.Worrior);
		shootingSortHint.SetActive(secondarySortType == PartnerService.PartnerListSortType.Shooting);
		magicSortHint.SetActive(secondarySortType == PartnerService.PartnerListSortType.Magic);
		earthSortHint.SetActive(thirdSortType == PartnerService.PartnerListSortType.Earth);
		waterSortHint.SetActive(thirdSortType == PartnerService.PartnerListSortType.Water);
		fireSortHint.SetActive(thirdSortType == PartnerService.PartnerListSortType.Fire);
		windSortHint.SetActive(thirdSortType == PartnerService.PartnerListSortType.Wind);
    }

    void OnCloseButtonClickedToDo()
    {
		// Clears the choices and hints before closing, so dismissing the window discards whatever
		// was toggled. Confirm also routes through here, but only after the callback has received
		// the values.
		primarySortType = PartnerService.PartnerListSortType.None;
		secondarySortType = PartnerService.PartnerListSortType.None;
        thirdSortType = PartnerService.PartnerListSortType.None;
        UpdateSelectHint();
		OnClose();
    }

    void OnConfirmButtonClickedToDo()
    {
        // With no callback the window still closes and resets, and the choices are lost.
        if(confirmFunc != null)
        {
			confirmFunc(primarySortType, secondarySortType, thirdSortType);
        }
		OnCloseButtonClickedToDo();
    }

	void OnLvSortButtonClickedToDo()
	{
		// A second press on the active primary key falls back to PartnerID, not None, so the
		// primary group always keeps a sort key. Example: StarRank, press level, gives PartnerLv;
		// press level again, gives PartnerID.
		if(primarySortType == PartnerService.PartnerListSortType.PartnerLv)
		{
            primarySortType = PartnerService.PartnerListSortType.PartnerID;
        }
        else
        {
			primarySortType = PartnerService.PartnerListSortType.PartnerLv;
        }
		UpdateSelectHint();
	}

	void OnStarRankSortButtonClickedToDo()
	{
		if(primarySortType == PartnerService.PartnerListSortType.StarRank)
		{
            primarySortType = PartnerService.PartnerListSortType.PartnerID;
        }
        else
        {
			primarySortType = PartnerService.PartnerListSortType.StarRank;
        }
		UpdateSelectHint();
	}

    void OnWorriorSortButtonClickedToDo()
    {
        // Job buttons toggle between their own value and None, and pressing another job replaces
        // the current one. Example: Worrior, press shooting, gives Shooting; press shooting again,
        // gives None.
        if (secondarySortType == PartnerService.PartnerListSortType.Worrior)
        {
            secondarySortType = PartnerService.PartnerListSortType.None;
        }
        else
        {
            secondarySortType = PartnerService.PartnerListSortType.Worrior;
        }
        UpdateSelectHint();
    }

    void OnShootingSortButtonClickedToDo()
    {
        if (secondarySortType == PartnerService.PartnerListSortType.Shooting)
        {
            secondarySortType = PartnerService.PartnerListSortType.None;
        }
        else
        {
            secondarySortType = PartnerService.PartnerListSortType.Shooting;
        }
        UpdateSelectHint();
    }

	void OnMagicSortButtonClickedToDo()
	{
        if (secondarySortType == PartnerService.PartnerListSortType.Magic)
		{
            secondarySortType = PartnerService.PartnerListSortType.None;
		}
		else
		{
            secondarySortType = PartnerService.PartnerListSortType.Magic;
		}
        UpdateSelectHint();
	}

    void OnEarthSortButtonClickedToDo()
    {
        // Element buttons follow the same toggle rule as the job group: a second press clears the
        // group to None, and a different element replaces the current one.
        if (thirdSortType == PartnerService.PartnerListSortType.Earth)
		{
            thirdSortType = PartnerService.PartnerListSortType.None;
		}
		else
		{
            thirdSortType = PartnerService.PartnerListSortType.Earth;
		}
        UpdateSelectHint();
	}

    void OnWaterSortButtonClickedToDo()
    {
        if (thirdSortType == PartnerService.PartnerListSortType.Water)
        {
            thirdSortType = PartnerService.PartnerListSortType.None;
        }
        else
        {
            thirdSortType = PartnerService.PartnerListSortType.Water;
        }
        UpdateSelectHint();
    }

    void OnFireSortButtonClickedToDo()
	{
        if (thirdSortType == PartnerService.PartnerListSortType.Fire)
		{
            thirdSortType = PartnerService.PartnerListSortType.None;
		}
		else
		{
            thirdSortType = PartnerService.PartnerListSortType.Fire;
		}
        UpdateSelectHint();
	}

    void OnWindSortButtonClickedToDo()
	{
        if (thirdSortType == PartnerService.PartnerListSortType.Wind)
		{
            thirdSortType = PartnerService.PartnerListSortType.None;
		}
		else
		{
            thirdSortType = PartnerService.PartnerListSortType.Wind;
		}
        UpdateSelectHint();
	}
}
