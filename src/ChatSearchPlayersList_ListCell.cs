/*
 * Shows a chat member's leader partner icon, nickname and level; chatMember must be set before
 * Init is called, because Init reads it at once. NGUI's OnClick passes this cell to
 * OnClick_BtnShowPlayerInfoSearch on the nearest ChatroomUIControl above it.
 */
using UnityEngine;

/// <summary>
/// A player in the search results or the blacklist of ChatroomUIControl.
/// </summary>
public class ChatSearchPlayersList_ListCell : MonoBehaviour
{
    public Packet.ChatMember chatMember;
    public ChatroomUIControl.PlayerListType cellType;
    [SerializeField]
    private UITexture heroIcon;
    [SerializeField]
    private UILabel nickname;
    [SerializeField]
    private UILabel lv;

    public void Init()
    {
        PartnerData partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(chatMember.leaderPartnerId);
        GUIModule.SetTexture(this.heroIcon, partnerData.icon);
        this.nickname.text = chatMember.nickname;
        // The level shows after a "Rank." prefix, as in "Rank.25".
        this.lv.text = "Rank." + chatMember.lv;
    }

    void OnClick()
    {
        NGUITools.FindInParents<ChatroomUIControl>(gameObject).OnClick_BtnShowPlayerInfoSearch(this);
    }
}
