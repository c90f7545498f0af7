using UnityEngine;

/// <summary>
/// A partner of the private chat in the list of ChatroomUIControl: the leader's icon and a new
/// message tag.
/// </summary>
public class ChatMessageHereIcon_ListCell : MonoBehaviour
{
    public ChatMemberListStructure chatMemberStructure;
    [SerializeField]
    private UITexture heroIcon;
    [SerializeField]
    private GameObject newMessageTag;

    public void Init()
    {
        PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(chatMemberStructure.chatMember.leaderPartnerId);
        GUIModule.SetTexture(this.heroIcon, partnerData.icon);
        this.newMessageTag.SetActive(chatMemberStructure.hasNewMessage);
    }

    void OnClick()
    {
        NGUITools.FindInParents<ChatroomUIControl>(gameObject).OnClick_BtnChatWithFriend(this);
    }
}
