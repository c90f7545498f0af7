/*
 * Shows one incoming friend invitation as a row and forwards its accept, reject and info clicks.
 * SetFriend stores the Friend and the owning FriendInvitationController. It then fills the labels,
 * loads the partner icon asynchronously, shows the star rank and job icon, and wires the buttons.
 * Accept and reject both call the controller's SendConfirmInvitePacket with the friend id, passing
 * true or false.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleConfirmFriendInvitationUIControl : MonoBehaviour
{
    //存放這個obj的friend物件
    private Packet.Friend myFriendData;

    #region Inspector
    [SerializeField]
    private UITexture partnerIcon;

    [SerializeField]
    private UISprite jobTypeIcon;

    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();

    [SerializeField]
    private UIButton friendInfoButton;

    [SerializeField]
    private UILabel partnerLevelText;
    
    [SerializeField]
    private UIGrid starGrid;
    
    [SerializeField]
    private UILabel friendNickNameText;

    [SerializeField]
    private UILabel friendPlayerLvText;
    
    [SerializeField]
    private UILabel socialWebNameText;
    
    [SerializeField]
    private UILabel lastLoginTimeText;
    
    [SerializeField]
    private UIButton rejectButton;
    
    [SerializeField]
    private UIButton acceptButton;
    #endregion

    private FriendInvitationController invitationController;

    public Packet.Friend FRIEND { get { return myFriendData; } }

    public void SetFriend(Packet.Friend friend_, FriendInvitationController invitationController_)
    {
        myFriendData = friend_;
        invitationController = invitationController_;

        // Content is filled at once, so the row must be active for the icon coroutine to start.
        SetContent();
    }

    void SetContent()
    {
        // With null data nothing is filled and no button is wired.
        if (myFriendData != null)
        {
	
            friendNickNameText.text = myFriendData.name;
            friendPlayerLvText.text = myFriendData.playerLv.ToString();
            socialWebNameText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_OF_SOCIAL);

            System.DateTime friendLastLoginTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(myFriendData.lastLoginTime);
            lastLoginTimeText.text = TeldatiaModuleManager.dataModule.friendService.GetFriendLastLoginInterval(friendLastLoginTime);

            // This lookup supplies both the icon asset and the job icon.
            PartnerData tempPartnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(myFriendData.partnerId);

            StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(tempPartnerData.icon, (Texture2D tex_) =>
            {
                partnerIcon.mainTexture = tex_;
            }));

            partnerLevelText.text = "Lv." + myFriendData.partnerLv.ToString();

            // Shows the first partnerStarRank icons and hides the rest; for example, rank 3 with
            // five icons shows icons 1 to 3, and a rank above the icon count shows all of them.
            for (int i = 0; i < starIcons.Count; i++)
            {
                starIcons[i].gameObject.SetActive(i + 1 <= myFriendData.partnerStarRank);
            }

            starGrid.Reposition();

            GUIModule.SetSprite(jobTypeIcon, tempPartnerData.jobType.iconAtlas, tempPartnerData.jobIconSprite);

            EventDelegate.Add(rejectButton.onClick, OnRejectButtonClickedToDo);
            EventDelegate.Add(acceptButton.onClick, OnAcceptButtonClickedToDo);
            EventDelegate.Add(friendInfoButton.onClick, OnFriendInfoButtonClickedToDo);
        }
    }

    /// <summary>
    /// 刪除單個邀請
    /// </summary>
    public void DestroyMe()
    {
        // Removes the row now rather than at frame end, so a grid layout later in the same frame
        // no longer sees it.
        DestroyImmediate(this.gameObject);
    }

    #region Inspector方法註冊集中區

    private void OnAcceptButtonClickedToDo()
    {
        invitationController.SendConfirmInvitePacket(myFriendData.id, true);
    }

    private void OnRejectButtonClickedToDo()
    {
        invitationController.SendConfirmInvitePacket(myFriendData.id, false);
    }

    void OnFriendInfoButtonClickedToDo()
    {
        FriendInfoWindow.OpenByResources(myFriendData.id, null);
    }
    #endregion
}
