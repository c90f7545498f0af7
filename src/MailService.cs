using Packet;
using System.Collections.Generic;

/// <summary>
/// Keeps the mail state. A hint broadcast for the mail system marks that new mail is waiting.
/// </summary>
public class MailService : ServiceBase, IMailService
{
	private bool haveNewMail = false;

	public int RemoteMailCount
	{
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	public override void Initialize()
	{
		haveNewMail = false;
	}

	public int GetLacalMailCount()
	{
		throw new NotImplementedException();
	}

	public List<Mail> GetLocalMailList()
	{
		throw new NotImplementedException();
	}

	public void SetLocalMailList(List<Mail> newMaliList)
	{
		throw new NotImplementedException();
	}

	public void SetMailInitPacket(List<Mail> newMails)
	{
		throw new NotImplementedException();
	}

	public void MergedNewMail(List<Mail> newMail)
	{
		throw new NotImplementedException();
	}

	public List<Mail> GetNewAndLocalMailList(long serverTime)
	{
		throw new NotImplementedException();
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
		throw new NotImplementedException();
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
		throw new NotImplementedException();
	}

	public void OnReceiveAttachmenMail(int id)
	{
		throw new NotImplementedException();
	}

	public void OnAskGetAllMailAttachment(List<Mail> showMailList)
	{
		throw new NotImplementedException();
	}
}
