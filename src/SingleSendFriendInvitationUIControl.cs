/*
 * Shows one search result with an invite button. SearchFriendController creates the row and passes
 * itself to SetFriend, which stores the Friend and fills the row at once. The invite button hands
 * this same Friend object back to the controller, whose reply handler can change its status and
 * call UpdateButton. Status 0 is what disables the invite button.
 */
using UnityEngine;
using System;

public class SingleSendFriendInvitationUIControl : MonoBehaviour
{
    //存放這個obj的friend物件
    private Packet.Friend myFriendData;

    #region Inspector
    [SerializeField]
    private UILabel friendNickNameText;

    [SerializeField]
    private UILabel friendPlayerLVText;

    [SerializeField]
    private UISprite socialWebIcon;

    [SerializeField]
    private UILabel socialWebName;

    [SerializeField]
    private UILabel lastLoginTimeText;

    [SerializeField]
    private UITexture partnerIcon;

    [SerializeField]
    private UISprite jobTypeIcon;

    [SerializeField]
    private UIGrid starGrid;

    [SerializeField]
    private UISprite[] starIcons;

    [SerializeField]
    private UIButton friendInfoButton;

    [SerializeField]
    private UILabel friendPartnerLvText;

    [SerializeField]
    private UIButton sendInvitationButton;
    #endregion

    private SearchFriendController searchFriendController;
	
	
    /// <summary>
    /// The controller finds a row for an invite reply by matching this friend's id.
    /// </summary>
    public Packet.Friend FRIEND { get { return myFriendData; } }

    public void SetFriend(Packet.Friend friend_,SearchFriendController searchFriendController_)
    {
        myFriendData = friend_;
        searchFriendController = searchFriendController_;
        // Filled immediately, so the row must be active for the icon coroutine to start.
        SetContent();
    }

    void SetContent()
    {
        if (myFriendData != null)
		{
            friendNickNameText.text = myFriendData.name;
            friendPlayerLVText.text = myFriendData.playerLv.ToString();

            TeldatiaDebug.Log("尚未串接好友社群");
            socialWebName.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_OF_SOCIAL);

            System.DateTime friendLastLoginTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(myFriendData.lastLoginTime);

            string lastLoginTimeContent = TeldatiaModuleManager.dataModule.friendService.GetFriendLastLoginInterval(friendLastLoginTime);

            if (string.IsNullOrEmpty(lastLoginTimeContent))
            {
                lastLoginTimeText.text = string.Empty;
            }
            else
            {
                lastLoginTimeText.text = lastLoginTimeContent;
            }

			PartnerData tempPartnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(myFriendData.partnerId);
			
			StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(tempPartnerData.icon, (Texture2D tex_) =>
				{
					partnerIcon.mainTexture = tex_;
				}));

            friendPartnerLvText.text = "Lv." + myFriendData.partnerLv.ToString();

            // Shows the first partnerStarRank stars; for example, rank 1 shows only the first.
            for (int i = 0; i < starIcons.Length; i++)
            {
                starIcons[i].gameObject.SetActive(i+1 <= myFriendData.partnerStarRank);
            }

            starGrid.Reposition();
            
            GUIModule.SetSprite(jobTypeIcon, tempPartnerData.jobType.iconAtlas, tempPartnerData.jobIconSprite);

            // Set replaces earlier handlers, so a row filled twice still fires once per click.
            EventDelegate.Set(sendInvitationButton.onClick, OnSendInvitationButtonClickedToDo);
            EventDelegate.Set(friendInfoButton.onClick, OnFriendInfoButtonClickedToDo);

            UpdateButton();
        }
    }

    public void UpdateButton()
    {
        // Status 0 disables the button and any other value enables it; SearchFriendController sets
        // 0 after a successful invite. This reads myFriendData, so it needs SetFriend to have
        // stored a friend first.
        if (myFriendData.status == 0)
        {
            sendInvitationButton.isEnabled = false;
        }
        else
        {
            sendInvitationButton.isEnabled = true;
        }
    }
    

    #region Inspector方法註冊集中區

    void OnSendInvitationButtonClickedToDo()
    {
        // Passes the shared Friend object so the controller's reply can mark it as invited.
        searchFriendController.SendInviteFriendPacket(myFriendData);
    }

    void OnFriendInfoButtonClickedToDo()
    {
        // Re-checks the status when the info window closes, so the button matches the friend's
        // status at that moment.
        System.Action onCloseFriendInfoToDo = () =>
        {
            UpdateButton();
        };

        FriendInfoWindow.OpenByResources(myFriendData.id, onCloseFriendInfoToDo);
    }

    #endregion
}
