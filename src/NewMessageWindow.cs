using UnityEngine;
using System;

/// <summary>
/// Message window with a title, a message, a confirm button and, for a question, a cancel button
/// and a subtitle.
/// </summary>
public class NewMessageWindow : FrontView
{
    private static NewMessageWindow inst;

    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel message;
    [SerializeField]
    private UIButton confirmButton;
    [SerializeField]
    private UILabel confirmName;
    [SerializeField]
    private UIButton cancelButton;
    [SerializeField]
    private UILabel cancelName;
    [SerializeField]
    private GameObject mask;
    [SerializeField]
    private UILabel subtitle;

    private Action confirmFunc;
    private Action cancelFunc;
    private bool keepOpen;

    private void Awake()
    {
        inst = this;
        EventDelegate.Add(confirmButton.onClick, OnConfirmClick);
        EventDelegate.Add(cancelButton.onClick, OnCancelClick);
    }

    /// <summary>
    /// Asks a question: the ok and cancel buttons run their actions after closing the window.
    /// isHide covers the screen behind it; isTitle shows the message as the title.
    /// </summary>
    public static void TwoButton(string message, string content, bool isHide, Action okAction, Action cancelAction, string okButton, string cancelButton, bool isTitle = true)
    {
        Action<NewMessageWindow> open = (win) =>
        {
            win.OpenByScene(message, content, isHide, okAction, okButton, false);
            win.title.gameObject.SetActive(isTitle);
            win.cancelFunc = cancelAction;
            win.cancelName.text = cancelButton;
            win.cancelButton.gameObject.SetActive(true);
        };
        WithWindow(open);
    }

    /// <summary>
    /// Shows the server's error text for the code. keepOpen leaves the window open after the
    /// confirm button.
    /// </summary>
    public static void ErrorCode(string title, long errorCode, bool isMask = false, Action confirmFunc = null, string confirmName = "確  定", bool keepOpen = false)
    {
        Basic(title, ErrorCodeData.FindErrorText(errorCode), isMask, confirmFunc, confirmName, keepOpen);
    }

    public static void Basic(string title, string message, bool isMask = false, Action confirmFunc = null, string confirmName = "確  定", bool keepOpen = false)
    {
        Show(title, message, null, isMask, confirmFunc, confirmName, keepOpen);
    }

    /// <summary>
    /// A null subtitle hides its line and a null cancel name hides the cancel button.
    /// </summary>
    public static void Subtitle(string title, string message, string subtitle, bool isMask, Action confirmFunc, Action cancelFunc, string confirmName, string cancelName, bool keepOpen)
    {
        Action<NewMessageWindow> open = (win) =>
        {
            win.OpenByScene(title, message, isMask, confirmFunc, confirmName, keepOpen);
            win.subtitle.gameObject.SetActive(subtitle != null);
            win.subtitle.text = subtitle ?? string.Empty;
            win.cancelFunc = cancelFunc;
            win.cancelName.text = cancelName ?? string.Empty;
            win.cancelButton.gameObject.SetActive(cancelName != null);
        };
        WithWindow(open);
    }

    /// <summary>
    /// A message with a subtitle and the confirm button alone.
    /// </summary>
    public static void SubtitleSingleButton(string title, string message, string subtitle)
    {
        Subtitle(title, message, subtitle, false, null, null, "確  定", null, false);
    }

    /// <summary>
    /// Basic, at the depths of the given priority.
    /// </summary>
    public static void BasicHaveDepth(string title, string message, Priority priority, bool isMask = false, Action confirmFunc = null, string confirmName = "確  定")
    {
        Show(title, message, priority, isMask, confirmFunc, confirmName, false);
    }

    static void Show(string title, string message, Priority? priority, bool isMask, Action confirmFunc, string confirmName, bool keepOpen)
    {
        WithWindow((win) =>
        {
            win.OpenByScene(title, message, isMask, confirmFunc, confirmName, keepOpen, priority);
        });
    }

    /// <summary>
    /// Runs open on the window, loading it first if it is not there yet.
    /// </summary>
    static void WithWindow(Action<NewMessageWindow> open)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<NewMessageWindow>(open);
        }
        else
        {
            open(inst);
        }
    }

    void OpenByScene(string title, string message, bool isMask, Action confirmFunc, string confirmName, bool keepOpen, Priority? priority = null)
    {
        if (priority != null)
        {
            this.priority = priority.Value;
        }
        this.confirmFunc = confirmFunc;
        this.cancelFunc = null;
        this.title.gameObject.SetActive(true);
        this.cancelButton.gameObject.SetActive(false);
        this.subtitle.gameObject.SetActive(false);
        this.keepOpen = keepOpen;
        this.title.text = title;
        this.message.text = message;
        this.confirmName.text = confirmName;
        this.mask.SetActive(isMask);
        Open();
    }

    private void OnConfirmClick()
    {
        Action func = confirmFunc;
        if (!keepOpen)
        {
            OnClose();
        }
        if (func != null)
        {
            func();
        }
    }

    private void OnCancelClick()
    {
        Action func = cancelFunc;
        OnClose();
        if (func != null)
        {
            func();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
