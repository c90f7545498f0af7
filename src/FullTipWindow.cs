using UnityEngine;

/// <summary>
/// <para>滿額提示視窗</para>
/// <para>用法：建立實體</para>
/// </summary>
public class FullTipWindow : FrontView
{
    /// <summary>
    /// 呼叫實體
    /// </summary>
    private static FullTipWindow inst;
    /// <summary>
    /// 提示內容
    /// </summary>
    [SerializeField]
    private UILabel message;
    /// <summary>
    /// 前往場景按鈕內容
    /// </summary>
    [SerializeField]
    private UILabel toSceneButtonText;
    /// <summary>
    /// 前往場景按鈕功能
    /// </summary>
    private System.Action confirmToScene;
    /// <summary>
    /// 卡茶按鈕功能
    /// </summary>
    private System.Action confirmToDo;

    /// <summary>
    /// 初始化實體
    /// </summary>
    private void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// 提供實體開啟滿額提示視窗(使用強制讀取)
    /// </summary>
    /// <param name="_tipMessage">提示內容</param>
    /// <param name="_toSceneButtonText">前往場景內容</param>
    /// <param name="_confirmToScene">前往場景按鈕功能(沒有為null)</param>
    /// <param name="_confirmToDo">卡茶按鈕功能(沒有為null)</param>
    public static void OpenByResources(string _tipMessage, string _toSceneButtonText, System.Action _confirmToScene, System.Action _confirmToDo)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<FullTipWindow>((fullTipWin) =>
            {
                fullTipWin.OpenByScene(_tipMessage, _toSceneButtonText, _confirmToScene, _confirmToDo);
            });
        }
        else
        {
            inst.OpenByScene(_tipMessage, _toSceneButtonText, _confirmToScene, _confirmToDo);
        }
    }

    /// <summary>
    /// (不提供外部呼叫)開啟滿額提示視窗
    /// </summary>
    /// <param name="_tipMessage">提示內容</param>
    /// <param name="_toSceneButtonText">前往場景內容</param>
    /// <param name="_confirmToScene">前往場景按鈕功能(沒有為null)</param>
    /// <param name="_confirmToDo">卡茶按鈕功能(沒有為null)</param>
    public void OpenByScene(string _tipMessage, string _toSceneButtonText, System.Action _confirmToScene, System.Action _confirmToDo)
    {
        message.text = _tipMessage;
        toSceneButtonText.text = _toSceneButtonText;
        confirmToScene = _confirmToScene;
        confirmToDo = _confirmToDo;
        // Both actions are stored before Open, so a button pressed at once already has its action.
        Open();
    }

    /// <summary>
    /// 前往場景按鈕
    /// </summary>
    public void OnConfirmToSceneClick()
    {
        // With no action, the button does nothing and the window stays open.
        if (confirmToScene == null) { return; }
        confirmToScene();
        // The action is cleared after it runs, so a repeat click cannot run it twice. The other
        // button's action is kept.
        confirmToScene = null;
        OnClose();
    }

    /// <summary>
    /// 卡茶按鈕
    /// </summary>
    public void OnConfirmToKachaClick()
    {
        if (confirmToDo == null) { return; }
        confirmToDo();
        confirmToDo = null;
        OnClose();
    }

    /// <summary>
    /// 刪除
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static reference so the next OpenByResources fetches a new window.
        inst = null;
    }
}
