/*
 * Lists one tile per partner table row and orders the tiles by up to three keys. The first open
 * builds the tiles and one shared icon texture. Later opens refresh each tile in place, and both
 * paths end in ApplySort. The sort window passes its three choices to SortPartnerList, which
 * stores them and sorts again. Choosing the tile of an owned partner closes the list and opens the
 * information panel through the partner system.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The partner list of the partner system: one tile for every partner of the table, the owned
/// ones first, in the order the sort window picks.
/// </summary>
public class PartnerListUIControl : MonoBehaviour
{
    [SerializeField]
    private PartnerSystem partnerSystem;
    [SerializeField]
    private UIGrid partnerGrid;
    [SerializeField]
    private UIButton openSelectSortConditionWindowButton;
    [SerializeField]
    private SelectPartnerListSortConditionWindow selectSortConditionWindow;

    /// <summary>
    /// Also the display order, since ApplySort replaces it with the sorted list.
    /// </summary>
    private List<NewSinglePartnerUIControl> singlePartners = new List<NewSinglePartnerUIControl>();
    /// <summary>
    /// Null until the first build has its texture, so it also marks whether the tiles exist.
    /// </summary>
    private DynamicBatchingTexture dbTexture;
    /// <summary>
    /// The primary key is never None, because SortPartnerList maps None to PartnerID.
    /// </summary>
    private PartnerService.PartnerListSortType primarySortType = PartnerService.PartnerListSortType.PartnerID;
    private PartnerService.PartnerListSortType secondarySortType = PartnerService.PartnerListSortType.None;
    private PartnerService.PartnerListSortType thirdSortType = PartnerService.PartnerListSortType.None;

    void Start()
    {
        EventDelegate.Set(openSelectSortConditionWindowButton.onClick, OnOpenSelectSortConditionWindowButtonClickedToDo);
    }

    /// <summary>
    /// Builds the tiles from the single partner prefab, once, with the partners' icons batched in
    /// one texture; later opens only show the list again with the partners' current values.
    /// </summary>
    public void OpenPartnerList(GameObject singlePartner_)
    {
        gameObject.SetActive(true);
        // With a null prefab the list only shows again, without refreshing or sorting.
        if (singlePartner_ != null)
        {
            StartCoroutine(UpdatePartnerList(singlePartner_));
        }
    }

    IEnumerator UpdatePartnerList(GameObject singlePartner_)
    {
        // The first run waits for the batched texture before building tiles, because each tile
        // takes that texture.
        if (dbTexture == null)
        {
            PartnerData[] partnerDatas_ = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>();
            yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(partnerDatas_.Select(x => x.icon).ToArray(), tex_ => dbTexture = tex_));
            foreach (PartnerData partnerData_ in partnerDatas_)
            {
                GameObject go_ = Instantiate(singlePartner_);
                go_.name = "SinglePartner_" + partnerData_.id;
                partnerGrid.AddChild(go_.transform);
                NewSinglePartnerUIControl single_ = go_.GetComponent<NewSinglePartnerUIControl>();
                single_.SetPartner(partnerData_.id, dbTexture, this);
                singlePartners.Add(single_);
            }
        }
        else
        {
            foreach (NewSinglePartnerUIControl single_ in singlePartners)
            {
                // Tiles keep their partner id and only read the partner's current values again.
                single_.SetPartner(single_.PARTNER_ID, dbTexture, this);
            }
        }
        ApplySort();
    }

    public void ClosePartnerList()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Owned partners open their information; a partner not owned yet opens nothing here.
    /// </summary>
    public void OpenPartnerSelected(long partnerID_)
    {
        if (TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerID_) == null)
            return;
        ClosePartnerList();
        partnerSystem.OpenPartnerInformationUI(partnerID_);
    }

    void OnOpenSelectSortConditionWindowButtonClickedToDo()
    {
        selectSortConditionWindow.OpenByScene(primarySortType, secondarySortType, thirdSortType, SortPartnerList);
    }

    public void SortPartnerList(PartnerService.PartnerListSortType primarySortType_, PartnerService.PartnerListSortType secondarySortType_, PartnerService.PartnerListSortType thirdSortType_)
    {
        primarySortType = primarySortType_ == PartnerService.PartnerListSortType.None ? PartnerService.PartnerListSortType.PartnerID : primarySortType_;
        secondarySortType = secondarySortType_;
        thirdSortType = thirdSortType_;
        ApplySort();
    }

    /// <summary>
    /// The primary key orders within the job, the job within the element, all within owned first;
    /// partners not owned keep the id order.
    /// </summary>
    void ApplySort()
    {
        // Each later OrderByDescending is a stable sort, so the order before it breaks ties. The
        // last key applied, ownership, therefore outranks element, element outranks job, and job
        // outranks the primary key.
        IEnumerable<NewSinglePartnerUIControl> sorted_ = singlePartners.OrderBy(x => x.PARTNER_ID);
        switch (primarySortType)
        {
            case PartnerService.PartnerListSortType.PartnerLv:
                // Partners not owned count as level 0.
                sorted_ = sorted_.OrderByDescending(x => x.PARTNER == null ? 0 : x.PARTNER.lv);
                break;
            case PartnerService.PartnerListSortType.StarRank:
                sorted_ = sorted_.OrderByDescending(x => x.PARTNER == null ? 0 : x.PARTNER.starRank);
                break;
        }
        // Turns the job sort member into a job id: Worrior gives 1, and the member whose value is
        // one higher gives 2. It is used only when the key is not None.
        long jobId_ = secondarySortType - PartnerService.PartnerListSortType.Worrior + 1;
        if (secondarySortType != PartnerService.PartnerListSortType.None)
        {
            // Sorting a bool descending puts matching partners first. A row with no job type
            // counts as not matching.
            sorted_ = sorted_.OrderByDescending(x => Data(x).jobType != null && Data(x).jobType.id == jobId_);
        }
        // Same mapping for elements, with Earth giving 1.
        int elementId_ = thirdSortType - PartnerService.PartnerListSortType.Earth + 1;
        if (thirdSortType != PartnerService.PartnerListSortType.None)
        {
            sorted_ = sorted_.OrderByDescending(x => Data(x).elementType != null && Data(x).elementType.id == elementId_);
        }
        // Owned tiles come first, and the result becomes the list kept for later sorts.
        singlePartners = sorted_.OrderByDescending(x => x.PARTNER != null).ToList();

        foreach (NewSinglePartnerUIControl single_ in singlePartners)
        {
            // Each tile is moved out of the grid and added back, so the grid's children follow the
            // sorted order.
            single_.transform.parent = partnerGrid.transform.parent;
            partnerGrid.AddChild(single_.transform);
            // Tiles change the value they show to match the primary key.
            single_.ChangeShowInfo(primarySortType);
        }
    }

    static PartnerData Data(NewSinglePartnerUIControl single_)
    {
        // The table row of the tile's partner, looked up by id on every call.
        return TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(single_.PARTNER_ID);
    }
}
