/*
 * Keeps the shared, sorted mail list in sync with the server and hands each result to MailView.
 * Loading is a chain: the old-list request stores the server mails locally, then the new-list
 * request merges unseen mail. Whenever more than 50 mails remain, the oldest are deleted before
 * the list is shown. Every change to the static mailList is followed by a re-sort with mailSort
 * and usually a call into the mail service so local storage matches. Delete and attachment
 * requests keep their pending mails and callback in fields until the response arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Packet;
using System;
using UI;

public class MailManager : MonoBehaviour
{
    /// <summary>
    /// Values returned by mailSort: Up (-1) puts the first mail ahead of the second, Down (1) puts
    /// it after.
    /// </summary>
    private enum SortingValue
    {
        Up = -1,
        Equals = 0,
        Down = 1
    }

    public Mail SelectMail { get; set; }
    public static MailManager Instance { get; set; }

    public List<Packet.Mail> MailList
    {
        get { return MailManager.mailList; }
    }
    /// <summary>
    /// Static, so MailList reads it through the instance while IsMailEmpty checks the instance
    /// first; it is null before Start and after OnDestroy.
    /// </summary>
    private static List<Packet.Mail> mailList = null;
    private static List<Packet.Mail> newMailList;

    // temporary data
    private List<Packet.Mail> delMailList;
    /// <summary>
    /// delMailList and delMailIdList hold the mails of the last delete request until
    /// OnDelMailPacket removes them from mailList.
    /// </summary>
    private List<int> delMailIdList;
    private INetworkModule netModule;
    /// <summary>
    /// Chooses what OnDelMailPacket does next: 0 shows the list, 1 goes home, 2 requests new mail,
    /// 3 passes the response to the view, and any other value shows the list.
    /// </summary>
    public static int autoDelType;
    /// <summary>
    /// Kept from SendReceiveAttachmentPacket until its response is handled, then invoked once and
    /// cleared.
    /// </summary>
    private Action<ReceiveMailAttachmentPacketRes> receiveCallback;

    #region Unity Life Cycle
    void Awake()
    {
        MailManager.Instance = this;
    }
    void Start()
    {
        // Fills the list from local storage so it has data before any server reply arrives.
        MailManager.mailList = TeldatiaModuleManager.dataModule.mailService.GetLocalMailList();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        MailManager.mailList.Clear();
        MailManager.mailList = null;
        receiveCallback = null;
        MailManager.Instance = null;

    }
    #endregion

    #region 
    public void SendAskOldMailListPacket()
    {
        MailListPacket askOldPacket = new MailListPacket();
        askOldPacket.systemState = 0;
        View.SendPacketToServer<MailListPacketRes>(askOldPacket, OnAskOldMailListPacketRes, true);
    }
    public void OnAskOldMailListPacketRes(MailListPacketRes resPacket)
    {
        // The reply replaces local storage before the merged list is rebuilt from it using the
        // server time.
        TeldatiaModuleManager.dataModule.mailService.SetLocalMailList(resPacket.mails);
        MailManager.mailList = TeldatiaModuleManager.dataModule.mailService.GetNewAndLocalMailList(resPacket.serverTime);
        MailManager.mailList.Sort(mailSort);
        if (MailManager.mailList.Count <= 50)
        {
            SendAskNewMailListPacket();
        }
        else
        {
            // Type 2 makes OnDelMailPacket request new mail after trimming, so the chain continues
            // with at most 50 mails.
            AutoDeleteMail(2);
        }
    }
    /*****************************************/
    public void SendAskNewMailListPacket()
    {
        MailListPacket askNewPacket = new MailListPacket();
        askNewPacket.systemState = 1;
        View.SendPacketToServer<MailListPacketRes>(askNewPacket, OnAskNewMailListPacketRes, true);
    }
    public void OnAskNewMailListPacketRes(MailListPacketRes resPacket)
    {
        // When new mail arrives, the count is checked after merging; if it exceeds 50,
        // ExcessMailWindow opens and nothing is deleted here.
        if (resPacket.mails.Count != 0)
        {
            TeldatiaModuleManager.dataModule.mailService.ResetHaveNewMail();
            TeldatiaModuleManager.dataModule.mailService.MergedNewMail(resPacket.mails);
            MailManager.mailList = TeldatiaModuleManager.dataModule.mailService.GetNewAndLocalMailList(resPacket.serverTime);
            MailManager.mailList.Sort(mailSort);
            if (MailManager.mailList.Count <= 50)
            {
                this.StartCoroutine(MailView.Instance.ShowList());
            }
            else
            {
                MailView.Instance.ExcessMailWindow();
            }
        }
        else
        {
            MailManager.mailList = TeldatiaModuleManager.dataModule.mailService.GetNewAndLocalMailList(resPacket.serverTime);
            MailManager.mailList.Sort(mailSort);
            if (MailManager.mailList.Count > 50)
            {
                // No type is passed, so 0 is sent and OnDelMailPacket shows the list once the
                // deletion succeeds.
                AutoDeleteMail();
            }
            else
            {
                this.StartCoroutine(MailView.Instance.ShowList());
            }
        }
    }
    /*****************************************/
    public void SendReadMailPacket(int index)
    {
        ReadMailPacket readPacet = new ReadMailPacket();
        readPacet.mailId = index;
        View.SendPacketToServer<ReadMailPacketRes>(readPacet, delegate(ReadMailPacketRes resPacket)
        {
            if (resPacket.errorCode == 0)
            {
                Packet.Mail bfMail = mailList.Where(x => x.id == index).FirstOrDefault();
                if (bfMail != null)
                {
                    // A read mail with attachments is only HadRead, because its items are still
                    // unclaimed; a mail without attachments is fully done and becomes
                    // HadReadReceived.
                    if (mailList.Where(x => x.id == index).FirstOrDefault().attachments.Count > 0)
                    {
                        mailList.Where(x => x.id == index).FirstOrDefault().state = (int)MailConstant.HadRead;
                    }
                    else {
                        mailList.Where(x => x.id == index).FirstOrDefault().state = (int)MailConstant.HadReadReceived;
                    }
                }
                mailList.Sort(mailSort);
                TeldatiaModuleManager.dataModule.mailService.OnReadMail(index);
            }
            else
            {
                NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),resPacket.errorCode);
            }
            // Runs on success and on error, so the view always refreshes after a read request.
            MailView.Instance.OnReadMailPacketShowList();
        }, true);
    }
    /*****************************************/
    public void SendDelMailPacket(List<Mail> ids, int type)
    {
        MailManager.autoDelType = type;
        delMailList = ids;
        // Only ids go to the server; the mail objects are kept so the response can remove those
        // same entries.
        delMailIdList = ids.Select(x => x.id).ToList();
        DeleteMailPacket delPacket = new DeleteMailPacket();
        delPacket.mailId.AddRange(delMailIdList);

        View.SendPacketToServer<DeleteMailPacketRes>(delPacket, OnDelMailPacket, true);
    }
    public void OnDelMailPacket(DeleteMailPacketRes resPacket)
    {
        // The local list is updated without checking the response, so the stored delMailList
        // entries are dropped whatever the reply contains.
        MailManager.mailList = MailManager.mailList.Except(delMailList).ToList();
        MailManager.mailList.Sort(mailSort);
        TeldatiaModuleManager.dataModule.mailService.SetLocalMailList(MailManager.mailList);
        switch (MailManager.autoDelType)
        {
            case 0:
                this.StartCoroutine(MailView.Instance.ShowList());
                break;
            case 1:
                MailView.Instance.OnHomeClick();
                break;
            case 2:
                SendAskNewMailListPacket();
                break;
            case 3:
                MailView.Instance.OnRemoveRes(resPacket);
                break;
            default:
                this.StartCoroutine(MailView.Instance.ShowList());
                break;
        }
    }

    /// <summary>
    /// Trims to the 50 newest mails. For example, with 53 mails the list is sorted oldest first,
    /// the first 3 are taken and sent for deletion with the given type. With 50 or fewer, nothing
    /// is sent, and the switch uses the stored autoDelType from the last delete request rather than
    /// the type argument.
    /// </summary>
    public void AutoDeleteMail(int type = 0)
    {
        if (MailManager.mailList.Count > 50)
        {
            // Sorting by time ascending puts the oldest mails at the front, where Take picks them;
            // mailSort is applied again once the deletion response arrives.
            MailManager.mailList.Sort((x, y) => x.time.CompareTo(y.time));
            delMailList = MailManager.mailList.Take(MailManager.mailList.Count - 50).ToList();
            SendDelMailPacket(delMailList, type);
        }
        else
        {
            switch (MailManager.autoDelType)
            {
                case 0:
                    this.StartCoroutine(MailView.Instance.ShowList());
                    break;
                case 1:
                    MailView.Instance.OnHomeClick();
                    break;
                case 2:
                    SendAskNewMailListPacket();
                    break;
                default:
                    this.StartCoroutine(MailView.Instance.ShowList());
                    break;
            }
        }
    }
    public void SendReceiveAttachmentPacket(Packet.Mail iMail, Action<ReceiveMailAttachmentPacketRes> callback = null)
    {
        receiveCallback = callback;
        // SelectMail and receiveCallback are read when the response arrives, so a second call
        // before that replaces both and the reply is applied to the later mail.
        SelectMail = iMail;
        ReceiveMailAttachmentPacket receivePacket = new ReceiveMailAttachmentPacket();
        receivePacket.mailId = SelectMail.id;
        View.SendPacketToServer<ReceiveMailAttachmentPacketRes>(receivePacket, OnReceiveAttachmentPacketRes, true);
    }
    public void OnReceiveAttachmentPacketRes(ReceiveMailAttachmentPacketRes resPacket)
    {
        if (resPacket.errorCode == 0)
        {
            TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.items);
            // A system mail is removed from the list once its items are claimed; any other mail
            // stays and is marked HadReadReceived.
            if (SelectMail.from == (int)MailConstant.FromSystem)
            {
                MailManager.mailList.Remove(SelectMail);
            }
            else
            {
                mailList.Where(x => x.id == SelectMail.id).FirstOrDefault().state = (int)MailConstant.HadReadReceived;
            }
            MailManager.mailList.Sort(mailSort);
            TeldatiaModuleManager.dataModule.mailService.OnReceiveAttachmenMail(SelectMail.id);
        }
        else if (resPacket.errorCode == -120501)
        {
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),resPacket.errorCode);
            SetMailToReadReceived(SelectMail);
        }
        else
        {
            NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),resPacket.errorCode);
        }

        if (receiveCallback != null)
        {
            receiveCallback(resPacket);
            receiveCallback = null;
        }
    }
    #endregion

    public static bool IsMailEmpty()
    {
        // Returns true when there is no instance, no loaded list or an empty list.
        if (MailManager.Instance != null && MailManager.Instance.MailList != null && MailManager.Instance.MailList.Count > 0)
            return false;
        return true;

    }

    #region
    public void SendAskGetAllMailAttachment()
    {
        GetAllMailAttachmentPacket getAllPacket = new GetAllMailAttachmentPacket();
        View.SendPacketToServer<GetAllMailAttachmentPacketRes>(getAllPacket, OnAskGetAllMailAttachmentPacketRes, true);
    }
    public void OnAskGetAllMailAttachmentPacketRes(GetAllMailAttachmentPacketRes resPacket)
    {
        // check is true when the reply holds no equipment, packs, treasures or holy treasures;
        // only then are the bag and item window skipped.
        bool check = resPacket.items.equipments.Count() == 0 && resPacket.items.packs.Count() == 0 && resPacket.items.treasures.Count() == 0 && resPacket.items.holyTreasures.Count() == 0;
        if (!check)
        {
            TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.items);
            MailView.Instance.OpenItemsWindow(resPacket.items);
        }
        // The service gets a copy, so its work is not done on the list being replaced on the next
        // line.
        List<Packet.Mail> vMailList = new List<Packet.Mail>(MailManager.mailList);
        TeldatiaModuleManager.dataModule.mailService.OnAskGetAllMailAttachment(vMailList);
        // The rebuild uses the current client time in file-time form, since this reply carries no
        // server time.
        MailManager.mailList = TeldatiaModuleManager.dataModule.mailService.GetNewAndLocalMailList(TeldatiaModuleManager.timeModule.Now.ToFileTime());
        MailManager.mailList.Sort(mailSort);
        // When items were received, the list is not redrawn here; only an empty reply shows it
        // directly.
        if (check)
        {
            this.StartCoroutine(MailView.Instance.ShowList());
        }
    }
    #endregion

    #region 個人動作
    public void SetMailToReadReceived(Packet.Mail m) 
    {
        // Used both after the matching error code and as a direct action; it marks the mail done,
        // re-sorts and tells the service its attachment is handled.
        mailList.Where(x => x.id == m.id).FirstOrDefault().state = (int)MailConstant.HadReadReceived;
        MailManager.mailList.Sort(mailSort);
        TeldatiaModuleManager.dataModule.mailService.OnReceiveAttachmenMail(m.id);
    }
    #endregion

    #region private
    /// <summary>
    /// Done mails (see MailIsMask) always sort after pending ones. Within each group the newer time
    /// comes first and equal times fall back to ascending id; e.g. two pending mails with times 200
    /// and 100 give -1, so the 200 mail comes first.
    /// </summary>
    private int mailSort(Packet.Mail xMail, Packet.Mail yMail)
    {
        if (MailIsMask(xMail) && MailIsMask(yMail))
        {
            if (xMail.time > yMail.time)
                return (int)SortingValue.Up;
            else if (xMail.time < yMail.time)
                return (int)SortingValue.Down;
            else
                return xMail.id.CompareTo(yMail.id);
        }
        else if (!MailIsMask(xMail) && !MailIsMask(yMail))
        {
            if (xMail.time > yMail.time)
                return (int)SortingValue.Up;
            else if (xMail.time < yMail.time)
                return (int)SortingValue.Down;
            else
                return xMail.id.CompareTo(yMail.id);
        }
        else if (MailIsMask(xMail) && !MailIsMask(yMail))
        {
            return (int)SortingValue.Down;
        }
        return (int)SortingValue.Up;

    }
    /// <summary>
    /// A mail counts as done when its attachments are claimed, or when it has no attachments and
    /// its state is at least HadRead.
    /// </summary>
    private bool MailIsMask(Packet.Mail _m)
    {
        if ((_m.attachments.Count > 0 && _m.state == (int)MailConstant.HadReadReceived) || (_m.attachments.Count == 0 && _m.state >= (int)MailConstant.HadRead))
        {
            return true;
        }
        return false;
    }
    #endregion
}
