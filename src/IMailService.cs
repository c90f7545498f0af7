/*
 * Maintains the mailbox. It keeps a local mail list alongside a remote count and merges init and
 * new mail into that list. New and local mail are combined against a server time, and hints are
 * derived from that time or from a hint packet. Reads, attachment claims and claim-all requests go
 * through the On methods.
 */
using Packet;
using System.Collections.Generic;


public interface IMailService
{

	// 郵件的相依紀錄
	int RemoteMailCount { get; set; }

	// 郵件系統初始化
	void Initialize();
	
	int GetLacalMailCount();

	List<Mail> GetLocalMailList ();

	void SetLocalMailList (List<Mail> newMaliList);

	void SetMailInitPacket (List<Mail> newMails);

	void MergedNewMail(List<Mail> newMail);

	/// <summary>
	/// The long serverTime is supplied by the caller.
	/// </summary>
	List<Mail> GetNewAndLocalMailList(long serverTime);

	bool CheckHint (long serverTime);

	void ResetHaveNewMail();

	/// <summary>
	/// This method updates hint state from a HintPacketBc broadcast.
	/// </summary>
	void CheckHintPacket(HintPacketBc packet);

	void OnReadMail(int id);

	void OnReceiveAttachmenMail(int id);

	/// <summary>
	/// The claim-all request is scoped to the showMailList passed in.
	/// </summary>
	void OnAskGetAllMailAttachment(List<Mail> showMailList);
}
