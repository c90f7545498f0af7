/*
 * A floating text window kept as a single static instance. OpenByResources reuses the live window
 * or requests one through FrontView.GetFrontView, and the static Close calls OnClose on it when
 * one exists. OnDestroy clears the instance, so the next open requests a new view.
 */
using UnityEngine;
using System;

public class MessageFloatingWindow : FrontView
{
    /// 本身
    private static MessageFloatingWindow inst = null;

    [SerializeField]
    private UILabel desc = null;

    private void Awake()
    {
        inst = this;
    }

    public static void OpenByResources(string _message, Transform parent = null, Vector3? localPosition = null)
    {
        // 創建物品訊息視窗
        if (inst == null)
        {
            FrontView.GetFrontView<MessageFloatingWindow>((messageFloatingWin) =>
            {
                messageFloatingWin.OpenByScene(_message, parent, localPosition);
            });
        }
        else
        {
            inst.OpenByScene(_message, parent, localPosition);
        }
    }

    public void OpenByScene(string _message, Transform parent = null, Vector3? localPosition = null)
    {
        // Literal backslash-n pairs in the text become real line breaks, so messages stored with
        // escaped newlines wrap.
        this.desc.text = _message.Replace("\\n", "\n");

        this.Open(parent, localPosition);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // 清除 singleton
        inst = null;
    }

    /// <summary>
    /// 關閉
    /// </summary>
    public static void Close()
    {
        if (inst == null)
        {
            return;
        }
        inst.OnClose();
    }
}
