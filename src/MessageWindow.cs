/*
 * A single shared message window. OpenByResources reuses the live instance in inst, or loads one
 * through FrontView and opens it when ready. OpenByScene stores the callbacks and shows the title,
 * error code, status text and buttons that the type calls for. Confirm, cancel and close clicks go
 * through OnConfirmClick and OnCancelClick, which close the window and then run the stored
 * callback. Because the instance is shared, a new call replaces the callbacks of any message still
 * showing.
 */
using UnityEngine;
using System;

/// <summary>
/// Message window. MessageWindowTypeEnum picks which of the title, buttons and error code show.
/// </summary>
public class MessageWindow : FrontView
{
    private static MessageWindow inst;

    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel message;
    [SerializeField]
    private UILabel errorCodeText;
    [SerializeField]
    private UILabel statusText;
    [SerializeField]
    private UIButton confirmButton;
    [SerializeField]
    private UILabel confirmName;
    [SerializeField]
    private UIButton cancelButton;
    [SerializeField]
    private UILabel cancelName;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private GameObject mask;

    private Action confirmFunc;
    private Action cancelFunc;
    private bool keepOpen;

    private void Awake()
    {
        inst = this;
        EventDelegate.Add(confirmButton.onClick, OnConfirmClick);
        EventDelegate.Add(cancelButton.onClick, OnCancelClick);
        EventDelegate.Add(closeButton.onClick, OnCancelClick);
    }

    /// <summary>
    /// keepOpen leaves the window open after the confirm button. errorCode below 0 shows no code.
    /// </summary>
    public static void OpenByResources(MessageWindowTypeEnum type, string title, string message, Action confirmFunc = null, string confirmName = "確  定", Action cancelFunc = null, bool keepOpen = false, string cancelName = "取  消", string statusText = " ", int errorCode = -1, bool isMask = true, FrontView.Priority priority = FrontView.Priority.Depth500)
    {
        Action<MessageWindow> open = (win) =>
        {
            win.OpenByScene(type, title, message, confirmFunc, confirmName, cancelFunc, keepOpen, cancelName, statusText, errorCode, isMask, priority);
        };
        // inst is set in Awake and cleared in OnDestroy, so it is null when no window has been
        // created or the last one was destroyed.
        if (inst == null)
        {
            FrontView.GetFrontView<MessageWindow>(open);
        }
        else
        {
            open(inst);
        }
    }

    /// <summary>
    /// Shows the server's error text for the code.
    /// </summary>
    public static void OpenServerError(int errorCode)
    {
        OpenByResources(MessageWindowTypeEnum.X, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), ErrorCodeData.FindErrorText(errorCode));
    }

    void OpenByScene(MessageWindowTypeEnum type, string title, string message, Action confirmFunc, string confirmName, Action cancelFunc, bool keepOpen, string cancelName, string statusText, int errorCode, bool isMask, FrontView.Priority priority)
    {
        this.confirmFunc = confirmFunc;
        this.cancelFunc = cancelFunc;
        this.keepOpen = keepOpen;
        this.priority = priority;

        // The two subtitle types keep the title line even when the title is empty; other types
        // show it only when the title has text.
        bool hasTitle = type == MessageWindowTypeEnum.Subtitle || type == MessageWindowTypeEnum.SubtitleSingleButton || !string.IsNullOrEmpty(title);
        this.title.gameObject.SetActive(hasTitle);
        this.title.text = title;
        this.message.text = message;

        bool isErrorCode = type == MessageWindowTypeEnum.ErrorCode;
        // The code label shows only for the ErrorCode type with a code of 0 or more, so the
        // default -1 hides it. The status text shows for every ErrorCode window.
        this.errorCodeText.gameObject.SetActive(isErrorCode && errorCode >= 0);
        this.errorCodeText.text = errorCode.ToString();
        this.statusText.gameObject.SetActive(isErrorCode);
        this.statusText.text = statusText;

        // Every type except X and Basic shows the confirm button. Only X shows the close button,
        // which is wired to the same handler as cancel.
        this.confirmButton.gameObject.SetActive(type != MessageWindowTypeEnum.X && type != MessageWindowTypeEnum.Basic);
        this.confirmName.text = confirmName;
        this.cancelButton.gameObject.SetActive(type == MessageWindowTypeEnum.Confirm_Cancel || type == MessageWindowTypeEnum.TwoButton || type == MessageWindowTypeEnum.ErrorCode || type == MessageWindowTypeEnum.Subtitle);
        this.cancelName.text = cancelName;
        this.closeButton.gameObject.SetActive(type == MessageWindowTypeEnum.X);
        this.mask.SetActive(isMask);

        Open();
    }

    private void OnConfirmClick()
    {
        // The callback is taken before closing and run after it, so a message the callback opens
        // is not closed by this click. With keepOpen the window stays up and the callback still
        // runs.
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
        // Cancel and close always close the window, whatever keepOpen is set to.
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
