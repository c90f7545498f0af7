/*
 * Shows a short text message in a front view and closes it two seconds later. A static instance,
 * set in Awake and cleared in OnDestroy, lets OpenByResources reuse the live window. When there is
 * no live window, it asks FrontView.GetFrontView for one and opens it in the callback. OpenByScene
 * opens the view and starts a coroutine that sets the label, waits, then calls OnClose.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 飄浮訊息視窗
/// </summary>
public class FloatingMessage : FrontView
{
    /// 自動關閉時間
    private const float AUTO_CLOSE_TIME = 2.0f;

    /// 本身
    private static FloatingMessage inst = null;

    /// 飄浮訊息文字
    [SerializeField]
    private UILabel floatingMessageText = null;

    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// 開啟
    /// </summary>
    public static void OpenByResources(string _floatingMessageText)
    {
        // 創建飄浮訊息視窗
        if (inst == null)
        {
            FrontView.GetFrontView<FloatingMessage>((floatingMes) =>
            {
                floatingMes.OpenByScene(_floatingMessageText);
            });
        }
        else
        {
            // Each call starts its own coroutine, and a coroutine from an earlier call still calls
            // OnClose when its own two seconds end.
            inst.OpenByScene(_floatingMessageText);
        }
    }

    /// <summary>
    /// 透過Resource取得時
    /// </summary>
    private void OpenByScene(string _floatingMessageText)
    {
        this.Open();

        // 顯示飄浮訊息
        StartCoroutine(ShowFloatingMessage(_floatingMessageText));
    }

    /// <summary>
    /// 顯示飄浮訊息
    /// </summary>
    private IEnumerator ShowFloatingMessage(string _floatingMessageText)
    {
        this.floatingMessageText.text = _floatingMessageText;

        // 延遲以後關閉
        yield return new WaitForSeconds(AUTO_CLOSE_TIME);
        this.OnClose();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // 清除 singleton
        inst = null;
    }
}
