using Packet;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keeps the mail state: the mails the server has stored (the local list) and the new ones it sent
/// since. A hint broadcast for the mail system marks that new mail is waiting.
/// </summary>
public class MailService : ServiceBase, IMailService
{
	private bool haveNewMail = false;
	private List<Mail> localMails = new List<Mail>();
	private List<Mail> newMails = new List<Mail>();

	public int RemoteMailCount { get; set; }

	public override void Initialize()
	{
		haveNewMail = false;
		localMails = new List<Mail>();
		newMails = new List<Mail>();
	}

	public int GetLacalMailCount()
	{
		return localMails.Count;
	}

	public List<Mail> GetLocalMailList()
	{
		return new List<Mail>(localMails);
	}

	public void SetLocalMailList(List<Mail> newMaliList)
	{
		localMails = new List<Mail>(newMaliList);
	}

	public void SetMailInitPacket(List<Mail> newMails)
	{
		this.newMails = new List<Mail>(newMails);
		haveNewMail = newMails.Count > 0;
	}

	/// <summary>
	/// A new mail replaces the one of the same id.
	/// </summary>
	public void MergedNewMail(List<Mail> newMail)
	{
		foreach (Mail mail in newMail)
		{
			newMails.RemoveAll(x => x.id == mail.id);
			newMails.Add(mail);
		}
	}

	/// <summary>
	/// The local mails with the new ones merged in (a new mail replaces the local one of its id),
	/// leaving out mails whose time is later than serverTime. The new mails become local.
	/// </summary>
	public List<Mail> GetNewAndLocalMailList(long serverTime)
	{
		foreach (Mail mail in newMails)
		{
			localMails.RemoveAll(x => x.id == mail.id);
			localMails.Add(mail);
		}
		newMails.Clear();
		return localMails.Where(x => x.time <= serverTime).ToList();
	}

	/// <summary>
	/// Whether new mail is waiting, as the last mail hint said.
	/// </summary>
	public bool CheckHint(long serverTime)
	{
		return haveNewMail;
	}

	public void ResetHaveNewMail()
	{
		haveNewMail = false;
	}

	public void CheckHintPacket(HintPacketBc packet)
	{
		foreach (Hint hint in packet.hints)
		{
			if (hint.systemId == (int)SystemIdEnum.MAIL)
			{
				haveNewMail = true;
				return;
			}
		}
	}

	public void OnReadMail(int id)
	{
		foreach (Mail mail in localMails.Where(x => x.id == id && x.state == (int)MailConstant.NoRead))
		{
			mail.state = mail.attachments.Count > 0 ? (int)MailConstant.HadRead : (int)MailConstant.HadReadReceived;
		}
	}

	/// <summary>
	/// A system mail is gone once its attachments are received; any other stays, read and received.
	/// </summary>
	public void OnReceiveAttachmenMail(int id)
	{
		foreach (Mail mail in localMails.Where(x => x.id == id))
		{
			mail.state = (int)MailConstant.HadReadReceived;
		}
		localMails.RemoveAll(x => x.id == id && x.from == (int)MailConstant.FromSystem);
	}

	/// <summary>
	/// Every shown mail with attachments has had them received.
	/// </summary>
	public void OnAskGetAllMailAttachment(List<Mail> showMailList)
	{
		foreach (Mail mail in showMailList.Where(x => x.attachments.Count > 0))
		{
			OnReceiveAttachmenMail(mail.id);
		}
	}
}
