/*
 * Shows one friend's gift as a row; clicking the row claims the gift through
 * ReceiveFriendGiftController. SetFriendIDX looks the friend up by id in the friend service and
 * fills the row. Start fills it again, so the row is correct whichever of the two runs first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleFriendGiftUIControl : MonoBehaviour 
{
    #region Inspector
    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();

    [SerializeField]
    private UITexture partnerIcon;

    [SerializeField]
    private UILabel partnerLevelText;

    [SerializeField]
    private UISprite jobTypeIcon;

    [SerializeField]
    private UIGrid starGrid;

    [SerializeField]
    private UIButton bgButton;

    [SerializeField]
    private UILabel friendNickNameText;

    [SerializeField]
    private UILabel friendPointAmountText;
    #endregion

    private Packet.Friend myFriendData;

    private ReceiveFriendGiftController receiveFriendGiftController;

    void Start()
    {
        UpdateContent();
    }

    public void SetFriendIDX(int friendIdx_, ReceiveFriendGiftController receiveFriendGiftController_)
    {
        // An unknown id yields null here, and UpdateContent then leaves the row unfilled and its
        // button unwired.
        myFriendData = TeldatiaModuleManager.dataModule.friendService.GetMyFriendDataByIDX(friendIdx_);

        receiveFriendGiftController = receiveFriendGiftController_;

        UpdateContent();
    }

    public int FRIEND_IDX { get { return myFriendData.id; } }

    void UpdateContent()
    {
        if (myFriendData != null)
        {
            friendNickNameText.text = myFriendData.name;

            PartnerData tempPartnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(myFriendData.partnerId);

            StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(tempPartnerData.icon, (Texture2D tex_) =>
            {
                partnerIcon.mainTexture = tex_;
            }));

            partnerLevelText.text = "Lv." + myFriendData.partnerLv.ToString();

            // Shows the first partnerStarRank icons; for example, rank 2 with five icons shows
            // two.
            for (int i = 0; i < starIcons.Count; i++)
            {
                starIcons[i].gameObject.SetActive(i + 1 <= myFriendData.partnerStarRank);
            }

            starGrid.Reposition();

            GUIModule.SetSprite(jobTypeIcon, tempPartnerData.jobType.iconAtlas, tempPartnerData.jobIconSprite);

            // Shows the configured friend-point amount for a gift, which is the same value on
            // every row.
            friendPointAmountText.text = ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_GIFT).ToString();

            // Set replaces the delegate, so filling the row twice still sends one request per
            // click.
            EventDelegate.Set(bgButton.onClick, OnCkickToDo);
        }
    }

    /// <summary>
    /// 刪除單個贈與
    /// </summary>
    public void DestroyMe()
    {
        DestroyImmediate(this.gameObject);
    }

    #region Inspector方法註冊集中區
    void OnCkickToDo()
    {
        // Claims the gift by friend id through the owning controller.
        receiveFriendGiftController.SendReceiveFriendGiftPacket(myFriendData.id);
    }

    #endregion

    #region Tween方法集中區
    public void PlayAddAPTween()
    {

    }

    public void PlayAddFPTween(System.Action onFinishToDo_)
    {

    }

    private void PlayTweenFinishToDo()
    {

    }
    #endregion
}
