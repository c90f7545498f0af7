/*
 * OnStart publishes the view as Instance, loads the row prefab, blanks the detail panel and asks
 * MailManager for the stored mails. ShowList rebuilds every row from
 * MailManager.Instance.MailList. The selected mail lives on MailManager.Instance.SelectMail, and
 * ShowDetail draws the labels and both buttons' states from it. Receiving, deleting and closing
 * the items window each end by rebuilding the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// The mailbox. MailManager (a part of the same prefab) asks the server for the mails; this view
/// lists them, shows the one tapped with its attachments, and receives, deletes or takes every
/// attachment through MailManager.
/// </summary>
public class MailView : View
{
	public static MailView Instance { get; private set; }

	[SerializeField] UIGrid mailGrid;
	[SerializeField] GameObject emptyHint;
	[SerializeField] UILabel titleLabel;
	[SerializeField] UILabel fromLabel;
	[SerializeField] UILabel contentLabel;
	[SerializeField] UILabel attachmentLabel;
	[SerializeField] UIButton receiveButton;
	[SerializeField] UIButton deleteButton;
	[SerializeField] GameObject excessWindow;
	[SerializeField] GameObject itemsWindow;
	[SerializeField] UILabel itemsLabel;

	GameObject rowPrefab;
	List<MailScrollItem> rows = new List<MailScrollItem>();

	protected override IEnumerator OnStart(object param)
	{
		// Set before the prefab load yields. OverrideOnDestroy clears it only while it still
		// points to this view.
		Instance = this;
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("MailScrollItem", go => rowPrefab = go));
		// With no mail selected, this blanks all labels and disables both buttons.
		ShowDetail();
		MailManager.Instance.SendAskOldMailListPacket();
	}

	/// <summary>
	/// One row a mail, named Mail and its id; tapping a row shows that mail.
	/// </summary>
	public IEnumerator ShowList()
	{
		foreach (MailScrollItem row in rows)
		{
			// DestroyImmediate takes the old rows out of the grid now, so the Reposition below in
			// the same frame lays out only the new rows.
			DestroyImmediate(row.gameObject);
		}
		rows.Clear();

		List<Mail> mails = MailManager.Instance.MailList;
		foreach (Mail mail in mails)
		{
			GameObject go = NGUITools.AddChild(mailGrid.gameObject, rowPrefab);
			go.name = "Mail" + mail.id;
			MailScrollItem row = go.GetComponent<MailScrollItem>();
			row.view = this;
			row.ShowMail(mail);
			// A row without a UIButton gets one so the tap can be handled. EventDelegate.Set
			// replaces any earlier handler rather than adding one.
			UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
			EventDelegate.Set(button.onClick, () => OnMailClick(row.SelectMail));
			rows.Add(row);
		}
		mailGrid.Reposition();
		emptyHint.SetActive(mails.Count == 0);

		// A selection not found in the new list, such as a deleted mail, is dropped so the detail
		// panel does not show it.
		if (MailManager.Instance.SelectMail != null && !mails.Contains(MailManager.Instance.SelectMail))
		{
			MailManager.Instance.SelectMail = null;
		}
		ShowDetail();
		yield break;
	}

	/// <summary>
	/// An unread mail is read at the server first.
	/// </summary>
	public void OnMailClick(Mail mail)
	{
		MailManager.Instance.SelectMail = mail;
		// Only an unread mail goes to the server. Otherwise the rows and the detail refresh at
		// once.
		if (mail.state == (int)MailConstant.NoRead)
		{
			MailManager.Instance.SendReadMailPacket(mail.id);
		}
		else
		{
			OnReadMailPacketShowList();
		}
	}

	public void OnReadMailPacketShowList()
	{
		foreach (MailScrollItem row in rows)
		{
			row.UpdateShow();
		}
		ShowDetail();
	}

	void ShowDetail()
	{
		Mail mail = MailManager.Instance.SelectMail;
		// System mails get their title and sender built by ExtMailData from the mail. Other mails
		// show the text they carry.
		bool system = mail != null && mail.from == (int)MailConstant.FromSystem;
		titleLabel.text = mail == null ? string.Empty : system ? ExtMailData.titleCompile(mail) : mail.title;
		fromLabel.text = mail == null ? string.Empty : system ? ExtMailData.fromTextCompile(mail) : mail.fromText;
		contentLabel.text = mail == null ? string.Empty : mail.content;
		attachmentLabel.text = mail == null ? string.Empty : ItemsText(mail.attachments.Select(x => new KeyValuePair<long, int>(x.itemId, x.amount)));
		// Receive is on only for a selected mail with attachments not yet received. Delete is on
		// exactly when receive is off, so a selected read mail with no attachments has receive off
		// and delete on.
		receiveButton.isEnabled = mail != null && mail.attachments.Count > 0 && mail.state != (int)MailConstant.HadReadReceived;
		deleteButton.isEnabled = mail != null && !receiveButton.isEnabled;
	}

	public void OnReceiveClick()
	{
		Mail mail = MailManager.Instance.SelectMail;
		// Repeats the receive button's rule, so a click on a mail that no longer qualifies does
		// nothing.
		if (mail == null || mail.attachments.Count == 0 || mail.state == (int)MailConstant.HadReadReceived)
			return;
		MailManager.Instance.SendReceiveAttachmentPacket(mail, resPacket =>
		{
			// On success the list is rebuilt when the items window closes. On any other error code
			// it is rebuilt now.
			if (resPacket.errorCode == 0)
			{
				OpenItemsWindow(resPacket.items);
			}
			else
			{
				StartCoroutine(ShowList());
			}
		});
	}

	public void OnReceiveAllClick()
	{
		MailManager.Instance.SendAskGetAllMailAttachment();
	}

	/// <summary>
	/// Only a mail with nothing left to receive is deleted.
	/// </summary>
	public void OnDeleteClick()
	{
		Mail mail = MailManager.Instance.SelectMail;
		if (mail == null || (mail.attachments.Count > 0 && mail.state != (int)MailConstant.HadReadReceived))
			return;
		MailManager.Instance.SendDelMailPacket(new List<Mail>() { mail }, 3);
	}

	public void OnRemoveRes(DeleteMailPacketRes resPacket)
	{
		// Clearing the selection first makes the rebuilt list's ShowDetail blank the panel.
		MailManager.Instance.SelectMail = null;
		StartCoroutine(ShowList());
	}

	/// <summary>
	/// The received items; the list shows again when the window closes.
	/// </summary>
	public void OpenItemsWindow(Acquisition items)
	{
		itemsLabel.text = ItemsText(items.packs.Select(x => new KeyValuePair<long, int>(x.itemId, x.amount)));
		itemsWindow.SetActive(true);
	}

	public void OnItemsWindowClose()
	{
		itemsWindow.SetActive(false);
		StartCoroutine(ShowList());
	}

	/// <summary>
	/// More than 50 mails: the window offers to delete the oldest.
	/// </summary>
	public void ExcessMailWindow()
	{
		excessWindow.SetActive(true);
	}

	public void OnExcessConfirmClick()
	{
		excessWindow.SetActive(false);
		MailManager.Instance.AutoDeleteMail(0);
	}

	public void OnHomeClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}

	public void SetIcon(string spriteName, UITexture icon)
	{
		GUIModule.SetTexture(icon, spriteName);
	}

	string ItemsText(IEnumerable<KeyValuePair<long, int>> items)
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<long, int> item in items)
		{
			ItemData data = dataModule.bagService.GetItemDataById(item.Key);
			// An id missing from the bag data shows as the number itself; for example, id 1001
			// with amount 2 gives "1001 x2".
			lines.Add((data != null ? data.name : item.Key.ToString()) + " x" + item.Value);
		}
		return string.Join("\n", lines.ToArray());
	}

	protected override void OverrideOnDestroy()
	{
		// The check keeps a newer MailView's Instance from being cleared by this one's
		// destruction.
		if (Instance == this)
			Instance = null;
	}
}
