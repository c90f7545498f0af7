using UnityEngine;

/// <summary>
/// One message in the chat of ChatroomUIControl: the speaker's icon and name. The control sets the
/// message text.
/// </summary>
public class ChatMessage_ListCell : MonoBehaviour
{
    public Packet.ChatMember chatMember;
    public UILabel message;
    [SerializeField]
    private UITexture heroIcon;
    [SerializeField]
    private UILabel nickname;

    public void Init()
    {
        PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(chatMember.leaderPartnerId);
        GUIModule.SetTexture(this.heroIcon, partnerData.icon);
        this.nickname.text = chatMember.nickname;
    }

    void OnClick()
    {
        NGUITools.FindInParents<ChatroomUIControl>(gameObject).OnClick_BtnShowPlayerInfo(this);
    }
}
