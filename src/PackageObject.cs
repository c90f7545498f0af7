/*
 * Shows one acquisition package with a toggle that doubles its rewards for a cost. Show resets the
 * toggle and disables its collider. StartCreatePackage then loads the package and builds the money
 * and item slots in coroutines, and only then enables the collider, so the toggle cannot be tapped
 * before the slots exist. OnToggle refuses to turn on once the current double count reaches
 * maxDoubleCount. It ignores the first call that passes that check, and after that starts the
 * double animation on each money and item slot that has an entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 直接顯示 Acquisition 的單一物件
/// </summary>
public class PackageObject : AcquisitionObject
{
    /// 雙倍Toggle
    [SerializeField]
    private UIToggle doubleToggle = null;

    /// <summary>
    ///  雙倍Toggle的點擊判定
    /// </summary>
    [SerializeField]
    private BoxCollider doubleToggleCollider = null;

    /// <summary>
    /// 每次使用雙倍券的花費文字
    /// </summary>
    [SerializeField]
    private UILabel costAmountText = null;

    /// <summary>
    /// 雙倍次數文字
    /// </summary>
    [SerializeField]
    private UILabel doubleCountText = null;

    /// 道具的雙倍組件
    private List<ItemObjectDoubleDynamic> doubleItemList = null;

    /// 通過TOGGLE初始化
    private bool hasToggleInit = false;

    /// 可雙倍的上限次數
    private int maxDoubleCount = 0;

    /// 回傳 Acquisition 的 Package
    public Packet.Package Package { get; private set; }

    /// <summary>
    /// This holds the last toggle state that OnToggle accepted.
    /// </summary>
    public bool IsToggle { get; private set; }

    /// <summary>
    /// 顯示
    /// </summary>
    public void Show(int doubleCount, int _maxDoubleCount)
    {
        this.Init();
        this.maxDoubleCount = _maxDoubleCount;
        this.SetDoubleUI();
        this.SetDoubleCountText(doubleCount);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 開始創建
    /// </summary>
    public IEnumerator StartCreatePackage(string _title, Packet.Package _package)
    {
        this.GetPackageData(_package);
        this.SetUIAnchor();

        // 設置標題
        this.titleText.text = _title;

        // 顯示 金錢
        yield return StartCoroutine(this.CreateMoney());

        // 顯示 道具
        yield return StartCoroutine(CreateItem());

        this.doubleToggleCollider.enabled = true;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        base.Init();

        this.doubleToggle.value = false;
        // The collider stays off until StartCreatePackage has finished building the slots.
        this.doubleToggleCollider.enabled = false;
    }

    /// <summary>
    /// 設置 雙倍UI
    /// </summary>
    private void SetDoubleUI()
    {
        this.costAmountText.text = ParameterData.Find(ParameterEnum.DOUBLE_COST).ToString();
    }

    /// <summary>
    /// 設置 雙倍次數文字
    /// </summary>
    public void SetDoubleCountText(int doubleCount)
    {
        var formatString = string.Empty;
        // doubleCount is the number already used, and the label shows the remaining count. For
        // example, with max 3, using 3 shows 0/3 in the red tag, and using 1 shows 2/3 in the
        // other color.
        var totalDoubleCount = this.maxDoubleCount - doubleCount;

        // 雙倍次數可重置, 當使用至 "0", 數字為紅字
        if (totalDoubleCount <= 0)
        {
            formatString = "([FF0000]{0}[-]/{1})";
        }
        else
        {
            formatString = "([FFFB62]{0}[-]/{1})";
        }

        this.doubleCountText.text = string.Format(formatString,
            totalDoubleCount, this.maxDoubleCount);
    }

    /// <summary>
    /// 取得 Acquisition 所有要掉落的物件
    /// </summary>
    private void GetPackageData(Packet.Package _package)
    {
        // 顯示 Acquisition 內容
        this.Package = _package;
        // The acquisition is split into the inherited money and item lists that the create
        // coroutines read.
        GetAcquisitionData(_package.acquisition);
    }

    /// <summary>
    /// Case 替換至 ItemObjectDoubleDynamic
    /// </summary>
    private IEnumerator CreateItem()
    {
        // 創建元件
        if (this.doubleItemList == null)
        {
            // The list persists across packages, so slots are reused and only the shortfall is
            // created.
            this.doubleItemList = new List<ItemObjectDoubleDynamic>();
        }

        if (itemPacks == null || itemPacks.Count <= 0)
        {
            yield break;
        }

        // 創建/ 重置 道具元件
        var addCount = itemPacks.Count - doubleItemList.Count;

        // 新增道具元件
        if (addCount > 0)
        {
            // For example, 5 packs with 3 slots creates 2 slots, one per frame, while 3 packs with
            // 5 slots creates none.
            while (addCount > 0)
            {
                doubleItemList.Add(CreateUtils.CreateByPrefab<ItemObjectDoubleDynamic>(originItemPrefab,
                    itemGrid.transform));
                addCount--;
                yield return null;
            }
        }

        // 重置道具元件
        for (int i = 0; i < doubleItemList.Count; i++)
        {
            // Every slot is hidden first. Only slots with an entry are refilled below, where their
            // setter's Init reactivates them, so extra slots stay hidden.
            doubleItemList[i].Close();
            yield return null;
        }

        // 重置 道具牆
        itemGrid.gameObject.SetActive(true);

        // 道具牆排列顯示
        for (int i = 0; i < doubleItemList.Count; i++)
        {
            if (i >= itemPacks.Count)
            {
                continue;
            }

            // Packs, equipment and treasures are handled. Any other entry logs a warning, and its
            // slot stays hidden.
            if (this.itemPacks[i] is Packet.Pack)
            {
                Packet.Pack pack = (Packet.Pack)this.itemPacks[i];
                doubleItemList[i].SetItem(pack.detail, pack.amount);
            }
            else if (this.itemPacks[i] is Packet.Equipment)
            {
                doubleItemList[i].SetEquipment((Packet.Equipment)this.itemPacks[i]);
            }
            else if (this.itemPacks[i] is Packet.Treasure)
            {
                doubleItemList[i].SetTreasure((Packet.Treasure)this.itemPacks[i]);
            }
            else
            {
                TeldatiaDebug.LogWarning("PackageObject.CreateItem()：未知的道具類型！");
            }
            // The grid is repositioned after each slot, with a 0.1 s wait, so the slots appear one
            // by one.
            this.itemGrid.Reposition();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 通過 Toggle 變更
    /// </summary>
    public void OnToggle(bool _isToggle)
    {
        // Turning on is refused once ExploreDoubleWindow's current count has reached the maximum.
        // The toggle is forced back off, and IsToggle keeps its previous value.
        if (ExploreDoubleWindow.GetCurrentDouble() >= maxDoubleCount && _isToggle)
        {
            this.doubleToggle.value = false;
            return;
        }

        this.IsToggle = _isToggle;

        // 彈出視窗後初始化
        if (hasToggleInit == false)
        {
            // The first call that gets past the limit check only records the state and starts no
            // animation.
            hasToggleInit = true;
            return;
        }

        // Item進入動態
        for (int i = 0; i < this.moneyList.Count; i++)
        {
            // Only slots with a matching entry in the current package animate.
            if (i >= this.moneyPacks.Count)
            {
                continue;
            }

            StartCoroutine(moneyList[i].StartDynamicDouble(this.IsToggle, false));
        }

        // Item進入動態
        for (int i = 0; i < this.doubleItemList.Count; i++)
        {
            if (i >= this.itemPacks.Count)
            {
                continue;
            }

            // Each slot runs its own coroutine, so all counts animate at the same time.
            StartCoroutine(doubleItemList[i].StartDynamicDouble(this.IsToggle));
        }
    }
}
