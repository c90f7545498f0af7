using UnityEngine;

/// <summary>
/// 引導頁功能按鈕
/// </summary>
public class GuideObject : MonoBehaviour
{
    /// <summary>
    /// 系統UI所有部件
    /// </summary>
    private UIWidget[] widgets;

    /// <summary>
    /// 系統UI按鈕
    /// </summary>
    private UIButton button;

    /// <summary>
    /// 系統ID列舉
    /// </summary>
    public SystemIdEnum systemIdEnum;

    /// <summary>
    /// Runs once at script initialize or enable state.
    /// </summary>
    void OnEnable()
    {
        // Read on every enable, so each time the window is shown the button reflects whether the
        // system is open now.
        bool isOpen = TeldatiaModuleManager.guiModule.IsSystemOpen(systemIdEnum);


        // Child widgets and the button are found once and cached. Children added later are not
        // picked up.
        if (widgets == null)
            widgets = transform.GetComponentsInChildren<UIWidget>();
        Color disableColor = new Color32(60, 60, 60, 255);

        foreach (var widget in widgets)
            widget.color = isOpen ? Color.white : disableColor;

        if (button == null)
        {
            button = transform.GetComponentInChildren<UIButton>();
        }

        button.isEnabled = isOpen;
        // A closed system is tinted 60,60,60 and its button is disabled, so it cannot be clicked.
        button.SetState(isOpen ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
    }

    /// <summary>
    /// 橋接視窗OnClick事件
    /// </summary>
    public void OnClick_System()
    {
        TeldatiaModuleManager.guiModule.ChangeViewBySystemId(systemIdEnum);
    }
}
