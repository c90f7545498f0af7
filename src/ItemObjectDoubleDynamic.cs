/*
 * An item slot that can animate its count up to a multiplied total for a double-reward toggle.
 * StartDynamicDouble stops running animations and runs DynamicDouble, which updates the
 * multiplier. It then either snaps back to the base amount or counts up through DynamicAdd one
 * unit at a time over about half a second. currentDoubleAmount holds the shown total between runs.
 * After each run, CheckBagItemAmount chooses between the doubled label, the normal label and the
 * bag-full marker.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 顯示道具視窗
/// </summary>
public class ItemObjectDoubleDynamic : ItemObjectBase
{
    /// 動態秒數
    protected const float DYNAMIC_SEC = 0.5f;

    /// 動態音效
    protected const string DYNAMIC_SOUND = "Swipe";

    /// 道具數量雙倍文字
    [SerializeField]
    protected UILabel itemDoubleAmountText = null;

    /// 雙倍物件
    [SerializeField]
    private GameObject itemDoubleObject = null;

    /// 目前數量
    private int currentDoubleAmount = 0;

    /// 雙倍倍數
    protected int multiple = 1;

    /// 雙倍 Coroutine
    private Coroutine dynamicDoubleCoroutine = null;

    /// 動態添加數字 Coroutine
    private Coroutine dynamicAddCoroutine = null;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Init()
    {
        this.multiple = 1;
        this.currentDoubleAmount = 0;

        this.itemDoubleAmountText.enabled = false;

        // Stopping both coroutines keeps an earlier animation from writing to the labels after the
        // slot is refilled.
        this.StopDynamicDouble();
        this.StopDynamicAdd();

        this.itemDoubleObject.SetActive(false);

        base.Init();
    }

    public override void SetItem(ItemData _itemData, int _itemAmount)
    {
        base.SetItem(_itemData, _itemAmount);

        if (_itemData == null)
        {
            return;
        }
        // The doubled label starts at the base amount, and currentDoubleAmount is the baseline
        // that the next count-up adds from.
        this.SetItemDoubleAmountText(_itemAmount);
        this.currentDoubleAmount = _itemAmount;
    }

    #region Dynamic Add

    /// <summary>
    /// 進入動態雙倍
    /// </summary>
    public IEnumerator StartDynamicDouble(bool isDouble, bool isPlaySE = false, bool isLucky = false)
    {
        // Both coroutines are stopped first so that quick repeated toggles do not leave two
        // count-ups incrementing currentDoubleAmount together.
        this.StopDynamicDouble();
        this.StopDynamicAdd();

        this.dynamicDoubleCoroutine = StartCoroutine(this.DynamicDouble(isDouble, isPlaySE, isLucky));
        yield return this.dynamicDoubleCoroutine;
    }

    /// <summary>
    /// 停止動態雙倍
    /// </summary>
    private void StopDynamicDouble()
    {
        if (this.dynamicDoubleCoroutine != null)
        {
            StopCoroutine(this.dynamicDoubleCoroutine);
            this.dynamicDoubleCoroutine = null;
        }
    }

    /// <summary>
    /// 動態雙倍
    /// </summary>
    private IEnumerator DynamicDouble(bool isDouble, bool isPlaySE, bool isLucky)
    {
        this.itemDoubleObject.SetActive(isDouble && !isLucky);
        // Doubles or halves the multiplier: 1 becomes 2 when turned on and 2 becomes 1 when turned
        // off; it never drops below 1.
        this.multiple = isDouble ? this.multiple * 2 : Mathf.Max(1, this.multiple / 2);
        // At multiplier 1, the total returns to the base amount at once, with no count-down.
        if (this.multiple <= 1)
        {
            this.currentDoubleAmount = this.itemAmount;
            if (this.ItemData != null)
            {
                CheckBagItemAmount(this.ItemData, this.currentDoubleAmount, isDouble);
            }
            yield break;
        }

        // Only the missing difference is added; for example, base 5, multiplier 2 and shown 5
        // gives 10 - 5 = 5 steps.
        var addAmount = this.itemAmount * this.multiple - this.currentDoubleAmount;
        yield return this.StartCoroutine(this.StartDynamicAdd(addAmount, isPlaySE));

        if (this.ItemData != null)
        {
            CheckBagItemAmount(this.ItemData, this.currentDoubleAmount, isDouble);
        }
        yield return null;
    }

    /// <summary>
    /// 進入動態添加
    /// </summary>
    public IEnumerator StartDynamicAdd(int addAmount, bool isPlaySE)
    {
        this.StopDynamicAdd();

        this.dynamicAddCoroutine = StartCoroutine(this.DynamicAdd(addAmount, isPlaySE));
        yield return this.dynamicAddCoroutine;
    }

    /// <summary>
    /// 停止動態添加
    /// </summary>
    private void StopDynamicAdd()
    {
        if (this.dynamicAddCoroutine != null)
        {
            StopCoroutine(this.dynamicAddCoroutine);
            this.dynamicAddCoroutine = null;
        }
    }

    /// <summary>
    /// 動態添加
    /// </summary>
    private IEnumerator DynamicAdd(int addAmount, bool isPlaySE)
    {
        this.itemAmountText.enabled = false;
        this.itemDoubleAmountText.enabled = true;

        // A difference of zero or less jumps straight to the target. For example, with multiplier
        // 4 going to 2, base 5 and shown 20, the difference is -10 and the label jumps to 10.
        if (addAmount <= 0)
        {
            this.currentDoubleAmount = this.itemAmount * this.multiple;
            this.SetItemDoubleAmountText(this.itemAmount * this.multiple);
            yield break;
        }
        // The count is spread over DYNAMIC_SEC. For example, 5 steps wait 0.1 s each, so larger
        // amounts tick faster but finish in about the same time.
        var dynamicAddTime = DYNAMIC_SEC / addAmount;

        while (addAmount > 0)
        {
            addAmount--;
            this.currentDoubleAmount++;
            this.SetItemDoubleAmountText(this.currentDoubleAmount);

            if (isPlaySE)
            {
                TeldatiaModuleManager.audioMoule.PlaySE(DYNAMIC_SOUND);
            }
            yield return new WaitForSeconds(dynamicAddTime);
        }
    }

    /// <summary>
    /// 設置道具雙倍文字
    /// </summary>
    protected virtual void SetItemDoubleAmountText(int _amount)
    {
        itemDoubleAmountText.text = _amount.ToString();
    }
    #endregion

    /// <summary>
    /// 檢查是否超出上限
    /// </summary>
    private void CheckBagItemAmount(ItemData _itemData, int _itemAmount, bool isDouble)
    {
        // The limit is compared against the amount already held in the bag.
        var doubleAmount = TeldatiaModuleManager.dataModule.bagService.FindByItemId(_itemData.id).amount;

        Debug.Log(_itemData.name + "_數量_" + doubleAmount + "/" + _itemData.limit);

        // At or over the limit, both labels hide and the full marker shows. Otherwise the doubled
        // label shows while doubling is on, and the base label shows while it is off.
        if (doubleAmount >= _itemData.limit)
        {
            this.itemDoubleAmountText.enabled = false;
            this.itemAmountText.enabled = false;
            this.itemAmountFull.SetActive(true);
        }
        else
        {
            this.itemDoubleAmountText.enabled = isDouble;
            this.itemAmountText.enabled = !isDouble;
            SetItemAmountText();
        }
    }
}
