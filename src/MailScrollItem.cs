/*
 * Draws one row of the mail list from a Mail object, hiding the row when the object is missing or
 * not a Mail. Title and sender come from ExtMailData for system mails and from the mail fields
 * otherwise. The row's look follows the mail state: claimed mail gets a grey frame and a received
 * mark, while other mail shows the first attachment's item icon or a system or GM icon, plus a new
 * mark while unread. The selection mark compares against MailManager's SelectMail.
 */
using System;
using Packet;
using UI;
using UnityEngine;

public class MailScrollItem : NodeBehaviour
{
    public UILabel titleString;
    public UITexture icon;
    public UILabel fromName;
    public UILabel sendTime;
    public UISprite newIcon;
    public UISprite seleIcon;
    public UISprite listBg;
    public GameObject systemIcon;
    public GameObject gmIcon;
    public GameObject ReadReceivedIcon;
    public UISprite sliceIcon;
    public MailView view;

    private Mail mailNow;
    private GameObject itemIcon;

    public Mail SelectMail
    {
        get { return mailNow; }
    }

    public void ShowMail(object obj)
    {
        // The as cast gives null for anything that is not a Mail, and ShowMail then hides the row.
        this.mailNow = obj as Mail;
        this.ShowMail();
    }
    private void ShowMail()
    {
        if (this.mailNow == null)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            if (mailNow.from == (int)MailConstant.FromSystem)//系統自己的
            {
                titleString.text = ExtMailData.titleCompile(mailNow);
                fromName.text = ExtMailData.fromTextCompile(mailNow);
            }
            else
            {
                titleString.text = mailNow.title;
                fromName.text = mailNow.fromText;
            }
            // The mail time is converted to local time first, so the date shown follows the
            // player's local day.
            sendTime.text = TeldatiaModuleManager.timeModule.ConvertToLocalTime(mailNow.time).ToString("yyyy-MM-dd");
            // The selection mark is left as it was when no mail is selected, so earlier highlights
            // stay until a selection exists.
            if (seleIcon != null && MailManager.Instance.SelectMail != null)
            {
                if (mailNow.id == MailManager.Instance.SelectMail.id)
                {
                    seleIcon.gameObject.SetActive(true);
                }
                else
                {
                    seleIcon.gameObject.SetActive(false);
                }
            }

            // HadReadReceived rows take the grey frame and hide every other icon, including new
            // and slice marks.
            if (mailNow.state == (int)MailConstant.HadReadReceived)
            {
                listBg.spriteName = "ImgMailFrame_02";
                systemIcon.SetActive(false);
                gmIcon.SetActive(false);
                ReadReceivedIcon.SetActive(true);
                icon.gameObject.SetActive(false);
                titleString.color = new Color32(92, 94, 98, 255);
                sendTime.color = new Color32(98, 78, 71, 255);
                if (sliceIcon != null)
                {
                    sliceIcon.gameObject.SetActive(false);
                }
                if (newIcon != null)
                {
                    newIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                listBg.spriteName = "ImgMailFrame_01";
                // The icon is enabled by default here and then hidden again in the no-attachment
                // branches below.
                icon.gameObject.SetActive(true);
                titleString.color = new Color32(61, 78, 102, 255);
                sendTime.color = new Color32(150, 55, 71, 255);
                if (mailNow.attachments.Count <= 0)
                {
                    if (icon != null)
                    {
                        if (mailNow.from == (int)MailConstant.FromSystem)
                        {
                            systemIcon.SetActive(true);
                            gmIcon.SetActive(false);
                            ReadReceivedIcon.SetActive(false);
                            icon.gameObject.SetActive(false);
                        }
                        else
                        {
                            systemIcon.SetActive(false);
                            gmIcon.SetActive(true);
                            ReadReceivedIcon.SetActive(false);
                            icon.gameObject.SetActive(false);
                        }
                    }
                    if (sliceIcon != null)
                    {
                        sliceIcon.gameObject.SetActive(false);
                    }
                }
                else if (icon != null)
                {
                    systemIcon.SetActive(false);
                    gmIcon.SetActive(false);
                    ReadReceivedIcon.SetActive(false);
                    icon.gameObject.SetActive(true);
                    // Only the first attachment decides the icon and slice mark, even when a mail
                    // carries several items.
                    ItemData nItem = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(mailNow.attachments[0].itemId);
                    view.SetIcon(nItem.spriteName,icon);
                    TeldatiaNGUITools.SetSliceIcon(sliceIcon, nItem);
                }
                if (newIcon != null)
                {
                    // Only NoRead shows the new mark; HadRead mails with unclaimed attachments
                    // keep the normal frame without it.
                    if (mailNow.state == (int)MailConstant.NoRead)
                    {
                        newIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        newIcon.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Redraws the current mail, for example after MailManager changes its state or the selected
    /// mail.
    /// </summary>
    public void UpdateShow()
    {
        this.ShowMail();
    }
}
