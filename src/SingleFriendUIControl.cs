/*
 * Shows one entry of the player's friend list with a single action button that either sends a gift
 * or deletes the friend, depending on the mode passed in. SetFriend only stores the data,
 * controller and mode. Labels, partner icon, stars and button are filled in Start, so SetFriend
 * has to run before the object's first frame. Button state and each click re-read the friend from
 * the friend service by id rather than using the stored copy. The gift and delete requests go to
 * FriendListController, and SwitchButton can change the mode later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SingleFriendUIControl : MonoBehaviour 
{
    #region Inspector
    /// <summary>
    /// Sprite names for the two button modes, swapped in by SwitchButton.
    /// </summary>
    [SerializeField]
    private string buttonName_SendGift_Normal;

    [SerializeField]
    private string buttonName_SendGift_Pressed;

    [SerializeField]
    private string buttonName_Delete_Normal;

    [SerializeField]
    private string buttonName_Delete_Pressed;

    [SerializeField]
    private UILabel friendNickNameText;
    
    [SerializeField]
    private UILabel friendPlayerLVText;

    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();

    [SerializeField]
    private UIGrid starGrid;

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
    private UIButton friendInfoButton;

    [SerializeField]
    private UILabel friendPartnerLvText;
    
    [SerializeField]
    private UIButton friendInteractButton;

    [SerializeField]
    private UILabel friendInteractBtnText;

    [SerializeField]
    private UISprite friendInteractBtnIcon;
    #endregion

    //存放這個obj的friend物件
    private Packet.Friend myFriendData;

    /// <summary>
    /// Friend id copied in SetFriend; every live lookup in the friend service uses it.
    /// </summary>
    private int friendIDX;

    public int FRIEND_IDX { get { return friendIDX; } }
    
    private FriendListController friendListController;

    /// <summary>
    /// True shows the send-gift action, false the delete action.
    /// </summary>
    private bool isSendGift = true;

    /// <summary>
    /// Fills the row once, so data from a later SetFriend call reaches only the button state, and
    /// only through SwitchButton.
    /// </summary>
    void Start()
    {
        SetContent();
    }

    public void SetFriend(Packet.Friend friend_, bool isSendGift_, FriendListController friendListController_)
    {
        myFriendData = friend_;

        friendListController = friendListController_;

        friendIDX = friend_.id;

        isSendGift = isSendGift_;
    }

    void SetContent()
    {
        if (myFriendData != null)
        {
            DataModule dataModule = TeldatiaModuleManager.dataModule;

            friendNickNameText.text = myFriendData.name;
            friendPlayerLVText.text = myFriendData.playerLv.ToString();

            TeldatiaDebug.Log("尚未串接好友社群");
            socialWebName.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOTHING_OF_SOCIAL);
            System.DateTime friendLastLoginTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(myFriendData.lastLoginTime);
            string lastLoginTimeContent = TeldatiaModuleManager.dataModule.friendService.GetFriendLastLoginInterval(friendLastLoginTime);

            // A null and an empty interval both leave the label empty.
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

            for (int i = 0; i < starIcons.Count; i++)
            {
                // Shows the first partnerStarRank stars; for example, rank 4 with five icons hides
                // only the fifth.
                starIcons[i].gameObject.SetActive(i+1 <= myFriendData.partnerStarRank);
            }

            starGrid.Reposition();

			GUIModule.SetSprite(jobTypeIcon, tempPartnerData.jobType.iconAtlas, tempPartnerData.jobIconSprite);
            
            SwitchButton(isSendGift);

            EventDelegate.Set(friendInteractButton.onClick, OnButtonClickedToDo);
            EventDelegate.Set(friendInfoButton.onClick, OnFriendInfoButtonClickedToDo);
        }
    }

    public void SwitchButton(bool isSendFriendGift_)
    {
        // If the friend is no longer in the service, the mode and button stay unchanged.
        if (TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(friendIDX) == null)
        {
            return;
        }

        isSendGift = isSendFriendGift_;

        if (isSendGift)
        {
            // Hover and disabled reuse the normal sprite, so only the pressed state looks
            // different.
            friendInteractButton.normalSprite = this.buttonName_SendGift_Normal;
            friendInteractButton.hoverSprite = this.buttonName_SendGift_Normal;
            friendInteractButton.pressedSprite = this.buttonName_SendGift_Pressed;
            friendInteractButton.disabledSprite = this.buttonName_SendGift_Normal;
            // isSend equal to 1 means a gift was already sent, so the button is disabled; any
            // other value enables it.
            if (TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(friendIDX).isSend == 1)
            {
                friendInteractButton.isEnabled = false;
            }
            else
            {
                friendInteractButton.isEnabled = true;
            }
            friendInteractBtnText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_INTERACTION_BUTTON_NAME_SEND_GIFT);
        }
        else
        {
            friendInteractButton.normalSprite = this.buttonName_Delete_Normal;
            friendInteractButton.hoverSprite = this.buttonName_Delete_Normal;
            friendInteractButton.pressedSprite = this.buttonName_Delete_Pressed;
            friendInteractButton.disabledSprite = this.buttonName_Delete_Normal;
            // The delete action is always clickable.
            friendInteractButton.isEnabled = true;
            friendInteractBtnText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_INTERACTION_BUTTON_NAME_DELETE);
        }
    }

    #region Inspector方法註冊集中區
    public void OnButtonClickedToDo()
    {
        // A fresh lookup, so a friend removed since the row was built gets the not-exist message
        // instead of a request.
        Packet.Friend friend_ = TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(friendIDX);

        if (friend_ == null)
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_NOT_EXIST));
            return;
        }
        if (isSendGift)
        {
            // Checked again even though SwitchButton disables the button in this case, because the
            // service data can change after SwitchButton ran.
            if (friend_.isSend == 1)
            {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_HAD_SEND_GIFT));
                return;
            }
            // Stops once the player's sent-gift count has reached FriendsLimit and shows a
            // one-button notice instead.
            if (TeldatiaModuleManager.dataModule.playerService.SendGiftCount >= TeldatiaModuleManager.dataModule.playerService.FriendsLimit)
            {
                string title = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_GIFT_TIMES_TITLE);
                string content = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_FULL_OF_GIFT_TIMES_MESSAGE);
                NewMessageWindow.Basic(title, content, false, null, "確  定", false);
                return;
            }
            friendListController.SendGiftToFriendPacket(friendIDX);
        }
        else
        {
            // Deleting needs confirmation: the friend's name goes into the message, the confirm
            // button sends the delete request, and the other button does nothing.
            System.Action yesToDo = () =>
            {
                friendListController.SendDeleteFriendPacket(friendIDX);
            };

            string strTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_DELETE_TITLE);
            string strMessage = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FRIEND_DELETE_MESSAGE, friend_.name);
            string strYes = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_CONFIRM);
            string strNo = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_WAIT);

            NewMessageWindow.TwoButton(strTitle, strMessage, false, yesToDo, null, strYes, strNo, false);
        }
    }
    
    void OnFriendInfoButtonClickedToDo()
    {
        FriendInfoWindow.OpenByResources(myFriendData.id, null);
    }

    #endregion

}
