using UnityEngine;
using System;

/// <summary>
/// Message window with a title, a message and one confirm button.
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
    private GameObject mask;

    private Action confirmFunc;
    private bool keepOpen;

    private void Awake()
    {
        inst = this;
        EventDelegate.Add(confirmButton.onClick, OnConfirmClick);
    }

    /// <summary>
    /// Shows the server's error text for the code. keepOpen leaves the window open after the
    /// confirm button.
    /// </summary>
    public static void ErrorCode(string title, long errorCode, bool isMask = false, Action confirmFunc = null, string confirmName = "確  定", bool keepOpen = false)
    {
        string message = ErrorCodeData.FindErrorText(errorCode);
        if (inst == null)
        {
            FrontView.GetFrontView<NewMessageWindow>((win) =>
            {
                win.OpenByScene(title, message, isMask, confirmFunc, confirmName, keepOpen);
            });
        }
        else
        {
            inst.OpenByScene(title, message, isMask, confirmFunc, confirmName, keepOpen);
        }
    }

    void OpenByScene(string title, string message, bool isMask, Action confirmFunc, string confirmName, bool keepOpen)
    {
        this.confirmFunc = confirmFunc;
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

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
