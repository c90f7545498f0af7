/*
 * Popup of actions on one league member that forwards each button to handlers supplied by its
 * owner. Every click handler hides the window and then executes the matching EventDelegate list,
 * so the owner decides what closing, chatting, removal, vice appointment or dismissal, hand-over,
 * yes and no actually do. OnEnable rewires the shared remove button to dismiss or appoint
 * depending on IsVicePresident, so that flag has to be set before the window is activated.
 * SetupInspector binds whichever child buttons and labels exist by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LeagueInfoWindow : MonoBehaviour
{
    [Tooltip("關閉按鈕")]
    public UIButton BtnClose;
    [Tooltip("私聊按鈕")]
    public UIButton BtnChat;
    [Tooltip("逐出聯盟按鈕")]
    public UIButton BtnOut;
    [Tooltip("解除副盟主按鈕")]
    public UIButton BtnRemove;
    [Tooltip("解除副盟主按鈕文字")]
    public UILabel LabelRemove;
    [Tooltip("移交盟主按鈕")]
    public UIButton BtnHandOver;
    [Tooltip("確認按鈕")]
    public UIButton BtnYes;
    [Tooltip("取消按鈕")]
    public UIButton BtnNo;
    [Tooltip("名字")]
    public UILabel NameText;
    [Tooltip("目標頭像")]
    public UITexture PlayerIcon;
    [Tooltip("目標等級")]
    public UILabel PlayerLevel;

    /// <summary>
    /// Read only in OnEnable; changing it while the window is active has no effect until the next
    /// activation.
    /// </summary>
    [HideInInspector]
    public bool IsVicePresident = false;

    [HideInInspector]
    public List<EventDelegate> onCloseEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onChatEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onRemoveMemberEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onDismissViceEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onAppointViceEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onTransferPresidentEvent = new List<EventDelegate>();

    [HideInInspector]
    public List<EventDelegate> onYesEvent = new List<EventDelegate>();

    [HideInInspector]    
	public List<EventDelegate> onNoEvent = new List<EventDelegate>();
    

    /// <summary>
    /// Clearing the click list before adding keeps a single handler on the remove button across
    /// repeated activations, and the label text and handler are swapped together so they match.
    /// </summary>
    public void OnEnable()
    {
        if (BtnRemove != null)
        {
            BtnRemove.onClick.Clear();
            if (IsVicePresident)
            {
                GUIModule.SetupText(LabelRemove, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_DISMISS_VICE_PRESIDENT));
                EventDelegate.Add(BtnRemove.onClick, OnDismissViceClick);
            }
            else
            {
                GUIModule.SetupText(LabelRemove, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_APPOINT_VICE_PRESIDENT));
                EventDelegate.Add(BtnRemove.onClick, OnAppointViceClick);
            }
        }
    }

    /// <summary>
    /// The window is hidden before the handlers run, so a handler that shows it again leaves it
    /// visible and triggers OnEnable once more.
    /// </summary>
    public void OnCloseClick()
    {
        gameObject.SetActive(false);
        // The lists start non-null but are public, so a caller may assign null; execution is
        // skipped then.
        if (onCloseEvent != null)
        {
            EventDelegate.Execute(onCloseEvent);
        }
    }

    public void OnChatClick()
    {
        gameObject.SetActive(false);
        if (onChatEvent != null)
        {
            EventDelegate.Execute(onChatEvent);
        }
    }

    public void OnRemoveMemberClick()
    {
        gameObject.SetActive(false);
        if (onRemoveMemberEvent != null)
        {
            EventDelegate.Execute(onRemoveMemberEvent);
        }
    }

    public void OnDismissViceClick()
    {
        gameObject.SetActive(false);
        if (onDismissViceEvent != null)
        {
            EventDelegate.Execute(onDismissViceEvent);
        }
    }

    public void OnAppointViceClick()
    {
        gameObject.SetActive(false);
        if (onAppointViceEvent != null)
        {
            EventDelegate.Execute(onAppointViceEvent);
        }
    }

    public void OnTransferPresidentClick()
    {
        gameObject.SetActive(false);
        if (onTransferPresidentEvent != null)
        {
            EventDelegate.Execute(onTransferPresidentEvent);
        }
    }

    public void OnYesClick()
    {
        gameObject.SetActive(false);
        if (onYesEvent != null)
        {
            EventDelegate.Execute(onYesEvent);
        }
    }

    public void OnNoClick()
    {
        gameObject.SetActive(false);
        if (onNoEvent != null)
        {
            EventDelegate.Execute(onNoEvent);
        }
    }

    /// <summary>
    /// Editor helper where every child is optional and tested with Unity's implicit bool
    /// conversion, so a prefab carrying only some of these buttons still gets the ones it has.
    /// </summary>
    [ContextMenu("建立連結")]
    public void SetupInspector()
    {
        // Unlike the null-checking helper elsewhere, this one uses the button directly, so a child
        // found by name must carry a UIButton.
        Action<UIButton,EventDelegate.Callback> ChangeEvent = (button,clickEvent) =>
            {
                button.onClick.Clear();
                EventDelegate.Add(button.onClick, clickEvent);
            };
        //Bottom
        var btn = transform.FindChild("BtnClose");
        if (btn)
        {
            BtnClose = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnClose, OnCloseClick);
        }
        btn = transform.FindChild("BtnChat");
        if (btn)
        {
            BtnChat = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnChat, OnChatClick);
        }

        btn = transform.FindChild("BtnOut");
        if (btn)
        {
            BtnOut = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnOut, OnRemoveMemberClick);
        }
        btn = transform.FindChild("BtnRemove");
        if (btn)
        {
            BtnRemove = btn.GetComponent<UIButton>(); 
            // The dismiss handler wired here is only a default; OnEnable replaces it at runtime
            // based on IsVicePresident.
            ChangeEvent(BtnRemove, OnDismissViceClick);
            // The label is a child named Text under BtnRemove, which OnEnable fills with the
            // dismiss or appoint wording.
            btn = btn.FindChild("Text");
            if (btn != null)
            {
                LabelRemove = btn.GetComponent<UILabel>(); 
            }
        }
        btn = transform.FindChild("BtnHandOver");
        if (btn)
        {
            BtnHandOver = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnHandOver, OnTransferPresidentClick);
        }

        btn = transform.FindChild("BtnYes");
        if (btn)
        {
            BtnYes = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnYes, OnYesClick);
        }
        btn = transform.FindChild("BtnNo");
        if (btn)
        {
            BtnNo = btn.GetComponent<UIButton>(); 
            ChangeEvent(BtnNo, OnNoClick);
        }

        //UI Setting
        btn = transform.FindChild("NameText");
        if (btn)
        {
            NameText = btn.GetComponent<UILabel>(); 
        }

        // The display lookups reuse the same variable for non-button children and only assign
        // widgets, with no handlers.
        btn = transform.FindChild("RankNumberText");
        if (btn)
        {
            PlayerLevel = btn.GetComponent<UILabel>(); 
        }
        btn = transform.FindChild("HeroIcon");
        if (btn)
        {
            PlayerIcon = btn.GetComponent<UITexture>(); 
        }
    }
}
