/*
 * Shows a chat member's profile in a popup and offers add-friend, block and private-chat actions
 * through the chatroom module. The opener must set chatMember before calling Init, which fills the
 * icon, invite code, nickname and rank from it. Closing deactivates the close button's parent
 * object, which hides the popup.
 */
using UnityEngine;
using System;

public class HeroInfoUIControl : MonoBehaviour
{
    [Tooltip("關閉使用者資訊")]
    public UIButton BtnClose;
    [Tooltip("玩家Icon")]
    public UITexture heroIcon;
    [Tooltip("邀請碼")]
    public UILabel inviteCode;
    [Tooltip("玩家名稱")]
    public UILabel nickname;
    [Tooltip("玩家LV")]
    public UILabel vipLv;
    [Tooltip("加好友")]
    public UIButton BtnAddFriend;
    [Tooltip("黑名單")]
    public UIButton BtnAddBlack;
    [Tooltip("私聊")]
    public UIButton BtnChat;
    [Tooltip("查看")]
    public UIButton BtnWatchInfo;

    public Packet.ChatMember chatMember;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init()
    {
        PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(chatMember.leaderPartnerId);
        GUIModule.SetTexture(this.heroIcon, partnerData.icon);
        this.inviteCode.text = chatMember.inviteCode;
        this.nickname.text = chatMember.nickname;
        this.vipLv.text = "Rank." + chatMember.lv;
        // The add-friend button appears only when the module's CheckInviteFriend allows it for
        // this playerId.
        this.BtnAddFriend.gameObject.SetActive(TeldatiaModuleManager.chatroomModule.CheckInviteFriend(chatMember.playerId));
    }

    public void OnClick_BtnCloseHeroInfo()
    {
        this.BtnClose.transform.parent.gameObject.SetActive(false);
    }
    public void OnClick_BtnAddFriend()
    {
        // The invite packet is built from chat member data alone. lastLoginTime is 0, partnerLv
        // repeats the player's lv, and the status fields mark it as a sent, unread request. The
        // button is then hidden, so this view cannot send the same request twice.
        Packet.Friend friend = new Packet.Friend();
        friend.id = this.chatMember.playerId;
        friend.name = this.chatMember.nickname;
        friend.playerLv = this.chatMember.lv;
        friend.lastLoginTime = 0;
        friend.partnerId = this.chatMember.leaderPartnerId;
        friend.partnerLv = chatMember.lv;
        friend.inviteCode = this.chatMember.inviteCode;
        friend.isSend = (int)Packet.FriendStatus.SEND_REQUEST;
        friend.status = (int)Packet.FriendStatus.UNREAD;
        friend.bindingType = (int)Packet.FriendBaningType.NONE;
        TeldatiaModuleManager.chatroomModule.SendInviteFriendPacket(friend);
        this.BtnAddFriend.gameObject.SetActive(false);
    }
    public void OnClick_BtnAddBlack()
    {
        // Blocking runs only after the confirm dialog. The member is stored as blackPlayer, the
        // blacklist sync coroutine starts on this component, and the popup closes.
        System.Action yes = () =>
        {
            TeldatiaModuleManager.chatroomModule.blackPlayer = this.chatMember;
            StartCoroutine(TeldatiaModuleManager.chatroomModule.SyncChatAddBlacklist(this.chatMember.playerId));
            this.BtnClose.transform.parent.gameObject.SetActive(false);
        };
        MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm_Cancel, null, string.Format("封鎖此玩家後，所有和他的私密對話均會刪除"), yes, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
    }
    public void OnClick_BtnWatchInfo()
    {
        // Only shows a notice dialog. No profile view opens.
        MessageWindow.OpenByResources(MessageWindowTypeEnum.X, null, string.Format("無此功能"), null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
    }

}
