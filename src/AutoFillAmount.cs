/*
 * Animates a fill bar and its "current/max" label from a start value to start plus an added value
 * over a set time. SetupCounting stores the range and unpauses. Update then advances Counting each
 * frame until the time runs out and pauses again. SetupCountingAndWait lets a coroutine wait for
 * that end.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 做數字滿圖條,文字同步更新的功能
/// </summary>
public class AutoFillAmount : MonoBehaviour
{
    [Tooltip("填滿用的UISprite")]
    public UISprite FillSprite;
    [Tooltip("文字同步訊息")]
    public UILabel FillValue;
    int startValue = 0;
    int maxValue = 0;

    int addValue = 0;
    int finalValue = 0;

    float addTime = 0;
    float passTime = 0;

    /// <summary>
    /// Sprite的數值是否異常
    /// </summary>
    bool isSpriteError = true;
    /// <summary>
    /// 是否暫停計算
    /// </summary>
    bool isPauseCounting = true;

    private void Start()
    {
        // Falls back to a UISprite on the same object; without either, isSpriteError stays true
        // and Update never counts.
        if (FillSprite == null)
        {
            FillSprite = this.gameObject.GetComponent<UISprite>();
        }

        if (FillSprite != null)
        {
            isSpriteError = false;
        }
    }

    private void Update()
    {
        if (IsError()) return;

        Counting(Time.deltaTime);
    }

    /// <summary>
    /// 開始累計變化
    /// </summary>
    /// <param name="start">起始值</param>
    /// <param name="max">滿值</param>
    /// <param name="addValue">增增增值</param>
    /// <param name="time">增加秒數</param>
    public void SetupCounting(int start, int max, int addValue, float time)
    {
        this.startValue = start;
        this.maxValue = max;
        this.addValue = addValue;
        this.addTime = time;

        this.finalValue = start + addValue;
        
        this.passTime = 0;
        this.isPauseCounting = false;
    }

    public IEnumerator SetupCountingAndWait(int start, int max, int addValue, float time)
    {
        SetupCounting(start, max, addValue, time);

        // Returns at once if the setup is invalid, such as a non-positive max or time, since
        // counting would never start.
        if (IsError()) yield break;

        while (!isPauseCounting)
        {
            yield return null;
        }
    }

    void Counting(float deltaTime)
    {
        this.passTime += deltaTime;

        float value = 0;
        // Example: start 20, max 100, add 30, time 1.5 gives finalValue 50; at 0.75 s the rate is
        // 0.5, the value 35, fillAmount 0.35 and the label 35/100.
        float timeRate = passTime / addTime;

        value = Mathf.Lerp(startValue, finalValue, timeRate);
        FillSprite.fillAmount = value / maxValue;
        GUIModule.SetupText(FillValue, string.Format("{0}/{1}", (int)value, maxValue));
        if (passTime >= this.addTime)
        {
            isPauseCounting = true;
        }
    }

    bool IsError()
    {
        if (isPauseCounting || isSpriteError || maxValue <= 0 || addTime <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
