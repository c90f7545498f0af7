/*
 * Shows a message dialog with an optional live countdown that closes the window when it reaches
 * zero. A static inst, set in Awake and cleared in OnDestroy, lets the static helpers act on the
 * open window and lets OpenByResources create it through FrontView.GetFrontView when none exists.
 * OpenByScene stores the message, button label, callback and finish time. Update then recomputes
 * the remaining time each frame against timeModule.Now. The static helpers do nothing when no
 * window exists.
 */
using UnityEngine;
using System;

/// <summary>
/// <para>倒數計時訊息視窗</para>
/// <para>用法：</para>
/// <para>有子物件 CountDownMessage</para>
/// <para>使用時為了不要物件一直Active，先設定為SetActive(false)，後續再使用SetActive(true)</para>
/// <para>EX:此視窗下 Window/CountDownMessage	=>用途：兵單	=>SetActive()</para>
/// </summary>
public class CountDownMessageWindow : FrontView
{
    /// <summary>
    /// 呼叫實體
    /// </summary>
    private static CountDownMessageWindow inst;
    /// <summary>
    /// 倒數開關
    /// </summary>
    private bool isCoolDown;
    /// <summary>
    /// 結束時間
    /// </summary>
    private System.DateTime coolFinishTime;
    /// <summary>
    /// 主內容
    /// </summary>
    [TooltipAttribute("主內容")]
    public UILabel message;
    /// <summary>
    /// 倒數內容
    /// </summary>
    [TooltipAttribute("倒數")]
    public UILabel countDownText;
    /// <summary>
    /// 確認按鈕
    /// </summary>
    [TooltipAttribute("yes按鈕")]
    public UIButton yesButton;
    /// <summary>
    /// 確認按鈕名稱
    /// </summary>
    [TooltipAttribute("yes按鈕名稱")]
    public UILabel yesButtonName;

    /// <summary>
    /// 確認按鈕功能(csv讀取專用)
    /// </summary>
    private System.Action confirmEndFunc;

    /// <summary>
    /// 初始化實體
    /// </summary>
    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// 提供實體開啟倒數計時窗(使用強制讀取)
    /// </summary>
    /// <param name="_message">要說的話</param>
    /// <param name="_coolFinishTime">結束時間null為沒有開啟倒數</param>
    /// <param name="_confirmEndFunc">結束後的功能(沒有為null)</param>
    /// <param name="_confirmButtonName">按鈕名稱(要改的話直接輸入，沒的話<確定>)</param>
    public static void OpenByResources(string _message, System.DateTime? _coolFinishTime, System.Action _confirmEndFunc, string _confirmButtonName = "確定")
    {
        // When no window exists, setup runs in the GetFrontView callback once the view is
        // available, not before this method returns.
        if (inst == null)
        {
            FrontView.GetFrontView<CountDownMessageWindow>((countDownMessageWin) =>
            {
                countDownMessageWin.OpenByScene(_message, _coolFinishTime, _confirmEndFunc, _confirmButtonName);
            });
        }
        else
        {
            inst.OpenByScene(_message, _coolFinishTime, _confirmEndFunc, _confirmButtonName);
        }
    }

    /// <summary>
    /// (不提供外部呼叫)開啟倒數計時訊息視窗
    /// </summary>
    /// <param name="_message">要說的話</param>
    /// <param name="_coolFinishTime">結束時間null為沒有開啟倒數</param>
    /// <param name="_confirmEndFunc">結束後的功能(沒有為null)</param>
    /// <param name="_confirmButtonName">按鈕名稱(要改的話直接輸入，沒的話<確定>)</param>
    public void OpenByScene(string _message, System.DateTime? _coolFinishTime, System.Action _confirmEndFunc, string _confirmButtonName = "確  定")
    {
        confirmEndFunc = _confirmEndFunc;
        message.text = _message;
        yesButtonName.text = _confirmButtonName;
        // A null finish time turns the countdown and its label off. A given time turns both on,
        // and that time is stored below; with null, the previous finish time is left in place,
        // unused.
        countDownText.enabled = isCoolDown = _coolFinishTime.HasValue;
        if (isCoolDown)
        {
            coolFinishTime = _coolFinishTime.Value;
        }
    }

    /// <summary>
    /// 確認倒數
    /// </summary>
    private void Update()
    {
        if (isCoolDown)
        {
            //結束時間-現在時間
            TimeSpan _remainingTimeSpan = coolFinishTime.Subtract(TeldatiaModuleManager.timeModule.Now);
            // Hours come from TotalHours, so they do not wrap at a day. With 1 day, 2 h, 5 min, 9
            // s left, the label reads "26:05:09". PadLeft only pads to two digits, so 100 hours or
            // more shows three digits.
            if (_remainingTimeSpan.Ticks > 0)
            {
                //時與分與秒補0
                string _remainingTime = string.Format("{0}:{1}:{2}", ((int)_remainingTimeSpan.TotalHours).ToString().PadLeft(2, '0'), _remainingTimeSpan.Minutes.ToString().PadLeft(2, '0'), _remainingTimeSpan.Seconds.ToString().PadLeft(2, '0'));

                countDownText.text = _remainingTime;
            }
            else
            {
                // The countdown stops before OnClose, so later frames do not close the window
                // again.
                isCoolDown = false;
                countDownText.enabled = false;
                OnClose();
            }
        }
    }

    /// <summary>
    /// 禁用確認按鈕
    /// </summary>
    public static void DisableConfirmButton()
    {
        if (inst == null)
        {
            return;
        }
        inst.yesButton.SetState(UIButtonColor.State.Disabled, true);
    }

    /// <summary>
    /// 給succession.csv呼叫的按鈕事件
    /// </summary>
    public void OnConfirmClick()
    {
        OnConfirm();
        if (confirmEndFunc != null)
        {
            confirmEndFunc();
        }
    }

    /// <summary>
    /// 重新設定文字
    /// </summary>
    /// <param name="_message">要改的內容</param>
    public static void ResetMessage(string _message)
    {
        if (inst == null)
        {
            return;
        }
        // Turns the two-character text backslash-n into a real line break, so messages from text
        // data can contain breaks.
        inst.message.text = _message.Replace("\\n", "\n");
    }

    /// <summary>
    /// 重新設定時間
    /// </summary>
    /// <param name="dateTime">時間</param>
    public static void ResetTimeSurplus(System.DateTime dateTime)
    {
        if (inst == null)
        {
            return;
        }
        // Restarts the countdown even after it has expired, because Update checks isCoolDown again
        // each frame.
        inst.countDownText.enabled = true;
        inst.coolFinishTime = dateTime;
        inst.isCoolDown = true;
    }

    /// <summary>
    /// 關閉倒數計時視窗
    /// </summary>
    public static void Close()
    {
        if (inst == null) { return; }
        inst.OnClose();
    }

    /// <summary>
    /// 刪除
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
